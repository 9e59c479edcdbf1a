/*
 * Activates this game object on eventOn and deactivates it on eventOff; if both name the same
 * event, only activation happens.
 */
using UnityEngine;

public class AtivatorEvent : MonoBehaviour {
	public EventTypes eventOn;
	public EventTypes eventOff;
	
	public void EventListener(EventTypes eventType)
	{
		if (eventType == EventTypes.NONE) return;
		if(eventOn == eventType){
			gameObject.active = true;
		} else if(eventOff == eventType){
			gameObject.active = false;
		}
	}
	void Start () {
		GameGUI.GAME_EVENT += EventListener;
	}
}
