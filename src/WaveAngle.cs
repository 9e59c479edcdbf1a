/*
 * Each frame resets the local rotation to its Start value, then rotates about eixo by a
 * sine-scaled angle; startTime is a phase given as a fraction of a full cycle.
 */
using UnityEngine;

public class WaveAngle : MonoBehaviour {
	public Vector3 eixo;
	public float speed;
	public float scale;
	public float startTime = 0;
	Quaternion startPos;
	
	void Start () {
		startPos = transform.localRotation;
		myTransform = transform; 
	}
	
	Transform myTransform;
	
	void Update () {
		myTransform.localRotation = startPos;
		myTransform.Rotate(eixo*Mathf.Sin((Time.time)*speed + (Mathf.PI*2)*startTime) * scale);
	}
}
