using UnityEngine;

public class ChangeLevel : MonoBehaviour {

    public string nextLevel;
    
	
	/// <summary>
	/// Loads nextLevel as soon as this object starts, so a scene holding it only redirects.
	/// </summary>
	void Start () {        
        Application.LoadLevel(nextLevel);
	}
	
	// Update is called once per frame
	void Update () {

	}
}
