/*
 * Plays levels end to end by starting a session with Play.Start (optional key=value settings),
 * driving it with Play.Do command strings (key, wait, click, drag, tap, pinch, axis, button,
 * scene) and Host.Click/Host.Run on single tiles, then checking GameGUI's static state, the values
 * MadLevelProfile saved, and the strings collected in Host.Reports and Host.Logs. The helpers
 * build on one another: Level must follow Play.Start, and Pair and Win need a level that is
 * running. Each test starts its own session, and a test that starts a second one checks what
 * carries over between them.
 */
using System;
using System.Linq;
using MadLevelManager;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

/// <summary>Playing a level end to end: start, win, lose, result and pause panels, achievements, ads, 3D camera, gamepad.</summary>
public class LevelTests
{
	static string Scene { get { return SceneManager.GetActiveScene().name; } }
	static bool Reported(string start) { return Host.Reports.Any(r => r.StartsWith(start)); }
	/// <summary>
	/// activeInHierarchy, so an object under a hidden panel counts as hidden even when it is active
	/// itself.
	/// </summary>
	static bool Active(string name) { return Play.Find(name).activeInHierarchy; }
	/// <summary>
	/// Profile values are keyed by level name, such as "1-1"; the stars are stored as "star_1" to
	/// "star_3".
	/// </summary>
	static int Score(string level) { return MadLevelProfile.GetLevelInteger(level, "score"); }
	static bool Star(string level, int n) { return MadLevelProfile.GetLevelBoolean(level, "star_" + n); }
	/// <summary>
	/// The toggle buttons show their state through their Image's sprite name, such as "music_off".
	/// </summary>
	static string Sprite(string button) { return Play.Get<Image>(button).sprite.name; }

	/// <summary>From the main menu: Play, the world's icon, a swipe a page (20 levels) left until the level shows, its icon; the level has then run 0.5 s.</summary>
	static void Level(int world, int level)
	{
		// Return leaves the main menu, and each wait 1 lets the next scene load before the next
		// click.
		Play.Do("key Return", "wait 1", "click World " + world, "wait 1");
		// (level + 19) / 20 is the level's page, rounded up, and the loop swipes one time fewer
		// than that. For level 80: 99 / 20 = 4, so three swipes. For level 5: 24 / 20 = 1, so
		// none. The drag from x 1000 to x 460 is a leftward swipe.
		for (int page = 1; page < (level + 19) / 20; page++) Play.Do("drag 1000 300 460 300", "wait 1");
		// The icon's name, such as "2-5", is the name MadLevel.currentLevelName holds once the
		// level has loaded.
		Play.Do("click " + world + "-" + level, "wait 0.5");
	}

	/// <summary>Two open tiles of one face.</summary>
	static GameObject[] Pair()
	{
		GameGUI g = GameGUI.gameGui;
		// The t check drops tiles that have been destroyed. Grouping by name finds tiles of one
		// face. A group can hold more than two tiles, and callers use only the first two. First
		// throws when no face has two open tiles.
		return g.tiles.Where(t => t && t.activeSelf && g.isTileOpen2d(t)).GroupBy(t => t.name).First(p => p.Count() > 1).ToArray();
	}

	/// <summary>Clicks open pairs until the level is won; pause seconds between a pair's clicks (over 2 s: no quick bonus).</summary>
	static void Win(float pause = 0)
	{
		// The 40-round cap keeps a level that never finishes from looping forever. Level 1-1 needs
		// 17 rounds (34 tiles).
		for (int i = 0; i < 40 && !GameGUI.gameFinished; i++)
		{
			GameObject[] pair = Pair();
			// A quick pair scores 20 and a slow one 10, so 17 pairs give 340 or 170.
			Host.Click(pair[0]); Host.Run(pause); Host.Click(pair[1]);
		}
		// One frame runs after the last click before gameFinished is checked.
		Host.Frame();
		Assert.True(GameGUI.gameFinished);
	}

	[Fact]
	public void LevelStartSetsTheChapterBackgroundAndName()
	{
		Play.Start();
		Level(2, 5);
		Assert.Equal("GameScene", Scene);
		// The globals are zero-based: world 2 level 5 gives chapter 1 and level 4.
		Assert.Equal(1, GameGUI.globalChapter);
		Assert.Equal(4, GameGUI.globalLevel);
		Assert.Equal("background2", Play.Get<Renderer>("Background").material.mainTexture.name);
		Assert.Equal("2-5", MadLevel.currentLevelName);
		Assert.Equal(34, GameGUI.gameGui.tiles.Count);
		Play.NoErrors();
	}

