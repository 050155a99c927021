/*
 * Drives a custom consent panel whose buttons either set a consent status on the shared
 * GDPRAdmobPlugin singleton or switch panels through GDPRAdmobDemoController. Start sets up the
 * plugin with debug EEA geography, a test device and the EU flag, then subscribes to the
 * ad-provider event, and OnDestroy unsubscribes. Clicking Learn More asks the plugin for
 * providers. The answer comes back as a JSON string in OnPopulateGetAdProviders, which moves onto
 * the main thread through Dispatcher, deserialises it into AdProvider records, hands them to
 * AdProvidersDetailController and shows the detail panel.
 */
using UnityEngine;
using AUP; 
using Newtonsoft.Json;

public class ConsentFormPanelController : MonoBehaviour
{
    private const string TAG = "[ConsentFormPanelController]: ";
    private GDPRAdmobPlugin gdprAdmobPlugin;
    private Dispatcher dispatcher;
    public GDPRAdmobDemoController gdprAdmobDemoController;
    public AdProvidersDetailController adProvidersDetailController;

    /// <summary>
    /// Both singletons are fetched in Awake so they exist before Start uses them.
    /// </summary>
    void Awake()
    {
        dispatcher = Dispatcher.GetInstance();
        gdprAdmobPlugin = GDPRAdmobPlugin.GetInstance();
    }

    void Start()
    {
        gdprAdmobPlugin.Init();
        // Init runs before the debug setting here, while GDPRAdmobDemo sets debug first. On
        // non-Android platforms each of these calls only logs a warning.
        gdprAdmobPlugin.SetDebug((int)DebugGeography.DEBUG_GEOGRAPHY_EEA);
        gdprAdmobPlugin.SetTestDevice("YOUR_TEST_DEVICE_ID");
        gdprAdmobPlugin.SetToEU(true);
        AddListener();
    }

    void OnDestroy()
    {
        RemoveListener();
    }

    private void AddListener()
    {

        gdprAdmobPlugin.OnPopulateGetAdProviders += OnPopulateGetAdProviders;

    }

    private void RemoveListener()
    {

        gdprAdmobPlugin.OnPopulateGetAdProviders -= OnPopulateGetAdProviders;

    }

    public void ClickLearnMoreInfo()
    {
        Debug.Log(TAG + "ClickLearnMoreInfo");
        if (gdprAdmobPlugin != null)
        {
            gdprAdmobPlugin.GetAdProviders();
        }
    }

    public void ClickPersonalAds()
    {
        Debug.Log(TAG + "ClickPersonalAds");
        if (gdprAdmobPlugin != null)
        {
            gdprAdmobPlugin.SetConsentStatus((int)ConsentStatus.PERSONALIZED);
        }
        if (gdprAdmobDemoController != null)
        {
            gdprAdmobDemoController.ShowHideGDPRFirstPanel(true);
            gdprAdmobDemoController.ShowHideCustomConsentPanel(false);
        }
    }

    /// <summary>
    /// Unlike the other two choices, this sets no consent status on the plugin and only swaps to
    /// the ask panel.
    /// </summary>
    public void ClickNonPersonalAds()
    {
        Debug.Log(TAG + "ClickNonPersonalAds");
        if (gdprAdmobDemoController != null)
        {
            gdprAdmobDemoController.ShowHideAskNoRelevantPanel(true);
            gdprAdmobDemoController.ShowHideCustomConsentPanel(false);
        }
    }

    /// <summary>
    /// The ad-free choice records consent as UNKNOWN and returns to the first panel.
    /// </summary>
    public void ClickNoAds()
    {
        Debug.Log(TAG + "Pay for the ad-free version");
        if (gdprAdmobPlugin != null)
        {
            gdprAdmobPlugin.SetConsentStatus((int)ConsentStatus.UNKNOWN);
        }
        if (gdprAdmobDemoController != null)
        {
            gdprAdmobDemoController.ShowHideGDPRFirstPanel(true);
            gdprAdmobDemoController.ShowHideCustomConsentPanel(false);
        }
    }

    public void ShowAdProvidersInfo()
    {
        if (gdprAdmobDemoController != null)
        {
            gdprAdmobDemoController.ShowHideAdproviderDetailsPanel(true);
            gdprAdmobDemoController.ShowHideCustomConsentPanel(false);
        }
    }

    private void OnPopulateGetAdProviders(string adProviders)
    {
        Debug.Log(TAG + "out OnPopulateGetAdProviders");
        // Dispatch in main thread
        dispatcher.InvokeAction(() => {
            Debug.Log(TAG + "in OnPopulateGetAdProviders");
            Debug.Log(" adProviders: " + adProviders);

            // JSON that is not an array of objects makes JsonConvert throw inside the action, so
            // the panel does not change. A JSON null gives a null array, which is passed on as is.
            AdProvider[] adProviderList = JsonConvert.DeserializeObject<AdProvider[]>(adProviders);

            if (adProvidersDetailController != null)
            {
                adProvidersDetailController.setAdProviders(adProviderList);
                adProvidersDetailController.PopulateAdProviderList();
                ShowAdProvidersInfo();
            } 
        });
    }

}
