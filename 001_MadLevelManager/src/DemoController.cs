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
		if (pages == null || currentPage >= pages.Length - 1) {
			return;
		}
		if (pages[currentPage] != null) {
			pages[currentPage].SetActive(false);
		}
		currentPage++;
		if (pages[currentPage] != null) {
			pages[currentPage].SetActive(true);
		}
	}
}
