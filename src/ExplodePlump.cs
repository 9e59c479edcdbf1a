/*
 * Plays the death burst: on eventTrigger it freezes the body, hides renderers, emits particles and
 * flings spawned copies of pieces, then Update waits one second and raises TRY_AGAIN.
 */
using UnityEngine;

public class ExplodePlump : MonoBehaviour {
	
	public EventTypes eventTrigger;
	
	public Renderer[] targets;
	public GameObject[] targets2;
	public Transform[] targets3;
	
	public ParticleEmitter particles;
	private float timer;
	
	public static Transform PLUMP;
	
	public TrailRenderer trail;
	
	public void EventListener(EventTypes eventType){
		
		if( eventType == EventTypes.NONE ){
			return;
		}
		
		// timer stays 0 only until Update first runs, so the burst happens once.
		if( eventType == eventTrigger && timer == 0 ){
			
			rigidbody2D.isKinematic = true;
			
			enabled = true;
			
			particles.Emit();
			
			GameGUI.GAME_EVENT(EventTypes.BOLHA_OFF);
			GameGUI.GAME_EVENT(EventTypes.POWERUP_ESPINHOS_OFF);
			
			for( int i = 0 ; i< targets.Length ; ++i ) {
				
				targets[i].enabled = false;
				
			}
			
			trail.time = 0.2f;
			
			
			for( int i = 0 ; i< targets2.Length ; ++i ) {
				
				// targets2 and targets3 are parallel arrays; each copy spawns at its matching
				// transform, which is then hidden.
				GameObject porco = (GameObject) Instantiate(targets2[i], targets3[i].position, Quaternion.identity);
				
				porco.rigidbody2D.isKinematic = false;
				
				// Integer Range gives -8..7 and -5..4; subtracting half of gravity adds a push
				// against it.
				porco.rigidbody2D.velocity = new Vector2( Random.Range(-8, 8), Random.Range(-5, 5) ) - Physics2D.gravity*0.5f ;
				
				porco.rigidbody2D.angularVelocity = Random.Range(-14, 14);
				
				targets3[i].renderer.enabled = false;
				
			}
			
		}
		
		
	}
	
	
	// Use this for initialization
	void Awake () {
		PLUMP = transform;
		
		particles.gameObject.active = true;
	}
	
	void Start () {
		GameGUI.GAME_EVENT += new EventManager( EventListener );
		enabled = false;
	}
	
	// Update is called once per frame
	void Update () {
		timer+=Time.deltaTime;
		
		if( timer > 1 ){
			GameGUI.GAME_EVENT(EventTypes.TRY_AGAIN);
			enabled = false;
		}
	}
}
