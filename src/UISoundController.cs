/*
 * Makes one sound object that persists across scenes on first request, with two audio sources so
 * the looping menu music and the short UI sounds play at once without stopping each other. Each
 * sound's clip is loaded by its enum name every time it plays; for example, CLICK_SOUND loads
 * Sounds/CLICK_SOUND.
 */
using UnityEngine;

public enum UISound
{
	CONTINUE_SOUND,
	CLICK_SOUND,
	BACK_SOUND,
	LOCKED_SOUND
}

/// <summary>
/// Plays the menu music and the UI sounds, kept across scenes. Clips are Resources/Sounds/&lt;name&gt;.
/// </summary>
public class UISoundController : MonoBehaviour
{
	private static UISoundController instance;
	
	private AudioSource musicSource;
	private AudioSource soundSource;
	
	public static UISoundController GetInstance()
	{
		if(instance == null)
		{
			instance = new GameObject("UISoundController").AddComponent<UISoundController>();
		}
		return instance;
	}
	
	void Awake()
	{
		DontDestroyOnLoad(gameObject);
		musicSource = gameObject.AddComponent<AudioSource>();
		soundSource = gameObject.AddComponent<AudioSource>();
	}
	
	public void PlayUIMusic()
	{
		musicSource.clip = Resources.Load("Sounds/MENU_MUSIC") as AudioClip;
		musicSource.loop = true;
		musicSource.Play();
	}
	
	public void PlaySound(UISound sound)
	{
		soundSource.PlayOneShot(Resources.Load("Sounds/" + sound) as AudioClip);
	}
}