	[Fact]
	public void WinGivesStarsSavesOnlyAHigherScoreAndCountsThreeStarWinsForTheRating()
	{
		// A prefs file that outlives the session, so the second Play.Start at the end can read
		// what this run saved; it is deleted afterwards.
		string prefs = System.IO.Path.GetTempFileName();
		Play.Start("prefs=" + prefs);
		// At 9, the next three-star win makes the count 10, which raises the rating dialog.
		PlayerPrefs.SetInt("timesPlayed", 9);
		Level(1, 1);
		Win(2.1f); // 17 slow pairs: 170 points, 1 star
		Assert.False(GameGUI.gamePlaying);
		Assert.Equal(1, GameGUI.starsWon);
		// 17 slow pairs × 10 = 170.
		Assert.Equal(170, Score("1-1"));
		Assert.True(MadLevelProfile.IsCompleted("1-1"));
		Assert.True(Star("1-1", 1) && !Star("1-1", 2) && !Star("1-1", 3));
		Assert.True(Active("PanelResult") && Active("Star1") && !Active("Star2") && !Active("Star3"));
		Assert.Same(CResultManager.Instance.SpriteLevelCompleteHighText, Play.Get<Image>("LevelCompleteText").sprite);
		Assert.Equal(9, PlayerPrefs.GetInt("timesPlayed")); // not a 3-star win
		Assert.False(Reported("Dialog rating"));

		Play.Do("click ResultReloadButton", "wait 1");
		Win(); // quick pairs: 340 points, 3 stars, the tenth counted win
		Assert.Equal(340, Score("1-1"));
		Assert.True(Star("1-1", 1) && Star("1-1", 2) && Star("1-1", 3));
		Assert.True(Active("Star1") && Active("Star2") && Active("Star3"));
		Assert.Equal(10, PlayerPrefs.GetInt("timesPlayed"));
		Assert.Contains(Host.Reports, r => r.StartsWith("Dialog rating: ") && r.EndsWith("market://details?id=YOUR_PACKAGE_NAME"));

		Play.Do("click ResultReloadButton", "wait 1");
		Win(2.1f); // 170 does not beat 340: nothing saved, no high-score banner
		Assert.Equal(340, Score("1-1"));
		Assert.True(Star("1-1", 3));
		// The plain banner, as opposed to SpriteLevelCompleteHighText, which shows for a new high
		// score.
		Assert.Same(CResultManager.Instance.SpriteLevelCompleteText, Play.Get<Image>("LevelCompleteText").sprite);
		Assert.True(Active("Star1") && !Active("Star2"));
		Play.NoErrors();

		Play.Start("prefs=" + prefs); // the next launch finds the level as it was saved
		Assert.Equal(340, Score("1-1"));
		Assert.True(MadLevelProfile.IsCompleted("1-1") && Star("1-1", 3));
		System.IO.File.Delete(prefs);
	}

	[Fact]
	public void TimeRunningOutLosesWithNoStars()
	{
		Play.Start();
		Level(1, 1);
		// Level already used 0.5 s, so 169.5 s have passed here; the next second crosses the 170 s
		// limit (17 pairs × 10 s).
		Play.Do("wait 169"); // 17 pairs x 10 s
		Assert.True(GameGUI.gamePlaying);
		Assert.False(Active("PanelResult"));
		Play.Do("wait 1");
		Assert.True(GameGUI.timedOut);
		Assert.False(GameGUI.gamePlaying);
		Assert.True(Active("PanelResult"));
		Assert.False(Active("Star1") || Active("Star2") || Active("Star3"));
		Assert.False(Active("PauseButton"));
		Assert.False(MadLevelProfile.IsCompleted("1-1"));
		int points = GameGUI.totalPoints;
		GameObject[] pair = Pair();
		Host.Click(pair[0]); Host.Click(pair[1]); // still matches, but the lost level's score and result stay
		Play.Do("wait 0.1");
		Assert.False(pair[0].activeSelf);
		Assert.Equal(points, GameGUI.totalPoints);
		Assert.False(Active("Star1") || MadLevelProfile.IsCompleted("1-1"));
		Play.NoErrors();
	}

