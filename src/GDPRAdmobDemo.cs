/*
 * Demo screen for the plugin's built-in consent flow. Text fields feed a consent status, a
 * publisher ID and a privacy-policy URL to GDPRAdmobPlugin, and seven plugin events report back.
 * Start configures the shared plugin and subscribes, and OnDestroy removes the same handlers. Each
 * event handler wraps its work in Dispatcher.InvokeAction, so UI updates go through the
 * main-thread dispatcher. Creating a form chains three steps: CreateConsentForm, then
 * LoadConsentForm, and ShowConsentForm only once OnConsentFormLoaded fires.
 */
using UnityEngine;
using UnityEngine.UI;
using AUP;

public class GDPRAdmobDemo : MonoBehaviour
{
	private const string TAG = "[GDPRAdmobDemo]: ";
	/// <summary>
	/// This two-slot array is reused across checks. Only slot 0 is written in this class, so slot 1
	/// stays null when the array goes to CheckConsent.
	/// </summary>
	private string[] publisherIDS = new string[2];

	public Text statusText;
	public Text isEUText;
	public InputField consentInputText;
	public InputField publisherIDInputText;
	public InputField privacyInputText;
	private GDPRAdmobPlugin gdprAdmobPlugin;
    private Dispatcher dispatcher;
	public GDPRAdmobDemoController gdprAdmobDemoController;
	/// <summary>
	/// Passed to CreateConsentForm as its removeFreeOption flag.
	/// </summary>
	public bool removeAdFreeOption;

	private void Awake() {
		dispatcher = Dispatcher.GetInstance();
		gdprAdmobPlugin = GDPRAdmobPlugin.GetInstance ();
	}

	private void Start() {
		// On Android the order is debug geography, listener registration inside Init, test device,
		// then the EU flag.
		gdprAdmobPlugin.SetDebug ((int)DebugGeography.DEBUG_GEOGRAPHY_EEA);
		gdprAdmobPlugin.Init ();
		gdprAdmobPlugin.SetTestDevice("YOUR_TEST_DEVICE_ID");
		gdprAdmobPlugin.SetToEU (true);
		AddListener ();
	}

	void OnDestroy() {
		RemoveListener();
	}

	private void AddListener() {
		gdprAdmobPlugin.OnConsentInfoUpdated += OnConsentInfoUpdated;
		gdprAdmobPlugin.OnFailedToUpdateConsentInfo += OnFailedToUpdateConsentInfo;
		gdprAdmobPlugin.OnPrivacyURLMalformedError += OnPrivacyURLMalformedError;
		gdprAdmobPlugin.OnConsentFormLoaded += OnConsentFormLoaded;
		gdprAdmobPlugin.OnConsentFormOpened += OnConsentFormOpened;
		gdprAdmobPlugin.OnConsentFormClosed += OnConsentFormClosed;
		gdprAdmobPlugin.OnConsentFormError += OnConsentFormError;
	}

	private void RemoveListener() {
		gdprAdmobPlugin.OnConsentInfoUpdated -= OnConsentInfoUpdated;
		gdprAdmobPlugin.OnFailedToUpdateConsentInfo -= OnFailedToUpdateConsentInfo;
		gdprAdmobPlugin.OnPrivacyURLMalformedError -= OnPrivacyURLMalformedError;
		gdprAdmobPlugin.OnConsentFormLoaded -= OnConsentFormLoaded;
		gdprAdmobPlugin.OnConsentFormOpened -= OnConsentFormOpened;
		gdprAdmobPlugin.OnConsentFormClosed -= OnConsentFormClosed;
		gdprAdmobPlugin.OnConsentFormError -= OnConsentFormError;
	}

	public void ClickSetConsentStatus() {
		// Each click first clears the status and resets the EU label to its blank form, so old
		// callback results do not linger.
		UpdateStatus (string.Empty);
		UpdateISEU (false, true);
		if (consentInputText != null) {
			int consentStatus;
			// Text that is not a whole number gets the same prompt as an empty field.
			if (!string.IsNullOrEmpty (consentInputText.text) && int.TryParse (consentInputText.text, out consentStatus)) {
				// Whole numbers are clamped into 0..2 before sending, so 7 is sent as 2 and -3 as
				// 0.
				if (consentStatus > 2) {
					consentStatus = 2;
				}
				if (consentStatus < 0) {
					consentStatus = 0;
				}
				Debug.Log (TAG + "ClickSetConsentStatus consentStatus: " + consentStatus);
                if (gdprAdmobPlugin != null)
                {
                    gdprAdmobPlugin.SetConsentStatus (consentStatus);
                }
			} else {
				UpdateStatus ("please input consentStatus 0,1 or 2");
			}
		}
	}

	public void ClickCheckConsentStatus() {
		// This text stays until a consent-info callback replaces it.
		UpdateStatus ("checking...");
		UpdateISEU (false, true);
		if (publisherIDInputText != null) {
			if (!string.IsNullOrEmpty (publisherIDInputText.text)) {
				string publisherID = publisherIDInputText.text;
				Debug.Log (TAG + "ClickCheckConsentStatus publisherID: " + publisherID);

				// Overwrites slot 0, and the same array object is passed on every check.
				publisherIDS [0] = publisherID;

				if (gdprAdmobPlugin != null)
				{
					gdprAdmobPlugin.CheckConsent (publisherIDS);
				}
			} else {
				UpdateStatus ("please input publisherID");
			}
		}
	}

