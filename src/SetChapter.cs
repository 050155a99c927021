/*
 * Removes the painterly effect from the background camera on load. When the level manager passes
 * an argument, parses it as the chapter number, stores it globally and saves it to PlayerPrefs
 * with the last world name.
 */
using UnityEngine;
using MadLevelManager;

public class SetChapter : MonoBehaviour {

    void Awake()
    {       
        
        Destroy(GameObject.Find("BackgroundCamera").GetComponent<PainterlyImageEffect>());
    }

	// Use this for initialization
	void Start () {
	    if(!string.IsNullOrEmpty(MadLevelManager.MadLevel.arguments)) {
            GameGUI.globalChapter = int.Parse(MadLevelManager.MadLevel.arguments);
            PlayerPrefs.SetString("LastWorldPlayed", MadLevelManager.MadLevel.lastPlayedLevelName);
            PlayerPrefs.SetInt("LastChapterPlayed", GameGUI.globalChapter);
            PlayerPrefs.Save();
        }

        
	}
	
	// Update is called once per frame
	void Update () {
	}
}
