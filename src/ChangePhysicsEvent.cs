using UnityEngine;

public class ChangePhysicsEvent : MonoBehaviour {

    public EventTypes eventTrigger;
	
	public PhysicMaterial worldMaterial;
	public float friction;
	
	/// <summary>
	/// Only a matching event applies. It changes both frictions on the shared material, so every
	/// collider using it is affected.
	/// </summary>
	public void EventListener(EventTypes eventType) {
        if (eventType == EventTypes.NONE)
            return;
        if (eventTrigger == eventType) {
			worldMaterial.dynamicFriction = friction;
			worldMaterial.staticFriction = friction; 
        }
    }
	
	void Start () {
		GameGUI.GAME_EVENT += EventListener;
	}

	void Update () {

	}
}
