/*
 * Restarts the "idle" animation on a trigger event until a HIT stops it and blocks further
 * triggers, and each frame shows the mesh only while the animation plays.
 */
using UnityEngine;

public class AnimationEvent : MonoBehaviour {
	
	public EventTypes trigger;
	public Renderer mesh;
	public Animation anim;
	
	/// <summary>
	/// Static, so it reflects whichever instance ran Update last.
	/// </summary>
	public static bool LINGUA_VISIVEL;
	
	public bool block;
	
	public void EventListener(EventTypes eventType)
	{
		if (eventType == EventTypes.NONE) return;
		
		if(trigger == eventType && !block)
		{
			anim.Stop();
			anim.Play("idle");
		}
		
		if(eventType == EventTypes.HIT){
			anim.Stop();
			block = true;
		}
		
	}
	void Start () {
		GameGUI.GAME_EVENT += EventListener;
		LINGUA_VISIVEL = false;
	}
	
	// Update is called once per frame
	void Update () {
		
		
		
		if(!anim.isPlaying){
			mesh.enabled = false;
			LINGUA_VISIVEL = false;
		} else {
			mesh.enabled = true;
			LINGUA_VISIVEL = true;
		}
	}
}
