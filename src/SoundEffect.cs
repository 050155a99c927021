/*
 * Plays one short sound effect at a time through a single AudioSource on a persistent object,
 * which is created from the "SoundEffect" resource prefab on first use. Callers use the static
 * Play with a Sound value. Play stops whatever is playing, then starts that value's coroutine,
 * which loads the clip from Resources/Audio, resets the source settings and plays unless muted.
 * The static isMute flag is shared by all of these and is read from the "SoundOn" player
 * preference when the object is created. Stop halts the source without changing its clip.
 */
using UnityEngine;
using System.Collections;
using System.Timers;
using System.Security.Cryptography;
using UnityEngine.SocialPlatforms;

public class SoundEffect : MonoBehaviour
{
    /// <summary>
    /// True mutes every effect; it becomes true when the stored "SoundOn" preference equals 1, and
    /// stays false for the default of 0.
    /// </summary>
    public static bool isMute = false;

    /// <summary>
    /// Returned by Play and used as each coroutine's wait; nothing in this class assigns it, so it
    /// stays at 0 seconds.
    /// </summary>
    private static float timeOfSound = 0.0f;

    /// <summary>
    /// The one source that all effects share, so starting any effect replaces the clip of the one
    /// before.
    /// </summary>
    public AudioSource _audio;


    /// <summary>
    /// Cached component, assigned only when the getter below creates the object.
    /// </summary>
    private static SoundEffect instance;
    public static SoundEffect Instance
    {

        get
        {
            // Every read of Instance runs this scene search by name, so Play, which reads Instance
            // many times, searches once per read.
            GameObject objInGame = GameObject.Find("SoundEffect");
            if (objInGame == null)
            {
                // Read here before Instantiate and again in Awake as the prefab is instantiated;
                // both reads give the same value.
                isMute = PlayerPrefs.GetInt("SoundOn", 0) == 1;
                objInGame = (GameObject)Instantiate(Resources.Load("SoundEffect"));
                objInGame.name = "SoundEffect";
                objInGame.transform.localPosition = new Vector3(0, 0, 0);
                instance = objInGame.GetComponent<SoundEffect>();
                instance._audio = objInGame.GetComponent<AudioSource>();
                // Keeps the object and any sound it is playing across scene loads, so later
                // lookups by name find it instead of creating another.
                DontDestroyOnLoad(instance.gameObject);
            }
            return instance;
        }
    }
    // Awake is called before start to make sure everything is initialized
    void Awake()
    {
        isMute = PlayerPrefs.GetInt("SoundOn", 0) == 1;
    }

    void Update()
    {

    }

    /// <summary>
    /// Returns timeOfSound, which is 0 here. A Sound value with no case below only stops the
    /// current sound.
    /// </summary>
    public static float Play(Sound soundName)
    {
        if (Instance != null)
        {
            if (Instance._audio != null)
            {
                // Stopping first cuts off any effect still playing, since the next clip goes into
                // the same source.
                Instance._audio.Stop();
            }
            switch (soundName)
            {
                case Sound.click:
                    // A coroutine runs up to its first yield inside StartCoroutine, so the clip is
                    // set and playing before Play returns.
                    Instance.StartCoroutine(Instance.Click());
                    break;
                case Sound.bamboo:
                    Instance.StartCoroutine(Instance.Bamboo());
                    break;
                case Sound.circle:
                    Instance.StartCoroutine(Instance.Circle());
                    break;
                case Sound.greendragon:
                    Instance.StartCoroutine(Instance.GreenDragon());
                    break;
                case Sound.reddragon:
                    Instance.StartCoroutine(Instance.RedDragon());
                    break;
                case Sound.whitedragon:
                    Instance.StartCoroutine(Instance.WhiteDragon());
                    break;
                case Sound.badtile:
                    Instance.StartCoroutine(Instance.BadTile());
                    break;
                case Sound.endgame:
                    Instance.StartCoroutine(Instance.EndGame());
                    break;
                case Sound.character:
                    Instance.StartCoroutine(Instance.Character());
                    break;
                case Sound.season:
                    Instance.StartCoroutine(Instance.Season());
                    break;
                case Sound.wind:
                    Instance.StartCoroutine(Instance.Wind());
                    break;
                case Sound.win1:
                    Instance.StartCoroutine(Instance.Win1());
                    break;
                case Sound.win2:
                    Instance.StartCoroutine(Instance.Win2());
                    break;
                case Sound.fail1:
                    Instance.StartCoroutine(Instance.Fail1());
                    break;
                case Sound.fail2:
                    Instance.StartCoroutine(Instance.Fail2());
                    break;
                case Sound.sleeping:
                    Instance.StartCoroutine(Instance.Sleeping());
                    break;
                case Sound.refresh:
                    Instance.StartCoroutine(Instance.Refresh());
                    break;
                case Sound.openworld:
                    Instance.StartCoroutine(Instance.OpenWorld());
                    break;
                case Sound.click1:
                    Instance.StartCoroutine(Instance.Click1());
                    break;
            }
        }

        return timeOfSound;

    }

