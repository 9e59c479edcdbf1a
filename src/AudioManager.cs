/*
 * Plays clips by id through a fixed pool of AudioSources built in Awake, each on a child object
 * whose AudioFalow keeps it on the caller's transform. Awake also builds the id table and
 * publishes Play and both volume setters as static delegates, so it must run before other scripts
 * call them. Each source keeps its base volume and type so the setters can rescale it.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class AudioManagerClip{
	public string id;
	public AudioClip clip;
	public AudioType audioType;
	
}
public class MyAudioSource{
	public AudioSource source;
	public AudioFalow audioFalow;
	public AudioType audioType;
	public float baseVolume;
}
public class AudioManager : MonoBehaviour {
	
	
	public AudioManagerClip[] audioClips;
	private Hashtable audioIDsHash;
	
	/// <summary>
	/// Pool size; at most this many clips sound at once, since Play reuses a source when all are
	/// busy.
	/// </summary>
	public int bufferSize = 12;
	
	private MyAudioSource[] audioSources;
	
	public static PlayAudioHandler PLAY;
	
	public static VolumeAudioHandler SET_FX_VOLUME;
	public static VolumeAudioHandler SET_MUSIC_VOLUME;
	
	
	private int currentAudio;
	private float FXvolume;
	public static float musicVolume;
	
	void Awake()
	{
		audioSources = new MyAudioSource[bufferSize];
		
		for (int i = 0; i < bufferSize; i++) { // precisamos de um source para cada audio 
			GameObject temp = new GameObject("audioSource"+i);
			temp.transform.parent = transform;
			temp.AddComponent<AudioSource>();
			temp.AddComponent<AudioFalow>();
			
			audioSources[i] = new MyAudioSource();
			audioSources[i].source =  temp.GetComponent<AudioSource>();
			audioSources[i].source.loop = false;
			audioSources[i].source.playOnAwake = false;
			audioSources[i].source.rolloffMode = AudioRolloffMode.Linear;
			audioSources[i].audioFalow = temp.GetComponent<AudioFalow>();
			
		}	
		
		audioIDsHash = new Hashtable(); // guardamos os sons numa hash, assim facilitamos da chama-los sem passar por todos
		for (int i=0; i<audioClips.Length; i++) {
			// Hashtable.Add throws on a duplicate id, so each id in audioClips must be unique.
			audioIDsHash.Add(audioClips[i].id, audioClips[i]);	
		}
		
		
		PLAY = Play;
		SET_FX_VOLUME = SetVolume;
		SET_MUSIC_VOLUME = SetMusicVolume;
		
		FXvolume = PlayerPrefs.GetFloat("FXvolume", 1);
		musicVolume = PlayerPrefs.GetFloat("musicVolume", 0.3f);
	}
	
	
	
	void SetVolume(float volume)
	{
		FXvolume = volume;
		PlayerPrefs.SetFloat("FXvolume", FXvolume);
		for (int i=0; i<bufferSize; i++) {
			
			// Sources that are idle but last played FX are rescaled as well.
			if(audioSources[i].audioType == AudioType.FX )
				audioSources[i].source.volume = audioSources[i].baseVolume * FXvolume;
		}
	}
	
	void SetMusicVolume(float volume)
	{
		musicVolume = volume;
		PlayerPrefs.SetFloat("musicVolume", musicVolume);	
		for (int i=0; i<bufferSize; i++) {
			
			if(audioSources[i].audioType == AudioType.Music )
				audioSources[i].source.volume = audioSources[i].baseVolume * musicVolume;
		}
	}
	
	AudioSource Play(Transform transf, string id, float volume)
	{
		
		
		bool found = false;
		
		for (int i=0; i<bufferSize; i++) {		
			
			// First pass: round-robin from currentAudio to the first idle source. If all are
			// playing, the index wraps back to where it began after bufferSize steps.
			if(audioSources[currentAudio].source.isPlaying){ // se o source esta a tocar intao passamos ao seguinte
				
				currentAudio++;
				if(currentAudio == bufferSize) currentAudio = 0;						
				
			}else{ // se o source nao esta a tocar
				
				i = 100000; // forcamos a saida do cliclo
				found = true;
			}
		}
		
		
		if(!found){ // nao encontramos nenhum com menos prioridade
			
			// Second pass: skip sources playing a looping clip and take the first that is not, so
			// looping sounds are cut only when every source loops; then the starting source is
			// reused.
			for (int i=0; i<bufferSize; i++) {
				
				if(audioSources[currentAudio].source.isPlaying && audioSources[currentAudio].source.loop){
				
					currentAudio++;
					if(currentAudio == bufferSize) currentAudio = 0;	
				}
				else i = 100000; // forcamos a saida do cliclo
			
			}
			
		}
		
		
		audioSources[currentAudio].source.transform.position = transf.position;
		audioSources[currentAudio].audioFalow.target = transf;
		
		
		
		// id must be a key in audioClips; any other id yields null here.
		AudioManagerClip myAudioManagerClip = (AudioManagerClip)audioIDsHash[id];
		
		audioSources[currentAudio].source.clip = myAudioManagerClip.clip;
		audioSources[currentAudio].audioType = myAudioManagerClip.audioType;
		audioSources[currentAudio].baseVolume = volume;
		
		switch (myAudioManagerClip.audioType) {
			
		case AudioType.FX:
			// Example: volume 0.5 with FXvolume 0.8 plays at 0.4.
			audioSources[currentAudio].source.volume = volume * FXvolume;
		break;
		    
		case AudioType.Music:	
			audioSources[currentAudio].source.volume = volume * musicVolume;
		break;
		}
		
		
		audioSources[currentAudio].source.pitch = 1.0f;
		audioSources[currentAudio].source.loop = false;
		
		audioSources[currentAudio].source.Play();
		
		
		
		
		return audioSources[currentAudio].source;
	}
	
}
