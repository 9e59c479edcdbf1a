/*
 * Stretches the object's local x position at Start by how far the screen aspect differs from 4:3,
 * damped by 0.9.
 */
using UnityEngine;

public class UIaspectCorrection : MonoBehaviour {
	


	// Use this for initialization
	void Start () {
	
		float originalRatio = 1.3333f;
		float myRatio = Screen.width/(float)Screen.height;
		
		Vector3 myPosition = transform.localPosition;
		
		myPosition.x = myPosition.x * (1 + (myRatio - originalRatio) * 0.9f);
		
		transform.localPosition = myPosition;
	}

}
