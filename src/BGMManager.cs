/*
 * Plays background music through one AudioSource and keeps a single copy alive across scene loads.
 * In Awake the first instance claims the static slot, applies the saved volume and starts a
 * sequence that plays the intro once, then after 15 seconds switches to the looping intro. Each
 * Play method replaces the clip, looping flag and volume on the same source, so the latest call
 * wins.
 */
using UnityEngine;
using System.Collections;

public class BGMManager : MonoBehaviour 
{
	/// <summary>
	/// Set by the first BGMManager to wake; any later copy destroys its own GameObject in Awake.
	/// </summary>
	public static BGMManager instance;
	public AudioClip GameintroClip;
	public AudioClip GameintroLoopClip;
	public AudioClip ChallengesLoopClip;
	public AudioClip InfRaceLoopClip;
	public AudioClip ResultClip;

	private float myVol = 1;

	void Awake () 
	{
		if(instance == null)
		{
			instance = this;
		}
		else
		{
			Destroy(gameObject);
			// Returning here keeps a duplicate from reading prefs or starting a second intro
			// sequence.
			return;
		}

		// Keeps this object alive across scene loads, so a new scene does not restart the music.
		DontDestroyOnLoad(this);

		// A missing key gives volume 1; it is applied before MusicSeq so the intro already plays
		// at the saved level.
		myVol = PlayerPrefs.GetFloat("PREFS_BGM_VOL", 1f);
		SetVolume(myVol);
		
		StartCoroutine(MusicSeq());
	}
	
	IEnumerator MusicSeq()
	{
		instance.PlayGameIntroOnce();
		yield return new WaitForSeconds(15f);
		// Switches to the loop only if the intro clip is still assigned after 15 seconds; if a
		// Play method has changed the clip meanwhile, that choice is left alone.
		if(GetComponent<AudioSource>().clip == GameintroClip)
			instance.PlayGameIntroLoop();
		
	}

	public void PlayGameIntroOnce()
	{
		// Plays only when the music state pref is 1, and a missing key counts as 1; every Play
		// method applies this check and reapplies myVol.
		if(PlayerPrefs.GetInt(GameData.PREFS_MUSIC_STATE, 1) == 1)
		{
			GetComponent<AudioSource>().clip = GameintroClip;
			GetComponent<AudioSource>().loop = false;
			GetComponent<AudioSource>().volume = myVol;
			GetComponent<AudioSource>().Play();
		}
		
	}
	
	public void PlayGameIntroLoop()
	{
		if(PlayerPrefs.GetInt(GameData.PREFS_MUSIC_STATE, 1) == 1)
		{
			GetComponent<AudioSource>().clip = GameintroLoopClip;
			GetComponent<AudioSource>().loop = true;
			GetComponent<AudioSource>().volume = myVol;
			GetComponent<AudioSource>().Play();
		}
	}

	public void PlayInfRaceLoop()
	{
		if(PlayerPrefs.GetInt(GameData.PREFS_MUSIC_STATE, 1) == 1)
		{
			GetComponent<AudioSource>().clip = InfRaceLoopClip;
			GetComponent<AudioSource>().loop = true;
			GetComponent<AudioSource>().volume = myVol;
			GetComponent<AudioSource>().Play();
		}
	}

	public void PlayChallengesLoop()
	{
		if(PlayerPrefs.GetInt(GameData.PREFS_MUSIC_STATE, 1) == 1)
		{
			GetComponent<AudioSource>().clip = ChallengesLoopClip;
			GetComponent<AudioSource>().loop = true;
			GetComponent<AudioSource>().volume = myVol;
			GetComponent<AudioSource>().Play();
		}
	}

	public void PlayResultClip()
	{
		if(PlayerPrefs.GetInt(GameData.PREFS_MUSIC_STATE, 1) == 1)
		{
			GetComponent<AudioSource>().clip = ResultClip;
			GetComponent<AudioSource>().loop = false;
			GetComponent<AudioSource>().volume = myVol;
			GetComponent<AudioSource>().Play();
		}
	}
	
	/// <summary>
	/// Changes the live volume and keeps it in myVol, which each later Play call reapplies.
	/// </summary>
	public void SetVolume(float vol)
	{
		GetComponent<AudioSource>().volume = vol;	
		myVol = vol;
	}

	public void StopMusic()
	{
		GetComponent<AudioSource>().Stop();
	}

	/// <summary>
	/// Resumes whatever clip is assigned, without checking the music state pref.
	/// </summary>
	public void ContinueMusic()
	{
		GetComponent<AudioSource>().Play();
	}

	public bool isPlaying()
	{
		return GetComponent<AudioSource>().isPlaying;
	}
}
