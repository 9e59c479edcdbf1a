/*
 * Slides an object back into its resting local position when a chosen game event is broadcast.
 * Start offsets it by deslocation, subscribes to GameGUI.GAME_EVENT and disables itself until
 * EventListener sees the matching event.
 */
using UnityEngine;

public class TranslateEvent : MonoBehaviour {
	
	
	public EventTypes eventTrigger;
	public Vector3 deslocation;
	private float progress;
	private Vector3 startPosition;
	private Vector3 deslocationPosition;
	public bool autoDestroy;
	
	public void EventListener(EventTypes eventType)
	{
		
		if(eventType == EventTypes.NONE)
			return;
		
		if(eventTrigger == eventType)
		{
	
			this.enabled  = true;
		}
	}
	
	// Use this for initialization
	void Start () {
		startPosition = transform.localPosition;
		transform.localPosition += deslocation;
		deslocationPosition = transform.localPosition;
		GameGUI.GAME_EVENT += new EventManager(EventListener);
		this.enabled = false;
	}
	
	void OnDestroy () {
		GameGUI.GAME_EVENT -= new EventManager(EventListener);
	}
	
	// Update is called once per frame
	void Update () {
	
		// Doubling deltaTime makes the slide last 0.5 seconds; progress is never reset, so later
		// triggers jump straight to the end.
		progress += Time.deltaTime * 2;
		if(progress < 1)
		{
			transform.localPosition = Vector3.Lerp(deslocationPosition,startPosition, progress);
		}
		else {
			transform.localPosition = startPosition;
			
			if(autoDestroy)				
				Destroy(this.gameObject);
			
			this.enabled = false;
		}
	}
}
