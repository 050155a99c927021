/*
 * On the Google Play build, initializes and activates Play Games with a default configuration,
 * then signs in. On the first launch it always attempts sign-in and stores the outcome in
 * isLogged. On later launches it retries only when isLogged is 1 and ignores the result.
 */
using Firebase.Analytics;
using MadLevelManager;
using UnityEngine;

public class StartGPG : MonoBehaviour {
    // Use this for initialization
    void Start () {
        if (GamePlay.androidversion == AndroidVersion.GooglePlay)
        {
            GooglePlayGames.BasicApi.PlayGamesClientConfiguration config = new GooglePlayGames.BasicApi.PlayGamesClientConfiguration.
                 Builder().Build();
 
            GooglePlayGames.PlayGamesPlatform.InitializeInstance(config);
            GooglePlayGames.PlayGamesPlatform.DebugLogEnabled = true;
            GooglePlayGames.PlayGamesPlatform.Activate();



            int isLogged = PlayerPrefs.GetInt("isLogged", 0);
            int isFirstTime = PlayerPrefs.GetInt("isFirstTime", 0);
            if (isFirstTime == 0)
            {
                // Written before authenticating, so a failed first attempt is not repeated on the
                // next launch.
                PlayerPrefs.SetInt("isFirstTime", 1);
                UnityEngine.Social.localUser.Authenticate((bool success) =>
            {
                if (success)
                {
                    PlayerPrefs.SetInt("isLogged", 1);
                }
                else
                {
                    PlayerPrefs.SetInt("isLogged", 0);
                }
            });
                PlayerPrefs.Save();
            }
            else if (isLogged == 1)
            {
               UnityEngine.Social.localUser.Authenticate((bool success) =>
                {
                });
            }

            
        }
        
    }
}
