/*
 * Scales a window open and shut in response to game events. Awake subscribes to
 * GameGUI.GAME_EVENT, saves the starting scale and deactivates the object and its children;
 * eventTypeOpen reactivates them and starts growing, and a matching EventGroup starts shrinking
 * and rebroadcasts its follow-up event once the window is small.
 */
using UnityEngine;

[System.Serializable]
public class EventGroup
{
	public EventTypes eventTypeClose;
	public EventTypes eventTypeWhenClose;
}

public class WinManager : MonoBehaviour {
	
	public EventTypes eventTypeOpen;
	public EventGroup[] eventTypeClose;
	
	EventTypes eventTypeWhenClose;
	Vector3 startScale;
	
	public void EventListener(EventTypes eventType)
	{
		if(eventType == EventTypes.NONE)
			return;
		
		if(eventType == eventTypeOpen)
		{
			gameObject.active = true;
			transform.localScale = Vector3.zero;
			opening=true;
			
			for(int i=0; i< go.Length; i++)
			{
				go[i].gameObject.active = true;
			}
		
		}
		
		// When several groups match, the last one in the array decides the follow-up event.
		for(int i =0; i < eventTypeClose.Length; i++)
		{
			if(eventType == eventTypeClose[i].eventTypeClose)
			{
				opening=false;
				eventTypeWhenClose = eventTypeClose[i].eventTypeWhenClose;
			}
		}
	}
	
	
	Transform[] go;
	void Awake()
	{
		GameGUI.GAME_EVENT += new EventManager(EventListener);
		startScale= transform.localScale;
		gameObject.active = false;
		go = transform.GetComponentsInChildren<Transform>();
	
		
		for(int i=0; i< go.Length; i++)
		{
			go[i].gameObject.active = false;
		}
	}


	bool opening;
	float closeWinSpeed = 0;
	float openWinSpeed = 0;
	void Update () {
		if(opening)
		{
			transform.localScale = Vector3.Lerp(Vector3.zero, startScale, openWinSpeed);
			closeWinSpeed = 0;
			// Growth rate stays 3 per second until openWinSpeed passes 0.625, then falls toward
			// zero as it nears 1, easing the window into its full scale.
			openWinSpeed += Time.deltaTime * (3 - Mathf.Clamp(openWinSpeed*8 - 5, 0, 3));
			
			if(transform.localScale.x > 0.15f)
			{
				gameObject.active = true;
			}
		}
		else {
			
			closeWinSpeed += Time.deltaTime*3;
			openWinSpeed = 0;
			transform.localScale = Vector3.Lerp(startScale, Vector3.zero, closeWinSpeed);
			
			if(transform.localScale.x < 0.15f)
			{
				gameObject.active = false;
				GameGUI.GAME_EVENT(eventTypeWhenClose);
				
				for(int i=0; i< go.Length; i++)
				{
					go[i].gameObject.active = false;
				}
			}	
		}
		
	}
}
