using UnityEngine;

/// <summary>
/// Counts the three-star wins in PlayerPrefs and shows the native rating dialog when asked.
/// </summary>
public class askForRating : MonoBehaviour {

	private const string TIMES_PLAYED_KEY = "timesPlayed";

	// your store page
	private const string STORE_URL = "market://details?id=YOUR_PACKAGE_NAME";

	public void updateCounter() {
		PlayerPrefs.SetInt(TIMES_PLAYED_KEY, getTimesPlayed() + 1);
		PlayerPrefs.Save();
	}

	public int getTimesPlayed() {
		return PlayerPrefs.GetInt(TIMES_PLAYED_KEY, 0);
	}

	public void showAlertDialog() {
		NativeAndroidBridge.showDialogRate(Localization.getLocalizedString("rating_title"),
		                                   Localization.getLocalizedString("rating_message"),
		                                   STORE_URL);
	}
}
