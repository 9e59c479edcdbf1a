using UnityEngine;

public class LevelMenu : MonoBehaviour {
	// Use this for initialization
	void Start () {
		// Shows the build index of the loaded scene, so the label follows the scene order in the
		// build settings.
		GetComponent<TextMesh>().text = ""+Application.loadedLevel;
	}
}
