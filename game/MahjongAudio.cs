/*
 * Keeps one shared component for playing sounds. It has a general-purpose source for single clips
 * and a table of per-tag sources that are filled in on demand. Audio() returns the existing
 * instance or adds one to the main camera. SetAudioSources must size the table before SetAudio or
 * Play use it, and tags count from 1.
 */
using UnityEngine;

[System.Serializable]
public class MahjongAudio : MonoBehaviour {
	[System.NonSerialized]
	static MahjongAudio instance;
	public int maxCount = 3;
	AudioSource [] audioSources;
	AudioSource mainAudioSource;		// for general use
	
	public AudioClip softWood;

	public virtual void Awake () {
		if (instance == null)
			instance = this;
		else if (instance != this) {
			Destroy (this);
			return;
		}
		mainAudioSource = gameObject.AddComponent(typeof(AudioSource)) as AudioSource;
		mainAudioSource.playOnAwake = false;
	}
	
	public static MahjongAudio Audio () {
		if (instance != null)
			return instance;
		else {
			instance = Camera.main.gameObject.AddComponent(typeof(MahjongAudio)) as MahjongAudio;
			while (instance == null);
			return instance;
		}
	}
	
	public virtual void SetAudioSources (int number) {
		audioSources = new AudioSource [number];
	}
	
	public virtual void SetAudio (int tag, AudioClip audio) {
		if (audioSources == null || tag > audioSources.Length)
			return;
		// Tag 1 maps to slot 0. Calling again for the same tag adds another AudioSource and
		// overwrites the slot.
		audioSources [tag - 1] = gameObject.AddComponent(typeof(AudioSource)) as AudioSource;
		audioSources [tag - 1].playOnAwake = false;
		audioSources [tag - 1].clip = audio;
	}
	
	public virtual void Play (int tag) {
		// A request is dropped when maxCount table sources are already playing. With the default
		// of 3, a fourth overlapping tag stays silent.
		if (tag <= audioSources.Length) {
			int playingCount = 0;
			for (int i = 0, c = audioSources.Length; i < c; i++)
				if (audioSources[i] && audioSources[i].isPlaying)
						playingCount++;
			if (playingCount >= maxCount)
				return;
			audioSources [tag - 1].Play ();
		}
	}
	
	public virtual void playSound (object soundName) {
		// Any other name keeps the current clip and replays it.
		if (object.Equals(soundName, "softWood"))
			mainAudioSource.clip = softWood;
		mainAudioSource.Play ();
	}
	
	public virtual void playClip (AudioClip clip) {
		mainAudioSource.clip = clip;
		mainAudioSource.Play ();
	}
	
	public virtual void Main () {
	}
}