    // stop all sounds
    public static void Stop()
    {
        // Reading Instance here creates the object if it does not exist yet, so Stop can be called
        // before any Play.
        if (Instance != null)
        {
            if (Instance._audio != null)
            {
                Instance._audio.Stop();
            }
        }
    }

    /*
    * Set AudioSource default settings
    */
    public void setAudioDefaults()
    {
        // Every effect calls this after setting its clip, which resets settings a previous effect
        // may have changed, such as Click's lower volume.
        _audio.loop = false;
        _audio.volume = 0.6f;
        _audio.bypassEffects = false;
        // Listener volume does not scale these effects. A spatialBlend of 0 makes them fully 2D,
        // so position, rolloff and doppler have no audible effect.
        _audio.ignoreListenerVolume = true;
        _audio.dopplerLevel = 0f;
        _audio.rolloffMode = AudioRolloffMode.Linear;
        _audio.velocityUpdateMode = AudioVelocityUpdateMode.Fixed;
        _audio.spatialBlend = 0;

    }

    private IEnumerator Click()
    {
        // The cast throws if the loaded asset is not an AudioClip; a missing asset gives null.
        _audio.clip = (AudioClip) Resources.Load("Audio/click");
        setAudioDefaults();
        // Must come after setAudioDefaults, which would put the volume back to 0.6.
        _audio.volume = .5f;
        // When muted, the clip is still loaded and assigned; only playback is skipped.
        if (!isMute)
        {
            _audio.Play();
        }
        // The coroutine ends after this wait; playback does not depend on it, and nothing in this
        // class waits for the coroutine.
        yield return new WaitForSeconds(timeOfSound);
    }
    private IEnumerator Click1()
    {
        // Same steps as Click with a different clip; the resource name contains a space.
        _audio.clip = (AudioClip)Resources.Load("Audio/click 1");
        setAudioDefaults();
        _audio.volume = .5f;
        if (!isMute)
        {
            _audio.Play();
        }
        yield return new WaitForSeconds(timeOfSound);
    }
    private IEnumerator Bamboo()
    {
        _audio.clip = (AudioClip)Resources.Load("Audio/bamboo-tile");
        setAudioDefaults();
        if (!isMute)
        {
            _audio.Play();
        }
        yield return new WaitForSeconds(timeOfSound);
    }

    private IEnumerator Circle()
    {
        _audio.clip = (AudioClip)Resources.Load("Audio/circle-tile");
        setAudioDefaults();
        if (!isMute)
        {
            _audio.Play();
        }
        yield return new WaitForSeconds(timeOfSound);
    }

    private IEnumerator Character()
    {
        _audio.clip = (AudioClip)Resources.Load("Audio/character-tile");
        setAudioDefaults();
        if (!isMute)
        {
            _audio.Play();
        }
        yield return new WaitForSeconds(timeOfSound);
    }

