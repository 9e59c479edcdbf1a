/*
 * Makes this object a level-select button: a click, or on iPhone a new touch, whose raycast hits
 * its own collider plays a pop, starts the menu fade and turns on a curve-driven scale pulse. When
 * the pulse timer passes 1, GameGUI's event and start flags are cleared and the scene named
 * levelName loads.
 */
using UnityEngine;

public class HitFXraySelectLevel : MonoBehaviour {
	public HitCurve[] curves;
	public float speed;
	Vector3 startScale;
	float timer;
	float impactForce;
	public AudioSource audioPop;
	
	public LayerMask canoMask;
	public Camera cam;
	public string levelName;
	public bool ligado;
	
	// Use this for initialization
	void Awake () {
		startScale = transform.localScale;
		impactForce = 1;
	}
	
	void CanoAnimation(){
		// With speed 2 the timer passes 1 after about half a second, which matches the speed given
		// to the fade.
		timer += Time.deltaTime*speed;
		if(timer>1){
			
			timer = 0;
			ligado = false;
			GameGUI.GAME_EVENT = null;
			GameGUI.LEVEL_STARTED = false;
			FadeMenu.NEXTLEVEL(1);
			GameGUI.GAME_EVENT = null;
			
			Application.LoadLevel(levelName);
		}
		Vector3 addScale = Vector3.zero;
		for(int i=0; i<curves.Length; i++){
			addScale += curves[i].eixos * curves[i].curve.Evaluate(timer);
		}
		transform.localScale = startScale + addScale*impactForce;
	}
	
	// Update is called once per frame
	void Update () {
		
		if(ligado) CanoAnimation();
		
		if(Input.GetMouseButtonDown(0) || Input.touchCount>0){
			if(!ligado){
				if(Application.platform == RuntimePlatform.IPhonePlayer){
					for (int i = 0; i < Input.touchCount; i++) {
						if(Input.GetTouch(i).phase == TouchPhase.Began){
							Vector3 mousePos = cam.ScreenToWorldPoint(Input.GetTouch(i).position);
							RaycastHit hit;
							// The ray starts at the touch's world point and runs along +z for 100
							// units, and only a hit on this very transform counts.
							if(Physics.Raycast(mousePos, Vector3.forward, out hit,100, canoMask) && hit.transform == this.transform){
								audioPop.Play();
								ligado = true;
								FadeMenu.FADEOUT(speed);
							}
						}
					}
				}else{
					Vector3 mousePos = cam.ScreenToWorldPoint(Input.mousePosition);
					RaycastHit hit;
					if(Physics.Raycast(mousePos, Vector3.forward, out hit,100, canoMask) && hit.transform == this.transform){
						audioPop.Play();
						ligado = true;
						FadeMenu.FADEOUT(speed);
					}
				}
				
			}
		}
	}
}
