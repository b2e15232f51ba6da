/*
 * Plays a looping siren on the attached AudioSource at the saved sound-effect volume, read in
 * Awake with 1 as default, and only when the sound state pref is 1 or absent.
 */
using UnityEngine;

public class ExtraSFXManager : MonoBehaviour 
{
	public AudioClip sirenClip;

	private float myVol = 1;

	void Awake () 
	{
		myVol = PlayerPrefs.GetFloat("PREFS_SFX_VOL", 1f);
		SetVolume(myVol);
	}

	public void StopSound()
	{
		GetComponent<AudioSource>().Stop();
	}

	public void ContinueSound()
	{
		// Resumes the current clip without checking the sound state pref.
		GetComponent<AudioSource>().Play();
	}

	public void SetVolume(float vol)
	{
		GetComponent<AudioSource>().volume = vol;	
		myVol = vol;
	}

	public void PlaySiren()
	{
		if(PlayerPrefs.GetInt(GameData.PREFS_SOUND_STATE, 1) == 1)
		{
			GetComponent<AudioSource>().clip = sirenClip;
			GetComponent<AudioSource>().loop = true;
			GetComponent<AudioSource>().volume = myVol;
			GetComponent<AudioSource>().Play();
		}
	}
}
