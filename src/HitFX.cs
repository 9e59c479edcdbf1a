/*
 * Squashes and stretches angleParent after a hit: a collision with a targetTag object while idle
 * plays an impact sound and enables Update, which adds the curves' weighted axes to the starting
 * scale until the timer passes 1. Hits on other untagged objects, except one named Tabua, only
 * play a quieter metal sound.
 */
using UnityEngine;

public class HitFX : MonoBehaviour {
	public HitCurve[] curves;
	public float speed;
	private Vector3 startScale;
	private float timer;

	public string targetTag;

	public Transform angleParent;
	public Transform angleChildren;
	public bool relativeToImpact = false;
	public bool relativeToImpactForce = false;
	private float impactForce;

	// Use this for initialization
	void Start () {
		startScale = angleParent.localScale;
		impactForce = 1;
	}
	
	// Update is called once per frame
	void Update () {
		timer += Time.deltaTime*speed;

		if(timer > 1){
			timer = 0;
			enabled = false;
		}

		Vector3 eixos = Vector3.zero;
		for(int i=0;i<curves.Length;i++){
			eixos += curves[i].eixos * curves[i].curve.Evaluate(timer);
		}
		angleParent.localScale = startScale + eixos*impactForce;
	}

	void OnCollisionEnter2D(Collision2D collision){
		if(timer == 0){
			if(collision.transform.tag == targetTag){
				// Detaching angleChildren while angleParent turns keeps the child's orientation,
				// and re-parenting then lets it follow the scale.
				angleChildren.parent = transform;
				if(relativeToImpact){
					angleParent.rotation = Quaternion.LookRotation(Vector3.forward,new Vector3(collision.contacts[0].point.x, collision.contacts[0].point.y,transform.position.z)-transform.position);
				}
				if(relativeToImpactForce){
					// Relative speed 5 gives 0.75 and a volume of 0.5625; speed 10 clamps to 1.2
					// and the volume to 1.
					impactForce = collision.relativeVelocity.magnitude*.15f;
					impactForce = Mathf.Clamp(impactForce,0,1.2f);
				}
				AudioManager.PLAY(transform,"impact",Mathf.Clamp(impactForce*impactForce * 1,0,1f));
				angleChildren.parent = angleParent;
				enabled = true;
			}else if(collision.transform.tag == "Untagged" && collision.transform.name != "Tabua"){
				if(relativeToImpactForce){
					impactForce = collision.relativeVelocity.magnitude*.15f;
					impactForce = Mathf.Clamp(impactForce,0,1.2f);
				}
				AudioManager.PLAY(transform,"metal",Mathf.Clamp(impactForce*impactForce * .2f,0,1f));
			}
		}
	}
}
