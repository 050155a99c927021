using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using GoogleMobileAds;
using GoogleMobileAds.Api;

public class PauseResetScript : MonoBehaviour {

	public GameObject levelCompletedAdRequestor;
	private InterstitialAd interstitial;
	private bool isHighScore;

	public Sprite AchievementButton;
	private bool showButtonGoogleAch = false;

	private askForRating askRating;

	// Use this for initialization
	void Start () {

		// set level id from my naming convention
		MadLevelManager.MadLevel.currentLevelName = (GameGUI.globalChapter + 1) + "-" + (GameGUI.globalLevel + 1);

		// request interstitial after 2 sec (let the scene load before loading ad)
		Invoke("RequestInterstitial", 2.0f);

		// The win path calls askRating without checks, so the scene needs an active
		// askForRatingsContainer with askForRating.
		askRating = GameObject.Find ("askForRatingsContainer").GetComponent<askForRating>();
		
		//loading Other ads
		if(GamePlay.version == Version.FREE) {
			if(GamePlay.androidversion == AndroidVersion.ANDROID) {
				
				// Vungle
				if(GamePlay.otherversion == OtherVersion.NORMAL) {
					Invoke("LoadVungleAd", 1.0f);
				}
			}
		}
	}

	// Update is called once per frame
	void Update () {

		// check game if win
		if(GameGUI.showWin){
				
				// reset win condition vars
				GameGUI.starsWon = 0;
				GameGUI.gamePlaying = false;
				GameGUI.gameFinished = true;
				// Update runs every frame, so the win flag is cleared at once to run this block
				// only once per win.
				GameGUI.showWin = false;

				// bad place for this, but assign stars
				// check and give star points
				if(GameGUI.totalPoints >= GameGUI.star3Points){
					GameGUI.starsWon = 3;
				}else if(GameGUI.totalPoints >= GameGUI.star2Points){
					GameGUI.starsWon = 2;
				}else if(GameGUI.totalPoints > 0){
					GameGUI.starsWon = 1;
				}

				// analytics event for win
				if(GamePlay.androidversion == AndroidVersion.IOS) {
					Firebase.Analytics.FirebaseAnalytics.LogEvent("End_Game");
				}

				// save game score
				SaveScore();

				// win scene stuff
				CResultManager.Instance.ShowResulManagerBox(isHighScore, GameGUI.starsWon);

				// Sounds
				SoundEffect.Play(Sound.WIN);

				if(GamePlay.version == Version.FREE) {
					if(GamePlay.androidversion == AndroidVersion.IOS || GamePlay.androidversion == AndroidVersion.ANDROID) {
						GameGUI.showAdsTime = Time.time;
					}
				}

				// update the rating counter if player win w/ 3 stars
				if(GameGUI.starsWon == 3) {

					askRating.updateCounter();
				}

				// The rating prompt appears only when the count is exactly 10 (FREE) or 15
				// (FULL2). A win shows either the prompt or an ad, never both.
				int count = askRating.getTimesPlayed();

				if(GamePlay.version == Version.FREE && count == 10) {

					askRating.showAlertDialog();
				} else if(GamePlay.version == Version.FULL2 && count == 15) {

					askRating.showAlertDialog();
				} else {

					showAds();
				}
		}

		// check game if lose
		if(GameGUI.showLose){

				// reset lose condition vars
				GameGUI.gamePlaying = false;
				GameGUI.gameFinished = true;
				GameGUI.showLose = false;

				// lose scene stuff
				CResultManager.Instance.ShowResulManagerBox(false, 0);

				// Sounds
				if(GameGUI.enabledTimer){
						SoundEffect.Play(Sound.LOSE);
				}
		}

		// check for timeout sounds
		if(GameGUI.timedOut){

				// to avoid multiple same sounds being played
				if(!GameGUI.playedTimeOutSound){

						// make sure not to play it again
						GameGUI.playedTimeOutSound = true;

						// Sounds
						if(GameGUI.enabledTimer){
								SoundEffect.Play(Sound.LOSE);
						}
				}
		}
	}

	/// <summary>
	/// Called before the result box is shown because it sets isHighScore, which the box reads.
	/// Saves only when totalPoints is above the stored score; an equal score writes nothing.
	/// </summary>
	void SaveScore(){
		int currentScore = MadLevelManager.MadLevelProfile.GetLevelInteger(MadLevelManager.MadLevel.currentLevelName, "score");

		// set new score, if 3 stars reached
		if(GameGUI.totalPoints >= GameGUI.star3Points){
				if(GameGUI.totalPoints > currentScore){

					SetNewScore();
				}
		}

		// if 2 stars reached
		else if(GameGUI.totalPoints >= GameGUI.star2Points){
				if(GameGUI.totalPoints > currentScore){

						SetNewScore();
				}
		}
		// else save anyway
		else{
				if(GameGUI.totalPoints > currentScore){

						SetNewScore();
				}
		}

		// check achievements
		if(GamePlay.androidversion == AndroidVersion.IOS || GamePlay.androidversion == AndroidVersion.ANDROID) {
			// The achievements manager sits on a different camera in each scene. Other scenes skip
			// the check.
			if(SceneManager.GetActiveScene ().name == "GameScene"){
				GameObject.Find ("GameCamera").GetComponent<AchievementsManager>().SendMessage("CheckWorldsAchievements");
			}
			else if(SceneManager.GetActiveScene().name == "GameScene3D"){
				GameObject.Find ("Camera Pivot").transform.Find("Main Camera").GetComponent<AchievementsManager>().SendMessage("CheckWorldsAchievements");
			}
		}
	}