	[Fact]
	public void ResultPanelButtonsGoToTheLevelsReplayAndNextLevel()
	{
		Play.Start(); // signed in at start on the Google Play build
		Level(1, 80);
		Win();
		Play.Do("wait 0.1");
		Assert.True(Active("ResultAchievementsButton"));
		Play.Do("click ResultAchievementsButton");
		Assert.True(Reported("GooglePlayGames achievements UI"));

		Play.Do("click ResultNextLevelButton", "wait 1"); // level 80: the next chapter's first
		Assert.Equal("GameScene", Scene);
		// Chapter 1, level 0 is level "2-1" in one-based names.
		Assert.Equal(new[] { 1, 0 }, new[] { GameGUI.globalChapter, GameGUI.globalLevel });
		Assert.Equal("2-1", MadLevel.currentLevelName);
		Assert.Equal("background2", Play.Get<Renderer>("Background").material.mainTexture.name);
		Win();
		Play.Do("click ResultNextLevelButton", "wait 1");
		Assert.Equal("2-2", MadLevel.currentLevelName);
		// The deal is recorded so the reload can be checked to give the same tiles in the same
		// order.
		string[] deal = GameGUI.gameGui.tiles.Select(t => t.name).ToArray();
		Win();
		Play.Do("click ResultReloadButton", "wait 1");
		Assert.Equal("2-2", MadLevel.currentLevelName);
		Assert.True(GameGUI.gamePlaying && !GameGUI.gameFinished);
		Assert.Equal(deal, GameGUI.gameGui.tiles.Select(t => t.name).ToArray());
		Win();
		// Cleared so only what the level list itself reports is checked.
		Host.Reports.Clear();
		Play.Do("click ResultLevelListButton", "wait 1");
		Assert.Equal("LevelsScene", Scene);
		Assert.Contains("Sound menumusic (loop)", Host.Reports);
		Play.NoErrors();

		Play.Start(); // signed out: no achievements button; chapter 6's last level leads to the 3D scene
		Play.Do("click SignOutButton");
		Level(6, 80);
		Win();
		Play.Do("wait 0.1");
		Assert.False(Active("ResultAchievementsButton"));
		Play.Do("click ResultNextLevelButton", "wait 1");
		Assert.Equal("GameScene3D", Scene);
		Assert.Equal("7-1", MadLevel.currentLevelName);
		// The 3D level deals 36 tiles, against 34 in level 2-5.
		Assert.Equal(36, GameGUI.gameGui.tiles.Count);
		Play.NoErrors();
	}

	[Fact]
	public void PauseMenuTogglesAndItsButtonsAndSettingsWork()
	{
		Play.Start();
		Level(3, 7);
		Assert.Equal("Level 3-7", Play.Get<Text>("LevelText").text);
		Play.Do("click PauseButton", "wait 0.1");
		Assert.True(GameGUI.gamePaused && Active("PanelButtons"));
		// While paused, the tiles' renderers are off, so the board is hidden.
		Assert.False(GameGUI.gameGui.tiles[0].GetComponent<MeshRenderer>().enabled);
		Play.Do("tap 1000 360"); // right of the panel
		Assert.False(GameGUI.gamePaused || Active("PanelButtons"));
		// Each of these keys opens the pause panel on one press and closes it on the next.
		foreach (string key in new[] { "Escape", "Pause", "Menu" })
		{
			Play.Do("key " + key);
			Assert.True(GameGUI.gamePaused && Active("PanelButtons"), key);
			Play.Do("key " + key);
			Assert.False(GameGUI.gamePaused || Active("PanelButtons"), key);
		}

		Play.Do("click PauseButton", "click MusicButton", "click AudioButton", "click TimerButton");
		Assert.Equal(new[] { "music_off", "audio_off", "timer_off" }, new[] { Sprite("MusicButton"), Sprite("AudioButton"), Sprite("TimerButton") });
		// The stored values the assertion expects after the three toggles: MusicOn 1, SoundOn 1,
		// timerStateOn 0.
		Assert.Equal(new[] { 1, 1, 0 }, new[] { PlayerPrefs.GetInt("MusicOn"), PlayerPrefs.GetInt("SoundOn"), PlayerPrefs.GetInt("timerStateOn") });
		Assert.False(Play.Get<AudioSource>("MusicEffect").isPlaying);
		Assert.False(Active("zzTimer"));
		Play.Do("click PauseButton");
		Host.Reports.Clear();
		GameObject[] pair = Pair();
		Host.Click(pair[0]); Host.Click(pair[1]);
		Assert.False(pair[1].activeSelf); // matched, in silence
		Assert.DoesNotContain(Host.Reports, r => r.StartsWith("Sound "));
		Play.Do("wait 175"); // no timer: no loss
		Assert.True(GameGUI.gamePlaying);
		Assert.False(Active("PanelResult"));

		// Kept to show that Replay reloads the scene with a new GameGUI.
		GameGUI before = GameGUI.gameGui;
		Play.Do("click PauseButton", "click ReplayButton", "wait 1");
		Assert.Equal("GameScene", Scene);
		Assert.NotSame(before, GameGUI.gameGui);
		Assert.Equal("3-7", MadLevel.currentLevelName);
		// The timer and sound settings survive the reload because they are read back from
		// PlayerPrefs.
		Assert.False(GameGUI.enabledTimer || Active("zzTimer"));
		Assert.Equal(new[] { "music_off", "audio_off", "timer_off" }, new[] { Sprite("MusicButton"), Sprite("AudioButton"), Sprite("TimerButton") });
		Play.Do("click PauseButton", "click LevelListButton", "wait 1");
		Assert.Equal("LevelsScene", Scene);
		Assert.DoesNotContain(Host.Reports, r => r.StartsWith("Sound "));
		Play.NoErrors();
	}

