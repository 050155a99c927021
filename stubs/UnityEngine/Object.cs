// Stand-in for UnityEngine's object model: Object, GameObject, Component, Behaviour, MonoBehaviour.
// Objects live in one in-memory scene that the Host (stubs/UnityEngine/Host.cs) runs frame by frame.
// Only the members that the scripts, the other stand-ins or the host call.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	/// <summary>
	/// The constructor ignores its type argument and keeps nothing, so no code can read which
	/// component is required; in Unity, adding a class with this attribute also adds the required
	/// component.
	/// </summary>
	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public class RequireComponent : Attribute { public RequireComponent(Type t) { } }

	public class Object
	{
		private string _name = string.Empty;
		internal bool destroyed;
		public virtual string name { get { return _name; } set { _name = value; } }

		public static bool operator ==(Object a, Object b)
		{
			bool aNull = ReferenceEquals(a, null) || a.destroyed;
			bool bNull = ReferenceEquals(b, null) || b.destroyed;
			if (aNull || bNull) return aNull && bNull;
			return ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public static implicit operator bool(Object o) { return !(o == null); }
		public override bool Equals(object other) { return other is Object o ? this == o : other == null && destroyed; }
		public override int GetHashCode() { return base.GetHashCode(); }
		public override string ToString() { return name + " (" + GetType().Name + ")"; }

		public static void Destroy(Object obj) { Destroy(obj, 0f); }
		public static void Destroy(Object obj, float t)
		{
			if (obj == null) return;
			Host.destroyQueue.Add(new KeyValuePair<Object, float>(obj, Time.time + t));
		}
		public static void DestroyImmediate(Object obj) { Host.DestroyNow(obj); }
		public static void DontDestroyOnLoad(Object obj)
		{
			GameObject go = obj as GameObject ?? (obj as Component)?.gameObject;
			// Marking the root here also keeps objects that are not roots, unlike Unity, where
			// DontDestroyOnLoad only works for root GameObjects and their components.
			if (go != null) go.transform.root.gameObject.kept = true;
		}

		public static Object Instantiate(Object original) { return Host.Clone(original, null, null, null); }
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) { return Host.Clone(original, position, rotation, null); }

		public static T FindObjectOfType<T>() where T : Object
		{
			foreach (GameObject go in Host.SceneObjects())
				if (go.activeInHierarchy)
					foreach (Component c in go.components)
						if (c is T t) return t;
			return null;
		}
	}

	public class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool active = true;
		internal bool kept;
		internal bool isPrefab;
		private Transform _transform;

		public GameObject() : this("New Game Object") { }
		public GameObject(string name, params Type[] types)
		{
			this.name = name;
			_transform = types.Contains(typeof(RectTransform)) ? new RectTransform() : new Transform();
			_transform.gameObject = this;
			components.Add(_transform);
			Host.Register(this);
			foreach (Type t in types) if (t != typeof(RectTransform) && t != typeof(Transform)) AddComponent(t);
		}

		public Transform transform { get { return _transform; } }
		public GameObject gameObject { get { return this; } }
		public bool activeSelf { get { return active; } }
		public bool activeInHierarchy
		{
			get { return !destroyed && !isPrefab && active && (_transform.parent == null || _transform.parent.gameObject.activeInHierarchy); }
		}
		/// <summary>
		/// Any string is accepted as a tag here, unlike Unity, which rejects tags that are not
		/// defined in the project.
		/// </summary>
		public string tag { get; set; } = "Untagged";

		public static GameObject Find(string name)
		{
			foreach (GameObject go in Host.SceneObjects())
				if (go.name == name && go.activeInHierarchy) return go;
			return null;
		}

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
		public Component AddComponent(Type type)
		{
			if (type == typeof(RectTransform))
			{
				if (_transform is RectTransform rt0) return rt0;
				RectTransform rt = new RectTransform();
				rt.gameObject = this;
				rt.CopyFrom(_transform);
				components[components.IndexOf(_transform)] = rt;
				_transform = rt;
				return rt;
			}
			Component c = (Component)Activator.CreateInstance(type, true);
			c.gameObject = this;
			components.Add(c);
			Host.Awaken(c);
			return c;
		}

		public T GetComponent<T>() { foreach (Component c in components) if (c is T t) return t; return default(T); }
		public T[] GetComponents<T>() { return components.OfType<T>().ToArray(); }

		internal IEnumerable<GameObject> Hierarchy()
		{
			yield return this;
			foreach (Transform child in _transform.children.ToList())
				foreach (GameObject g in child.gameObject.Hierarchy()) yield return g;
		}

		public void SetActive(bool value)
		{
			if (active == value) return;
			List<GameObject> before = Hierarchy().Where(g => g.activeInHierarchy).ToList();
			active = value;
			foreach (GameObject g in Hierarchy())
			{
				bool was = before.Contains(g);
				if (g.activeInHierarchy && !was) foreach (Component c in g.components.ToList()) Host.Awaken(c);
				else if (!g.activeInHierarchy && was)
					foreach (Component c in g.components.ToList())
						if (c is MonoBehaviour mb && mb.enabled) { Host.Call(mb, "OnDisable"); Host.StopCoroutines(mb); }
			}
		}

		public void SendMessage(string methodName)
		{
			foreach (Component c in components.ToList())
				if (c is MonoBehaviour mb) Host.Call(mb, methodName);
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
		public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
		public void SendMessage(string methodName) { gameObject.SendMessage(methodName); }
	}

	public class Behaviour : Component
	{
		private bool _enabled = true;
		public bool enabled
		{
			get { return _enabled; }
			set
			{
				if (_enabled == value) return;
				_enabled = value;
				if (this is MonoBehaviour mb && gameObject.activeInHierarchy && mb.awoken)
				{
					if (value) Host.Call(mb, "OnEnable");
					else Host.Call(mb, "OnDisable");
				}
			}
		}
	}

	public class Coroutine
	{
		internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
		internal MonoBehaviour owner;
		internal float waitUntil;
		internal Coroutine waitFor;
		internal bool done;
	}

	public class YieldInstruction { }
	public class WaitForSeconds : YieldInstruction
	{
		internal float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken;
		internal bool started;

		public void Invoke(string methodName, float time) { Host.invokes.Add(new Host.InvokeEntry { owner = this, method = methodName, due = Time.time + time, repeat = -1f }); }
		public void InvokeRepeating(string methodName, float time, float repeatRate) { Host.invokes.Add(new Host.InvokeEntry { owner = this, method = methodName, due = Time.time + time, repeat = repeatRate }); }
		public void CancelInvoke(string methodName) { Host.invokes.RemoveAll(e => e.owner == (object)this && e.method == methodName); }
		public bool IsInvoking(string methodName) { return Host.invokes.Exists(e => e.owner == (object)this && e.method == methodName); }
		public Coroutine StartCoroutine(IEnumerator routine) { return Host.StartCoroutine(this, routine); }
	}
}
