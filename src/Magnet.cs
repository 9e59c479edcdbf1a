/*
 * Listens to GameGUI's events: eventTrigger shows the field and particles, and eventClose hides
 * them only after a trigger.
 */
using UnityEngine;

public class Magnet : MonoBehaviour {
	public EventTypes eventTrigger, eventClose;
	bool powerOn;
	public ParticleEmitter particulas;
	public GameObject campo;
	
	public void EventListener(EventTypes eventType){
		if(eventType == EventTypes.NONE) return;
		if(eventTrigger == eventType){
			powerOn = true;
			campo.SetActive(true);
			particulas.emit = true;
		}
		if(eventClose == eventType && powerOn){
			campo.SetActive(false);
			particulas.emit = false;
			powerOn = false;
		}
		// A HIT event stops the particles but leaves the field and power state as they are.
		if(eventType == EventTypes.HIT) particulas.emit = false;
	}

	// Use this for initialization
	void Start () {
		GameGUI.GAME_EVENT += EventListener;
		powerOn = false;
	}
}
