using UnityEngine;

public class AudioFalow : MonoBehaviour {
	
	public Transform target;
	private Transform myTransform;
	// Use this for initialization
	void Start () {
		myTransform = transform;
	}
	
	// Update is called once per frame
	void LateUpdate () {
		if(target != null){
			myTransform.position = target.position;
		}
	}
}
