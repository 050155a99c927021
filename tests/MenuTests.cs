/*
 * Drives the example's menu screens end to end through Play and Host, checking scenes, renderers,
 * colliders, PlayerPrefs and report lines. Each test starts with Play.Start, which resets the
 * game's long-lived statics and launches it. Play.Do then feeds clicks, keys, waits and scene
 * loads in order. Results are read back from the active scene name, component state, the
 * Host.Reports log and PlayerPrefs. Tests that must persist settings point PlayerPrefs at a
 * temporary file and delete it in a finally block.
 */
using System.IO;
using System.Linq;
using MadLevelManager;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

/// <summary>The menu, world, level and tutorial screens, driven through the example's scenes and commands.</summary>
public class MenuTests
{
	static string Scene { get { return SceneManager.GetActiveScene().name; } }
	/// <summary>
	/// Uses exact, whole-line matching, so a report with extra text does not count.
	/// </summary>
	static bool Reported(string line) { return Host.Reports.Contains(line); }
	static Renderer R(string name) { return Play.Get<Renderer>(name); }
	static bool ColliderOn(string name) { return Play.Get<Collider>(name).enabled; }
	/// <summary>
	/// Projects the object's world position through the main camera to get a pixel x, which the
	/// pinned-right layout checks compare against.
	/// </summary>
	static float ScreenX(string name) { return Camera.main.WorldToScreenPoint(Play.Find(name).transform.position).x; }

	[Fact]
	public void Start_SetsDefaultsPlaysMenuMusicUnlocksWorldsAndInitializesAds()
	{
		// A private prefs file keeps this test's saved values away from other tests; finally
		// deletes it even when an assertion fails.
		string prefs = Path.GetTempFileName();
		try
		{
			// The prefs are cleared before being redirected, so the launch sees only World 5
			// locked; the assertion below shows start-up unlocks it.
			PlayerPrefs.DeleteAll(); PlayerPrefs.File = prefs;
			MadLevelProfile.SetLocked("World 5", true); PlayerPrefs.Save();
			Play.Start("prefs=" + prefs);
			Assert.True(GameGUI.started && GameGUI.isFree);
			// Play.Start set both statics to -1 and 0, so reading 0 for both shows the launch
			// itself reset them.
			Assert.Equal(0, GameGUI.globalChapter); Assert.Equal(0, GameGUI.globalLevel);
			Assert.True(Reported("Sound menumusic (loop)"));
			Assert.False(MadLevelProfile.GetLevelBoolean("World 5", "@locked"));
			Assert.True(Reported("MobileAds initialized YOUR_ADMOB_APP_ID"));
			Play.NoErrors();
		}
		finally { File.Delete(prefs); }
		// Switching the version argument turns off the free flag and the ad initialisation
		// together.
		Play.Start("version=FULL2");
		Assert.False(GameGUI.isFree);
		Assert.DoesNotContain(Host.Reports, r => r.StartsWith("MobileAds"));
		Play.Start("androidversion=Amazon");
		Assert.DoesNotContain(Host.Reports, r => r.StartsWith("MobileAds"));
		Play.NoErrors();
	}

	/// <summary>
	/// The same prefs file is reused across two launches, so sign-in state carries from the first
	/// launch to the second.
	/// </summary>
	[Fact]
	public void SignInAtStart_FirstLaunchSignsInLaterLaunchWithIsLogged0DoesNotTry()
	{
		string prefs = Path.GetTempFileName();
		try
		{
			Play.Start("prefs=" + prefs);
			Assert.True(Reported("GooglePlayGames sign-in ok"));
			Assert.Equal(1, PlayerPrefs.GetInt("isLogged"));
			// Clicking the sign-in button while signed in signs out and stores isLogged as 0.
			Play.Do("click SignInButton");
			Assert.Equal(0, PlayerPrefs.GetInt("isLogged"));
			Play.Start("prefs=" + prefs);
			// StartsWith catches any sign-in report, failed or not, so this proves the second
			// launch never even tries.
			Assert.DoesNotContain(Host.Reports, r => r.StartsWith("GooglePlayGames sign-in"));
			Play.NoErrors();
		}
		finally { File.Delete(prefs); }
	}

