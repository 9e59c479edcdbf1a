using UnityEngine;

public class Cloud : MonoBehaviour {

    float speed;

	// Use this for initialization
	void Start () {
        speed = 0.02f;
	}
	
	// Update is called once per frame
	void Update () {
        // Drifts at 0.02 units per second in parent space. Past 0.7 it wraps to -0.7, so one
        // crossing takes 70 seconds.
        transform.localPosition += Vector3.right * Time.deltaTime * speed;
        if (transform.localPosition.x > 0.7f) {
            transform.localPosition = new Vector3(-0.7f, transform.localPosition.y, transform.localPosition.z);
        }
	}
}