    private IEnumerator Wind()
    {
        _audio.clip = (AudioClip)Resources.Load("Audio/wind-tile");
        setAudioDefaults();
        if (!isMute)
        {
            _audio.Play();
        }
        yield return new WaitForSeconds(timeOfSound);
    }

    private IEnumerator Season()
    {
        _audio.clip = (AudioClip)Resources.Load("Audio/season-tile");
        setAudioDefaults();
        if (!isMute)
        {
            _audio.Play();
        }
        yield return new WaitForSeconds(timeOfSound);
    }

    private IEnumerator GreenDragon()
    {
        _audio.clip = (AudioClip)Resources.Load("Audio/green-dragon");
        setAudioDefaults();
        if (!isMute)
        {
            _audio.Play();
        }
        yield return new WaitForSeconds(timeOfSound);
    }

    private IEnumerator RedDragon()
    {
        _audio.clip = (AudioClip)Resources.Load("Audio/red-dragon");
        setAudioDefaults();
        if (!isMute)
        {
            _audio.Play();
        }
        yield return new WaitForSeconds(timeOfSound);
    }

    private IEnumerator WhiteDragon()
    {
        _audio.clip = (AudioClip)Resources.Load("Audio/white-dragon");
        setAudioDefaults();
        if (!isMute)
        {
            _audio.Play();
        }
        yield return new WaitForSeconds(timeOfSound);
    }
    private IEnumerator BadTile()
    {
        // Like the other tile and result effects, this one keeps the 0.6 default volume.
        _audio.clip = (AudioClip)Resources.Load("Audio/bad-tile");
        setAudioDefaults();
        if (!isMute)
        {
            _audio.Play();
        }
        yield return new WaitForSeconds(timeOfSound);
    }

    private IEnumerator EndGame()
    {
        _audio.clip = (AudioClip)Resources.Load("Audio/end-game");
        setAudioDefaults();
        if (!isMute)
        {
            _audio.Play();
        }
        yield return new WaitForSeconds(timeOfSound);
    }
    private IEnumerator Win1()
    {
        _audio.clip = (AudioClip)Resources.Load("Audio/win1");
        setAudioDefaults();
        if (!isMute)
        {
            _audio.Play();
        }
        yield return new WaitForSeconds(timeOfSound);
    }
    private IEnumerator Win2()
    {
        _audio.clip = (AudioClip)Resources.Load("Audio/win2");
        setAudioDefaults();
        if (!isMute)
        {
            _audio.Play();
        }
        yield return new WaitForSeconds(timeOfSound);
    }
    private IEnumerator Fail1()
    {
        _audio.clip = (AudioClip)Resources.Load("Audio/fail1");
        setAudioDefaults();
        if (!isMute)
        {
            _audio.Play();
        }
        yield return new WaitForSeconds(timeOfSound);
    }
    private IEnumerator Fail2()
    {
        _audio.clip = (AudioClip)Resources.Load("Audio/fail2");
        setAudioDefaults();
        if (!isMute)
        {
            _audio.Play();
        }
        yield return new WaitForSeconds(timeOfSound);
    }
    private IEnumerator Sleeping()
    {
        _audio.clip = (AudioClip)Resources.Load("Audio/sleeping");
        setAudioDefaults();
        if (!isMute)
        {
            _audio.Play();
        }
        yield return new WaitForSeconds(timeOfSound);
    }
    private IEnumerator Refresh()
    {
        _audio.clip = (AudioClip)Resources.Load("Audio/refresh");
        setAudioDefaults();
        if (!isMute)
        {
            _audio.Play();
        }
        yield return new WaitForSeconds(timeOfSound);
    }
    private IEnumerator OpenWorld()
    {
        // A new Sound value needs its own coroutine like this one and a matching case in Play's
        // switch, or Play only stops the current sound.
        _audio.clip = (AudioClip)Resources.Load("Audio/openworld");
        setAudioDefaults();
        if (!isMute)
        {
            _audio.Play();
        }
        yield return new WaitForSeconds(timeOfSound);
    }
}
