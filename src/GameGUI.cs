/*
 * Runs one level's screen around the static GAME_EVENT delegate: button methods raise events, and
 * EventListener, subscribed in Start, turns them into state, scores, saved records and ads. Each
 * frame Update refreshes the labels, steps a fade state machine, then calls RunTimer. START fades
 * the overlay to clear, while TRY_AGAIN, passarFase and SELECT_LEVEL fade to black, clear the
 * shared statics and load a scene. Within this class only a PAUSE_CLOSED event arriving after
 * START clears TIMER_PAUSED, so the clock waits until then.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using ChartboostSDK;

public class GameGUI : MonoBehaviour {
	public static bool AUDIO_ON = true;
	public static bool MUSIC_ON = true;
	enum GUIstate{
		END, START, MENU, NONE, TRY_AGAIN,SELECT_LEVEL, passarFase
	}
	/// <summary>
	/// Invoked here without a null check; the scene-changing states set it to null so no handler
	/// from this scene stays attached.
	/// </summary>
	public static  EventManager GAME_EVENT;
	public static bool LEVEL_STARTED;

	public void Pause(){
		GAME_EVENT.Invoke(EventTypes.PAUSE);
	}

	public void PauseOFF(){
		GAME_EVENT.Invoke(EventTypes.PAUSE_CLOSED);
	}

	public void Reset(){
		GAME_EVENT.Invoke(EventTypes.TRY_AGAIN);
	}

	public void Menu(){
		GAME_EVENT.Invoke(EventTypes.SELECT_LEVEL);
	}
	public void NextLevel(){
		GAME_EVENT.Invoke(EventTypes.PASSAR_FASE);
	}

	public void Rate(){
		FlurryAnalytics.logEvent("Rate",false);//Parâmetros: (eventName,Timed)
		EtceteraBinding.askForReview(1, 2f, "Do you like this game?",
		                            "Please review the game if you do!", "YOUR_APP_STORE_ID");
	}
	bool lastSecondsOk;

	public void EventListener(EventTypes eventType){
		if(eventType == EventTypes.NONE)
			return;

		switch(eventType){
		
		case EventTypes.START:
			LEVEL_STARTED = true;
			break;
		
		case EventTypes.END_LEVEL:
			// The remaining seconds become the result: 45.3 seconds left later saves a highscore
			// of 453 and a star count from the rank thresholds.
			targetPoints = levelTimer;
			NGUITools.SetActive(endLevelWin,true);
			endLevelWin.gameObject.GetComponent<UITweener>().enabled = true;
			endLevelWin.gameObject.GetComponent<UITweener>().ResetToBeginning();
			endLevelWin.gameObject.GetComponent<UITweener>().PlayForward();
			
			// Invoke calls by method name, so SomCoins and the ShowStar methods must keep their
			// names; the delays stagger the coin sound and the three stars.
			Invoke("SomCoins",0.5f);
			
			// Finishing earns one star and each threshold reached adds one: with rank1 30, rank2
			// 60, rank3 90 and 65 seconds left, 3 is stored.
			int starNumber =1;
			
			if(targetPoints>=rank1){
				Invoke("ShowStar1",1.7f);
				starNumber++;
			}
			
			if(targetPoints>=rank2){
				Invoke("ShowStar2",2.2f);
				starNumber++;
			}
			
			if(targetPoints >= rank3){
				Invoke("ShowStar3",2.7f);
				starNumber++;
			}
			
			// Keyed by scene name; GetInt gives 0 for a missing key, so the first finish always
			// saves and later ones only raise the count.
			if(PlayerPrefs.GetInt(Application.loadedLevelName) < starNumber)
				PlayerPrefs.SetInt(Application.loadedLevelName,starNumber);
			
			if(PlayerPrefs.GetInt(Application.loadedLevelName+"highscores") < (int)(targetPoints*10)){
				PlayerPrefs.SetInt(Application.loadedLevelName+"highscores",(int)(targetPoints*10));
				NGUITools.SetActive(NEWscore,true);
			}
			
								highscoreLabel.text = ""+ PlayerPrefs.GetInt(Application.loadedLevelName+"highscores");
			
			//Enviar os dados para a analytics.
			Dictionary<string, string> eventos = new Dictionary<string, string>();
			eventos.Add(Application.loadedLevelName, highscoreLabel.text);
			FlurryAnalytics.logEventWithParameters("gameOver",eventos,false);
			
			Rate();
			// Ads run only when the removeads key is 0 or absent, and each scene name picks its
			// set: Level1 gets none, Level2 only the AdBinding banner with true, Level3 the banner
			// with false plus the interstitial.
			if(PlayerPrefs.GetInt("removeads",0) == 0){
				if(Application.loadedLevelName != "Level1" && Application.loadedLevelName != "Level2" && Application.loadedLevelName != "Level3"){
					AdMobBinding.createBanner("YOUR_ADMOB_BANNER_ID",AdMobBannerType.SmartBannerLandscape,AdMobAdPosition.TopCenter);
				}
				if(Application.loadedLevelName == "Level3")
					AdBinding.createAdBanner(false);

				if(Application.loadedLevelName != "Level1" && Application.loadedLevelName != "Level3" 
				   && Application.loadedLevelName != "Level4" && Application.loadedLevelName != "Level5" 
				   && (Application.loadedLevelName != "Level7") )
					AdBinding.createAdBanner(true);
				
				if(Application.loadedLevelName != "Level1" && Application.loadedLevelName != "Level2")
					Chartboost.showInterstitial(CBLocation.Default);
			}
			guiState= GUIstate.END;
			break;
			
		case EventTypes.TRY_AGAIN:
			guiState= GUIstate.TRY_AGAIN;
			break;
		case EventTypes.SOM_OFF:
			AUDIO_ON = false;
			break;
		case EventTypes.SOM_ON:
			AUDIO_ON = true;
			break;
		case EventTypes.MUSIC_OFF:
			MUSIC_ON = false;
			break;
		case EventTypes.MUSIC_ON:
			MUSIC_ON = true;
			break;
		

		case EventTypes.PAUSE:
			// These nested invokes reach every listener, this one included, so other listeners
			// receive the current sound and music settings; here they only reassign the same
			// values.
			TIMER_PAUSED = true;
			
			if(AUDIO_ON){
				GAME_EVENT.Invoke(EventTypes.SOM_ON);
			}else{
				GAME_EVENT.Invoke(EventTypes.SOM_OFF);
			}
			
			if(MUSIC_ON){
				GAME_EVENT.Invoke(EventTypes.MUSIC_ON);
			}else{
				GAME_EVENT.Invoke(EventTypes.MUSIC_OFF);
			}
			
			break;
			
		case EventTypes.COME:
			score+=100;
			break;
			
		case EventTypes.PAUSE_CLOSED:
			if(LEVEL_STARTED)
				TIMER_PAUSED = false;
			break;
		case EventTypes.STOP_TIMER:
			TIMER_PAUSED = true;
			break;
		case EventTypes.SELECT_LEVEL:
			guiState = GUIstate.SELECT_LEVEL;
			break;
		case EventTypes.PASSAR_FASE:
			guiState = GUIstate.passarFase;
			break;
			}
	}

	public UITexture fade;
	float fadeSpeed = 8;
	float fadeTimer;
	float fadeLastAlpha;
	float levelTimer;
	/// <summary>
	/// The negative start holds the END count at 0 for 0.625 seconds at 0.8 per second, since Lerp
	/// clamps its factor.
	/// </summary>
	float scoreTimer = -.5f;

	public static bool TIMER_PAUSED;
	public UILabel timeLabel;
	public UILabel bonustimeLabel;
	public UILabel scoreLabel;
	public UILabel highscoreLabel;
	public static int score = 0;

	float pontos;
	float targetPoints;
	GUIstate guiState;

	/// <summary>
	/// Moves the overlay from fadeLastAlpha toward alpha and returns true once fadeTimer reaches 1;
	/// callers then store the reached alpha, and NONE zeroes the timer.
	/// </summary>
	private bool SetFadeAlpha(float alpha){
		NGUITools.SetActive(fade.gameObject,true);//não sei se isso funciona
		fadeTimer += Time.deltaTime * fadeSpeed;
		fade.color = Color.Lerp(new Color(0,0,0,fadeLastAlpha), new Color(0,0,0,alpha), fadeTimer);
		return fadeTimer >= 1;
	}

	void Update(){

		//Print Screen
		if(Input.GetKeyDown(KeyCode.V)){
			Application.CaptureScreenshot("screen"+UnityEngine.Random.Range(0,50000)+".png");
		}
		
		TimeSpan time = TimeSpan.FromSeconds(levelTimer);
		
		timeLabel.text= "" + string.Format("{0:D2}:{1:D2}", time.Minutes, time.Seconds);
		bonustimeLabel.text= "" + string.Format("{0:D2}:{1:D2}", time.Minutes, time.Seconds);
		scoreLabel.text = "" + (int)(pontos);
		gingerbreads.text = Candy.currentNCandy + "/" + Candy.nCandy;


		switch(guiState){
		
		case GUIstate.START:
			if(SetFadeAlpha(0)){
				fadeSpeed = 2;
				fadeLastAlpha = 0;
				guiState = GUIstate.NONE;
				NGUITools.SetActive(fade.gameObject,false);

				GAME_EVENT.Invoke(EventTypes.FADE_COMPLETED);
			}
			break;
		
		case GUIstate.END:
			// Score climbs from 0 to targetPoints times 10 while the clock drains from
			// targetPoints to 0: 45 seconds left ends with 450 shown and 00:00.
			pontos = Mathf.Lerp(0,targetPoints,scoreTimer)*10;
			levelTimer = Mathf.Lerp(targetPoints,0,scoreTimer);
			scoreTimer += Time.deltaTime * .8f;
			break;
			
		case GUIstate.TRY_AGAIN:
			if(SetFadeAlpha(1)){
				fadeLastAlpha = 1;

				// Clearing the delegate and static candy counters keeps this scene's handlers and
				// counts out of the next one.
				GAME_EVENT = null;
				LEVEL_STARTED = false;
				
				Candy.nCandy = 0;
				Candy.currentNCandy = 0;
				
				Application.LoadLevel(Application.loadedLevel);
				
			}
			break;
			
		case GUIstate.passarFase:
			if(SetFadeAlpha(1)){
				fadeLastAlpha = 1;
				
				GAME_EVENT = null;
				LEVEL_STARTED = false;
				
				Candy.nCandy = 0;
				Candy.currentNCandy = 0;
				
				Application.LoadLevel(Application.loadedLevel+1);
				
			}
			break;
			
		case GUIstate.SELECT_LEVEL:
			if(SetFadeAlpha(1)){
				fadeLastAlpha = 1;
				
				GAME_EVENT = null;
				LEVEL_STARTED = false;
				
				Candy.nCandy = 0;
				Candy.currentNCandy = 0;
				
				// Build indices below 10 return to Menu, 10 to 18 to Menu 1, and the rest to Menu
				// 2; index 12 loads Menu 1.
				if(Application.loadedLevel< 10){
					Application.LoadLevel("Menu");
				}else if(Application.loadedLevel < 19){
					Application.LoadLevel("Menu 1");
				}else{
					Application.LoadLevel("Menu 2");
				}
				
			}
			break;
		
		case GUIstate.MENU:
			break;
			
		case GUIstate.NONE:
			fadeTimer = 0;
			break;
		}
		
		RunTimer();
	}
	
	/// <summary>
	/// Counts down only while unpaused: below 10 seconds it raises LAST_SECONDS once, and below 0
	/// it raises HIT then TIME_OVER and pauses itself, which keeps those from repeating next frame.
	/// </summary>
	private void RunTimer(){
		if(!TIMER_PAUSED){
			levelTimer -= Time.deltaTime;
			if(levelTimer < 10 && !lastSecondsOk){
				GAME_EVENT.Invoke(EventTypes.LAST_SECONDS);
				lastSecondsOk = true;
			}
			if(levelTimer < 0)	{	
				GAME_EVENT.Invoke(EventTypes.HIT);
				GAME_EVENT.Invoke(EventTypes.TIME_OVER);
				TIMER_PAUSED = true;
				if(Timesup.SHOW_TIMESUP != null) Timesup.SHOW_TIMESUP();
			}
		}
	}

	void Start () {
		AdMobBinding.destroyBanner();
		AdBinding.destroyAdBanner();
		Application.targetFrameRate = 60;
		
		AudioManager.PLAY(transform,"music",1).loop = true;
		
		GAME_EVENT += EventListener;
		
		// fadeLastAlpha 1 makes the level open black and fade to clear; the clock waits paused at
		// 120 seconds.
		guiState = GUIstate.START;
		fadeTimer = 0;
		
		fadeSpeed = 2;
		fadeLastAlpha = 1;
		TIMER_PAUSED = true;

		levelTimer = 120;
	}

	//pontuacao
	public GameObject endLevelWin;
	public GameObject star1;
	public GameObject star2;
	public GameObject star3;

	public ParticleEmitter starP1;
	public ParticleEmitter starP2;
	public ParticleEmitter starP3;
	
	public GameObject NEWscore;
	
	//quantidade de tempo restante pra ganhar as estrelas
	public float rank1;
	public float rank2;
	public float rank3;
	//fim pontuacao
	
	//Display do candy;
	public UILabel gingerbreads;
	
	private void SomCoins(){
		AudioManager.PLAY(transform,"coins",1);
	}
	
	void ShowStar1(){
		AudioManager.PLAY(transform,"star",1);

		starP1.Emit();
		NGUITools.SetActive(star1,true);
		star1.gameObject.GetComponent<UITweener>().enabled = true;
		star1.gameObject.GetComponent<UITweener>().ResetToBeginning();
		star1.gameObject.GetComponent<UITweener>().PlayForward();
	}
	void ShowStar2(){
		AudioManager.PLAY(transform,"star",1);
		
		starP2.Emit();
		NGUITools.SetActive(star2,true);
		star2.gameObject.GetComponent<UITweener>().enabled = true;
		star2.gameObject.GetComponent<UITweener>().ResetToBeginning();
		star2.gameObject.GetComponent<UITweener>().PlayForward();
	}
	void ShowStar3(){
		AudioManager.PLAY(transform,"star",1);
		
		starP3.Emit();
		NGUITools.SetActive(star3,true);
		star3.gameObject.GetComponent<UITweener>().enabled = true;
		star3.gameObject.GetComponent<UITweener>().ResetToBeginning();
		star3.gameObject.GetComponent<UITweener>().PlayForward();
	}
}
