/*
 * Keeps one shared component that plays UI sound clips through an AudioSource on its own
 * GameObject. Instance finds one in the scene or creates one, Awake keeps the first and drops
 * extras, and Play relies on Awake having run Setup.
 */
using UnityEngine;

[AddComponentMenu("2D Toolkit/UI/Core/tk2dUIAudioManager")]
public class tk2dUIAudioManager : MonoBehaviour
{
	private static tk2dUIAudioManager instance;

	AudioSource audioSrc;

	public static tk2dUIAudioManager Instance
	{
		get
		{
			if (instance == null) {
				instance = (tk2dUIAudioManager)Object.FindObjectOfType( typeof(tk2dUIAudioManager) );
				if (instance == null) {
					instance = new GameObject("tk2dUIAudioManager").AddComponent<tk2dUIAudioManager>();
				}
			}
			return instance;
		}
	}

	void Awake()
	{
		if (instance == null)
		{
			instance = this;
		}
		else if (instance != this)
		{
			// Only the duplicate component is removed; its GameObject stays.
			Destroy(this);
			return;
		}

		Setup();
	}

	void Setup()
	{
		if (audioSrc == null) {
			audioSrc = this.gameObject.GetComponent<AudioSource>();
			}
		if (audioSrc == null) {
			audioSrc = this.gameObject.AddComponent<AudioSource>();
			// Keeps an added source silent until Play.
			audioSrc.playOnAwake = false;
			}

	}
	
	public void Play(AudioClip clip) {
		audioSrc.volume = Main.GetInstance().soundVolume;
		// The one-shot scale multiplies the source volume set above.
		audioSrc.PlayOneShot(clip, AudioListener.volume);
	}

}
