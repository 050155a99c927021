using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Starts the game as the example does, from a clean slate: the engine, the stand-ins and the game's statics.</summary>
public static class Play
{
	public static void Start(params string[] args)
	{
		// A fresh launch: the game's statics that outlive a scene go back to their first values.
		GameGUI.globalChapter = -1; GameGUI.globalLevel = 0; GameGUI.started = false;
		GameGUI.lastInterstitialTime = GameGUI.showAdsTime = 0f; GameGUI.originalFOV = 60f;
		ShowAlertButton.isAlertEnabled = false;
		GDPRController.userInEU = false; GDPRController.consentUserStatus = 0;
		foreach (string id in VungleScript.placementIdList) VungleScript.placements[id] = false;
		Localization.setLanguageCode("none");
		MadLevelManager.MadLevel.arguments = "";
		MadLevelManager.MadLevel.lastPlayedLevelName = MadLevelManager.MadLevel.currentLevelName = null;
		Game.Start(args);
	}

	public static void Do(params string[] commands) { foreach (string c in commands) Game.Do(c); }

	public static GameObject Find(string name) { return Host.Find(name); }

	public static T Get<T>(string name) { return Host.Find(name).GetComponent<T>(); }

	/// <summary>Fails on any exception a script threw.</summary>
	public static void NoErrors() { Assert.Empty(Host.Errors); }
}
