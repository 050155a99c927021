/*
 * Handles ad consent on Android Google Play builds. It starts the consent plugin, subscribes to
 * its events, asks for the consent status and, two seconds later, lays out the privacy and consent
 * buttons. Plugin callbacks run their work through the dispatcher and store results in the static
 * userInEU and consentUserStatus. GetConsentStatus reads these to pick the layout and to open the
 * consent form when consent is unknown. On every other platform or build both buttons stay hidden.
 */
using UnityEngine;
using UnityEngine.SceneManagement;


public class GDPRController : MonoBehaviour {

	public UnityEngine.UI.Button btnPrivacy;
	private const string TAG = "[GDPRAdmob]: ";
	private GDPRAdmobPlugin gdprAdmobPlugin;
	public static bool userInEU = false;
	private AUP.Dispatcher dispatcher;
	/// <summary>
	/// Last consent status received from the plugin, kept as the int value of AUP.ConsentStatus;
	/// being static, it outlives this component.
	/// </summary>
	public static int consentUserStatus;
	private string privacyURL = "http://www.lanmeza.com/privacy.html";
	/// <summary>
	/// Passed to the plugin each time a consent form is created.
	/// </summary>
	public bool removeAdFreeOption = true;
	public UnityEngine.UI.Button btnConsent;

	void Awake () 
	{
		// Both instances are fetched in Awake so they exist before Start and OnDestroy use them.
		dispatcher = AUP.Dispatcher.GetInstance();
		gdprAdmobPlugin = GDPRAdmobPlugin.GetInstance();
	}


	// Use this for initialization
	void Start () 
	{
		// Both buttons start hidden; only the Android Google Play path below can show them.
		btnPrivacy.gameObject.SetActive (false);
		btnConsent.gameObject.SetActive (false);

		if ((Application.platform == RuntimePlatform.Android && GamePlay.androidversion == AndroidVersion.GooglePlay)) {
			Debug.Log (btnPrivacy.enabled);
			// Debug geography is disabled, so no test geography overrides the EU check.
			gdprAdmobPlugin.SetDebug ((int)AUP.DebugGeography.DEBUG_GEOGRAPHY_DISABLED);
			gdprAdmobPlugin.Init ();
			// Listeners are attached before CheckConsent so its answer cannot arrive with nobody
			// subscribed.
			AddListener ();
			// Only the first of the two publisher ID slots is filled before the array is passed to
			// CheckConsent.
			publisherIDS [0] = "pub-XXXXXXXXXXXXXXXX";

			if (gdprAdmobPlugin != null) {
				gdprAdmobPlugin.CheckConsent (publisherIDS);
				// Reads the result after a fixed 2 seconds. If the plugin has not answered by
				// then, the non-EU layout is used until its answer lays the buttons out again.
				Invoke ("GetConsentStatus", 2f);
			}
		}
	}

	void OnDestroy()
	{
		// On platforms where AddListener never ran, removing these handlers from the C# events
		// does nothing.
		RemoveListener ();
	}	

	private void AddListener()
	{
		gdprAdmobPlugin.OnConsentInfoUpdated   += OnConsentInfoUpdated;
		gdprAdmobPlugin.OnFailedToUpdateConsentInfo   += OnFailedToUpdateConsentInfo;
		gdprAdmobPlugin.OnPrivacyURLMalformedError   += OnPrivacyURLMalformedError;
		gdprAdmobPlugin.OnConsentFormLoaded   += OnConsentFormLoaded;
		gdprAdmobPlugin.OnConsentFormOpened   += OnConsentFormOpened;
		gdprAdmobPlugin.OnConsentFormClosed   += OnConsentFormClosed;
		gdprAdmobPlugin.OnConsentFormError   += OnConsentFormError;
	}

	private void RemoveListener()
	{
		gdprAdmobPlugin.OnConsentInfoUpdated   -= OnConsentInfoUpdated;
		gdprAdmobPlugin.OnFailedToUpdateConsentInfo   -= OnFailedToUpdateConsentInfo;
		gdprAdmobPlugin.OnPrivacyURLMalformedError   -= OnPrivacyURLMalformedError;
		gdprAdmobPlugin.OnConsentFormLoaded   -= OnConsentFormLoaded;
		gdprAdmobPlugin.OnConsentFormOpened   -= OnConsentFormOpened;
		gdprAdmobPlugin.OnConsentFormClosed   -= OnConsentFormClosed;
		gdprAdmobPlugin.OnConsentFormError   -= OnConsentFormError;
	}