	[Fact]
	public void Play_ReturnOrLateClickLoadsWorldsThroughTransition_ButtonPulses()
	{
		Play.Start();
		float scale = Play.Find("PlayButton").transform.localScale.x;
		// After 0.2 s the button's scale has grown from its starting value, which shows the pulse
		// is running.
		Play.Do("wait 0.2");
		Assert.True(Play.Find("PlayButton").transform.localScale.x > scale);
		// A click about 0.2 s after launch is ignored, so the scene stays MainMenu.
		Play.Do("click PlayButton", "wait 1");
		Assert.Equal("MainMenu", Scene);
		// At about 2.8 s after launch (0.2 + 1 + 1.6) the click is accepted, but the scene only
		// changes once the transition has run.
		Play.Do("wait 1.6", "click PlayButton");
		Assert.Equal("MainMenu", Scene);
		Assert.NotNull(Play.Find("TransitionManager"));
		Play.Do("wait 0.6");
		Assert.Equal("WorldsScene", Scene);
		Play.Start();
		// Return is accepted straight after a fresh launch, where the early click above was not.
		Play.Do("key Return", "wait 0.6");
		Assert.Equal("WorldsScene", Scene);
		Play.NoErrors();
	}

	[Fact]
	public void GooglePlay_SignInToggleAchievementsAndSignOutButtons()
	{
		Play.Start();
		// Waiting 4.1 s lets the launch sign-in finish before the buttons are checked.
		Play.Do("wait 4.1");
		Assert.True(R("AchievementButton").enabled);
		Assert.Equal("gpg_signedin", R("SignInButton").sharedMaterial.name);
		Play.Do("click AchievementButton");
		Assert.True(Reported("GooglePlayGames achievements UI"));
		Play.Do("click SignInButton");
		Assert.True(Reported("GooglePlayGames sign-out"));
		Assert.Equal(0, PlayerPrefs.GetInt("isLogged"));
		Assert.False(R("AchievementButton").enabled || ColliderOn("AchievementButton"));
		Assert.Equal("gpg_signedout", R("SignInButton").sharedMaterial.name);
		// Clearing first means the next check cannot be satisfied by the report left by the
		// earlier click.
		Host.Reports.Clear();
		Play.Do("click AchievementButton");
		Assert.False(Reported("GooglePlayGames achievements UI"));
		// The flag is static, and Play.Start does not reset it, so it is set back to true below
		// before other tests run.
		GooglePlayGames.PlayGamesPlatform.AuthenticateSucceeds = false;
		Play.Do("click SignInButton");
		Assert.True(Reported("GooglePlayGames sign-in failed"));
		Assert.False(R("AchievementButton").enabled);
		GooglePlayGames.PlayGamesPlatform.AuthenticateSucceeds = true;
		Play.Do("click SignInButton");
		Assert.Equal(1, PlayerPrefs.GetInt("isLogged"));
		Assert.True(R("AchievementButton").enabled && ColliderOn("AchievementButton"));
		Assert.Equal("gpg_signedin", R("SignInButton").sharedMaterial.name);
		// Clearing again means the sign-out report can only come from SignOutButton.
		Host.Reports.Clear();
		Play.Do("click SignOutButton");
		Assert.True(Reported("GooglePlayGames sign-out"));
		Assert.False(R("SignOutButton").enabled || R("AchievementButton").enabled);
		Play.NoErrors();
	}

	[Fact]
	public void ExitButton_PinnedRightLateLooksPopupYesQuitsNoAndEscapeClose_GoneInOtherBuilds()
	{
		// Only this build argument creates ExitButton. It should sit at 1280 − 51.2 = 1228.8 px,
		// compared to one decimal place.
		Play.Start("otherversion=ExitButtonVersion");
		Assert.Equal(1280 - 1280 / 25f, ScreenX("ExitButton"), 1);
		Assert.False(R("ExitButton").enabled || R("ExitYes").enabled || R("ExitText").enabled);
		Play.Do("click ExitButton");
		// A click before the button appears opens nothing.
		Assert.False(R("ExitYes").enabled);
		Play.Do("wait 2.7");
		Assert.True(R("ExitButton").enabled);
		// OnMouseDown is sent without a release, so the pressed material can be seen before the
		// full click below puts back the normal one.
		Play.Find("ExitButton").SendMessage("OnMouseDown");
		Assert.Equal("exit_pressed", R("ExitButton").sharedMaterial.name);
		Play.Do("click ExitButton");
		Assert.Equal("exit_normal", R("ExitButton").sharedMaterial.name);
		Assert.True(R("ExitYes").enabled && ColliderOn("ExitNo") && R("ExitText").enabled);
		// While the popup is open, the colliders of the buttons behind it are off, so they cannot
		// be clicked through it.
		Assert.False(ColliderOn("PlayButton") || ColliderOn("ExitButton") || ColliderOn("AchievementButton"));
		// The 0.4 s wait lets the popup close before the colliders are checked again.
		Play.Do("click ExitNo", "wait 0.4");
		Assert.False(R("ExitYes").enabled || ColliderOn("ExitYes"));
		Assert.True(ColliderOn("PlayButton") && ColliderOn("ExitButton"));
		Play.Do("click ExitButton", "key Escape", "wait 0.4");
		Assert.False(R("ExitYes").enabled);
		// Neither No nor Escape quits; only Yes below reports Quit.
		Assert.False(Reported("Quit"));
		Play.Do("click ExitButton", "click ExitYes");
		Assert.True(Reported("Quit"));
		Play.NoErrors();
		Play.Start();
		Assert.Null(Play.Find("ExitButton"));
		Play.NoErrors();
	}

