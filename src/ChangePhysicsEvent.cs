using UnityEngine;

public class ChangePhysicsEvent : MonoBehaviour {

    public EventTypes eventTrigger;
	
	public PhysicsMaterial2D worldMaterial;
	public float friction;
	
	/// <summary>
	/// Only a matching event applies. It changes the friction of the shared 2D material, so every
	/// collider using it is affected.
	/// </summary>
	public void EventListener(EventTypes eventType) {
        if (eventType == EventTypes.NONE)
            return;
        if (eventTrigger == eventType) {
			worldMaterial.friction = friction;
        }
    }
	
	void Start () {
		GameGUI.GAME_EVENT += EventListener;
	}

	void Update () {

	}
}
