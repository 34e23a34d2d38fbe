/*
 * Keeps the sound settings and the audio sources, found by clip name: effects play as one-shots at
 * soundVolume while sound is on, music starts at musicVolume while music is on, and StopMusic
 * stops it regardless.
 */
using UnityEngine;

public class Main : MonoBehaviour {
	public bool isSoundOn = true;
	public float soundVolume = 1.0f;
	public bool isMusicOn = true;
	public float musicVolume = 1.0f;
	public GameRunCtrl gamerunctrl;
	// Found by their clip's name.
	public AudioSource[] sounds;

	static Main instance = null;
	public static Main GetInstance()
	{
		return instance;
	}
	void Awake()
	{
		instance = this;
	}
	AudioSource GetSound(string name)
	{
		// No matching clip gives null, and the callers then throw.
		return System.Array.Find(sounds, s => s.clip.name == name);
	}
	public void PlayEffect(string name, int n)
	{
		if (isSoundOn)
		{
			GetSound(name).PlayOneShot(GetSound(name).clip, soundVolume);
		}
	}
	public void PlayMusic(string name)
	{
		if (isMusicOn)
		{
			GetSound(name).volume = musicVolume;
			GetSound(name).Play();
		}
	}
	public void StopMusic(string name)
	{
		GetSound(name).Stop();
	}
}
