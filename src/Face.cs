/*
 * Serializable record mapping an event to eye and mouth frames, duration and priority.
 */
using UnityEngine;

[System.Serializable()]
public class Face {

	public string name;
	
	public int eye;
	public int mouth;
	
	public float duration;
	
	public EventTypes eventType;
	
	public int priority;
	
}
