/// <summary>
/// Sfx manager.
/// SFX manager used to use sgx effects in game
/// </summary>
using UnityEngine;

public class SFXManager : MonoBehaviour {

	/// <summary>
	/// Set by the first Awake and used by other scripts, such as RateMeManager, to play sounds.
	/// </summary>
	public static SFXManager instance ;
	
	public AudioClip buttonClip;
	public AudioClip coinsClip;
	public AudioClip explosionClip ;
	public AudioClip[] hornClips;
	public AudioClip stickHit ;
	public AudioClip vanExplosionClip;
	public AudioClip gunFireClip;
	public AudioClip healthCatchClip ;
	 
	private float myVol = 1.0f ;
	// Use this for initialization
	void Awake () {
		// Only the first Awake sets instance and is kept; a later copy is destroyed.
		if (instance == null) {
			instance = this ;
		} else {
			// Returning right after Destroy means the duplicate never registers DontDestroyOnLoad
			// and never changes the volume.
			Destroy (gameObject) ;
			return ;
		}
		
		// Keeps the one instance and its AudioSource alive across scene loads.
		DontDestroyOnLoad (this) ;
		// The stored volume is read only here, defaulting to 1; SetVolume changes only the live
		// source and myVol.
		myVol = PlayerPrefs.GetFloat ("PREFS_SFX_VOL" , 1) ;
		
		SetVolume (myVol) ;

	}
	
	public void StopSound () {
		// StopSound and ContinueSound act on whatever clip is assigned to the source, which is the
		// last button or horn clip set.
		GetComponent<AudioSource> ().Stop ();
	}
	
	public void ContinueSound() {
		GetComponent<AudioSource> ().Play ();
	}

	public void SetVolume(float vol) {
		GetComponent<AudioSource> ().volume = vol ;

		myVol = vol ;
	}
	
	public void PlayButton () {
		
		// Sound plays only when the stored state is exactly 1; a missing key counts as on, and any
		// other stored value mutes it.
		int isSoundOn = PlayerPrefs.GetInt (GameData.PREFS_SOUND_STATE, 1) ;
		
		if (isSoundOn == 1) {
			// Assigning clip and calling Play replaces whatever the shared source was playing,
			// unlike the PlayOneShot methods below, which layer their clips over it.
			GetComponent<AudioSource> ().clip = buttonClip;
			GetComponent<AudioSource> ().loop = false ;
			GetComponent<AudioSource> ().volume = myVol;
			GetComponent<AudioSource> ().Play ();
		}
		
	}
	
	public void PlayHorn (int hornId ) {
		
		int isSoundOn = PlayerPrefs.GetInt (GameData.PREFS_SOUND_STATE, 1) ;
		
		if (isSoundOn == 1) {
			// hornId is one-based, so hornId 1 plays hornClips[0] and hornId 3 plays hornClips[2].
			GetComponent<AudioSource> ().clip = hornClips[hornId - 1] ;
			GetComponent<AudioSource> ().loop = false ;
			GetComponent<AudioSource> ().volume = myVol;
			GetComponent<AudioSource> ().Play ();
		}
		
	}
	
	public void PlayCoinsSound() {
		
		int isSoundOn = PlayerPrefs.GetInt (GameData.PREFS_SOUND_STATE, 1) ;
		
		if (isSoundOn == 1) {
			GetComponent<AudioSource> ().volume = myVol;
			// PlayOneShot leaves the assigned clip unchanged, so ContinueSound afterwards still
			// replays the last button or horn clip.
			GetComponent<AudioSource> ().PlayOneShot(coinsClip);
		}
	}

	public void PlayExplosionSound() {
		
		int isSoundOn = PlayerPrefs.GetInt (GameData.PREFS_SOUND_STATE, 1) ;
		
		if (isSoundOn == 1) {
			GetComponent<AudioSource> ().volume = myVol;
			GetComponent<AudioSource> ().PlayOneShot(explosionClip);
		}
	}

	public void PlayVanExplosionSound() {
		
		int isSoundOn = PlayerPrefs.GetInt (GameData.PREFS_SOUND_STATE, 1) ;
		
		if (isSoundOn == 1) {
			GetComponent<AudioSource> ().volume = myVol;
			GetComponent<AudioSource> ().PlayOneShot(vanExplosionClip);
		}
	}

	public void PlayGunFireSound() {
		
		int isSoundOn = PlayerPrefs.GetInt (GameData.PREFS_SOUND_STATE, 1) ;
		
		if (isSoundOn == 1) {
			GetComponent<AudioSource> ().volume = myVol;
			GetComponent<AudioSource> ().PlayOneShot(gunFireClip);
		}
	}

	public void PlayHealthCatchSound() {
		
		int isSoundOn = PlayerPrefs.GetInt (GameData.PREFS_SOUND_STATE, 1) ;
		
		if (isSoundOn == 1) {
			GetComponent<AudioSource> ().volume = myVol;
			GetComponent<AudioSource> ().PlayOneShot(healthCatchClip);
		}
	}

	public void PlayStickHitSound() {
		
		int isSoundOn = PlayerPrefs.GetInt (GameData.PREFS_SOUND_STATE, 1) ;
		
		if (isSoundOn == 1) {
			GetComponent<AudioSource> ().volume = myVol;
			GetComponent<AudioSource> ().PlayOneShot(stickHit);
		}
	}
}
