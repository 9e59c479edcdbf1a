/*
 * Makes this object a tappable target: a press whose ray hits this transform on canoMask plays
 * audioPop and sets ligado, so Update runs CanoAnimation, which scales angleParent along the
 * curves for one pass. At the end of that pass it raises the guiState event and, when autoDesativa
 * is set, deactivates the object and hides the renderer two levels down. eventTypeOpen and
 * eventTypeClose show and hide the object.
 */
using UnityEngine;

public class HitFXray : MonoBehaviour {
	public EventTypes eventTypeOpen;
	public EventTypes eventTypeClose;

	public bool autoDesativa;
	public bool iniciaDesativado;

	public HitCurve[] curves;
	public float speed;
	private Vector3 startScale;
	private float timer;

	public Transform angleParent;
	public Transform angleChildren;
	private float impactForce;
	public AudioSource audioPop;


	public LayerMask canoMask;
	public Camera cam;
	public EventTypes guiState;
	public bool ligado = false;
	void Awake () {
		// Subscribing in Awake matters because iniciaDesativado deactivates the object here, and
		// Start does not run on an inactive object, yet the open event must still reach it.
		GameGUI.GAME_EVENT += EventListener;
		startScale = angleParent.localScale;
		impactForce = 1;

		if(iniciaDesativado){
			gameObject.active = false;
			transform.GetChild(0).GetChild(0).renderer.enabled = false;
		}
	}
	
	void CanoAnimation(){
		timer += Time.deltaTime*speed;
		
		if(timer > 1){
			timer = 0;

			ligado = false;
			
			GameGUI.GAME_EVENT.Invoke(guiState);

			gameObject.active = (!autoDesativa);
			if(autoDesativa){
				transform.GetChild(0).GetChild(0).renderer.enabled = false;
			}
		}
		
		Vector3 eixos = Vector3.zero;
		for(int i=0;i<curves.Length;i++){
			eixos += curves[i].eixos * curves[i].curve.Evaluate(timer);
		}
		angleParent.localScale = startScale + eixos*impactForce;
	}

	void Update () {
		if(ligado){
			CanoAnimation();
		}
	
		if(Input.GetMouseButtonDown(0) || Input.touchCount > 0){
			// Only iPhone builds read each touch that began; other platforms use the mouse press
			// and its position.
			if(Application.platform == RuntimePlatform.IPhonePlayer){
				for(int i = 0;i<Input.touchCount;i++){

					
					// Only touches in their Began phase count, so holding a finger down does not
					// retrigger.
					if(Input.GetTouch(i).phase == TouchPhase.Began)
					{
						Vector3 worldpoint = cam.ScreenToWorldPoint(Input.GetTouch(i).position);
						
						RaycastHit tiro; 
						
						// The ray starts at the world point under the press and runs 100 units
						// along +z against canoMask.
						if(Physics.Raycast(worldpoint, Vector3.forward, out tiro, 100,canoMask) ){
							if(tiro.transform == transform){
								audioPop.Play();
								ligado = true;
							}
						}
					}
				}
			}else if(Input.GetMouseButtonDown(0)){

				Vector3 worldpoint = cam.ScreenToWorldPoint(Input.mousePosition);
				RaycastHit tiro; 
				
				if(Physics.Raycast(worldpoint, Vector3.forward, out tiro,100,canoMask) ){
					if(tiro.transform == transform){
						audioPop.Play();
						ligado = true;
					}
				}
			}
		}
	}
	
	public void EventListener (EventTypes eventType) {
		if(eventType == EventTypes.NONE)
			return;

		if(eventType == eventTypeOpen){
			gameObject.active = true;
			transform.GetChild(0).GetChild(0).renderer.enabled = true;
		}
		
		if(eventType == eventTypeClose){
			gameObject.active = false;
			transform.GetChild(0).GetChild(0).renderer.enabled = false;
		}
	}
}
