/*
 * Cycles a laser on and off, switching its renderer and 2D collider together, with a timer that
 * stops while GameGUI's timer is paused.
 */
using UnityEngine;

public class Laser : MonoBehaviour {
	public Renderer laser;
	public BoxCollider2D sensor;
	public float durationON, durationOFF;
	public Transform luz1, luz2;
	public float timer;
	public bool state;
	public Vector3 luzSize = Vector3.one;
	
	void Start(){
		if(state){
			laser.enabled = true;
			sensor.enabled = true;
		}else{
			laser.enabled = false;
			sensor.enabled = false;
		}
	}
	
	void Update(){
		if(!GameGUI.TIMER_PAUSED) timer += Time.deltaTime;
		if(state){
			// While on, the lights' x scale shrinks from 1 toward 0, and while off it grows back;
			// halfway through either phase it is 0.5.
			luzSize.x = 1 - timer/durationON;
			luz1.localScale = luzSize;
			luz2.localScale = luzSize;
			if(timer>durationON){
				
				state = false;
				laser.enabled = false;
				sensor.enabled = false;
				timer = 0;
			}
		}else{
			luzSize.x = timer/durationOFF;
			luz1.localScale = luzSize;
			luz2.localScale = luzSize;
			if(timer>durationOFF){
				
				state = true;
				laser.enabled = true;
				sensor.enabled = true;
				timer = 0;
			}
		}
	}
}
