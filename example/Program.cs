// The host's part: in Unity the engine loads the first scene and feeds input; here this program
// builds the scenes (Scenes.cs), starts in MainMenu and turns typed commands into frames and input.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Game
{
	/// <summary>
	/// Parses with the invariant culture, so "0.5" means one half whatever the machine's locale is.
	/// A malformed number throws, and the command stops there.
	/// </summary>
	static float F(string s) { return float.Parse(s, CultureInfo.InvariantCulture); }

	/// <summary>Starts the game: arguments Field=Value set GamePlay's fields, joystick=NAME plugs in a pad, prefs=FILE keeps PlayerPrefs, screen=WxH sets the screen.</summary>
	public static void Start(params string[] args)
	{
		// Start can run more than once. The host and the two plugin classes are reset, and the
		// GamePlay settings below go back to their defaults, before any argument is read. This
		// keeps a previous run's values from carrying over.
		Host.Reset();
		GooglePlayGames.PlayGamesPlatform.Reset();
		com.gigadrillgames.androidplugin.gdpradmob.GDPRAdmobPlugin.Reset();
		// These are the defaults: an Android, 1280x720, free Google Play build that is not a
		// console. The arguments are applied in order afterwards, so any of them can change a
		// default, and a later argument overrides an earlier one.
		Application.platform = RuntimePlatform.Android;
		Screen.width = 1280; Screen.height = 720;
		GamePlay.version = Version.FREE; GamePlay.androidversion = AndroidVersion.GooglePlay;
		GamePlay.otherversion = OtherVersion.NORMAL; GamePlay.isConsole = false;
		// PlayerPrefs has no file unless a prefs= argument names one. That argument then loads the
		// file straight away.
		PlayerPrefs.File = null;
		foreach (string arg in args)
		{
			// The limit of 2 keeps any further '=' in the value, so "prefs=a=b" gives the key
			// "prefs" and the value "a=b". An argument without '=' is skipped.
			string[] kv = arg.Split(new[] { '=' }, 2);
			if (kv.Length < 2) continue;
			// Only one pad name is kept, so a second joystick= replaces the first. For screen=,
			// "1920x1080" gives a width of 1920 and a height of 1080.
			if (kv[0] == "joystick") Host.JoystickNames = new[] { kv[1] };
			else if (kv[0] == "prefs") { PlayerPrefs.File = kv[1]; PlayerPrefs.Load(); }
			else if (kv[0] == "screen") { string[] wh = kv[1].Split('x'); Screen.width = int.Parse(wh[0]); Screen.height = int.Parse(wh[1]); }
			else
			{
				// Any other key names a public field of GamePlay. An enum field takes a member
				// name, as in version=FREE. Other fields go through Convert.ChangeType with the
				// invariant culture. An unknown key leaves f null, and SetValue then throws.
				FieldInfo f = typeof(GamePlay).GetField(kv[0]);
				f.SetValue(null, f.FieldType.IsEnum ? Enum.Parse(f.FieldType, kv[1]) : Convert.ChangeType(kv[1], f.FieldType, CultureInfo.InvariantCulture));
			}
		}
		// The builder is set and the prefabs are registered before the first LoadScene, because
		// building MainMenu goes through Host.SceneBuilder.
		Host.SceneBuilder = Scenes.Build;
		Scenes.RegisterPrefabs();
		SceneManager.LoadScene("MainMenu");
		Host.Frame();
	}

	/// <summary>Runs one typed command.</summary>
	public static void Do(string line)
	{
		// Empty entries are dropped, so "tap  100   200" gives three words.
		string[] w = line.Trim().Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
		// Blank lines and lines that start with '#' do nothing, so a script fed on standard input
		// can carry its own notes.
		if (w.Length == 0 || w[0].StartsWith("#")) return;
		// rest keeps the spacing after the command word, so names with spaces, such as "Main
		// Camera", reach scene, click and show whole.
		string rest = line.Trim().Substring(w[0].Length).Trim();
		switch (w[0])
		{
			case "scene": SceneManager.LoadScene(rest); Host.Frame(); break;
			case "click": Click(rest); break;
			case "tap": Host.Tap(F(w[1]), F(w[2])); break;
			case "key":
				// The key name must match a KeyCode member exactly, as in "Space". The key is held
				// for the optional seconds (0 when left out), then released, and one more frame
				// follows.
				KeyCode key = (KeyCode)Enum.Parse(typeof(KeyCode), w[1]);
				Host.KeyDown(key); Host.Run(w.Length > 2 ? F(w[2]) : 0f); Host.KeyUp(key); Host.Frame();
				break;
			// The press and the release fall in separate frames, so a script can see both.
			case "button": Host.ButtonDown(w[1]); Host.Frame(); Host.ButtonUp(w[1]); Host.Frame(); break;
			// The axis goes back to 0 with no frame after it. The value is seen only during the
			// Run.
			case "axis": Host.SetAxis(w[1], F(w[2])); Host.Run(w.Length > 3 ? F(w[3]) : 0f); Host.SetAxis(w[1], 0f); break;
			case "drag": Drag(new Vector2(F(w[1]), F(w[2])), new Vector2(F(w[3]), F(w[4])), w.Length > 5 ? F(w[5]) : 0.5f); break;
			case "pinch": EasyTouch.Pinch(w[1] == "in", w.Length > 2 ? int.Parse(w[2]) : 1); Host.Frame(); break;
			case "type":
				// The text is everything after the object's name, spaces included. So "type
				// ConsentInput hello world" sets "hello world".
				string text = rest.Substring(w[1].Length).Trim();
				Host.Find(w[1]).GetComponent<InputField>().text = text;
				break;
			case "wait": Host.Run(F(w[1])); break;
			case "show": Console.WriteLine(Show(rest)); break;
			default: Console.WriteLine("Unknown command: " + line); break;
		}
	}

	/// <summary>A UI button's onClick, else a mouse press and release at the object's screen point.</summary>
	public static void Click(string name)
	{
		// GameObject.Find returns only active objects, so a hidden object reports as missing here.
		GameObject go = GameObject.Find(name);
		if (go == null) { Console.WriteLine("No active object " + name); return; }
		Button b = go.GetComponent<Button>();
		// A Button's listeners are invoked directly, with no pointer events, and one frame
		// follows. Objects without a Button go through Host.Click at their screen point.
		if (b != null) { b.onClick.Invoke(); Host.Frame(); }
		else Host.Click(go);
	}

	static void Drag(Vector2 from, Vector2 to, float seconds)
	{
		// The number of moves is seconds divided by the frame time, cut down to a whole number and
		// never below 1. With a frame time of 0.02 s, 0.5 s gives 25 Moved frames.
		int steps = Math.Max(1, (int)(seconds / Host.FrameTime));
		Host.SetTouches(new Touch { fingerId = 1, position = from, phase = TouchPhase.Began });
		Host.Frame();
		// Counting from 1 means the first Moved touch has already left from, and the last one
		// lands exactly on to. The finger keeps id 1 from Began to Ended.
		for (int i = 1; i <= steps; i++)
		{
			Host.SetTouches(new Touch { fingerId = 1, position = Vector3.Lerp(from, to, (float)i / steps), phase = TouchPhase.Moved });
			Host.Frame();
		}
		Host.SetTouches(new Touch { fingerId = 1, position = to, phase = TouchPhase.Ended });
		Host.Frame();
	}

	/// <summary>An object's state: active, position, renderer, material (texture, colour) or sprite, scale, rotation, text.</summary>
	public static string Show(string name)
	{
		// Several objects can share a name, so each match is printed on its own line.
		List<GameObject> all = Host.FindAll(name);
		if (all.Count == 0) return name + ": none";
		return string.Join(Environment.NewLine, all.Select(Show));
	}

	static string Show(GameObject go)
	{
		string s = go.name + ": active=" + go.activeInHierarchy + " pos=" + go.transform.position;
		Vector3? screen = Host.ScreenPoint(go);
		// The screen point is shown only for objects with a Collider, the ones a click can hit. F0
		// rounds it to whole pixels.
		if (screen.HasValue && go.GetComponent<Collider>() != null) s += " screen=(" + screen.Value.x.ToString("F0", CultureInfo.InvariantCulture) + " " + screen.Value.y.ToString("F0", CultureInfo.InvariantCulture) + ")";
		Renderer r = go.GetComponent<Renderer>();
		// A SpriteRenderer reports its sprite; any other renderer reports its material's name.
		if (r != null) s += " renderer=" + (r.enabled ? "on" : "off") + (r is SpriteRenderer sr ? " sprite=" + (sr.sprite != null ? sr.sprite.name : "none") : " material=" + (r.sharedMaterial != null ? r.sharedMaterial.name : "none"));
		Material m = r != null ? r.sharedMaterial : null;
		// The texture scale is printed only when it differs from (1, 1). Unity's Vector2.Equals
		// compares the components exactly.
		if (m != null) s += (m.mainTexture != null ? " texture=" + m.mainTexture.name : string.Empty) + " color=" + m.color
			+ (m.textureScale.Equals(Vector2.one) ? string.Empty : " textureScale=" + m.textureScale);
		GUITexture gt = go.GetComponent<GUITexture>();
		if (gt != null) s += " color=" + gt.color;
		// Scale and rotation appear only when they differ from the defaults. This keeps the line
		// short for most objects.
		if (!go.transform.localScale.Equals(Vector3.one)) s += " scale=" + go.transform.localScale;
		if (!go.transform.eulerAngles.Equals(Vector3.zero)) s += " rot=" + go.transform.eulerAngles;
		Image img = go.GetComponent<Image>();
		if (img != null) s += " sprite=" + (img.sprite != null ? img.sprite.name : "none");
		// The first text component found in this order wins. The text stays null when there is
		// none, and then no text= part is printed.
		string text = go.GetComponent<Text>()?.text ?? go.GetComponent<TextMesh>()?.text ?? go.GetComponent<TMPro.TextMeshPro>()?.text
			?? go.GetComponent<MadLevelManager.MadText>()?.text ?? go.GetComponent<SpriteText>()?.text ?? go.GetComponent<InputField>()?.text;
		// Newlines are written as \n, so each object stays on one output line.
		if (text != null) s += " text=\"" + text.Replace("\n", "\\n") + "\"";
		Camera cam = go.GetComponent<Camera>();
		if (cam != null) s += " fov=" + cam.fieldOfView.ToString(CultureInfo.InvariantCulture);
		return s;
	}

	public static void Main(string[] args)
	{
		// After Start, each line read from standard input runs as a command until the input ends.
		Host.Output = Console.WriteLine;
		Start(args);
		string line;
		while ((line = Console.ReadLine()) != null) Do(line);
	}
}
