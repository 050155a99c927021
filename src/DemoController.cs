using UnityEngine;

/// <summary>
/// Steps through the consent demo's pages, one shown at a time.
/// </summary>
public class DemoController : MonoBehaviour {
	public GameObject[] pages;
	int currentPage = 0;

	/// <summary>
	/// Hides the current page and shows the next; on the last page it does nothing.
	/// </summary>
	public void nextPage() {
		if (currentPage >= pages.Length - 1) {
			return;
		}
		pages[currentPage].SetActive(false);
		currentPage++;
		pages[currentPage].SetActive(true);
	}
}
