/*
 * Holds the game's clips on an object that persists across scenes and plays them as one-shots
 * through its AudioSource. Each static method looks the object up by the "SoundManager" tag on
 * every call, so a tagged object with this component and an AudioSource must exist. Update applies
 * the saved sound setting to the volume every frame. The star sound doubles the pitch, and a
 * delayed call restores it.
 */
using UnityEngine;

public class SoundManager : MonoBehaviour {

    public AudioClip buttonClickSound;
    public AudioClip pushForwardSound;
    public AudioClip jumpSound;
    public AudioClip enteredRailing;
    public AudioClip onRailingSound;
    public AudioClip dieSound;
    public AudioClip winSound;
    public AudioClip failSound;
    public AudioClip rebornSound;
    public AudioClip starCollectSound;
    public AudioClip trophyCollectSound;
    public AudioClip dialogBoxSound;

    [HideInInspector]
    public int framesPassed = 0;

    

    void Start()
    {
		// Surviving scene loads keeps the tag lookups working. The cached source is used only to
		// reset the pitch.
		DontDestroyOnLoad(gameObject);
        myAudioSource = GetComponent<AudioSource>();
    }

    void Update()
    {
        framesPassed+=1;
        // Any saved value other than 0, including the default of 1, gives full volume. One-shots
        // are scaled by the source volume, so 0 mutes them too. A settings change takes effect on
        // the next frame.
        if (PlayerPrefs.GetInt("IsSound", 1) == 0)
        {
            GetComponent<AudioSource>().volume = 0;
        }
        else
        {
            GetComponent<AudioSource>().volume = 1f;
        }
    }

    public static void PlayButtonClickSound()
    {
        // A missing tag makes this lookup, and each one below, throw.
        GameObject soundManager = GameObject.FindGameObjectWithTag("SoundManager");
        AudioClip buttonClick = soundManager.GetComponent<SoundManager>().buttonClickSound;
        
        // PlayOneShot lets this clip overlap others already playing on the same source.
        soundManager.GetComponent<AudioSource>().PlayOneShot(buttonClick);
    }
   
    public static void PlayPushForwardSound()
    {
        GameObject soundManager = GameObject.FindGameObjectWithTag("SoundManager");
        AudioClip pushForward = soundManager.GetComponent<SoundManager>().pushForwardSound;
        soundManager.GetComponent<AudioSource>().PlayOneShot(pushForward);
    }

    public static void PlayJumpSound()
    {
        GameObject soundManager = GameObject.FindGameObjectWithTag("SoundManager");
        AudioClip jumpFromRail = soundManager.GetComponent<SoundManager>().jumpSound;
        soundManager.GetComponent<AudioSource>().PlayOneShot(jumpFromRail);
    }

    public static void EnteredRailingSound()
    {
        GameObject soundManager = GameObject.FindGameObjectWithTag("SoundManager");
        AudioClip enteredRailing = soundManager.GetComponent<SoundManager>().enteredRailing;
        soundManager.GetComponent<AudioSource>().PlayOneShot(enteredRailing);
    }

    public static void PlayOnRailingSound()
    {
        GameObject soundManager = GameObject.FindGameObjectWithTag("SoundManager");
        AudioClip onRailing = soundManager.GetComponent<SoundManager>().onRailingSound;
        soundManager.GetComponent<AudioSource>().PlayOneShot(onRailing);
    }

    public static void PlayDieSound()
    {
        GameObject soundManager = GameObject.FindGameObjectWithTag("SoundManager");
        AudioClip deathSound = soundManager.GetComponent<SoundManager>().dieSound;
        soundManager.GetComponent<AudioSource>().PlayOneShot(deathSound);
    }

    public static void PlayWinSound()
    {
        GameObject soundManager = GameObject.FindGameObjectWithTag("SoundManager");
        AudioClip winMusic = soundManager.GetComponent<SoundManager>().winSound;
        soundManager.GetComponent<AudioSource>().PlayOneShot(winMusic);
    }

    public static void PlayFailSound()
    {
        GameObject soundManager = GameObject.FindGameObjectWithTag("SoundManager");
        AudioClip failMusic = soundManager.GetComponent<SoundManager>().failSound;
        soundManager.GetComponent<AudioSource>().PlayOneShot(failMusic);
    }

    public static void PlayRebornSound()
    {
        GameObject soundManager = GameObject.FindGameObjectWithTag("SoundManager");
        AudioClip rebornMusic = soundManager.GetComponent<SoundManager>().rebornSound;
        soundManager.GetComponent<AudioSource>().PlayOneShot(rebornMusic);
    }

    public static void PlayStarCollectedSound()
    {
        GameObject soundManager = GameObject.FindGameObjectWithTag("SoundManager");
        AudioClip starCollection = soundManager.GetComponent<SoundManager>().starCollectSound;
        // The pitch is set on the shared source, so every clip playing on it speeds up until the
        // reset.
        soundManager.GetComponent<AudioSource>().pitch = 2;
        // Invoke calls the method by name on the found instance after a third of the clip's
        // length, for example 0.3 s for a 0.9 s clip. ChangePitchToOne must keep its name.
        soundManager.GetComponent<SoundManager>().Invoke("ChangePitchToOne", (starCollection.length)/3);
        soundManager.GetComponent<AudioSource>().PlayOneShot(starCollection);
    }

    AudioSource myAudioSource;
    public void ChangePitchToOne()
    {
        myAudioSource.pitch = 1;
    }

    public static void PlayTrophyCollectedSound()
    {
        GameObject soundManager = GameObject.FindGameObjectWithTag("SoundManager");
        AudioClip trophyCollection = soundManager.GetComponent<SoundManager>().trophyCollectSound;
        soundManager.GetComponent<AudioSource>().PlayOneShot(trophyCollection);
    }

    public static void PlayDialogBoxSound()
    {
        GameObject soundManager = GameObject.FindGameObjectWithTag("SoundManager");
        AudioClip dialogBox = soundManager.GetComponent<SoundManager>().dialogBoxSound;
        soundManager.GetComponent<AudioSource>().PlayOneShot(dialogBox);
    }
}
