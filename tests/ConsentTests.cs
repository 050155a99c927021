using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using Java = com.gigadrillgames.androidplugin.gdpradmob.GDPRAdmobPlugin;

/// <summary>The consent flow (main menu buttons, consent demo screens, ad providers, npa on IOS).</summary>
public class ConsentTests
{
	static bool Active(string name) { return Play.Find(name).activeSelf; }
	static string Text(string name) { return Play.Get<Text>(name).text; }
	static int FormsShown() { return Host.Reports.Count(r => r == "Consent form shown"); }

	[Fact]
	public void MainMenuPrivacyAndConsentButtons()
	{
		Play.Start();
		Assert.False(Active("PrivacyButton"));
		Assert.False(Active("ConsentButton"));
		Play.Do("wait 1.8");
		Assert.False(Active("PrivacyButton"));
		Play.Do("wait 0.3");
		// Outside the EU: only the privacy button, at x 0.
		Assert.True(Active("PrivacyButton"));
		Assert.False(Active("ConsentButton"));
		Assert.Equal(0f, Play.Find("PrivacyButton").transform.localPosition.x);
		Play.Do("click PrivacyButton");
		Assert.Contains("OpenURL http://www.lanmeza.com/privacy.html", Host.Reports);

		// An answer that comes after the 2 s layout (EU, status unknown) still shows both buttons and the form.
		AndroidJavaProxy listener = Java.Listener;
		Java.Listener = null;
		Play.Do("scene MainMenu", "wait 2.1");
		Assert.False(Active("ConsentButton"));
		listener.Invoke("onConsentInfoUpdated", new object[] { 0, true });
		Play.Do("wait 0.1");
		Assert.True(Active("ConsentButton"));
		Assert.Equal(60f, Play.Find("PrivacyButton").transform.localPosition.x);
		Assert.Equal(1, FormsShown());
		Java.Listener = listener;

		// In the EU: both, privacy at x 60; the form opens by itself 2 s after the start while the status is unknown.
		Java.InEU = true;
		Play.Do("scene MainMenu", "wait 1.9");
		Assert.False(Active("ConsentButton"));
		Play.Do("wait 0.2");
		Assert.True(Active("PrivacyButton"));
		Assert.True(Active("ConsentButton"));
		Assert.Equal(60f, Play.Find("PrivacyButton").transform.localPosition.x);
		Assert.Equal(2, FormsShown());

		// The consent button creates, loads and shows the form; its close (status 2) is kept.
		Java.ConsentStatus = 2;
		Play.Do("click ConsentButton", "wait 0.1");
		Assert.Equal(3, FormsShown());
		Assert.Equal("http://www.lanmeza.com/privacy.html", Java.FormUrl);
		Assert.Equal(2, GDPRController.consentUserStatus);

		// Back in the main menu, the update answers status 2: no form opens by itself.
		Play.Do("scene MainMenu", "wait 2.1");
		Assert.Equal(3, FormsShown());
		Play.NoErrors();
	}

	[Fact]
	public void ConsentDemoFirstPanel()
	{
		Play.Start();
		Play.Do("scene GDPRAdmobDemo");

		// Set consent status: empty asks, values clamp to 0..2, the plugin keeps the value.
		Play.Do("click SetConsentButton");
		Assert.Equal("please input consentStatus 0,1 or 2", Text("StatusText"));
		foreach (var (typed, kept) in new[] { ("5", 2), ("-1", 0), ("1", 1) })
		{
			Play.Do("type ConsentInput " + typed, "click SetConsentButton");
			Assert.Equal(kept, Java.ConsentStatus);
		}

		// Check consent: empty publisher ID asks; the labels follow the answer.
		Play.Do("click CheckConsentButton");
		Assert.Equal("please input publisherID", Text("StatusText"));
		Play.Do("type PublisherIDInput pub-123", "click CheckConsentButton");
		Assert.Equal("NON_PERSONALIZED", Text("StatusText"));
		Assert.Equal("IS EU: YES", Text("IsEUText"));
		Java.InEU = false; Java.ConsentStatus = 2;
		Play.Do("click CheckConsentButton");
		Assert.Equal("PERSONALIZED", Text("StatusText"));
		Assert.Equal("IS EU: NO", Text("IsEUText"));

		// Create consent form: empty URL asks; malformed is answered; a good one loads, shows, closes.
		Play.Do("click CreateFormButton");
		Assert.Equal("please input privacyPolicyURL", Text("StatusText"));
		Play.Do("type PrivacyURLInput not a url", "click CreateFormButton", "wait 0.1");
		Assert.Contains("[GDPRAdmobDemo]:  OnPrivacyURLMalformedError", Host.Logs);
		Assert.Equal(0, FormsShown());
		Play.Do("type PrivacyURLInput https://example.com/privacy", "click CreateFormButton", "wait 0.1");
		Assert.Equal(1, FormsShown());
		Assert.Equal("user choose PERSONALIZED ADS", Text("StatusText"));

		// Next demo: the custom consent panel replaces the first one.
		Play.Do("click NextDemoButton");
		Assert.True(Active("CustomConsentPanel"));
		Assert.False(Active("GDPRFirstPanel"));
		Play.NoErrors();
	}

