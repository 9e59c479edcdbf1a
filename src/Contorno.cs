using UnityEngine;

[ExecuteInEditMode()]
public class Contorno : MonoBehaviour {

	TextMesh pai;
	TextMesh filho;
	
	// Use this for initialization
	void Start () {
		pai = transform.parent.GetComponent<TextMesh>();
		filho = transform.GetComponent<TextMesh>();
	}
	
	// Update is called once per frame
	void Update () {
		// Copies the parent's text every frame, also in the editor, so an outline mesh stays in
		// sync.
		filho.text = pai.text;
	}
}
