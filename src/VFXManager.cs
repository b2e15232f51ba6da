/*
 * Plays interface and game sound effects through one AudioSource on a single object kept across
 * scene loads. Awake keeps only the first instance, then reads the stored effects volume and
 * applies it. Each play method checks the stored sound state before setting the shared source's
 * clip and volume and playing.
 */
using UnityEngine;
using UnityStandardAssets.CrossPlatformInput;

public class VFXManager : MonoBehaviour {

    /// <summary>
    /// Set by the first Awake; later copies destroy themselves instead.
    /// </summary>
    public static VFXManager instance;
    public AudioClip buttonClip;
    public AudioClip genPowerUpClip;
    public AudioClip coinsClip;
    public AudioClip clockPartClip;
    public AudioClip powerSourceClip;

    public AudioClip voiceYAIHaveComeClip;
    public AudioClip voiceOAIHaveComeClip;

    /// <summary>
    /// Reapplied before each sound; read from prefs in Awake and replaced by SetVolume.
    /// </summary>
    float myVol = 1;


    void Awake()
    {

        // Only the first instance becomes the shared one; a later copy is destroyed.
        if (instance == null)
        {
            instance = this;
        }
        else
        {
            Destroy(gameObject);
            // Stops the doomed copy from running the rest of the setup.
            return;
        }
        DontDestroyOnLoad(this);


        // A missing key gives full volume, 1.0.
        myVol = PlayerPrefs.GetFloat("PREFS_SFX_VOL", 1.0f);
        SetVolume(myVol);
    }



    public void StopSound()
    {
        GetComponent<AudioSource>().Stop();
    }
    public void ContinueSound()
    {
        GetComponent<AudioSource>().Play();
    }

    /// <summary>
    /// The value is stored so later play calls reapply it, but it isn't written back to prefs.
    /// </summary>
    public void SetVolume(float vol)
    {
        GetComponent<AudioSource>().volume = vol;
        myVol = vol;
    }



    public void PlayButton()
    {

        // Sound plays only when the stored state is 1; a missing key counts as on.
        if (PlayerPrefs.GetInt(GameData.PREFS_SOUND_STATE, 1) == 1)
        {
            GetComponent<AudioSource>().clip = buttonClip;
            GetComponent<AudioSource>().loop = false;
            GetComponent<AudioSource>().volume = myVol;
            // Play on the shared source restarts it with this clip, cutting off whatever it was
            // playing.
            GetComponent<AudioSource>().Play();
        }
    }


    public void PlayOAIHaveCome()
    {

        if (PlayerPrefs.GetInt(GameData.PREFS_SOUND_STATE, 1) == 1)
        {
            GetComponent<AudioSource>().clip = voiceOAIHaveComeClip;
            GetComponent<AudioSource>().loop = false;
            GetComponent<AudioSource>().volume = myVol;
            GetComponent<AudioSource>().Play();
        }
    }
    public void PlayYAIHaveCome()
    {

        if (PlayerPrefs.GetInt(GameData.PREFS_SOUND_STATE, 1) == 1)
        {
            GetComponent<AudioSource>().clip = voiceYAIHaveComeClip;
            GetComponent<AudioSource>().loop = false;
            GetComponent<AudioSource>().volume = myVol;
            GetComponent<AudioSource>().Play();
        }
    }

    public void PlayGenPowerup()
    {
        if (PlayerPrefs.GetInt(GameData.PREFS_SOUND_STATE, 1) == 1)
        {
            GetComponent<AudioSource>().clip = genPowerUpClip;
            GetComponent<AudioSource>().loop = false;
            GetComponent<AudioSource>().volume = myVol;
            GetComponent<AudioSource>().Play();
        }

    }


    public void PlayClockPartClip()
    {
        if (PlayerPrefs.GetInt(GameData.PREFS_SOUND_STATE, 1) == 1)
        {
            GetComponent<AudioSource>().clip = clockPartClip;
            GetComponent<AudioSource>().loop = false;
            GetComponent<AudioSource>().volume = myVol;
            GetComponent<AudioSource>().Play();
        }
    }


    public void PlayPowerSourceClip()
    {
        if (PlayerPrefs.GetInt(GameData.PREFS_SOUND_STATE, 1) == 1)
        {
            GetComponent<AudioSource>().clip = powerSourceClip;
            GetComponent<AudioSource>().loop = false;
            GetComponent<AudioSource>().volume = myVol;
            GetComponent<AudioSource>().Play();
        }
    }

    public void PlayCoinsSound()
    {
        if (PlayerPrefs.GetInt(GameData.PREFS_SOUND_STATE, 1) == 1)
        {
            GetComponent<AudioSource>().volume = myVol;
            // PlayOneShot layers the coin clip over anything already playing rather than replacing
            // the source's clip.
            GetComponent<AudioSource>().PlayOneShot( coinsClip);
        }
    }
}
