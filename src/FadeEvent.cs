using UnityEngine;

/// <summary>
/// Fades a renderer to black on one game event and back to clear on another, driven by state in
/// Update.
/// </summary>
public class FadeEvent : MonoBehaviour {
	public EventTypes fadeInTrigger;
	public EventTypes fadeOutTrigger;
	public int state;//1 == fadein, 2 == fadeout;
	public Renderer fade;
	public float fadeSpeed;
	private float fadeTimer;
	private float fadeLastAlpha;

	public void EventListener(EventTypes eventType){
		if(eventType == EventTypes.NONE)
			return;

		if(fadeInTrigger == eventType){
			state = 1;
			fadeTimer = 0;
			fade.enabled = true;
		}else if(fadeOutTrigger == eventType){
			state = 2;
			fadeTimer = 0;
		}
	}
	// Use this for initialization
	void Start () {
		GameGUI.GAME_EVENT += EventListener;
	}
	
	private bool SetFadeAlpha(float alpha){
		fadeTimer += Time.deltaTime * fadeSpeed;
		// Lerps from the alpha reached by the last finished fade; each trigger starts fadeTimer
		// from 0.
		fade.material.color = Color.Lerp(new Color(0,0,0,fadeLastAlpha), new Color(0,0,0,alpha), fadeTimer);
		return fadeTimer >= 1;
	}

	// Update is called once per frame
	void Update () {
		switch(state){
		
		case 1:
			if(SetFadeAlpha(1)){
				fadeLastAlpha = 1;
				state = 0;
			}
			break;
		case 2:
			if(SetFadeAlpha(0)){
				// The renderer is hidden only once fully clear, so it keeps blocking the view
				// while fading out.
				fade.enabled = false;
				fadeLastAlpha = 0;
				state = 0;
			}
			break;
		}
	}
}