	[Fact]
	public void CustomConsentFormAndAdProviders()
	{
		Play.Start();
		Play.Do("scene GDPRAdmobDemo");
		// Personalized and no ads set the status and go back to the first panel.
		foreach (var (button, status) in new[] { ("PersonalAdsButton", 2), ("NoAdsButton", 0) })
		{
			Java.ConsentStatus = 1;
			Play.Do("click NextDemoButton", "click " + button);
			Assert.Equal(status, Java.ConsentStatus);
			Assert.True(Active("GDPRFirstPanel"));
			Assert.False(Active("CustomConsentPanel"));
		}

		// Learn more: one row per provider of stubs/ad-providers.json in the details panel.
		Play.Do("click NextDemoButton", "click LearnMoreButton", "wait 0.1");
		Assert.True(Active("AdProviderDetailsPanel"));
		Assert.False(Active("CustomConsentPanel"));
		Assert.Equal(new[] { "Example Ads Network", "Sample Analytics Co.", "Demo Mediation Ltd." },
			Enumerable.Range(0, 3).Select(i => Play.Find("AdProvider " + i).transform.Find("ProviderName").GetComponent<Text>().text));
		Assert.Null(Play.Find("AdProvider 3"));
		Play.Do("click AdProvider 1");
		Assert.Contains("OpenURL https://analytics.example.com/policy", Host.Reports);
		// HidePrevPanel hides the panel shown before: the details panel.
		Play.Do("click DetailsBackButton");
		Assert.False(Active("AdProviderDetailsPanel"));

		// Non-personalized opens the ask-no-relevant panel and stores nothing.
		Java.ConsentStatus = 1;
		Play.Do("scene GDPRAdmobDemo", "click NextDemoButton", "click NonPersonalAdsButton");
		Assert.True(Active("AskNoRelevantPanel"));
		Assert.False(Active("CustomConsentPanel"));
		Assert.Equal(1, Java.ConsentStatus);
		Play.Do("click AskNoRelevantBackButton");
		Assert.False(Active("AskNoRelevantPanel"));
		Play.NoErrors();
	}

	[Fact]
	public void CustomConsentDemoPage()
	{
		Play.Start();
		Play.Do("scene GDPRAdmobDemo", "click GetAdProvidersButton", "wait 0.1");
		Assert.Contains("[ShowCustomConsentDemo]:  myAdProvider sample index 0 company_id 1001", Host.Logs);
		Assert.Contains("[ShowCustomConsentDemo]:  myAdProvider sample index 0 company_name Example Ads Network", Host.Logs);
		Assert.Contains("[ShowCustomConsentDemo]:  myAdProvider sample index 0 policy_url https://ads.example.com/privacy", Host.Logs);
		Assert.False(Active("DemoPage1"));
		Assert.True(Active("DemoPage2"));
		Play.NoErrors();
	}

	[Fact]
	public void IosInterstitialNonPersonalizedForEuConsent1()
	{
		foreach (var (inEU, status, extras) in new[] { (true, 1, "npa=1"), (true, 2, "none"), (false, 1, "none") })
		{
			Play.Start("androidversion=IOS");
			GDPRController.userInEU = inEU;
			GDPRController.consentUserStatus = status;
			GameGUI.globalChapter = 0; GameGUI.globalLevel = 0;
			Play.Do("scene GameScene", "wait 1.9");
			Assert.DoesNotContain(Host.Reports, r => r.StartsWith("Ad request"));
			Play.Do("wait 0.2");
			Assert.Equal(new[] { "Ad request: interstitial YOUR_AD_UNIT_ID extras: " + extras },
				Host.Reports.Where(r => r.StartsWith("Ad request")));
			Play.NoErrors();
		}
	}
}
