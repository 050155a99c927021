// Stand-in for UnityEngine's runtime services: Time, Debug, Screen, Application, PlayerPrefs, Resources
// and Input. Time moves with the host's frames; screen, platform and input are set by the host.
// Only the members that the scripts, the other stand-ins or the host call.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public enum RuntimePlatform { OSXEditor, OSXPlayer, WindowsPlayer, WindowsEditor, IPhonePlayer, Android, LinuxPlayer, LinuxEditor, WebGLPlayer }
	public enum SystemLanguage { Dutch, English, French, German, Hungarian, Italian, Norwegian, Portuguese, Spanish, Swedish, Unknown }

	public static class Time
	{
		public static float time { get { return Host.time; } }
		public static float deltaTime { get { return Host.FrameTime; } }
		/// <summary>
		/// Follows the host's frame clock, like time, unlike Unity, where this counts real seconds
		/// and keeps running regardless of frames or time scale.
		/// </summary>
		public static float realtimeSinceStartup { get { return Host.time; } }
	}

	public static class Debug
	{
		public static void Log(object message) { Host.Log(message == null ? "Null" : message.ToString()); }
		public static void LogWarning(object message) { Host.Log("Warning: " + message); }
		public static void LogError(object message) { Host.Log("Error: " + message); }
	}

	public static class Screen
	{
		public static int width { get; set; } = 1280;
		public static int height { get; set; } = 720;
	}

	public static class Application
	{
		public static RuntimePlatform platform { get; set; } = RuntimePlatform.Android;
		public static SystemLanguage systemLanguage { get; set; } = SystemLanguage.English;
		public static string loadedLevelName { get { return Host.activeScene; } }
		public static void OpenURL(string url) { Host.Report("OpenURL " + url); }
		/// <summary>
		/// Only reports to the host and the run goes on, unlike Unity, where Quit ends the player.
		/// </summary>
		public static void Quit() { Host.Report("Quit"); }
	}

	public static class PlayerPrefs
	{
		private static readonly Dictionary<string, object> values = new Dictionary<string, object>();
		/// <summary>The file Save writes to and Load reads (null: memory only).</summary>
		public static string File;

		public static int GetInt(string key, int defaultValue = 0) { return values.TryGetValue(key, out object v) && v is int i ? i : defaultValue; }
		public static void SetInt(string key, int value) { values[key] = value; }
		public static string GetString(string key, string defaultValue = "") { return values.TryGetValue(key, out object v) && v is string s ? s : defaultValue; }
		public static void SetString(string key, string value) { values[key] = value; }
		public static bool HasKey(string key) { return values.ContainsKey(key); }
		public static void DeleteKey(string key) { values.Remove(key); }
		public static void DeleteAll() { values.Clear(); }

		public static void Save()
		{
			// With no File, prefs live only in memory and are lost when the process ends, unlike
			// Unity, which keeps them on disk.
			if (File == null) return;
			System.IO.File.WriteAllLines(File, values.Select(kv => (kv.Value is int ? "i" : "s") + "\t" + Escape(kv.Key) + "\t"
				+ Escape(Convert.ToString(kv.Value, CultureInfo.InvariantCulture))));
		}

		/// <summary>Reads the prefs that Save wrote to File, if it exists.</summary>
		public static void Load()
		{
			if (File == null || !System.IO.File.Exists(File)) return;
			foreach (string line in System.IO.File.ReadAllLines(File))
			{
				string[] p = line.Split('\t');
				if (p.Length < 3) continue;
				string text = Unescape(p[2]);
				values[Unescape(p[1])] = p[0] == "i" ? int.Parse(text, CultureInfo.InvariantCulture) : (object)text;
			}
		}

		// A line of the file holds no tab, newline or carriage return of a key or value: each is written as \t, \n, \r, and \ as \\.
		private static string Escape(string s) { return s.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\n", "\\n").Replace("\r", "\\r"); }
		private static string Unescape(string s)
		{
			return System.Text.RegularExpressions.Regex.Replace(s, @"\\(.)", m => m.Groups[1].Value switch { "t" => "\t", "n" => "\n", "r" => "\r", var c => c });
		}
	}

	public static class Resources
	{
		/// <summary>The Resources folder (default: beside the build).</summary>
		public static string Root = Path.Combine(AppContext.BaseDirectory, "Resources");
		internal static readonly Dictionary<string, Object> cache = new Dictionary<string, Object>();

		public static T Load<T>(string path) where T : Object
		{
			Object o = Load(path);
			if (typeof(T) == typeof(Sprite) && o is Texture2D tex) return Sprite.Create(tex, new Rect(0, 0, tex.width, tex.height), new Vector2(0.5f, 0.5f)) as T;
			return o as T;
		}

		public static Object Load(string path)
		{
			Object prefab = Host.Prefab(path);
			if (prefab != null) return prefab;
			if (cache.TryGetValue(path, out Object cached)) return cached;
			string dir = Path.GetDirectoryName(Path.Combine(Root, path));
			string file = Directory.Exists(dir) ? Directory.GetFiles(dir, Path.GetFileName(path) + ".*").FirstOrDefault() : null;
			if (file == null) return null;
			string name = Path.GetFileName(path);
			Object asset;
			switch (Path.GetExtension(file).ToLowerInvariant())
			{
				case ".png":
					byte[] png = System.IO.File.ReadAllBytes(file);
					int w = png.Length >= 24 ? (png[16] << 24) | (png[17] << 16) | (png[18] << 8) | png[19] : 1;
					int h = png.Length >= 24 ? (png[20] << 24) | (png[21] << 16) | (png[22] << 8) | png[23] : 1;
					// Only the size is read, from the width and height fields of the PNG header;
					// the pixels stay at the default colour, unlike Unity, which decodes the
					// image.
					asset = new Texture2D(w, h);
					break;
				case ".wav":
				case ".ogg":
				case ".mp3":
					// The clip holds no sound data, unlike Unity, which loads the audio; only its
					// name is set below.
					asset = new AudioClip();
					break;
				default:
					asset = new TextAsset(System.IO.File.ReadAllText(file));
					break;
			}
			asset.name = name;
			cache[path] = asset;
			return asset;
		}
	}

	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }
	public struct Touch
	{
		public int fingerId;
		public Vector2 position;
		public TouchPhase phase;
	}

	public static class Input
	{
		internal static readonly HashSet<KeyCode> held = new HashSet<KeyCode>(), down = new HashSet<KeyCode>(), up = new HashSet<KeyCode>();
		internal static readonly HashSet<KeyCode> pendingDown = new HashSet<KeyCode>(), pendingUp = new HashSet<KeyCode>();
		internal static readonly HashSet<string> buttonsHeld = new HashSet<string>(), buttonsDown = new HashSet<string>(), buttonsUp = new HashSet<string>();
		internal static readonly HashSet<string> pendingButtonDown = new HashSet<string>(), pendingButtonUp = new HashSet<string>();
		internal static readonly HashSet<int> mouseHeld = new HashSet<int>(), mouseDown = new HashSet<int>(), mouseUp = new HashSet<int>();
		internal static readonly HashSet<int> pendingMouseDown = new HashSet<int>(), pendingMouseUp = new HashSet<int>();
		internal static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
		internal static string[] joystickNames = new string[0];
		internal static Touch[] pendingTouches = new Touch[0];
		private static Touch[] currentTouches = new Touch[0];

		public static Vector3 mousePosition { get; internal set; }
		public static Touch[] touches { get { return currentTouches; } }
		public static int touchCount { get { return currentTouches.Length; } }

		internal static void BeginFrame()
		{
			Move(pendingDown, down, held, true); Move(pendingUp, up, held, false);
			Move(pendingButtonDown, buttonsDown, buttonsHeld, true); Move(pendingButtonUp, buttonsUp, buttonsHeld, false);
			Move(pendingMouseDown, mouseDown, mouseHeld, true); Move(pendingMouseUp, mouseUp, mouseHeld, false);
			currentTouches = pendingTouches;
			pendingTouches = new Touch[0];
		}

		private static void Move<T>(HashSet<T> pending, HashSet<T> frame, HashSet<T> hold, bool press)
		{
			frame.Clear();
			frame.UnionWith(pending);
			if (press) hold.UnionWith(pending); else hold.ExceptWith(pending);
			pending.Clear();
		}

		internal static void ResetAll()
		{
			foreach (var s in new[] { held, down, up, pendingDown, pendingUp }) s.Clear();
			foreach (var s in new[] { buttonsHeld, buttonsDown, buttonsUp, pendingButtonDown, pendingButtonUp }) s.Clear();
			foreach (var s in new[] { mouseHeld, mouseDown, mouseUp, pendingMouseDown, pendingMouseUp }) s.Clear();
			axes.Clear();
			joystickNames = new string[0];
			pendingTouches = currentTouches = new Touch[0];
			mousePosition = Vector3.zero;
		}

		public static bool GetKey(KeyCode key) { return held.Contains(key) || down.Contains(key); }
		public static bool GetKeyDown(KeyCode key) { return down.Contains(key); }
		public static bool GetKeyUp(KeyCode key) { return up.Contains(key); }
		public static bool GetButtonDown(string name) { return buttonsDown.Contains(name); }
		public static bool GetButtonUp(string name) { return buttonsUp.Contains(name); }
		public static bool GetMouseButtonDown(int button) { return mouseDown.Contains(button); }
		public static bool GetMouseButtonUp(int button) { return mouseUp.Contains(button); }
		public static float GetAxis(string name)
		{
			// The host's value comes back as set, without the smoothing that Unity applies to
			// GetAxis for keys.
			float v = axes.TryGetValue(name, out float a) ? a : 0f;
			// As in the engine's default input settings, Horizontal and Vertical also read a plugged-in pad's
			// stick (the game's Horizontal_Joystick and Vertical_Joystick axes): the larger push wins.
			if ((name == "Horizontal" || name == "Vertical") && joystickNames.Any(n => n != string.Empty) && axes.TryGetValue(name + "_Joystick", out float stick) && Math.Abs(stick) > Math.Abs(v)) v = stick;
			return v;
		}
		public static string[] GetJoystickNames() { return joystickNames; }
	}

	public enum KeyCode
	{
		None = 0, Backspace = 8, Tab = 9, Return = 13, Pause = 19, Escape = 27, Space = 32,
		Alpha0 = 48, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
		A = 97, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
		Delete = 127, UpArrow = 273, DownArrow = 274, RightArrow = 275, LeftArrow = 276,
		Menu = 319, Mouse0 = 323, Mouse1 = 324, Mouse2 = 325,
		JoystickButton0 = 330, JoystickButton1, JoystickButton2, JoystickButton3,
		Joystick1Button0 = 350, Joystick1Button1, Joystick1Button2, Joystick1Button3,
		Joystick2Button0 = 370, Joystick2Button1, Joystick2Button2, Joystick2Button3,
		Joystick3Button0 = 390, Joystick3Button1, Joystick3Button2, Joystick3Button3,
		Joystick4Button0 = 410, Joystick4Button1, Joystick4Button2, Joystick4Button3,
	}
}
