/*
 * Loads both sliders from PlayerPrefs with AudioManager's defaults, applies them on Start, and
 * forwards each slider change; AudioManager.Awake must already have set its delegates.
 */
using UnityEngine;

public class AudioVolume : MonoBehaviour {

	public UISlider music;
	public UISlider Fx;
	
	
	void Start () {
		music.value = PlayerPrefs.GetFloat("musicVolume", 0.3f);
		Fx.value = PlayerPrefs.GetFloat("FXvolume", 1f);
		
		AudioManager.SET_FX_VOLUME(Fx.value);
		AudioManager.SET_MUSIC_VOLUME(music.value);
	}
	
	public void OnSliderChangeMusic()
	{
		AudioManager.SET_MUSIC_VOLUME(music.value);
		PlayerPrefs.SetFloat("musicVolume", music.value);
	}
	
	public void OnSliderChangeSound()
	{
		AudioManager.SET_FX_VOLUME(Fx.value);
		PlayerPrefs.SetFloat("FXvolume", Fx.value);
	}
	
}