	/// <summary>
	/// By the assertions' timeline, alpha is 0 at launch, mid-fade at 4.5 s, full at 7 s and fading
	/// at 9 s, and the image has switched to credits2 by 10.5 s.
	/// </summary>
	[Fact]
	public void Credits_FadeInHoldFadeOutAndSwapImage()
	{
		Play.Start();
		Material m = R("Credits").sharedMaterial;
		Assert.Equal(0f, m.color.a);
		Play.Do("wait 4.5");
		Assert.InRange(m.color.a, 0.2f, 0.8f);
		Play.Do("wait 2.5");
		Assert.Equal(1f, m.color.a);
		Play.Do("wait 2");
		Assert.InRange(m.color.a, 0.05f, 0.95f);
		Assert.Equal("credits1", m.mainTexture.name);
		Play.Do("wait 1.5");
		Assert.Equal("credits2", m.mainTexture.name);
		Assert.InRange(m.color.a, 0.05f, 0.95f);
		Play.NoErrors();
	}

	/// <summary>
	/// Checks that the levels screen for a world shows exactly 80 icons. For world "3" it expects
	/// 3-1…3-80, no 3-81, LastWorldPlayed "World 3" and LastChapterPlayed 2.
	/// </summary>
	static void LevelsOf(string world)
	{
		Assert.Equal("LevelsScene", Scene);
		Assert.All(Enumerable.Range(1, 80), i => Assert.Equal(world + "-" + i, Play.Find(world + "-" + i).GetComponent<MadLevelIcon>().levelName));
		Assert.Null(Play.Find(world + "-81"));
		Assert.Equal("World " + world, PlayerPrefs.GetString("LastWorldPlayed"));
		// The -1 default makes a missing key fail instead of passing as 0.
		Assert.Equal(int.Parse(world) - 1, PlayerPrefs.GetInt("LastChapterPlayed", -1));
	}

	[Fact]
	public void Worlds_LocalizedGrid_ReturnOrClickLoadsThatWorldsLevels()
	{
		Play.Start();
		// Loading the scene directly skips the menu's transition, so 0.1 s is enough before
		// checking.
		Play.Do("scene WorldsScene", "wait 0.1");
		for (int i = 1; i <= 8; i++)
			Assert.StartsWith("World " + i + " - ", Play.Find("World " + i).transform.Find("Name").GetComponent<MadText>().text);
		// Return on the worlds grid opens World 1.
		Play.Do("key Return", "wait 0.1");
		LevelsOf("1");
		Play.Do("scene WorldsScene", "click World 3", "wait 0.1");
		LevelsOf("3");
		// Chapters are zero-based: World 3 gives 2.
		Assert.Equal(2, GameGUI.globalChapter);
		Play.NoErrors();
	}

	[Fact]
	public void Levels_ClickOrReturnLoadsGameSceneByChapter_SetLevelSavesAndPlaysGameMusic()
	{
		Play.Start();
		// Level 6-5 stores index 4, both in globalLevel and in the per-world key.
		Play.Do("scene WorldsScene", "click World 6", "wait 0.1", "click 6-5", "wait 0.1");
		Assert.Equal("GameScene", Scene);
		Assert.Equal(4, GameGUI.globalLevel);
		Assert.Equal(4, PlayerPrefs.GetInt("LastLevelPlayedWorld6", -1));
		Assert.True(Reported("Sound gamemusic (loop)"));
		Play.Do("scene WorldsScene", "click World 7", "wait 0.1", "click 7-3", "wait 0.1");
		// World 7 opens the 3D game scene where World 6 opened the 2D one.
		Assert.Equal("GameScene3D", Scene);
		Assert.Equal(2, PlayerPrefs.GetInt("LastLevelPlayedWorld7", -1));
		// With the key deleted, its return with value 2 shows that Return on the levels screen
		// starts level index 2 again and writes the key anew.
		PlayerPrefs.DeleteKey("LastLevelPlayedWorld7");
		Play.Do("scene LevelsScene", "wait 0.1", "key Return", "wait 0.1");
		Assert.Equal("GameScene3D", Scene);
		Assert.Equal(2, PlayerPrefs.GetInt("LastLevelPlayedWorld7", -1));
		Play.NoErrors();
	}

