/*
 * Oscillates the object's local position along dir on a sine wave around its Start position, with
 * startTime as a phase offset. Broadcasting closeEvent through GameGUI.GAME_EVENT disables the
 * component, freezing it wherever it is.
 */
using UnityEngine;

public class Wave : MonoBehaviour {
	public Vector3 dir;
	public float speed;
	public float scale;
	public float startTime = 0;
	Vector3 startPos;
	
	public EventTypes closeEvent;
	
	void Start()
	{
		GameGUI.GAME_EVENT += new EventManager(EventListener);
		startPos = transform.localPosition;
		myTransform = transform;
	}
	
	void OnDestroy()
	{
		GameGUI.GAME_EVENT -= new EventManager(EventListener);
	}
	
	Transform myTransform;
	
	public void EventListener(EventTypes eventType)
	{
		
		
		
		if(eventType == EventTypes.NONE)
			return;
		
		if(eventType == closeEvent)
		{
			this.enabled = false;
		}
	

	}
	
	void Update () {
		myTransform.localPosition = startPos + dir * Mathf.Sin((Time.time)*speed + startTime) * scale;
	}
}
