using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>GameGUI's rules through a game scene: the 2D open rule, matching, score, reshuffle, timer; 3D cubes.</summary>
public class GameGUITests
{
	static List<GameObject> Level(int chapter, string scene = "GameScene", int timer = 1)
	{
		Play.Start();
		PlayerPrefs.SetInt("timerStateOn", timer);
		GameGUI.globalChapter = chapter;
		GameGUI.globalLevel = 0;
		Play.Do("scene " + scene, "wait 0.1");
		Host.Reports.Clear();
		return GameGUI.gameGui.tiles;
	}

	static TilesScript S(GameObject t) { return t.GetComponent<TilesScript>(); }
	static GameObject At(List<GameObject> ts, int row, int column, int depth)
	{
		return ts.First(t => S(t).row == row && S(t).column == column && S(t).depth == depth);
	}
	// The open rule reckoned here: nothing lies on the tile, and one side of it is free.
	static bool Open(List<GameObject> ts, GameObject t)
	{
		Func<int, int, bool> has = (dc, dd) => ts.Any(o => o.activeSelf && S(o).row == S(t).row && S(o).column == S(t).column + dc && S(o).depth == S(t).depth + dd);
		return t.activeSelf && !has(0, 1) && !(has(-1, 0) && has(1, 0));
	}
	// Nothing covers it on the screen: a click at its screen point reaches it.
	static bool Seen(GameObject t) { return Host.ObjectAt(Host.ScreenPoint(t).Value) == t; }
	static void Face(GameObject t, string name) { t.name = name; S(t).mytag = name; }

	[Fact]
	public void BlockedTileSleeps()
	{
		List<GameObject> ts = Level(0);
		GameObject[] blocked = ts.Where(t => !Open(ts, t) && Seen(t)).Take(2).ToArray();
		Host.Click(blocked[0]);
		Host.Click(blocked[1]);
		Assert.Null(GameGUI.selectedtile);
		Assert.Equal(2, GameGUI.sleepingCounter);
		Assert.Equal(new[] { "Sound sleeping", "Sound sleeping" }, Host.Reports);
		Play.NoErrors();
	}

	[Fact]
	public void MismatchMovesSelection()
	{
		List<GameObject> ts = Level(0);
		GameObject a = ts.First(t => Open(ts, t)), b = ts.First(t => Open(ts, t) && t.name != a.name);
		Host.Click(a);
		Assert.Same(a, GameGUI.selectedtile);
		Host.Click(b);
		Assert.Same(b, GameGUI.selectedtile);
		Assert.True(a.activeSelf && b.activeSelf);
		Assert.Equal(0, GameGUI.totalPoints);
		Assert.Equal("Sound bad-tile", Host.Reports.Last());
		Play.NoErrors();
	}

	[Fact]
	public void StuckBoardIsReshuffled()
	{
		List<GameObject> ts = Level(0);
		string[] f = ts.Select(t => t.name).Distinct().Take(3).ToArray();
		// Left: the bottom row's first four tiles, X Y X Y (only both ends open), and an open pair Z Z.
		GameObject[] row = Enumerable.Range(0, 4).Select(c => At(ts, 0, c, 0)).ToArray();
		GameObject z1 = At(ts, 3, 0, 0), z2 = At(ts, 3, 5, 0);
		foreach (GameObject t in ts) t.SetActive(row.Contains(t) || t == z1 || t == z2);
		for (int i = 0; i < 4; i++) Face(row[i], f[i % 2]);
		Face(z1, f[2]); Face(z2, f[2]);
		Host.Click(z1);
		Host.Click(z2);
		Assert.Contains("Sound refresh", Host.Reports);
		Assert.Equal(new[] { f[0], f[0], f[1], f[1] }.OrderBy(n => n), row.Select(t => t.name).OrderBy(n => n));
		Assert.Equal(row[0].name, row[3].name);
		Host.Click(row[0]);
		Host.Click(row[3]);
		Assert.False(row[0].activeSelf || row[3].activeSelf);
		Play.NoErrors();
	}

