/*
 * Unity-side bridge to an Android Java plugin for consent handling. GetInstance lazily builds a
 * single persistent GameObject holding this component, parented under the AUPHolder singleton, and
 * its Awake creates the Java object on Android. Each public command checks the platform and either
 * calls a static Java method or logs a warning. Init registers a GDPRAdmobCallback, once per
 * instance, carrying this class's private relay methods. When the Java side invokes them, they
 * raise the matching public C# events, which the demo classes handle through Dispatcher.
 */
using System;
using UnityEngine;
using AUP;

public class GDPRAdmobPlugin : MonoBehaviour
{
	private const string TAG = "[GDPRAdmobPlugin]: ";
	/// <summary>
	/// Set only by GetInstance, so a GDPRAdmobPlugin added to a scene any other way is not stored
	/// here.
	/// </summary>
	private static GDPRAdmobPlugin instance;
	private static GameObject container;
	private static AUPHolder aupHolder;
    public bool isDebug = true;

	/// <summary>
	/// These backing delegates hold all subscribers. The explicit add and remove accessors below
	/// only combine into them, and the private relay methods invoke them.
	/// </summary>
	private Action<int, bool> ConsentInfoUpdated;
	private Action<string> FailedToUpdateConsentInfo;
    private Action<string> PrivacyURLMalformedError;
	private Action ConsentFormLoaded;
	private Action ConsentFormOpened;
	private Action<int, bool> ConsentFormClosed;
	private Action<string> ConsentFormError;
	private Action<string> PopulateGetAdProviders;
    /// <summary>
    /// Static, so every component instance shares it. It is created only in Awake on Android and
    /// stays null elsewhere, so each Java call sits behind a platform check.
    /// </summary>
    private static AndroidJavaObject jo;
	/// <summary>
	/// Per instance, so Init registers the Java listener only on its first call and later calls
	/// just log.
	/// </summary>
	private bool hasInit;


	public event Action<int, bool> OnConsentInfoUpdated {
		add {
			ConsentInfoUpdated += value;
		}
		remove {
			ConsentInfoUpdated -= value;
		}
	}

	public event Action<string> OnFailedToUpdateConsentInfo {
		add {
			FailedToUpdateConsentInfo += value;
		}
		remove {
			FailedToUpdateConsentInfo -= value;
		}
	}

	public event Action<string> OnPrivacyURLMalformedError {
		add {
			PrivacyURLMalformedError += value;
		}
		remove {
			PrivacyURLMalformedError -= value;
		}
	}

	public event Action OnConsentFormLoaded {
		add {
			ConsentFormLoaded += value;
		}
		remove {
			ConsentFormLoaded -= value;
		}
	}

	public event Action OnConsentFormOpened {
		add {
			ConsentFormOpened += value;
		}
		remove {
			ConsentFormOpened -= value;
		}
	}

	public event Action<int, bool> OnConsentFormClosed {
		add {
			ConsentFormClosed += value;
		}
		remove {
			ConsentFormClosed -= value;
		}
	}

	public event Action<string> OnConsentFormError {
		add {
			ConsentFormError += value;
		}
		remove {
			ConsentFormError -= value;
		}
	}

	public event Action<string> OnPopulateGetAdProviders {
		add {
			PopulateGetAdProviders += value;
		}
		remove {
			PopulateGetAdProviders -= value;
		}
	}

	public GDPRAdmobPlugin ()
	{
	}

	/// <summary>
	/// On the first call this creates a GameObject named GDPRAdmobPlugin, adds this component,
	/// marks it DontDestroyOnLoad and parents it under AUPHolder's object. Later calls return the
	/// same instance.
	/// </summary>
	public static GDPRAdmobPlugin GetInstance ()
	{
		if (instance == null) {
			container = new GameObject ();
			container.name = "GDPRAdmobPlugin";
			instance = container.AddComponent (typeof(GDPRAdmobPlugin)) as GDPRAdmobPlugin;
			DontDestroyOnLoad (instance.gameObject);
			aupHolder = AUPHolder.GetInstance ();
			instance.gameObject.transform.SetParent (aupHolder.gameObject.transform);
		}
		return instance;
	}

	/// <summary>
	/// Awake runs inside AddComponent, so on Android jo exists by the time GetInstance returns.
	/// </summary>
	private void Awake () {
        if (Application.platform == RuntimePlatform.Android)
        {
			jo = new AndroidJavaObject ("com.gigadrillgames.androidplugin.gdpradmob.GDPRAdmobPlugin");
		}
	}

    public void SetDebug(int debug)
    {
        if (Application.platform == RuntimePlatform.Android)
        {
			jo.CallStatic ("setDebug", debug);
        }
        else
        {
            Utils.Message(TAG, "warning: must run in actual android device");
        }
    }

    public void Init()
    {
        if (Application.platform == RuntimePlatform.Android)
        {
			if (!hasInit) {
				hasInit = true;
				// Passes this object's own private relay methods, not any caller's handlers.
				// Callers receive results by subscribing to the public events.
				SetGDPRAdmobListener(onConsentInfoUpdated, onFailedToUpdateConsentInfo, onPrivacyURLMalformedError, onConsentFormLoaded, onConsentFormOpened, onConsentFormClosed, onConsentFormError, onGetAdProviders);
			}
            Utils.Message(TAG, "init");
        }
        else
        {
            Utils.Message(TAG, "warning: must run in actual android device");
        }
    }