	[Fact]
	public void Back_EscapeOrClickGoesUpOneScreen()
	{
		Play.Start();
		// Escape straight after the scene loads is ignored, so the scene does not change.
		Play.Do("scene WorldsScene", "key Escape", "wait 0.6");
		Assert.Equal("WorldsScene", Scene);
		foreach (string[] t in new[] {
			new[] { "WorldsScene", "key Escape", "MainMenu" }, new[] { "WorldsScene", "click BackButton", "MainMenu" },
			new[] { "WorldsScene", "click MenuButton", "MainMenu" },
			new[] { "LevelsScene", "key Escape", "WorldsScene" }, new[] { "LevelsScene", "click BackButton", "WorldsScene" },
			new[] { "Tutorial", "key Escape", "LevelsScene" }, new[] { "Tutorial", "click BackButton", "LevelsScene" } })
		{
			// Each row loads a scene, waits 2.8 s until back input is accepted, acts, then waits
			// 0.6 s for the transition. On failure, the message names the row and the scene
			// reached.
			Play.Do("scene " + t[0], "wait 2.8", t[1], "wait 0.6");
			Assert.True(t[2] == Scene, t[0] + " " + t[1] + " -> " + Scene);
		}
		Play.NoErrors();
	}

	[Fact]
	public void ResetScores_DialogOpensYesResetsAndSavesNoAndEscapeClose()
	{
		string prefs = Path.GetTempFileName();
		try
		{
			Play.Start("prefs=" + prefs);
			// A completed level gives the reset something to clear.
			MadLevelProfile.SetCompleted("1-1", true); PlayerPrefs.Save();
			// The dialog counts as shown only when all its parts are on while the world grid and
			// back button are off, and the reverse when hidden.
			void Shown(bool on)
			{
				Assert.Equal(on, R("ResetYes").enabled && ColliderOn("ResetNo") && R("ResetText").enabled);
				Assert.Equal(!on, Play.Find("Worlds").activeSelf && ColliderOn("BackButton"));
			}
			Play.Do("scene WorldsScene", "wait 2.8");
			Shown(false);
			Play.Do("click ResetButton");
			Shown(true);
			// Escape closes the dialog without leaving WorldsScene.
			Play.Do("key Escape", "wait 1");
			Shown(false);
			Assert.Equal("WorldsScene", Scene);
			Play.Do("click ResetButton", "click ResetNo", "wait 0.4");
			Shown(false);
			Assert.True(MadLevelProfile.IsCompleted("1-1"));
			Play.Do("click ResetButton", "click ResetYes");
			Assert.False(MadLevelProfile.IsCompleted("1-1"));
			// Reading the file shows that Yes also saved the reset, not just cleared it in memory.
			Assert.DoesNotContain("1-1", File.ReadAllText(prefs));
			Play.Do("wait 0.4");
			Shown(false);
			Play.NoErrors();
		}
		finally { File.Delete(prefs); }
	}

	[Fact]
	public void Tutorial_NextAndPreviousSlidePagesAndShowButtons_TextLocalized()
	{
		Play.Start();
		Play.Do("scene Tutorial", "wait 0.1");
		float X(int page) { return Play.Find("Page" + page).transform.position.x; }
		Assert.StartsWith("Match two free tiles", Play.Get<TMPro.TextMeshPro>("PageText1").text);
		Assert.StartsWith("Clear the board", Play.Get<TMPro.TextMeshPro>("PageText2").text);
		// Pages sit 40 units apart, with the current page at x = 0.
		Assert.Equal(0f, X(1)); Assert.Equal(40f, X(2));
		Assert.False(R("PrevButton").enabled || ColliderOn("PrevButton"));
		Assert.True(R("NextButton").enabled);
		Play.Do("click NextButton", "wait 0.3");
		// At 0.3 s page 2 is between 40 and 0, so it slides rather than jumps.
		Assert.InRange(X(2), 1f, 39f);
		Play.Do("wait 1");
		// After the slide each page has moved by −40 (1 to −40, 2 to 0), compared to two decimals.
		Assert.Equal(-40f, X(1), 2); Assert.Equal(0f, X(2), 2);
		Assert.True(R("PrevButton").enabled && R("NextButton").enabled);
		Play.Do("click NextButton", "wait 1");
		Assert.Equal(0f, X(3), 2);
		// On page 3, Next is hidden and its collider is off.
		Assert.False(R("NextButton").enabled || ColliderOn("NextButton"));
		Play.Do("click PrevButton", "wait 1");
		// Prev reverses the slide, moving each page by +40.
		Assert.Equal(0f, X(2), 2); Assert.Equal(40f, X(3), 2);
		Assert.True(R("NextButton").enabled);
		Play.NoErrors();
	}

