using UnityEngine;

public class IpadWin : MonoBehaviour {

	// Use this for initialization
	void Start () {
		// Keeps depth but centres in x and y. Screens wider than 1000 pixels get 80% scale.
		transform.localPosition = new Vector3(0, 0, transform.localPosition.z);
		if(Screen.width > 1000){
			transform.localScale = new Vector3(0.8f, 0.8f, 0.8f);
		}
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
