/*
 * Shows one ad provider's company name in a UI text and opens its policy URL on click. Both do
 * nothing until SetData gets a non-null provider, and a null call keeps the previous one.
 */
using UnityEngine;
using UnityEngine.UI;

public class AdProviderController : MonoBehaviour
{
	AdProvider adProvider;
	public Text providerName;

	void Start()
	{
		
	}

	public void SetData (AdProvider adProvider) {
		if (adProvider != null) {
			this.adProvider = adProvider;
			UpdateProviderName(this.adProvider.company_name);

		}
	}

	private void UpdateProviderName(string val) {
		if (providerName != null) {
			providerName.text = val;
		}
	}

	public void ClickProvider() {
		if (adProvider != null) {
			Application.OpenURL (adProvider.policy_url);
		}
	}
}
