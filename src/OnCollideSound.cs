/*
 * Spawns the collision sound prefab at the first contact point when the object bounces, meaning
 * its recent movement opposes its velocity, and has moved far enough.
 */
using UnityEngine;

public class OnCollideSound : MonoBehaviour {
	public GameObject collisionSoundPrefab;
	public float triggerMagnitude = 2.0f;
	public bool attachToMe = true;
	
	Vector3 lastPos;
	
	void FixedUpdate( ) {
		lastPos = Vector3.Lerp( lastPos, transform.position, Time.fixedDeltaTime*8.0f); // hack for better detection
		}
		
	void OnCollisionEnter2D( Collision2D collision) {
		if ( Vector3.Dot( (transform.position - lastPos).normalized, rigidbody2D.velocity.normalized ) < 0) { // if we're bouncing
			// triggerMagnitude is compared with the squared distance, so 2.0 means about 1.41
			// units.
			if ( (transform.position - lastPos).sqrMagnitude > triggerMagnitude ) {
					GameObject newGuy = ( GameObject)Instantiate( collisionSoundPrefab, collision.contacts[0].point, transform.rotation);
					
					if ( attachToMe ) {
						newGuy.transform.parent = transform;
						}
					}
			}
		}
}
