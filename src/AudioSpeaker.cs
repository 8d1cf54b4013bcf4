/*
 * Plays pooled sound effects and scene music in answer to AudioManager and level events. Awake
 * builds a pool from the first child AudioSource plus 20 clones and starts menu or level music
 * according to the scene name. Handle_audioPlay gives each request to the first idle source and
 * drops it when all are busy.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class AudioSpeaker : MonoBehaviour {

	public List<AudioSource> audioPlayers;

	public AudioSource levelMusic;
	public AudioSource victoryMusic;
	public AudioSource menuMusic;

	void Awake(){
		AudioManager.Init();

		AudioSource originSource = GetComponentInChildren<AudioSource>();

		audioPlayers.Add(originSource);

		for(int i = 0;i <20;i++){
			GameObject go;

			go = Instantiate(originSource.gameObject);
			go.transform.SetParent(transform);

			audioPlayers.Add(go.GetComponent<AudioSource>());
			audioPlayers[i].minDistance = audioPlayers[i].maxDistance;
		}

		if(Application.loadedLevelName == "Home"){
			// Music volume here scales the inspector value by the global music volume.
			// Handle_musicVolumeChange later sets the volume directly instead.
			menuMusic.volume *= AudioManager.musicVolume;
			menuMusic.Play();
		}

		if(Application.loadedLevelName == "Level"){
			levelMusic.clip = Resources.Load<AudioClip>("Music/" + Manager.levelInfo.music);
			
			levelMusic.volume *= AudioManager.musicVolume;
			levelMusic.Play();
		}
	}
	void OnEnable(){
		AudioManager._audioPlay += Handle_audioPlay;
		Manager.Level._victroy += Handle_victroy;
		AudioManager._musicVolumeChange += Handle_musicVolumeChange;
		AudioManager._switchMenuMusic += Handle_switchMenuMusic;
	}

	void Handle_switchMenuMusic (string name, float volume)
	{
		AudioClip music = Resources.Load<AudioClip>("Music/" + name);

		menuMusic.clip = music;
		menuMusic.Play();
	}

	void Handle_musicVolumeChange (float volume)
	{
		menuMusic.volume = volume;
		levelMusic.volume = volume;
	}

	void Handle_victroy (victroyType type)
	{
		// victroyType.none mutes the level music, and autoPickItem plays the victory track at 0.2
		// times the music volume.
		if(type == victroyType.none)
			levelMusic.volume = 0f;

		if(type == victroyType.autoPickItem){
			victoryMusic.volume = 0.2f * AudioManager.musicVolume;
			victoryMusic.Play();
		}
	}

	void Handle_audioPlay (string name, float volume, float pitch, bool isLoop, float LoopTime)
	{
		AudioClip clip = Resources.Load<AudioClip>(name);

		// Example: if sources 0 to 2 are playing, the request goes to source 3.
		for(int i = 0;i<audioPlayers.Count;i++){
			if(!audioPlayers[i].isPlaying){

				audioPlayers[i].clip = clip;
				audioPlayers[i].volume = volume * AudioManager.audioVolume;
				audioPlayers[i].pitch = pitch;
				audioPlayers[i].loop = isLoop;

				// Looped clips are stopped by StopPlay after LoopTime seconds, which frees the
				// source for reuse.
				if(isLoop){
					StartCoroutine(StopPlay(audioPlayers[i],LoopTime));
				}

				audioPlayers[i].Play();
				break;
			}
		}
	}
	void OnDisable(){
		AudioManager._audioPlay -= Handle_audioPlay;
		Manager.Level._victroy -= Handle_victroy;
		AudioManager._musicVolumeChange -= Handle_musicVolumeChange;
		AudioManager._switchMenuMusic -= Handle_switchMenuMusic;

	}


	IEnumerator StopPlay(AudioSource thisAudio,float delay){
		yield return new WaitForSeconds(delay);
		thisAudio.Stop();
	}
}