	public void ClickExit()
	{
		Application.Quit ();
	}

	private void LoadConsentForm()
	{
		if (gdprAdmobPlugin != null) {
			gdprAdmobPlugin.LoadConsentForm ();
		}
	}

	private void ShowConsentForm()
	{
		if (gdprAdmobPlugin != null) {
			// The form is created, loaded and then shown, in that order; ClickShowConsent repeats
			// the same three steps for the consent button.
			gdprAdmobPlugin.CreateConsentForm (privacyURL, removeAdFreeOption);
			LoadConsentForm ();
			gdprAdmobPlugin.ShowConsentForm ();
		}
	}

	private void OnConsentInfoUpdated(int consentStatus, bool isInEU)
	{
		// Each callback wraps its work in a lambda handed to the dispatcher instead of running it
		// directly inside the plugin callback.
		dispatcher.InvokeAction (() => {
			Debug.Log (TAG + " OnConsentInfoUpdated");
			Debug.Log (" consentStatus: " + consentStatus);
			Debug.Log (" isInEU: " + isInEU);
			userInEU = isInEU;
			consentUserStatus = consentStatus;
			// An answer that comes after the 2-second layout lays the buttons out again.
			if (!IsInvoking ("GetConsentStatus")) GetConsentStatus ();});
	}

	private void OnFailedToUpdateConsentInfo(string error)
	{
		dispatcher.InvokeAction (() => {
			Debug.Log (TAG + " OnFailedToUpdateConsentInfo");
			Debug.Log (" error: " + error);});
	}

	private void OnPrivacyURLMalformedError(string privacyUrl)
	{
		dispatcher.InvokeAction (() => {
			Debug.Log (TAG + " OnPrivacyURLMalformedError");
			Debug.Log (" privacyUrl: " + privacyUrl);});
	}

	private void OnConsentFormLoaded()
	{
		dispatcher.InvokeAction (() => {
			Debug.Log (TAG + " OnConsentFormLoaded");});
	}

	private void OnConsentFormOpened()
	{
		dispatcher.InvokeAction (() => {
			Debug.Log (TAG + " OnConsentFormOpened");});
	}

	private void OnConsentFormClosed(int consentStatus, bool userPrefersAdFree)
	{
		dispatcher.InvokeAction (() => {
			Debug.Log (TAG + " OnConsentFormClosed");
			Debug.Log (" consentStatus: " + consentStatus);
			Debug.Log (" userPrefersAdFree: " + userPrefersAdFree);
			// Only the stored status changes when the form closes; the buttons are not laid out
			// again.
			consentUserStatus = consentStatus;});
	}

	private void OnConsentFormError(string error)
	{
		dispatcher.InvokeAction (() => {
			Debug.Log (TAG + " OnConsentFormError");
			Debug.Log (" error: " + error);});
	}

	public void ClickShowConsent()
	{
        if (gdprAdmobPlugin != null)
        {
            gdprAdmobPlugin.CreateConsentForm(privacyURL, removeAdFreeOption);
            LoadConsentForm();
            gdprAdmobPlugin.ShowConsentForm();
        }
    }

	private string[] publisherIDS = new string[2];

	private void GetConsentStatus()
	{
		if(userInEU)
		{
			// Inside the EU the privacy button is placed at x 60, keeping its y and z, and both
			// buttons are shown.
			btnPrivacy.transform.localPosition = new Vector3 (60, btnPrivacy.transform.localPosition.y, btnPrivacy.transform.localPosition.z );
			btnPrivacy.gameObject.SetActive(true);
			btnConsent.gameObject.SetActive (true);

			// consentUserStatus holds the status from the consent update (or the last form closed).
			// The form opens here automatically while the user's consent is still unknown.
			if(consentUserStatus == (int)AUP.ConsentStatus.UNKNOWN)
			{
				ShowConsentForm ();
			}
		}	
		else
		{
			// Outside the EU the privacy button moves to x 0 and the consent button stays hidden.
			btnPrivacy.transform.localPosition = new Vector3 (0, btnPrivacy.transform.localPosition.y, btnPrivacy.transform.localPosition.z );
			btnPrivacy.gameObject.SetActive(true);	
			btnConsent.gameObject.SetActive (false);
		}
	}

	public void ClickPrivacyLink()
	{
		// The same privacy address is the one handed to the consent form when it is created.
		Application.OpenURL(privacyURL);	
	}
}
