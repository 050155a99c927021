/*
 * Minimal demo of fetching ad providers. A button asks the shared GDPRAdmobPlugin for them, and
 * the JSON reply reaches OnPopulateGetAdProviders and moves to the main thread by Dispatcher.
 * There it is deserialised into AdProvider records, sampled in the log and followed by a page
 * change through DemoController. Start configures the plugin the same way as the other consent
 * components and subscribes, and OnDestroy unsubscribes.
 */
using UnityEngine;
using UnityEngine.UI;
using AUP;
using Newtonsoft.Json;

public class ShowCustomConsentDemo : MonoBehaviour
{
	private const string TAG = "[ShowCustomConsentDemo]: ";
	private GDPRAdmobPlugin gdprAdmobPlugin;
    private Dispatcher dispatcher;

    public DemoController demoController;

	void Awake()
	{
        dispatcher = Dispatcher.GetInstance();
        gdprAdmobPlugin = GDPRAdmobPlugin.GetInstance ();
	}

	void Start()
	{
		gdprAdmobPlugin.Init();
		gdprAdmobPlugin.SetDebug ((int)DebugGeography.DEBUG_GEOGRAPHY_EEA);
		gdprAdmobPlugin.SetTestDevice("YOUR_TEST_DEVICE_ID");
		gdprAdmobPlugin.SetToEU (true);
		AddListener ();
	}

	void OnDestroy()
	{
		RemoveListener();
	}

	private void AddListener() {

		gdprAdmobPlugin.OnPopulateGetAdProviders += OnPopulateGetAdProviders;

	}

	private void RemoveListener()
	{
		
		gdprAdmobPlugin.OnPopulateGetAdProviders -= OnPopulateGetAdProviders;

	}

	public void ClickGetAdProviders() {
		if (gdprAdmobPlugin != null) {
			gdprAdmobPlugin.GetAdProviders ();
		}
	}

	public void ShowHideCustomConsentForm() {
		if (demoController != null) {
			demoController.nextPage ();
		}
	}

	public void ClickExit()
	{
		Application.Quit ();
	}

	private void OnPopulateGetAdProviders(string adProviders)
	{
        Debug.Log(TAG + "out OnPopulateGetAdProviders");
        // Dispatch in main thread
		dispatcher.InvokeAction(() => {
        	Debug.Log(TAG + "in OnPopulateGetAdProviders");
			Debug.Log (" adProviders: " + adProviders);

            // Malformed JSON makes JsonConvert throw inside the action, so neither the log sample
            // nor the page change happens.
            AdProvider[] adProviderList = JsonConvert.DeserializeObject<AdProvider[]>(adProviders);

            // The sample of element 0 is logged only when the list has one; the page changes either way.
            if (adProviderList != null && adProviderList.Length > 0) {
                Debug.Log(TAG + " myAdProvider sample index 0 company_id " + adProviderList[0].company_id);
                Debug.Log(TAG + " myAdProvider sample index 0 company_name " + adProviderList[0].company_name);
                Debug.Log(TAG + " myAdProvider sample index 0 policy_url " + adProviderList[0].policy_url);
            }

            // sample how to navigate to page
            ShowHideCustomConsentForm();

		});

	}
}
