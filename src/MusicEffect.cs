using UnityEngine;

/// <summary>
/// Plays the menu and game music, looping, on one AudioSource kept across scenes.
/// </summary>
public class MusicEffect : MonoBehaviour
{
    /// <summary>
    /// A stored MusicOn value of 1 means muted, as CPauseMenu writes it; read in Awake, when the
    /// kept object is made.
    /// </summary>
    public static bool isMute = false;

    public AudioSource _audio;

    /// <summary>
    /// Name of the track last started on _audio.
    /// </summary>
    private string currentMusic = string.Empty;

    private static MusicEffect instance;
    public static MusicEffect Instance
    {
        get
        {
            if (instance == null)
            {
                GameObject objInGame = new GameObject("MusicEffect");
                objInGame.transform.localPosition = new Vector3(0, 0, 0);
                instance = objInGame.AddComponent<MusicEffect>();
                instance._audio = objInGame.AddComponent<AudioSource>();
                // Survives scene loads, so the music goes on from one scene to the next.
                DontDestroyOnLoad(objInGame);
            }
            return instance;
        }
    }

    void Awake()
    {
        isMute = PlayerPrefs.GetInt("MusicOn", 0) == 1;
    }

    /// <summary>
    /// Starts the track looping unless muted. A track that is already playing goes on undisturbed.
    /// </summary>
    public static void Play(Music musicName)
    {
        string clipName = musicName.ToString();
        if (Instance._audio.isPlaying && Instance.currentMusic == clipName)
        {
            return;
        }
        if (isMute)
        {
            return;
        }

        AudioClip clip = (AudioClip)Resources.Load("Audio/" + clipName);
        if (clip == null)
        {
            Debug.LogWarning("MusicEffect: no clip Audio/" + clipName);
            return;
        }

        Instance._audio.Stop();
        Instance._audio.clip = clip;
        Instance.currentMusic = clipName;
        Instance._audio.loop = true;
        Instance._audio.volume = 0.5f;
        Instance._audio.spatialBlend = 0;
        Instance._audio.Play();
    }

    // stop the music
    public static void Stop()
    {
        Instance._audio.Stop();
    }
}