	[Fact]
	public void WorldAchievementIsReportedWhenTheWinCompletesTheWorld()
	{
		Play.Start("androidversion=ANDROID");
		// Levels 2 to 79 are marked done and 1-80 is left open, so winning 1-1 does not yet
		// complete world 1.
		for (int l = 2; l <= 79; l++) MadLevelProfile.SetCompleted("1-" + l, true);
		Level(1, 1);
		Win(); // 1-80 still open
		Assert.DoesNotContain(Host.Logs, l => l.StartsWith("World 1 achievement"));
		// With 1-80 done, the next win of 1-1 completes the world.
		MadLevelProfile.SetCompleted("1-80", true);
		Play.Do("click ResultReloadButton", "wait 1");
		Win();
		// StartGPG activates Google Play only on the GooglePlay build: here Social keeps its local platform.
		Assert.Contains("Social ReportProgress YOUR_ACHIEVEMENT_ID_WORLD_1 100", Host.Reports);
		Assert.DoesNotContain(Host.Reports, r => r.StartsWith("Achievement "));
		Play.NoErrors();
	}

	[Fact]
	public void InterstitialOnIosAndVungleOnAndroidShowAfterWinsTwoMinutesApart()
	{
		Play.Start("androidversion=IOS");
		Level(1, 1);
		// Level already used 0.5 s, so the interstitial request is checked to come between 1.9 s
		// and 2.1 s into the level.
		Play.Do("wait 1.4");
		Assert.False(Reported("Ad request"));
		Play.Do("wait 0.2");
		Assert.True(Reported("Ad request: interstitial"));
		Win(); // under 120 s since the launch: no ad
		Assert.True(Reported("Analytics event End_Game"));
		Assert.False(Reported("Ad shown"));
		// The 120 s wait passes the two-minute gap since launch, so later wins may show an ad.
		Play.Do("click ResultReloadButton", "wait 120");
		PlayerPrefs.SetInt("timesPlayed", 9);
		Win(); // the tenth counted win: the rating dialog instead of the ad
		Assert.True(Reported("Dialog rating"));
		Assert.False(Reported("Ad shown"));
		Play.Do("click ResultReloadButton", "wait 3");
		Win();
		Assert.Single(Host.Reports, r => r == "Ad shown: interstitial");
		// The time of the last interstitial is reset when the ad shows.
		Assert.InRange(GameGUI.SecondsSinceLastInterstitial(), 0, 0.1f);
		Play.Do("click ResultReloadButton", "wait 3");
		Win(); // 120 s have not passed since that ad
		Assert.Single(Host.Reports, r => r == "Ad shown: interstitial");
		Play.NoErrors();

		Play.Start("androidversion=ANDROID");
		Level(1, 1);
		// Vungle's load is checked to come between 0.9 s and 1.1 s into the level.
		Play.Do("wait 0.4");
		Assert.False(Reported("Vungle loadAd"));
		Play.Do("wait 0.2");
		Assert.True(Reported("Vungle loadAd"));
		Play.Do("wait 120");
		Win();
		Assert.True(Reported("Vungle playAd"));
		// Winning on the Android build reports no analytics event.
		Assert.False(Reported("Analytics event"));
		Play.NoErrors();
	}

