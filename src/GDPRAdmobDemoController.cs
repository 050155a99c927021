/*
 * Switches four UI panels on and off and remembers, by number 1 to 4, the last two panels touched.
 * Each ShowHide call records its panel as current whether it was shown or hidden, but only when
 * the panel reference is set. HidePrevPanel then hides whichever panel was current before that.
 */
using UnityEngine;

public class GDPRAdmobDemoController : MonoBehaviour {	
	public GameObject gdprFirstPanel;
	public GameObject customConsentPanel;
	public GameObject adproviderDetailsPanel;
	public GameObject askNoRelevantPanel;
	/// <summary>
	/// This is 0 until the second recorded ShowHide call, and until then HidePrevPanel matches no
	/// branch and does nothing.
	/// </summary>
	int prevPanel;
	int currentPanel = 1;

	public void HidePrevPanel() {
		if (prevPanel == 1) {
			ShowHideGDPRFirstPanel (false);
		} else if (prevPanel == 2) {
			ShowHideCustomConsentPanel (false);
		} else if (prevPanel == 3) {
			ShowHideAdproviderDetailsPanel (false);
		} else if (prevPanel == 4) {
			ShowHideAskNoRelevantPanel (false);
		}
	}

	public void ShowHideGDPRFirstPanel(bool val) {
		if (gdprFirstPanel != null) {
			gdprFirstPanel.gameObject.SetActive (val);
			prevPanel = currentPanel;
			currentPanel = 1;
		}
	}

	public void ShowHideCustomConsentPanel(bool val) {
		if (customConsentPanel != null) {
			customConsentPanel.gameObject.SetActive (val);
			prevPanel = currentPanel;
			currentPanel = 2;
		}
    }

    public void ShowHideAdproviderDetailsPanel(bool val)
    {
        if (adproviderDetailsPanel != null)
        {
            adproviderDetailsPanel.gameObject.SetActive(val);
            prevPanel = currentPanel;
            currentPanel = 3;
        }
    }

    public void ShowHideAskNoRelevantPanel(bool val)
    {
        if (askNoRelevantPanel != null)
        {
            askNoRelevantPanel.gameObject.SetActive(val);
            prevPanel = currentPanel;
            currentPanel = 4;
        }
    }

}
