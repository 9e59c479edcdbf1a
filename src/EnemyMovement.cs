/*
 * Moves an object around a closed loop of waypoints at a roughly even speed, turning toward the
 * current segment and swaying sideways on a sine wave; progress halts while GameGUI.TIMER_PAUSED,
 * and closeEvent disables the component.
 */
using UnityEngine;

public class EnemyMovement : MonoBehaviour {
	
	public Vector3 dir;
	
	public float waveSpeed = 0f;
	public float speed = 0f;
	public float scale = 0f;
	public float startTime = 0;
	
	
	public Transform[] path;
	/// <summary>
	/// The whole part picks the target waypoint; the fraction is progress toward it.
	/// </summary>
	private float currentPath = 0;
	
	public EventTypes closeEvent;
	float totalScale = 0;
	
	
	int lastPathID = 0;
	float currentScale = 1;
	
	public void EventListener(EventTypes eventType){
		
		if( eventType == EventTypes.NONE ){
			return;
		}
		
		if(eventType == closeEvent){
			enabled = false;
		}
	}
	
	// Use this for initialization
	void Start () {
		
		GameGUI.GAME_EVENT += new EventManager( EventListener );
		
		for( int i = 0 ; i<path.Length-1; ++i ) {
			
			totalScale += ( path[i].position - path[i+1].position ).magnitude;
			
		}
		
		lastPathID = -1;
	}
	
	// Update is called once per frame
	void Update () {
		
		if(!GameGUI.TIMER_PAUSED){
			currentPath+= Time.deltaTime;
		}
		
		if( currentPath >= path.Length ) {
			currentPath = 0f;
		}
		
		Vector3 pos = Vector3.zero;
		
		int anterior = (int)(currentPath%path.Length)-1;
		int proximo = (int)(currentPath%path.Length);
		
		if(anterior <0 ){
			anterior = path.Length-1;
		}
		
		Vector3 point1 = path[anterior].position;
		Vector3 point2 = path[proximo].position;
		
		if(proximo != lastPathID){
			currentScale = (point1 - point2).magnitude;
		}
		
		lastPathID = proximo;
		
		
		if(!GameGUI.TIMER_PAUSED){
			currentPath -= Time.deltaTime;
			// The plain deltaTime added earlier is undone here, and the real step divides by the
			// segment length. With four points, totalScale 12 and a segment of 3, the rate is
			// 12/3/4*speed = speed; a segment of 6 gives half that.
			currentPath += Time.deltaTime * (totalScale/currentScale )/path.Length * speed;
		}
		
		transform.rotation = Quaternion.Lerp (transform.rotation, Quaternion.LookRotation (Vector3.forward, (point2-point1)), Time.deltaTime * 7);
		
		pos = Vector3.Lerp (point1 , point2, currentPath -proximo);
		
		
		transform.position = pos + transform.right * ((Mathf.Sin(Time.time*waveSpeed + startTime))*scale);
		
	}
}
