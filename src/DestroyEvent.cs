/*
 * Destroys its own GameObject when the configured event is raised, subscribing in Start and
 * unsubscribing in OnDestroy so the dead listener is not called.
 */
using UnityEngine;

public class DestroyEvent : MonoBehaviour {
	
	public EventTypes destroyEvent;
	
	public void EventListener(EventTypes eventType){
		
		if( eventType == EventTypes.NONE ){
			return;
		}
		
		if( eventType == destroyEvent ){
			Destroy( gameObject );
		}
		
	}
	
	// Use this for initialization
	void Start () {
		GameGUI.GAME_EVENT += new EventManager( EventListener );
	}
	
	void OnDestroy () {
		GameGUI.GAME_EVENT -= new EventManager( EventListener );
	}
}
