using UnityEngine;

public class ViewportManager : MonoBehaviour {
	
	public Camera CAM;

	// Use this for initialization
	void Start () {
		
		// Overwrites any inspector value, and is null without a Camera here.
		CAM = transform.GetComponent<Camera>();
	}
}
