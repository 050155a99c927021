using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Keeps whether each Vungle placement has an ad ready to play. Vungle's playable event keeps it
/// current; a placement starts not playable.
/// </summary>
public class VungleScript : MonoBehaviour {

	// your placement IDs
	public static List<string> placementIdList = new List<string> { "YOUR_PLACEMENT_ID" };

	public static Dictionary<string, bool> placements = new Dictionary<string, bool>();

	static VungleScript() {
		foreach (string placementId in placementIdList) {
			placements[placementId] = false;
		}
		Vungle.adPlayableEvent += OnAdPlayable;
	}

	static void OnAdPlayable(string placementId, bool playable) {
		placements[placementId] = playable;
	}
}
