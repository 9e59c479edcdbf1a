/*
 * Shows a bubble and lowers angular drag on eventTrigger; on eventClose, if shown, it bursts with
 * particles and sound and restores drag. While shown and plumpBody is not kinematic, FixedUpdate
 * copies plumpBody's velocity, clamped, onto this object's Rigidbody2D.
 */
using UnityEngine;

public class Bolha : MonoBehaviour {
	
	public Rigidbody2D plumpBody;
	public EventTypes eventTrigger;
	public EventTypes eventClose;
	
	public Renderer bolhaRenderer;
	
	private bool powerOn;
	public ParticleEmitter bubbleExplode;
	
	public void EventListener(EventTypes eventType)
	{
		if (eventType == EventTypes.NONE) return;
		
		if(eventTrigger == eventType){
			
			// fais-se aparecer a bolha
			bolhaRenderer.enabled = true;
			powerOn = true;
			// e lhe dar menos atrito para pode ser manipulada pelo player
			rigidbody2D.angularDrag = 1.0f;
				
		}
		
		if(eventClose == eventType && powerOn){
			
			bubbleExplode.Emit();
			
			bolhaRenderer.enabled = false;
			
			powerOn = false;
			rigidbody2D.angularDrag = 0.05f;
			
			AudioManager.PLAY(transform,"explode",1);
			
		}
		
	}
	
	void Start () {
		GameGUI.GAME_EVENT += EventListener;
		bolhaRenderer.enabled = false;
		powerOn = false;
	}
	
	void FixedUpdate () {
		// Each axis is clamped to -1..1, so a plumpBody velocity of (3, -0.5) becomes (1, -0.5) on
		// this body.
		if(!plumpBody.isKinematic && powerOn){
			
			Vector2 newForce = plumpBody.velocity;
			
			newForce.x = Mathf.Clamp(newForce.x, -1, 1);
			newForce.y = Mathf.Clamp(newForce.y, -1, 1);
			rigidbody2D.velocity = newForce;
		}
	}
}
