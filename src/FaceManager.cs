/*
 * Shows an expression by copying the chosen Face's eye and mouth frame ids to two UVframe
 * components; events pick faces by eventType, a timer holds each face, and when it expires the
 * face returns to defaultID.
 */
using UnityEngine;
using System.Collections;

public class FaceManager : MonoBehaviour {
	
	public UVframe eye;
	public UVframe mouth;
	
	public Face[] faces;
	
	public int faceID;
	public int defaultID;
	
	float timer;
	
	Hashtable tabela;
	
	public void EventListener(EventTypes eventType){
		
		if( eventType == EventTypes.NONE ){
			return;
		}
		
		if( eventType == EventTypes.MOLA && AnimationEvent.LINGUA_VISIVEL ){
			return;
		}
		
		for( int i = 0 ; i< faces.Length ; ++i){
			
			if(faces[i].eventType == eventType){
				SetFace( faces[i].name, faces[i].duration );
			}
			
		}
	}
	
	// Use this for initialization
	void Start () {
		GameGUI.GAME_EVENT += new EventManager( EventListener );
		
		
		
		tabela = new Hashtable();
		
		for( int i = 0 ; i < faces.Length ; ++i ) {
			
			// Maps each face name to its index; a repeated name makes Hashtable.Add throw.
			tabela.Add( faces[i].name, i );
			
		}
		
	}
	
	// Update is called once per frame
	void Update () {
		
		faceID = Mathf.Clamp( faceID, 0, faces.Length-1 );
		
		if(faces.Length>0){
			
			eye.id = faces[faceID].eye;
			mouth.id = faces[faceID].mouth;
			
		}
		
		if(timer >0){
			
			timer-= Time.deltaTime;
			
		}else{
			faceID = defaultID;
			lastPriority = 0;
		}
		
	}
	
	int lastPriority;
	
	void SetFace( string name, float duration ){
		
		if(tabela.ContainsKey( name )){
			// A running face yields only to equal or higher priority: a priority 1 face waits
			// while a priority 2 face shows.
			if(timer <= 0f || faces[ (int)tabela[name] ].priority >= lastPriority) {
				timer = duration;
				faceID = (int)tabela[name];
				lastPriority = faces[ (int)tabela[name] ].priority;
			}
		}
		
	}
	
}
