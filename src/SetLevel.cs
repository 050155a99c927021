/*
 * Removes the background camera's painterly effect, stores the level number passed as the
 * argument, and starts the game music.
 */
using UnityEngine;
using MadLevelManager;

public class SetLevel : MonoBehaviour {

    void Awake()
    {       
        
        Destroy(GameObject.Find("BackgroundCamera").GetComponent<PainterlyImageEffect>());
    }

	// Use this for initialization
    void Start () {
        if (!string.IsNullOrEmpty(MadLevelManager.MadLevel.arguments))
        {
            GameGUI.globalLevel = int.Parse(MadLevelManager.MadLevel.arguments);
            // With chapter 0 and argument "4", the key is LastLevelPlayedWorld1 and the stored
            // value is 4.
            PlayerPrefs.SetInt("LastLevelPlayedWorld" + (GameGUI.globalChapter + 1), GameGUI.globalLevel);
            PlayerPrefs.Save();
        }

        MusicEffect.Play(Music.gamemusic);
        
    }

    // Update is called once per frame
    void Update () {

	}
}
