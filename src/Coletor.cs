/*
 * Handles the player object's contacts: stars count eaten biscuits, power-ups grant spike
 * immunity, spikes and lasers raise a contact counter that Update turns into a HIT, and the end
 * pipe, once ABRE_TAMPA has opened it, pulls the object in and raises END_LEVEL. Outcomes travel
 * through GameGUI.GAME_EVENT, which this class both raises and listens to.
 */
using UnityEngine;

public class Coletor : MonoBehaviour {
	
	public ParticleEmitter particulasMola;
	
	public FaceManager faceManager;
	
	/// <summary>
	/// Set on entering an open end pipe; Update then plays the pipe animation every frame.
	/// </summary>
	bool nextLevel = false;
	
	Vector3 canofim;
	Vector3 canofimUp;
	
	/// <summary>
	/// Pipe offset countdown: from 1.5 at 4 per second it passes 0 after about 0.375 s, firing
	/// END_LEVEL once, and -1 after 0.625 s, deactivating the object.
	/// </summary>
	float canoDeslocamento = 1.5f;
	
	
	
	bool invencible = false;
	
	public void EventListener(EventTypes eventType){
		
		if( eventType == EventTypes.NONE ){
			return;
		}
		
		if( eventType == EventTypes.POWERUP_ESPINHOS_OFF ){
			invencible = false;
		}
		
		if( eventType == EventTypes.ABRE_TAMPA ){
			canoAtivo = true;
		}
		
		if( eventType == EventTypes.SAIU_DO_PAUSE ){
			// Resets the spike contact count, so contacts counted before the pause no longer
			// trigger a HIT in Update.
			noEspinho = 0;
		}
		
	}
	
	void OnTriggerEnter2D( Collider2D other){
		
		if( other.tag == "star" ) {
			
			GameGUI.GAME_EVENT(EventTypes.COME);
			GameGUI.GAME_EVENT(EventTypes.MORDE);
			
			// A missing key reads as 1, so the first star stores 2.
			int coleta = PlayerPrefs.GetInt("nbiscoitos", 1);
			
			PlayerPrefs.SetInt("nbiscoitos", coleta+1);
		}
		
		
		if( other.tag == "bolha" ) {
			GameGUI.GAME_EVENT(EventTypes.MORDE);
		}
		
		if( other.tag == "powerUpEspinhos" ) {
			GameGUI.GAME_EVENT(EventTypes.MORDE);
			invencible = true;
		}
		
		if( other.tag == "fim" && canoAtivo ) {
			
			AudioManager.PLAY(transform, "cano", 1f);
			
			rigidbody2D.isKinematic = true;
			
			nextLevel = true;
			
			canofim = other.transform.position;
			canofimUp = other.transform.up;
			
			GameGUI.GAME_EVENT(EventTypes.STOP_TIMER);
			GameGUI.GAME_EVENT(EventTypes.BOLHA_OFF);
			GameGUI.GAME_EVENT(EventTypes.POWERUP_ESPINHOS_OFF);
			
			
		}
		
		if( other.tag == "espinho" ){
			
			// Once a hit has disabled the script, later contacts are ignored.
			if(enabled){
				noEspinho++;
				if(!invencible){
					GameGUI.GAME_EVENT(EventTypes.HIT);
					enabled = false;
				}
			}
			
		}
		
		if( other.tag == "laser" ){
			
			if(enabled){
				noEspinho++;
				GameGUI.GAME_EVENT(EventTypes.HIT);
				enabled = false;
			}
			
		}
	}
	
	void OnTriggerExit2D( Collider2D other){
		
		if( other.tag == "espinho" ){
			noEspinho--;
		}
		
		if( other.tag == "laser" ){
			noEspinho--;
		}
	}
	
	int noEspinho = 0;
	
	// Use this for initialization
	void Start () {
		GameGUI.GAME_EVENT += new EventManager( EventListener );
	}
	
	bool jaChamouLevelFim = false;
	
	// Update is called once per frame
	void Update () {
		
		if(!invencible && noEspinho>0){
			GameGUI.GAME_EVENT(EventTypes.HIT);
			enabled = false;
		}
		
		if( nextLevel ) {
			
			transform.position = Vector3.Lerp(transform.position, new Vector3(canofim.x, canofim.y, transform.position.z) - canofimUp*Mathf.Clamp(canoDeslocamento, 0, 1.5f), Time.deltaTime*8f);
			transform.localScale = Vector3.Lerp(transform.localScale, Vector3.zero, Time.deltaTime*0.2f);
			
			canoDeslocamento-=Time.deltaTime * 4;
			
			if(canoDeslocamento < 0 && !jaChamouLevelFim ){
				GameGUI.GAME_EVENT(EventTypes.END_LEVEL);
				jaChamouLevelFim= true;
			}
			
			if(canoDeslocamento < -1 ){
				gameObject.active = false;
			}
			
		}
	}
	
	bool canoAtivo = false;
	
	void OnCollisionEnter2D( Collision2D collision ) {
		
		if( collision.transform.tag == "speedUp" ){
			
			GameGUI.GAME_EVENT(EventTypes.MOLA);
			
			particulasMola.Emit();
				
			// Keeps the direction but sets the speed to 14.
			rigidbody2D.velocity = rigidbody2D.velocity.normalized*14;
		}
		
	}
	
	
}
