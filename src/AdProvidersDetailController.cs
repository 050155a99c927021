using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The ad providers page: one row per provider, each made from rowTemplate under content.
/// </summary>
public class AdProvidersDetailController : MonoBehaviour {

	/// <summary>
	/// Inactive row with an AdProviderController; clones of it are the rows.
	/// </summary>
	public GameObject rowTemplate;
	public Transform content;

	AdProvider[] adProviders;
	List<GameObject> rows = new List<GameObject>();

	public void setAdProviders(AdProvider[] list) {
		adProviders = list;
	}

	/// <summary>
	/// Replaces the previous rows with one row per provider set through setAdProviders (none for a
	/// null list).
	/// </summary>
	public void PopulateAdProviderList() {
		foreach (GameObject row in rows) {
			row.SetActive(false);
			Destroy(row);
		}
		rows.Clear();
		if (adProviders == null) return;

		for (int i = 0; i < adProviders.Length; i++) {
			GameObject row = (GameObject)Instantiate(rowTemplate);
			row.name = "AdProvider " + i;
			row.transform.SetParent(content, false);
			row.SetActive(true);

			row.GetComponent<AdProviderController>().SetData(adProviders[i]);
			rows.Add(row);
		}
	}
}