	[Fact]
	public void PausedTimeDoesNotCountAndTimerOffNeverLoses()
	{
		Level(0);
		float left = GameGUI.gameGui.timeLeft;
		Play.Do("click PauseButton", "wait 5");
		Assert.Equal(left, GameGUI.gameGui.timeLeft);
		Play.Do("click PauseButton", "wait 1");
		Assert.InRange(GameGUI.gameGui.timeLeft, left - 1.1f, left - 0.9f);

		Level(0, timer: 0);
		Play.Do("wait 200");
		Assert.False(GameGUI.timedOut || GameGUI.gameFinished);
		Assert.False(Play.Find("PanelResult").activeSelf);
		Play.NoErrors();
	}

	[Fact]
	public void CubesMatchByFace()
	{
		List<GameObject> ts = Level(6, "GameScene3D");
		Func<GameObject, string> face = t => t.name.Substring(0, t.name.Length - 2);
		GameObject[] seen = ts.Where(Seen).ToArray();
		GameObject b = seen.First(t => seen.Count(o => face(o) == face(t)) > 1), a = seen.First(t => face(t) != face(b)), b2 = seen.First(t => t != b && face(t) == face(b));
		Host.Click(a);
		Host.Click(b);
		Assert.Same(b, GameGUI.selectedtile);
		Assert.Contains("Sound bad-tile", Host.Reports);
		Host.Click(b2);
		Assert.True(a.activeSelf);
		Assert.False(b.activeSelf || b2.activeSelf);
		Assert.Null(GameGUI.selectedtile);
		Assert.Equal(20, GameGUI.totalPoints);
		Play.NoErrors();
	}
	[Fact]
	public void SpriteTextLaysOutTheTimeAndScoreDigits()
	{
		Play.Start();
		GameGUI.globalChapter = 0;
		Play.Do("scene GameScene", "wait 0.1");
		SpriteText time = Play.Get<SpriteText>("TimeText");
		Assert.Equal("170", time.text);
		GUITexture[] glyphs = System.Array.ConvertAll(new[] { 0, 1, 2 }, i => time.transform.Find("Dynamic Character" + i).GetComponent<GUITexture>());
		Assert.All(glyphs, g => Assert.NotNull(g.texture));
		Assert.True(glyphs[0].pixelInset.x < glyphs[1].pixelInset.x && glyphs[1].pixelInset.x < glyphs[2].pixelInset.x);
		Assert.Equal(Vector3.zero, time.transform.localScale);
		Play.Do("wait 75");
		Assert.Equal("95", time.text);
		// A shorter text keeps the glyph cache; the slot it no longer needs draws nothing.
		Assert.Null(time.transform.Find("Dynamic Character2").GetComponent<GUITexture>().texture);

		// A newline's slot draws nothing; a scaled glyph is scaled in width as in height.
		time.text = "1\n0";
		Assert.Null(glyphs[1].texture);
		time.customScale = 2; time.text = "1";
		Assert.Equal(16f, glyphs[0].pixelInset.width);
		time.customScale = 1;
		// Centred, the digits sit at the same x with a leading space or a trailing newline.
		time.textAlign = SpriteText.TextAlign.center;
		Func<string, float[]> xs = text => { time.text = text; return glyphs.Where(g => g.texture != null).Select(g => g.pixelInset.x).OrderBy(x => x).ToArray(); };
		Assert.Equal(xs("12"), xs(" 12"));
		Assert.Equal(xs("12"), xs("12\n"));
		// A cell with a fully opaque row is measured to its right edge.
		Texture2D opaque = new Texture2D(8, 8);
		for (int px = 0; px < 8; px++) opaque.SetPixel(px, 0, Color.white);
		SpriteCharacter cell = null;
		Assert.True(System.Threading.Tasks.Task.Run(() => cell = new SpriteCharacter(opaque)).Wait(5000));
		Assert.Equal(0, cell.whiteSpaceRight);
		Play.NoErrors();
	}
}
