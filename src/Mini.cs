/*
 * Listens to GameGUI's events, shrinking the object to 0.7 with a thinner trail on eventTrigger,
 * and setting it to 1.4 with a wider trail on eventClose only after a trigger.
 */
using UnityEngine;

public class Mini : MonoBehaviour {
	public EventTypes eventTrigger, eventClose;
	bool powerOn;
	public TrailRenderer trail;
	
	public void EventListener(EventTypes eventType){
		if(eventType == EventTypes.NONE) return;
		if(eventTrigger == eventType){
			trail.startWidth = 0.3f;
			powerOn = true;
			transform.localScale = new Vector3(0.7f,0.7f,0.7f);
		}
		if(eventClose == eventType && powerOn){
			trail.startWidth = 0.7f;
			powerOn = false;
			transform.localScale = new Vector3(1.4f,1.4f,1.4f);
		}
	}

	// Use this for initialization
	void Start () {
		GameGUI.GAME_EVENT += EventListener;
		powerOn = false;
	}
	
	void FixedUpdate () {

	}
}
