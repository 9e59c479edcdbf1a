/*
 * A collectible that, once the player touches it, slides onto the player while shrinking, then
 * plays a bite sound, raises its events and destroys itself, leaving its particles on the player.
 * Candies whose eventMorde is SUJA_BOCA are counted into the shared nCandy at Start. Each one
 * eaten raises currentNCandy, and when that reaches nCandy, ABRE_TAMPA fires. Only these candies
 * also drift toward an object tagged magnet.
 */
using UnityEngine;

public class Candy : MonoBehaviour {
	
	public static int nCandy = 0;
	public EventTypes endEvent;
	public EventTypes eventMorde;
	public string audio = "mordida";
	Transform target;	
	Transform thisTransform;
	Wave wave;
	Transform particles;
	ParticleEmitter particleEmiter;
	float timer;
	bool isPlaying;
	public static int currentNCandy;
	
	bool magnet;
	float magnetSpeed;
	public AnimationCurve aceleracao;
	
	void Awake() {
		
	}
	
	void Start() {
		// Update stays off until a trigger picks a target.
		enabled = false;
		thisTransform = transform;
		wave = GetComponent<Wave>();
		particles = transform.GetChild(0);
		particleEmiter = particles.GetComponent<ParticleEmitter>();
		if(eventMorde == EventTypes.SUJA_BOCA) {
			nCandy++;
		}
	}
	

	void Update() {
		if(magnet == false) {
			thisTransform.position = Vector3.Lerp(thisTransform.position, new Vector3(target.position.x, target.position.y, thisTransform.position.z) + target.up*0.1f, Time.deltaTime*20);
			thisTransform.localScale = Vector3.Lerp(thisTransform.localScale, Vector3.zero, Time.deltaTime*5);
			// The sound and eventMorde fire once, after 0.2 seconds, and the candy is removed at
			// 0.25 seconds.
			if(timer > 0.2f && isPlaying == false){
				AudioManager.PLAY(transform, audio, 1);
				GameGUI.GAME_EVENT(eventMorde);
				isPlaying = true;
			}
			if(timer > 0.25f) {
				if(eventMorde == EventTypes.SUJA_BOCA) {
					currentNCandy++;
					if(currentNCandy >= nCandy) {
						GameGUI.GAME_EVENT(EventTypes.ABRE_TAMPA);
					}
				}
				GameGUI.GAME_EVENT(endEvent);
				// Reparenting the particle child keeps it alive after Destroy and lets it follow
				// the player.
				particles.parent = target;
				particleEmiter.emit = true;
				Destroy(gameObject);
			}
			timer += Time.deltaTime;
		} else {
			// In magnet mode the curve, read at the time since contact, gives the lerp fraction;
			// timer does not advance here, and touching the player later switches to the eating
			// branch.
			thisTransform.position = Vector3.Lerp(thisTransform.position, new Vector3(target.position.x, target.position.y, thisTransform.position.z) + target.up*0.1f, aceleracao.Evaluate(magnetSpeed));
			magnetSpeed += Time.deltaTime;
		}
	}
	
	void OnTriggerEnter2D(Collider2D other) {
        if (other.tag == "Player") {
            magnet = false;
            target = other.transform;
            enabled = true;
            wave.enabled = false;
        }
        if (other.tag == "magnet" && eventMorde == EventTypes.SUJA_BOCA) {
            magnet = true;
            target = other.transform;
            enabled = true;
            wave.enabled = false;
        }
	}
}