	public void ClickCreateConsentForm() {
		UpdateStatus (string.Empty);
		UpdateISEU (false, true);
		if (privacyInputText != null) {
			if (!string.IsNullOrEmpty (privacyInputText.text)) {
				string privacyPolicyURL = privacyInputText.text;
				Debug.Log (TAG + "ClickCreateConsentForm privacyPolicyURL: " + privacyPolicyURL);

				if (gdprAdmobPlugin != null)
				{
					gdprAdmobPlugin.CreateConsentForm (privacyPolicyURL, removeAdFreeOption);
					// Loading is requested right after creation, but showing waits for
					// OnConsentFormLoaded.
					LoadConsentForm ();
				}
			} else {
				UpdateStatus ("please input privacyPolicyURL");
			}
		}
	}

	public void ClickExit() {
		Application.Quit();
	}

	private void LoadConsentForm() {
		if (gdprAdmobPlugin != null)
		{
			gdprAdmobPlugin.LoadConsentForm ();
		}
	}

	private void ShowConsentForm() {
		if (gdprAdmobPlugin != null)
		{
			gdprAdmobPlugin.ShowConsentForm ();
		}
	}

	private void UpdateStatus(string val) {
		if (statusText != null) {
			statusText.text = val;
		}
	}

	/// <summary>
	/// isClear wins over val. (true, true) and (false, true) both end as "IS EU:", while (true,
	/// false) gives "IS EU: YES".
	/// </summary>
	private void UpdateISEU(bool val, bool isClear) {
		if (isEUText != null) {
			if (val) {
				isEUText.text = "IS EU: YES";
			} else {
				isEUText.text = "IS EU: NO";
			}
			if (isClear) {
				isEUText.text = "IS EU:";
			}
		}
	}
		
	/// <summary>
	/// The first panel is hidden last, so the controller's currentPanel ends at 1 even though panel
	/// 2 is the one now shown.
	/// </summary>
	public void ClickNextDemo() {
		if (gdprAdmobDemoController != null) {
			gdprAdmobDemoController.ShowHideCustomConsentPanel(true);
			gdprAdmobDemoController.ShowHideGDPRFirstPanel(false);
		}
	}

	/// <summary>
	/// A status other than the three enum values leaves the status text unchanged, but the EU label
	/// is still set from isInEU.
	/// </summary>
	private void OnConsentInfoUpdated(int consentStatus, bool isInEU) {
    // Dispatch in main thread
    dispatcher.InvokeAction(() => {
		Debug.Log (TAG + " OnConsentInfoUpdated");
		Debug.Log (" consentStatus: " + consentStatus);
		Debug.Log (" isInEU: " + isInEU);

		// Parameters
		if (consentStatus == (int)ConsentStatus.PERSONALIZED) {
			UpdateStatus ("PERSONALIZED");
		} else if (consentStatus == (int)ConsentStatus.NON_PERSONALIZED) {
			UpdateStatus ("NON_PERSONALIZED");
		} else if (consentStatus == (int)ConsentStatus.UNKNOWN) {
			UpdateStatus ("UNKNOWN");
		} 
		UpdateISEU (isInEU, false);
	  });
	}

	private void OnFailedToUpdateConsentInfo(string error) {
    // Dispatch in main thread
    dispatcher.InvokeAction(() => {
		Debug.Log (TAG + " OnFailedToUpdateConsentInfo");
		Debug.Log (" error: " + error);
		// Parameters
		UpdateStatus ("OnFailedToUpdateConsentInfo");
	  });
	}

	private void OnPrivacyURLMalformedError(string privacyUrl) {
    // Dispatch in main thread
    dispatcher.InvokeAction(() => {
		Debug.Log (TAG + " OnPrivacyURLMalformedError");
		Debug.Log (" privacyUrl: " + privacyUrl);
		// Parameters
		UpdateStatus ("OnPrivacyURLMalformedError");
	  });
	}

	/// <summary>
	/// Showing is chained here, so the form appears only after the native side reports it loaded.
	/// </summary>
	private void OnConsentFormLoaded() {
    // Dispatch in main thread
        dispatcher.InvokeAction(() => {
		Debug.Log (TAG + " OnConsentFormLoaded");
		ShowConsentForm ();
    	});
	}

	private void OnConsentFormOpened() {
    // Dispatch in main thread
    	dispatcher.InvokeAction(() => {
		Debug.Log (TAG + " OnConsentFormOpened");
    	});
	}

	/// <summary>
	/// userPrefersAdFree changes the message only when the status is UNKNOWN. An unmatched status
	/// leaves the text as it was.
	/// </summary>
	private void OnConsentFormClosed(int consentStatus, bool userPrefersAdFree) {
		dispatcher.InvokeAction(() => {
		Debug.Log (TAG + " OnConsentFormClosed");
		Debug.Log (" consentStatus: " + consentStatus);
		Debug.Log (" userPrefersAdFree: " + userPrefersAdFree);

		// Parameters
		if (consentStatus == (int)ConsentStatus.PERSONALIZED) {
			UpdateStatus ("user choose PERSONALIZED ADS");
		} else if (consentStatus == (int)ConsentStatus.NON_PERSONALIZED) {
			UpdateStatus ("user choose NON_PERSONALIZED ADS");
		} else if (consentStatus == (int)ConsentStatus.UNKNOWN) {
			if (userPrefersAdFree) {
				UpdateStatus ("user choose UNKNOWN and Prepare Ads Free");
			} else {
				UpdateStatus ("user choose UNKNOWN");
			}
		}
    	});
	}

	/// <summary>
	/// The native error text is appended to the on-screen status, while the other failure handlers
	/// show only the event name.
	/// </summary>
	private void OnConsentFormError(string error) {
    // Dispatch in main thread
    	dispatcher.InvokeAction(() => {
		Debug.Log (TAG + " OnConsentFormError");
		Debug.Log (" error: " + error);
		// Parameters
		UpdateStatus ("OnConsentFormError: " + error);
    	});
	}
}