	/// <summary>
	/// All three star flags are cleared first, then star_1 to star_starsWon are set. A higher score
	/// with fewer stars therefore lowers the stored stars; starsWon 2 leaves star_3 false.
	/// </summary>
	void SetNewScore(){

		// new highscore
		isHighScore = true;

		// reset levels stars
		resetStars();

		for(int a=1; a<=GameGUI.starsWon; a++){

			string boolString = "star_"+a;
			MadLevelManager.MadLevelProfile.SetLevelBoolean(MadLevelManager.MadLevel.currentLevelName, boolString, true);
		}

		MadLevelManager.MadLevelProfile.SetCompleted(MadLevelManager.MadLevel.currentLevelName, true);
		MadLevelManager.MadLevelProfile.SetLevelInteger(MadLevelManager.MadLevel.currentLevelName, "score", GameGUI.totalPoints);
		MadLevelManager.MadLevelProfile.Save();
	}

	void resetStars(){
		for(int a=1; a <= 3; a++){

			string boolString = "star_"+a;
			MadLevelManager.MadLevelProfile.SetLevelBoolean(MadLevelManager.MadLevel.currentLevelName, boolString, false);
		}
	}

	void OnGUI(){

	}

	// load and init ads
	void RequestInterstitial()
	{
		// no need to load ad if remove ads is bought
		if(GamePlay.version == Version.FREE) {
			if(GamePlay.androidversion == AndroidVersion.IOS) {

				// test ID
				string adUnitTest = "ca-app-pub-3940256099942544/1033173712";

				// your real ad unit ID
				string adUnitId = "YOUR_AD_UNIT_ID";

				// Initialize an InterstitialAd.
				this.interstitial = new InterstitialAd(adUnitId);

				// Called when an ad request has successfully loaded.
				this.interstitial.OnAdLoaded += HandleOnAdLoaded;
				// Called when an ad request failed to load.
				this.interstitial.OnAdFailedToLoad += HandleOnAdFailedToLoad;
				// Called when an ad is shown.
				this.interstitial.OnAdOpening += HandleOnAdOpened;
				// Called when the ad is closed.
				this.interstitial.OnAdClosed += HandleOnAdClosed;
				// Called when the ad click caused the user to leave the application.
				this.interstitial.OnAdLeavingApplication += HandleOnAdLeavingApplication;

				// Create an empty ad request.
				AdRequest request;
				// EU users with consent status 1 get the "npa" extra for non-personalized ads. Any
				// other status, and all non-EU users, get a plain request.
				if (GDPRController.userInEU)
        {

             if (GDPRController.consentUserStatus == (int)AUP.ConsentStatus.NON_PERSONALIZED)
            {
               request = new AdRequest.Builder().AddExtra("npa", "1").Build();
               Debug.Log("Consent NON_PERSONALIZED ad");
            }
             else
            {
                  request = new AdRequest.Builder().Build();
                  Debug.Log("Consent PERSONALIZED ad");
            }
        }
        else
        {
               request = new AdRequest.Builder().Build();
               Debug.Log("Load Normal ad From");
        }

				// Load the interstitial with the request.
				this.interstitial.LoadAd(request);
			}
		}
	}

	public void HandleOnAdLoaded(object sender, EventArgs args){
		Debug.Log ("HandleAdLoaded event received");
	}

	public void HandleOnAdFailedToLoad(object sender, AdFailedToLoadEventArgs args){
		Debug.Log ("HandleFailedToReceiveAd event received with message: " + args.Message);
	}

	public void HandleOnAdOpened(object sender, EventArgs args){
		Debug.Log ("HandleAdOpened event received");
	}

	public void HandleOnAdClosed(object sender, EventArgs args){
		Debug.Log ("HandleAdClosed event received");
	}

	public void HandleOnAdLeavingApplication(object sender, EventArgs args){
		Debug.Log ("HandleAdLeavingApplication event received");
	}

	public void showAds (){

		// show after several seconds
		if(GamePlay.version == Version.FREE && GameGUI.SecondsSinceLastInterstitial() > 120) {
			if (GameGUI.removedAds == 1) {
				Debug.Log ("NO ADS BUYED!");
				return;
			}

			if(GamePlay.androidversion == AndroidVersion.IOS && GamePlay.otherversion == OtherVersion.NORMAL) {
				Debug.Log ("ShowAds method");

				/// Admob here
				if(this.interstitial != null && this.interstitial.IsLoaded()) {
					this.interstitial.Show();
				}
			}
			else if(GamePlay.androidversion == AndroidVersion.ANDROID) {
				
				// Vungle
				if(VungleScript.placements [VungleScript.placementIdList [0]]) {
					Vungle.playAd (VungleScript.placementIdList [0]);
				}
			}

			// save time to check
			GameGUI.lastInterstitialTime = GameGUI.GetCurrentTime();
		} 
	}

	private void getVisibilityButton() {
		if(GamePlay.androidversion == AndroidVersion.IOS) {
			if(Social.localUser.authenticated == true){
				showButtonGoogleAch = true;
			}
			else
			{
				showButtonGoogleAch = false;
			}
		}
	}

	// LOAD VIDEO AD VUNGLE
	private void LoadVungleAd() {
		// Loads only when the first placement is not already marked ready.
		if(!VungleScript.placements [VungleScript.placementIdList [0]]) {
			Vungle.loadAd (VungleScript.placementIdList [0]);
		}
	}

	void OnDestroy(){
		if (this.interstitial != null) {
			this.interstitial.Destroy();
		}
		if (Application.platform == RuntimePlatform.Android) {
			if(GamePlay.androidversion == AndroidVersion.IOS) {
				Debug.Log ("OnDestroy method");
			}
		}
	}
}