	[Fact]
	public void ArrowKeysJoystickAndPinchTurnAndZoomThe3DCamera()
	{
		Play.Start();
		Level(7, 1);
		Assert.Equal("GameScene3D", Scene);
		Transform pivot = Play.Find("Camera Pivot").transform;
		// The last number is the drag's duration; the yaw range is wide, and only the direction of
		// the turn is pinned.
		Play.Do("drag 100 100 300 100 0.3"); // a drag right on the joystick
		float yaw = pivot.eulerAngles.y;
		Assert.InRange(yaw, 10, 170);
		// Holding LeftArrow for 0.1 s turns the pivot 20 to 60 degrees left.
		Play.Do("key LeftArrow 0.1");
		Assert.InRange(pivot.eulerAngles.y, yaw - 60, yaw - 20);
		Quaternion turned = pivot.rotation;
		Play.Do("key UpArrow 0.02");
		Assert.True(Vector3.Angle(turned * Vector3.forward, pivot.forward) > 20);

		Camera cam = Camera.main;
		// Pinching in widens the field of view by 50 to 51.5 degrees; pinching out by 200 then
		// ends 35 to 36.5 below the original.
		Play.Do("pinch in 100");
		Assert.InRange(cam.fieldOfView, GameGUI.originalFOV + 50, GameGUI.originalFOV + 51.5f);
		Play.Do("pinch out 200");
		Assert.InRange(cam.fieldOfView, GameGUI.originalFOV - 36.5f, GameGUI.originalFOV - 35);
		Play.NoErrors();
	}

	[Fact]
	public void GamepadMovesTheCursorsSelectsZoomsTurnsAndPicksThePluggedInPad()
	{
		const string pad = "Controller (Xbox One For Windows)";
		Play.Start("isConsole=true", "joystick=" + pad);
		Play.Do("key Joystick1Button0", "wait 1");
		Assert.Equal("WorldsScene", Scene);
		// With the pad in slot two, its buttons arrive as Joystick2, and Joystick1Button0 no
		// longer acts.
		Host.JoystickNames = new[] { "", pad }; // the pad in the second slot
		Play.Do("scene MainMenu", "key Joystick1Button0", "wait 1");
		Assert.Equal("MainMenu", Scene);
		Play.Do("key Joystick2Button0", "wait 1");
		Assert.Equal("WorldsScene", Scene);

		Play.Do("click World 1", "wait 1", "click 1-1", "wait 1");
		Transform cursor = Play.Find("Cursor").transform;
		// Full tilt for 4 s drives the cursor to the right screen edge, where it stops within 0.2
		// units of it.
		Play.Do("axis Horizontal_Joystick 1 4");
		float edge = Play.Get<Camera>("GameCamera").ScreenToWorldPoint(new Vector3(Screen.width, Screen.height, 0)).x;
		Assert.InRange(cursor.position.x, edge, edge + 0.2f);
		GameObject tile = Pair()[0];
		Vector3 d = tile.transform.position - cursor.position;
		// The hold time is the distance divided by 9, which assumes the cursor moves 9 units a
		// second at full tilt; the sign gives the direction.
		Play.Do(FormattableString.Invariant($"axis Horizontal_Joystick {Math.Sign(d.x)} {Math.Abs(d.x) / 9f}"),
			FormattableString.Invariant($"axis Vertical_Joystick {Math.Sign(d.y)} {Math.Abs(d.y) / 9f}"));
		// Submit selects the tile under the cursor.
		Play.Do("button Submit");
		Assert.Same(tile, GameGUI.selectedtile);

		Play.Do("scene WorldsScene", "click World 7", "wait 1", "click 7-1", "wait 1");
		Transform cursor3d = Play.Find("Cursor3D").transform;
		float x = cursor3d.position.x;
		Play.Do("axis Horizontal_Joystick 1 0.5");
		// In 3D, half a second at full tilt moves the cursor 40 to 50 units.
		Assert.InRange(cursor3d.position.x, x + 40, x + 50);
		Camera cam = Camera.main;
		// The right trigger zooms in (narrower view) and the left trigger zooms out.
		Play.Do("axis RT_Xbox 1 0.1");
		Assert.True(cam.fieldOfView < GameGUI.originalFOV);
		Play.Do("axis LT_Xbox 1 0.3");
		Assert.True(cam.fieldOfView > GameGUI.originalFOV);
		Transform pivot = Play.Find("Camera Pivot").transform;
		Quaternion r = pivot.rotation;
		Play.Do("axis R_Joystick_H 1 0.1");
		// The right stick's horizontal axis turns the pivot, here 20 to 60 degrees in 0.1 s, and
		// its vertical axis tilts it.
		Assert.True(pivot.eulerAngles.y > 20 && pivot.eulerAngles.y < 60);
		r = pivot.rotation;
		Play.Do("axis R_Joystick_V 1 0.02");
		Assert.True(Vector3.Angle(r * Vector3.forward, pivot.forward) > 20);
		Play.NoErrors();
	}
}
