/*
 * Sets up global state at startup: marks the game as started, records whether it is the free
 * version, starts the interstitial timer, defaults chapter and level to 0, plays menu music and
 * unlocks World 1 to World 8. Start then initializes mobile ads, only on Android or iOS for the
 * free Google Play build.
 */
using UnityEngine;
using GoogleMobileAds.Api;
using MadLevelManager;

public class StartMusicAndExtraSDKs : MonoBehaviour {


	void Awake()
	{
		GameGUI.started = true;
        GameGUI.isFree = (GamePlay.version == Version.FREE);

        GameGUI.lastInterstitialTime = GameGUI.GetCurrentTime();

        // -1 means no chapter is chosen yet, which SetChapterBackground also checks.
        if (GameGUI.globalChapter == -1)
        {
            GameGUI.globalChapter = 0;
            GameGUI.globalLevel = 0;
        }

		// this line seems to make the iTunes review guy happy
		MusicEffect.Play(Music.menumusic);

        MadLevelProfile.SetLocked("World 1", false);
        MadLevelProfile.SetLocked("World 2", false);
        MadLevelProfile.SetLocked("World 3", false);
        MadLevelProfile.SetLocked("World 4", false);
        MadLevelProfile.SetLocked("World 5", false);
        MadLevelProfile.SetLocked("World 6", false);
        MadLevelProfile.SetLocked("World 7", false);
        MadLevelProfile.SetLocked("World 8", false);

    }
	
	// Use this for initialization
	void Start () {
        
	    if(Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer) {

            if (GamePlay.version == Version.FREE && GamePlay.androidversion == AndroidVersion.GooglePlay)
            {
                MobileAds.Initialize("YOUR_ADMOB_APP_ID");
            }
        }
	}
}
