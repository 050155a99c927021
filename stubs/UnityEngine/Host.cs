// The engine stand-in's player loop and its small API for a host (the example program and the tests):
// it runs frames at a fixed step, calls the scripts' messages, loads scenes through the host's builder,
// feeds input, and collects what the stand-ins report.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
	public static class Host
	{
		/// <summary>Seconds a frame lasts.</summary>
		public static float FrameTime = 0.02f;
		/// <summary>Where logs and reports are printed (none: kept only).</summary>
		public static Action<string> Output;
		/// <summary>Builds the named scene's objects; called by SceneManager.LoadScene.</summary>
		public static Action<string> SceneBuilder;
		public static readonly List<string> Reports = new List<string>();
		public static readonly List<string> Logs = new List<string>();
		public static readonly List<string> Errors = new List<string>();

		internal class InvokeEntry { public MonoBehaviour owner; public string method; public float due; public float repeat; }
		internal static readonly List<InvokeEntry> invokes = new List<InvokeEntry>();
		internal static readonly List<KeyValuePair<Object, float>> destroyQueue = new List<KeyValuePair<Object, float>>();
		private static readonly List<GameObject> objects = new List<GameObject>();
		private static readonly List<Coroutine> coroutines = new List<Coroutine>();
		private static readonly Dictionary<string, Object> prefabs = new Dictionary<string, Object>();
		private static readonly List<Component> pendingAwake = new List<Component>();
		private static int building;
		private static string pendingScene;
		private static bool inFrame;
		internal static float time;
		internal static GameObject mouseTarget;
		internal static string mousePhase;
		internal static Vector2? guiTap;

		public static void Report(string line) { Reports.Add(line); Output?.Invoke(line); }
		internal static void Log(string line) { Logs.Add(line); Output?.Invoke(line); }
		internal static void Error(string line) { Errors.Add(line); Log(line); }
		/// <summary>Logs a script's exception as Unity does, and keeps it in Errors.</summary>
		internal static void Error(Exception ex, string where) { Error(ex.GetType().Name + ": " + ex.Message + " (" + where + ")\n" + ex.StackTrace); }

		internal static void Register(GameObject go) { objects.Add(go); }
		/// <summary>The scene's object of that name, an active one first, else an inactive one.</summary>
		public static GameObject Find(string name)
		{
			return GameObject.Find(name) ?? SceneObjects().FirstOrDefault(o => o.name == name);
		}
		public static List<GameObject> FindAll(string name) { return SceneObjects().Where(o => o.name == name).ToList(); }
		/// <summary>Where the object shows on the screen, through the camera that sees it.</summary>
		public static Vector3? ScreenPoint(GameObject go)
		{
			Camera cam = CameraFor(go);
			return cam != null ? cam.WorldToScreenPoint(go.transform.position) : (Vector3?)null;
		}
		internal static IEnumerable<GameObject> SceneObjects() { return objects.Where(o => !o.destroyed && !o.isPrefab).ToList(); }

		/// <summary>Registers a prefab for Resources.Load and takes its objects out of the scene.</summary>
		public static void RegisterPrefab(string name, GameObject prefab)
		{
			foreach (GameObject g in prefab.Hierarchy()) { g.isPrefab = true; pendingAwake.RemoveAll(c => c.gameObject == g); }
			prefab.name = name;
			prefabs[name] = prefab;
		}
		internal static Object Prefab(string name) { return prefabs.TryGetValue(name, out Object o) ? o : null; }

		/// <summary>Runs a builder the way a scene loads: every object's Awake and OnEnable come after all are built.</summary>
		public static void Build(Action builder)
		{
			building++;
			try { builder(); }
			finally { building--; }
			if (building == 0) FlushAwake();
		}

		private static void FlushAwake()
		{
			while (pendingAwake.Count > 0)
			{
				Component c = pendingAwake[0];
				pendingAwake.RemoveAt(0);
				Awaken(c);
			}
		}

		internal static void Awaken(Component c)
		{
			if (!(c is MonoBehaviour mb) || c.destroyed || !c.gameObject.activeInHierarchy) return;
			if (building > 0) { if (!pendingAwake.Contains(c)) pendingAwake.Add(c); return; }
			if (!mb.awoken)
			{
				mb.awoken = true;
				Call(mb, "Awake");
			}
			if (mb.enabled && !mb.destroyed && mb.gameObject.activeInHierarchy) Call(mb, "OnEnable");
		}

		private static readonly Dictionary<string, MethodInfo> methodCache = new Dictionary<string, MethodInfo>();
		internal static MethodInfo FindMethod(Type type, string name)
		{
			string key = type.FullName + ":" + name;
			if (methodCache.TryGetValue(key, out MethodInfo found)) return found;
			for (Type t = type; t != null && t != typeof(object); t = t.BaseType)
			{
				found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
					.FirstOrDefault(m => m.Name == name && m.GetParameters().Length == 0);
				if (found != null) break;
			}
			methodCache[key] = found;
			return found;
		}

		/// <summary>Calls a message by name; an exception is logged as Unity does and kept in Errors.</summary>
		internal static void Call(MonoBehaviour mb, string method)
		{
			MethodInfo m = FindMethod(mb.GetType(), method);
			if (m == null) return;
			try
			{
				object r = m.Invoke(mb, null);
				// Any message other than Awake that returns IEnumerator is run as a coroutine
				// here, Update included, whereas Unity does not run Update as a coroutine.
				if (r is IEnumerator e && method != "Awake") StartCoroutine(mb, e);
			}
			catch (TargetInvocationException ex) { Error(ex.InnerException, mb.GetType().Name + "." + method); }
		}

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
		{
			Coroutine co = new Coroutine { owner = owner };
			co.stack.Push(routine);
			coroutines.Add(co);
			Step(co);
			return co;
		}

		internal static void StopCoroutines(MonoBehaviour owner) { foreach (Coroutine co in coroutines) if (co.owner == (object)owner) co.done = true; }

		private static void Step(Coroutine co)
		{
			while (!co.done && co.stack.Count > 0)
			{
				IEnumerator top = co.stack.Peek();
				bool more;
				try { more = top.MoveNext(); }
				catch (Exception ex) { Error(ex, "coroutine"); co.done = true; return; }
				if (!more) { co.stack.Pop(); continue; }
				object y = top.Current;
				if (y is WaitForSeconds w) { co.waitUntil = time + w.seconds; return; }
				if (y is IEnumerator nested) { co.stack.Push(nested); continue; }
				if (y is Coroutine other) { co.waitFor = other; return; }
				// Any other yielded value, whether null, WaitForEndOfFrame or WaitForFixedUpdate,
				// is treated as a zero-second wait that the frame's coroutine pass checks; none of
				// them gets the timing it has in Unity.
				co.waitUntil = time;
				return;
			}
			co.done = true;
		}

		/// <summary>Runs one frame.</summary>
		public static void Frame()
		{
			inFrame = true;
			// Each frame moves time forward by the fixed FrameTime, however much real time passes,
			// whereas Unity's frame time varies from frame to frame.
			time += FrameTime;
			Input.BeginFrame();
			DispatchMouse();
			List<MonoBehaviour> live = Behaviours();
			foreach (MonoBehaviour mb in live) if (!mb.started && Alive(mb)) { mb.started = true; Call(mb, "Start"); }
			foreach (MonoBehaviour mb in live) if (mb.started && Alive(mb)) Call(mb, "Update");
			RunInvokes();
			foreach (Coroutine co in coroutines.ToList())
			{
				if (co.done || co.owner.destroyed || !co.owner.gameObject.activeInHierarchy) { co.done = true; continue; }
				if (co.waitFor != null) { if (!co.waitFor.done) continue; co.waitFor = null; }
				if (time >= co.waitUntil) Step(co);
			}
			coroutines.RemoveAll(c => c.done);
			foreach (MonoBehaviour mb in live) if (mb.started && Alive(mb)) Call(mb, "LateUpdate");
			foreach (MonoBehaviour mb in live) if (mb.started && Alive(mb)) Call(mb, "OnGUI");
			guiTap = null;
			ProcessDestroys(false);
			inFrame = false;
			if (pendingScene != null) { string s = pendingScene; pendingScene = null; LoadNow(s); }
		}

		/// <summary>Runs frames for the given seconds (at least one frame).</summary>
		public static void Run(float seconds)
		{
			int frames = Math.Max(1, (int)Math.Ceiling(seconds / FrameTime - 1e-4));
			for (int i = 0; i < frames; i++) Frame();
		}

		private static bool Alive(MonoBehaviour mb) { return !mb.destroyed && mb.enabled && mb.gameObject.activeInHierarchy; }
		private static List<MonoBehaviour> Behaviours()
		{
			List<MonoBehaviour> list = new List<MonoBehaviour>();
			foreach (GameObject go in objects.ToList())
				if (go.activeInHierarchy)
					foreach (Component c in go.components) if (c is MonoBehaviour mb && mb.awoken && mb.enabled) list.Add(mb);
			return list;
		}

		private static void RunInvokes()
		{
			foreach (InvokeEntry e in invokes.ToList())
			{
				if (!invokes.Contains(e)) continue;
				if (e.owner.destroyed) { invokes.Remove(e); continue; }
				if (e.due > time + 1e-5f) continue;
				if (e.repeat < 0f) invokes.Remove(e);
				else e.due = Math.Max(e.due + e.repeat, time + 1e-4f);
				Call(e.owner, e.method);
			}
		}

		private static void ProcessDestroys(bool all)
		{
			foreach (KeyValuePair<Object, float> d in destroyQueue.ToList())
				if (all || d.Value <= time + 1e-5f) { destroyQueue.Remove(d); DestroyNow(d.Key); }
		}

		internal static void DestroyNow(Object obj)
		{
			if (obj == null) return;
			if (obj is GameObject go)
			{
				foreach (GameObject g in go.Hierarchy().Reverse().ToList())
				{
					bool wasActive = g.activeInHierarchy;
					foreach (Component c in g.components.ToList()) Remove(c, wasActive);
					g.destroyed = true;
					objects.Remove(g);
				}
				Transform p = go.transform.parent;
				if (!ReferenceEquals(p, null)) p.children.Remove(go.transform);
			}
			else if (obj is Component c && !(c is Transform)) { c.gameObject.components.Remove(c); Remove(c, c.gameObject.activeInHierarchy); }
			else obj.destroyed = true;
		}

		private static void Remove(Component c, bool wasActive)
		{
			if (c is MonoBehaviour mb && mb.awoken)
			{
				if (wasActive && mb.enabled) Call(mb, "OnDisable");
				Call(mb, "OnDestroy");
			}
			c.destroyed = true;
			invokes.RemoveAll(e => e.owner == (object)c);
			foreach (Coroutine co in coroutines) if (co.owner == (object)c) co.done = true;
		}

		// ---- Scenes ----
		internal static string activeScene = string.Empty;
		internal static void RequestLoad(string name)
		{
			if (inFrame) pendingScene = name;
			else LoadNow(name);
		}

		private static void LoadNow(string name)
		{
			foreach (GameObject go in objects.ToList())
				if (!go.destroyed && !go.isPrefab && go.transform.parent == null && !go.kept) DestroyNow(go);
			destroyQueue.RemoveAll(d => d.Key.destroyed);
			activeScene = name;
			Log("Scene " + name);
			Build(() => SceneBuilder?.Invoke(name));
			SceneManager.RaiseLoaded(name);
		}

		// ---- Cloning ----
		internal static Object Clone(Object original, Vector3? position, Quaternion? rotation, Transform parent)
		{
			GameObject source = original as GameObject ?? (original as Component)?.gameObject;
			if (source == null) throw new ArgumentException("The Object you want to instantiate is null.");
			Dictionary<Object, Object> map = new Dictionary<Object, Object>();
			GameObject copy;
			building++;
			try
			{
				copy = CloneTree(source, map);
				copy.name = source.name + "(Clone)";
				foreach (KeyValuePair<Object, Object> pair in map) CopyFields(pair.Key, pair.Value, map);
				if (parent != null) copy.transform.SetParent(parent, false);
				if (position.HasValue) copy.transform.position = position.Value;
				if (rotation.HasValue) copy.transform.rotation = rotation.Value;
				foreach (Object o in map.Values) if (o is Component c) Awaken(c);
			}
			finally { building--; }
			if (building == 0) FlushAwake();
			return original is GameObject ? copy : map[original];
		}

		private static GameObject CloneTree(GameObject source, Dictionary<Object, Object> map)
		{
			GameObject go = new GameObject(source.name, source.transform is RectTransform ? new[] { typeof(RectTransform) } : new Type[0]);
			go.active = source.active;
			go.tag = source.tag;
			map[source] = go;
			map[source.transform] = go.transform;
			foreach (Component c in source.components)
				if (!(c is Transform))
				{
					Component cc = (Component)Activator.CreateInstance(c.GetType(), true);
					cc.gameObject = go;
					go.components.Add(cc);
					map[c] = cc;
				}
			foreach (Transform child in source.transform.children)
			{
				GameObject cg = CloneTree(child.gameObject, map);
				cg.transform.SetParent(go.transform, false);
			}
			return go;
		}

		private static void CopyFields(Object from, Object to, Dictionary<Object, Object> map)
		{
			if (from is GameObject) return;
			if (from is Transform ft)
			{
				Transform tt = (Transform)to;
				tt.localPosition = ft.localPosition; tt.localRotation = ft.localRotation; tt.localScale = ft.localScale;
				if (ft is RectTransform fr) ((RectTransform)tt).sizeDelta = fr.sizeDelta;
				return;
			}
			if (from is Behaviour fb) ((Behaviour)to).enabled = fb.enabled;
			bool script = from is MonoBehaviour;
			for (Type t = from.GetType(); t != typeof(Behaviour) && t != typeof(Component) && t != typeof(MonoBehaviour); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					// Only public fields of a script are copied, so a private field marked
					// SerializeField keeps the value its constructor gives, unlike Unity's
					// Instantiate, which copies serialized private fields. Public fields of types
					// Unity does not serialize, such as dictionaries, are copied here by
					// reference, where Unity would leave the clone with its initializer values.
					if (script && !f.IsPublic) continue;
					if (f.IsInitOnly && !f.FieldType.IsValueType) continue;
					f.SetValue(to, Remap(f.GetValue(from), map));
				}
			if (to is Renderer r) r.instanced = false;
		}

		private static object Remap(object value, Dictionary<Object, Object> map)
		{
			if (value is Object o) return map.TryGetValue(o, out Object m) ? m : o;
			if (value is Array a && typeof(Object).IsAssignableFrom(a.GetType().GetElementType()))
			{
				Array copy = (Array)a.Clone();
				for (int i = 0; i < copy.Length; i++) copy.SetValue(Remap(copy.GetValue(i), map), i);
				return copy;
			}
			if (value is Events.UnityEvent ev) return ev.CloneWith(x => (Object)Remap(x, map));
			return value;
		}

		// ---- Input from the host ----
		public static void KeyDown(KeyCode key) { Input.pendingDown.Add(key); }
		public static void KeyUp(KeyCode key) { Input.pendingUp.Add(key); }
		public static void ButtonDown(string name) { Input.pendingButtonDown.Add(name); }
		public static void ButtonUp(string name) { Input.pendingButtonUp.Add(name); }
		public static void SetAxis(string name, float value) { Input.axes[name] = value; }
		public static void MouseDown(int button) { Input.pendingMouseDown.Add(button); }
		public static void MouseUp(int button) { Input.pendingMouseUp.Add(button); }
		public static string[] JoystickNames { get { return Input.joystickNames; } set { Input.joystickNames = value ?? new string[0]; } }
		/// <summary>Touches seen during the next frame only.</summary>
		public static void SetTouches(params Touch[] touches) { Input.pendingTouches = touches; }

		/// <summary>A mouse press and release at the object's screen point: what lies there gets it, as a user's click would.</summary>
		public static void Click(GameObject target)
		{
			Vector3 p = ScreenPoint(target) ?? new Vector3(-1f, -1f, 0f);
			Press(new Vector3(p.x, p.y, 0f), false);
		}

		/// <summary>A tap at a screen point: a touch, a mouse press and release on what lies under it, and a GUI tap.</summary>
		public static void Tap(float x, float y) { Press(new Vector3(x, y, 0f), true); }

		private static void Press(Vector3 p, bool touch)
		{
			Input.mousePosition = p;
			GameObject target = ObjectAt(p);
			mouseTarget = target; mousePhase = "down"; MouseDown(0);
			if (touch) SetTouches(new Touch { fingerId = 0, position = p, phase = TouchPhase.Began });
			Frame();
			mouseTarget = target; mousePhase = "up"; MouseUp(0);
			if (touch)
			{
				SetTouches(new Touch { fingerId = 0, position = p, phase = TouchPhase.Ended });
				guiTap = new Vector2(p.x, Screen.height - p.y);
			}
			Frame();
		}

		/// <summary>The object whose collider lies under a screen point (none off the screen), seen through any active camera.</summary>
		public static GameObject ObjectAt(Vector3 screenPoint)
		{
			if (screenPoint.x < 0f || screenPoint.y < 0f || screenPoint.x > Screen.width || screenPoint.y > Screen.height) return null;
			foreach (Camera cam in Cameras())
				if (Physics.Raycast(cam.ScreenPointToRay(screenPoint), out RaycastHit hit)) return hit.collider.gameObject;
			return null;
		}

		internal static IEnumerable<Camera> Cameras()
		{
			Camera main = Camera.main;
			if (main != null) yield return main;
			foreach (GameObject go in SceneObjects())
				if (go.activeInHierarchy) { Camera c = go.GetComponent<Camera>(); if (c != null && c.enabled && c != main) yield return c; }
		}

		private static Camera CameraFor(GameObject target)
		{
			foreach (Camera cam in Cameras())
			{
				Vector3 sp = cam.WorldToScreenPoint(target.transform.position);
				if (sp.z > 0f && sp.x >= 0f && sp.y >= 0f && sp.x <= Screen.width && sp.y <= Screen.height) return cam;
			}
			return Camera.main;
		}

		private static void DispatchMouse()
		{
			GameObject target = mouseTarget;
			string phase = mousePhase;
			mouseTarget = null; mousePhase = null;
			if (target == null || !target.activeInHierarchy) return;
			// Mouse messages come in pairs within one frame: enter then down on a press, up then
			// exit on a release. No OnMouseOver or OnMouseDrag is ever sent, unlike Unity, which
			// sends them while the pointer stays over the collider.
			if (phase == "down") { target.SendMessage("OnMouseEnter"); target.SendMessage("OnMouseDown"); }
			else { target.SendMessage("OnMouseUp"); target.SendMessage("OnMouseExit"); }
		}

		/// <summary>Clears the whole game world, kept objects and PlayerPrefs included (tests start from here).</summary>
		public static void Reset()
		{
			foreach (GameObject go in objects.ToList()) if (go.transform.parent == null) DestroyNow(go);
			objects.Clear(); invokes.Clear(); coroutines.Clear(); destroyQueue.Clear(); pendingAwake.Clear();
			pendingScene = null; activeScene = string.Empty; inFrame = false; building = 0;
			Reports.Clear(); Logs.Clear(); Errors.Clear();
			Input.ResetAll();
			PlayerPrefs.DeleteAll();
			Social.Active = null;
			Resources.cache.Clear();
		}
	}
}
