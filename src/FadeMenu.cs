/*
 * Fades a black full-screen renderer from opaque to clear at start, then disables itself; FadeOut,
 * reached through the static FADEOUT or NEXTLEVEL delegates, re-enables it to fade back to black.
 */
using UnityEngine;
public class FadeMenu : MonoBehaviour {
	public Renderer fade;
	public AudioSource musicBKG;
	private float fadeTimer;
	public static FadeMenuHandler FADEOUT;
	public static FadeMenuHandler NEXTLEVEL;
	private bool stateOut;
	public float speed;

	void Start () {
		musicBKG.Play();
		fade.enabled = true;
		FADEOUT =new FadeMenuHandler(FadeOut);
		NEXTLEVEL =new FadeMenuHandler(FadeOut);
		stateOut = false;
	}

	void FadeOut(float targetspeed){
		enabled = true;

		fade.enabled = true;
		stateOut = true;
		speed = targetspeed;
	}

	void Update(){
		// Color.Lerp clamps its factor, so a timer below 0 holds full black.
		fade.material.color = Color.Lerp(new Color(0,0,0,1), new Color(0,0,0,0), fadeTimer);

		if(!stateOut){
			fadeTimer += Time.deltaTime * speed;
		}else{
			fadeTimer -= Time.deltaTime * speed;
		}

		if(fadeTimer > 1){
			fadeTimer = 1f;
			enabled = false;
			fade.enabled = false;
		}
	}
}