	public void SetGDPRAdmobListener(Action<int, bool> onConsentInfoUpdated, Action<string> onFailedToUpdateConsentInfo, Action<string> onPrivacyURLMalformedError, Action onConsentFormLoaded, Action onConsentFormOpened, Action<int, bool> onConsentFormClosed, Action<string> onConsentFormError, Action<string> onGetAdProviders)
    {
		if (Application.platform == RuntimePlatform.Android) {
			// Wraps the eight delegates in one callback object and hands it to the Java
			// setGDPRAdmobListener as a single argument.
			GDPRAdmobCallback callback = new GDPRAdmobCallback ();
			callback.onConsentInfoUpdated = onConsentInfoUpdated;
			callback.onFailedToUpdateConsentInfo = onFailedToUpdateConsentInfo;
			callback.onPrivacyURLMalformedError = onPrivacyURLMalformedError;
			callback.onConsentFormLoaded = onConsentFormLoaded;
			callback.onConsentFormOpened = onConsentFormOpened;
			callback.onConsentFormClosed = onConsentFormClosed;
			callback.onConsentFormError = onConsentFormError;
			callback.onGetAdProviders = onGetAdProviders;
			jo.CallStatic("setGDPRAdmobListener", callback);
		} else {
			Utils.Message(TAG, "warning: must run in actual android device");
		}

    }

    public void SetConsentStatus(int val) {
        if (Application.platform == RuntimePlatform.Android) {
			jo.CallStatic ("setConsentStatus", val);
			Utils.Message(TAG, "setConsentStatus");
		} else {
			Utils.Message(TAG, "warning: must run in actual android device");
		}
    }

	public void CheckConsent(String[] publisherIds) {
		// publisherIds[0] is read before the platform check, so a null or empty array throws on
		// every platform.
		Debug.Log ("publisherIds "+publisherIds[0]);
        if (Application.platform == RuntimePlatform.Android) {
			// The array is wrapped in an object[] so it arrives as one Java String[] argument
			// rather than being spread into separate params.
			jo.CallStatic ("checkConsent", new object[] { publisherIds });
			Utils.Message(TAG, "checkConsent");
		} else {
			Utils.Message(TAG, "warning: must run in actual android device");
		}
	}

	public void CreateConsentForm(string privacyUrlString, bool removeFreeOption) {
        if (Application.platform == RuntimePlatform.Android) {
			jo.CallStatic ("createConsentForm", privacyUrlString, removeFreeOption);
			Utils.Message(TAG, "createConsentForm");
		} else {
			Utils.Message(TAG, "warning: must run in actual android device");
		}
	}

	public void LoadConsentForm() {
        if (Application.platform == RuntimePlatform.Android) {
			jo.CallStatic ("loadConsentForm");
			Utils.Message(TAG, "loadConsentForm");
		} else {
			Utils.Message(TAG, "warning: must run in actual android device");
		}
	}

	public void ShowConsentForm() {
        if (Application.platform == RuntimePlatform.Android) {
			jo.CallStatic ("showConsentForm");
			Utils.Message(TAG, "showConsentForm");
		} else {
			Utils.Message(TAG, "warning: must run in actual android device");
		}
	}

    public void GetAdProviders()
    {
        if (Application.platform == RuntimePlatform.Android)
        {
			jo.CallStatic ("getAdProviders");
            Utils.Message(TAG, "getAdProviders");
        }
        else
        {
            Utils.Message(TAG, "warning: must run in actual android device");
        }
    }

	public void SetUnderAge(bool val) {
        if (Application.platform == RuntimePlatform.Android) {
			jo.CallStatic ("setUnderAge", val);
			Utils.Message(TAG, "setUnderAge");
		} else {
			Utils.Message(TAG, "warning: must run in actual android device");
		}
	}

	public void SetTestDevice(string testDeviceID) {
        if (Application.platform == RuntimePlatform.Android) {
			jo.CallStatic ("setTestDevice", testDeviceID);
			Utils.Message(TAG, "setTestDevice");
		} else {
			Utils.Message(TAG, "warning: must run in actual android device");
		}
	}

	public void SetToEU(bool val) {
        if (Application.platform == RuntimePlatform.Android) {
			jo.CallStatic ("setToEU", val);
			Utils.Message(TAG, "setToEU");
		} else {
			Utils.Message(TAG, "warning: must run in actual android device");
		}
	}

	// -------- Native Delegates -------- //
	private void onConsentInfoUpdated(int consentStatus, bool isInEU) {
		// Each relay raises its event only when the event has at least one subscriber, and
		// otherwise the native callback is dropped.
		if (ConsentInfoUpdated != null) {
			ConsentInfoUpdated (consentStatus, isInEU);
		}
	}

	private void onFailedToUpdateConsentInfo(string error) {
		if (FailedToUpdateConsentInfo != null) {
			FailedToUpdateConsentInfo (error);
		}
	}

	private void onPrivacyURLMalformedError(string privacyUrl) {
		if (PrivacyURLMalformedError != null) {
			PrivacyURLMalformedError (privacyUrl);
		}
	}

	private void onConsentFormLoaded() {
		if (ConsentFormLoaded != null) {
			ConsentFormLoaded ();
		}
	}

	private void onConsentFormOpened() {
		if (ConsentFormOpened != null) {
			ConsentFormOpened ();
		}
	}

	private void onConsentFormClosed(int consentStatus, bool userPrefersAdFree) {
		if (ConsentFormClosed != null) {
			ConsentFormClosed (consentStatus, userPrefersAdFree);
		}
	}

	private void onConsentFormError(string error) {
		if (ConsentFormError != null) {
			ConsentFormError (error);
		}
	}

	private void onGetAdProviders(string adProviders) {
		// The provider list arrives as a raw JSON string, and subscribers deserialise it
		// themselves.
		if (PopulateGetAdProviders != null) {
			PopulateGetAdProviders (adProviders);
		}
	}

}
