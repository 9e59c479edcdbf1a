/*
 * Turns screen swipes into gusts that push the panda's rigidbody. A drag longer than about 12.6
 * pixels from where the press began fires one gust, spawns a particle aligned with the swipe and
 * plays a random clip on the next audio source; a new press is needed for the next gust. A
 * frames-per-second count is also written to text once a second.
 */
using UnityEngine;

public class Wind : MonoBehaviour {
	
	public GameObject windParticle;
	public Camera cam;
	public Transform panda;
	public TextMesh text;
	Vector2 startTouch;
	bool reload = false;
	int windCount = 0;
	
	float frameCount = 0;
	float acumulador = 0;
	
	public AudioClip[] sons;
	public AudioSource[] tocador;
	
	int currentTocador = 0;

	// Use this for initialization
	void Start () {
		windCount = 10;
	}
	
	Vector2 currentTouch;
	// Update is called once per frame
	void Update () {
	
		
		int touchCount = 0;
		
		
		// On iPhone real touches are read; elsewhere the left mouse button stands in as a single
		// touch.
		if(Application.platform == RuntimePlatform.IPhonePlayer)
			touchCount = Input.touchCount;
		else
		{
			if(Input.GetMouseButton(0))
				touchCount = 1;
		}
		
		if(touchCount > 0)
		{
			if(Application.platform == RuntimePlatform.IPhonePlayer)
			{
				Touch touch = Input.GetTouch(0);
				if(touch.phase == TouchPhase.Began)
				{
					startTouch = touch.position;
					reload = true;
				}
				
				currentTouch = touch.position;
			
			}
			else {
				if(Input.GetMouseButtonDown(0))
				{
					startTouch = Input.mousePosition;
					reload = true;
				}
				
				currentTouch = Input.mousePosition;
			}
			
			if((startTouch - currentTouch).sqrMagnitude > 160 && reload == true)// mechendo na tela
			{
				Vector3 newPos =cam.ScreenPointToRay(new Vector3(currentTouch.x, currentTouch.y, 0f)).GetPoint(10);
				newPos.z =0;
				Instantiate(windParticle, panda.position, Quaternion.LookRotation(Vector3.forward, currentTouch-startTouch));
				
				reload = false;
				
				Vector3 windPos = (currentTouch - startTouch).normalized * 10f;//soprar o vento
				Vector3 currentVelocity = panda.rigidbody.velocity;
				
				// When falling and blowing upward, halving the downward speed first lets upward
				// gusts counter the fall more strongly.
				if(currentVelocity.y < 0 && windPos.y > 0)
					currentVelocity.y *= 0.5f;
				
				currentVelocity +=windPos;
				
				// Speed is capped at 14: a velocity of (12, 10) has magnitude about 15.6 and is
				// rescaled to length 14.
				if(currentVelocity.sqrMagnitude > 14*14)
					currentVelocity = currentVelocity.normalized * 14;
				
				panda.rigidbody.velocity = currentVelocity;
				
				windCount--;
				
				if(!tocador[currentTocador].isPlaying)
				{
					tocador[currentTocador].audio.clip = sons[Random.Range(0, sons.Length)];
					tocador[currentTocador].pitch = Random.Range(0.9f, 1.1f);
					tocador[currentTocador].volume = Random.Range(0, 0.3f);
					tocador[currentTocador].Play();
				}
				currentTocador++;
				if(currentTocador >= tocador.Length)
					currentTocador = 0;
			}
		
		}
		acumulador += Time.deltaTime;
		frameCount++;
		if(acumulador >= 1f)
		{
			acumulador = 0;
			text.text = "FPS: "+frameCount;
			frameCount = 0;
		}
		
		
	}
}
