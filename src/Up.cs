/*
 * Each LateUpdate points the object's forward down the negative up axis of cam, or of the world
 * when cam is unset.
 */
using UnityEngine;

public class Up : MonoBehaviour {
	
	public Transform cam;
	


	// Use this for initialization
	void Start () {
	
	}
	
	
	void LateUpdate()
	{
		if(cam==null)
			this.transform.rotation = Quaternion.LookRotation(-Vector3.up,-Vector3.forward );
		else
			this.transform.rotation = Quaternion.LookRotation(-cam.up,-Vector3.forward );
	}
}
