/*
 * Plays a curve-driven scale pulse on this transform each time eventTrigger arrives; Start
 * subscribes and disables the component until then. Each pass of the timer beyond 1 raises
 * endEvent, and loop restarts the pulse unless stopInTheEnd holds it at its last scale.
 */
using UnityEngine;

public class HitFXevent : MonoBehaviour {
	public HitCurve[] curves;
	public float speed;
	private Vector3 startScale;
	private float timer;
	public EventTypes eventTrigger;
	public EventTypes endEvent;
	public bool loop;
	public bool stopInTheEnd;
	
	private Transform thiTransform;

	public void EventListener (EventTypes eventType) {
		if(eventType == EventTypes.NONE)
			return;
		
		if(eventTrigger == eventType){
			timer = 0;
			enabled = true;
		}
	}

	// Use this for initialization
	void Start () {
		GameGUI.GAME_EVENT += EventListener;
		startScale = transform.localScale;
		thiTransform = transform;
		enabled = false;
	}
	
	// Update is called once per frame
	void Update () {
		timer += Time.deltaTime*speed;
		
		if(timer > 1){
			if(!stopInTheEnd)
				timer = 0;

			// The null check matters because scene changes clear GAME_EVENT.
			if(GameGUI.GAME_EVENT != null) GameGUI.GAME_EVENT.Invoke(endEvent);

			if(!loop || stopInTheEnd)
				enabled = false;
		}
		
		Vector3 eixos = Vector3.zero;
		for(int i=0;i<curves.Length;i++){
			eixos += curves[i].eixos * curves[i].curve.Evaluate(timer);
		}
		thiTransform.localScale = startScale + eixos;
	}
}