	[Fact]
	public void SmallEffects_MainMenu()
	{
		Play.Start();
		Assert.Equal(Vector3.one, Play.Find("Background").transform.localScale);
		Assert.Equal(new Vector2(-1, -1), R("Reflection").sharedMaterial.textureScale);
		// The expected value is 1280 − 1280/12 ≈ 1173.3 px, compared to one decimal place.
		Assert.Equal(1280 - 1280 / 12f, ScreenX("SignInButton"), 1);
		Assert.Equal("Do you want to exit?", Play.Get<TextMesh>("ExitText").text);
		Assert.Equal(0f, R("Title").sharedMaterial.color.a);
		Assert.False(Play.Find("PlayHint").activeSelf);
		Color sparkle = Play.Get<GUITexture>("Sparkle").color;
		float cloud = Play.Find("Cloud").transform.position.y;
		Play.Do("wait 1");
		Assert.InRange(Play.Find("Lantern").transform.eulerAngles.y, 48f, 53f);
		// The cloud rises about one unit in the first second.
		Assert.InRange(Play.Find("Cloud").transform.position.y - cloud, 0.95f, 1.05f);
		Assert.InRange(R("Title").sharedMaterial.color.a, 0.1f, 0.9f);
		Color c = Play.Get<GUITexture>("Sparkle").color;
		Assert.NotEqual(sparkle, c);
		Assert.All(new[] { c.r, c.g, c.b }, v => Assert.InRange(v, 0.1f, 0.9f));
		Assert.False(Play.Find("PlayHint").activeSelf);
		Play.Do("wait 1.1");
		// The hint appears between 1 s and 2.1 s after launch.
		Assert.True(Play.Find("PlayHint").activeSelf);
		Play.Do("wait 0.6");
		// Title alpha reaches 1 by 2.7 s.
		Assert.Equal(1f, R("Title").sharedMaterial.color.a);
		Play.Start("androidversion=Amazon");
		Assert.Null(Play.Find("SignInButton"));
		Play.Start();
		Screen.width = 1024; Screen.height = 768;
		Play.Do("scene MainMenu");
		// Reloading after the resize scales the background's height to aspect/1.5: 1024/768 ≈
		// 1.333, and 1.333/1.5 ≈ 0.889, compared to three decimals.
		Assert.Equal(1024f / 768 / 1.5f, Play.Find("Background").transform.localScale.y, 3);
		Play.NoErrors();
	}

	[Fact]
	public void SmallEffects_GameScenes_DestroyThisTimedAndBillboard()
	{
		Play.Start();
		// Chapter 0 is set before loading so the scene builds that chapter's board.
		GameGUI.globalChapter = 0;
		Play.Do("scene GameScene", "wait 0.1");
		// Clicking the first tile that is not open spawns SleepEffect, which exists at 0.8 s and
		// is gone by 1.1 s.
		Host.Click(GameGUI.gameGui.tiles.First(t => !GameGUI.gameGui.isTileOpen2d(t)));
		Play.Do("wait 0.8");
		Assert.NotNull(Play.Find("SleepEffect(Clone)"));
		Play.Do("wait 0.3");
		Assert.Null(Play.Find("SleepEffect(Clone)"));
		GameGUI.globalChapter = 6;
		Play.Do("scene GameScene3D", "wait 0.1");
		Transform sign = Play.Find("LevelSign").transform;
		Assert.True(Vector3.Dot(sign.forward, (Camera.main.transform.position - sign.position).normalized) > 0.999f);
		Vector3 before = sign.forward;
		// Holding LeftArrow turns the view, so the sign's facing changes yet still points at the
		// camera.
		Play.Do("key LeftArrow 0.3");
		Assert.True(Vector3.Dot(sign.forward, before) < 0.99f);
		Assert.True(Vector3.Dot(sign.forward, (Camera.main.transform.position - sign.position).normalized) > 0.999f);
		Play.NoErrors();
	}
}
