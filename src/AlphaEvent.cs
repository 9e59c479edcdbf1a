/*
 * Shows the renderer on a trigger event, then shrinks this object from its start scale to zero and
 * hides it when done. A HIT event hides it and blocks later triggers.
 */
using UnityEngine;

public class AlphaEvent : MonoBehaviour {
	
	public EventTypes fadeInTrigger;
	public int state;
	
	public Renderer fade;
	public float fadeSpeed;
	private float fadeTimer;
	private Vector3 startScale;
	
	private bool block;
	
	
	public void EventListener(EventTypes eventType)
	{
		if (eventType == EventTypes.NONE) return;
		
		if(fadeInTrigger == eventType && !block){
			state = 1;
			fade.enabled = true;
			// Lerp clamps its factor to 0..1, so this negative start holds full scale for
			// 0.8/fadeSpeed seconds; fadeSpeed 2 gives a 0.4 s hold, then a 0.5 s shrink.
			fadeTimer = -0.8f;
		}
		
		if(eventType == EventTypes.HIT){
			fade.enabled = false;
			state = 0;
			block = true;
		}
	}
	// Use this for initialization
	void Start () {
		GameGUI.GAME_EVENT += EventListener;
		startScale = transform.localScale;
		fade.enabled = false;
	}
	
	bool SetFadeAlpha(float alpha)
	{
		fadeTimer += Time.deltaTime * fadeSpeed;
		transform.localScale = Vector3.Lerp(startScale, Vector3.zero, fadeTimer);
		return fadeTimer >= 1.0f;
	}
	
	// Update is called once per frame
	void Update () {
		switch(state)
        {
            case 0:
                break;

            case 1:
                if (SetFadeAlpha(0.0f))
				{
                	fade.enabled = false;
                    state = 0;
				}
                break;
            default:
                break;
		}
	
	}
	
}
