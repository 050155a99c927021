// Stand-in for UnityEngine.Events, UnityEngine.UI, UnityEngine.EventSystems and
// UnityEngine.SceneManagement: the members the scripts call, keeping what they set.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.EventSystems;

namespace UnityEngine.Events
{
	public class UnityEvent
	{
		private readonly List<KeyValuePair<Object, string>> persistent = new List<KeyValuePair<Object, string>>();
		/// <summary>A listener wired in the scene: a method of a component, by name (a clone points at its own copy).</summary>
		public void AddPersistentListener(Object target, string method) { persistent.Add(new KeyValuePair<Object, string>(target, method)); }
		/// <summary>Calls each listener; one that throws is logged, as the engine does, and the rest still run.</summary>
		public void Invoke()
		{
			foreach (KeyValuePair<Object, string> p in persistent.ToList())
				if (p.Key != null)
				{
					try { Host.FindMethod(p.Key.GetType(), p.Value).Invoke(p.Key, null); }
					catch (System.Reflection.TargetInvocationException ex) { Host.Error(ex.InnerException, p.Key.GetType().Name + "." + p.Value); }
				}
		}
		internal UnityEvent CloneWith(Func<Object, Object> remap)
		{
			UnityEvent copy = (UnityEvent)Activator.CreateInstance(GetType());
			foreach (KeyValuePair<Object, string> p in persistent) copy.persistent.Add(new KeyValuePair<Object, string>(remap(p.Key), p.Value));
			return copy;
		}
	}
}

namespace UnityEngine.UI
{
	public class Graphic : Behaviour
	{
		public Color color { get; set; } = Color.white;
		public RectTransform rectTransform { get { return gameObject.GetComponent<RectTransform>(); } }
	}
	public class Image : Graphic { public Sprite sprite { get; set; } }
	public class RawImage : Graphic { public Texture texture { get; set; } }
	public class Text : Graphic { public string text { get; set; } = string.Empty; }
	public class Canvas : Behaviour { }

	public struct SpriteState { }

	public class Selectable : Behaviour
	{
		public void Select() { EventSystem.current.SetSelectedGameObject(gameObject); }
	}

	public class Button : Selectable
	{
		public class ButtonClickedEvent : Events.UnityEvent { }
		private Image _image;
		public ButtonClickedEvent onClick { get; set; } = new ButtonClickedEvent();
		public SpriteState spriteState { get; set; }
		public Image image { get { return _image ?? gameObject.GetComponent<Image>(); } set { _image = value; } }
	}

	public class InputField : Selectable { public string text { get; set; } = string.Empty; }
}

namespace UnityEngine.EventSystems
{
	public class EventSystem : MonoBehaviour
	{
		private static EventSystem _current;
		/// <summary>The scene's event system, made on first use when the scene has none.</summary>
		public static EventSystem current
		{
			get
			{
				if (_current == null) _current = Object.FindObjectOfType<EventSystem>() ?? new GameObject("EventSystem").AddComponent<EventSystem>();
				return _current;
			}
			set { _current = value; }
		}
		public GameObject currentSelectedGameObject { get; private set; }
		public void SetSelectedGameObject(GameObject selected) { currentSelectedGameObject = selected; }
	}
}

namespace UnityEngine.SceneManagement
{
	public enum LoadSceneMode { Single, Additive }
	public struct Scene { public string name { get; internal set; } }

	public static class SceneManager
	{
		/// <summary>Raised after a scene is built, before its first frame.</summary>
		public static event Action<Scene, LoadSceneMode> sceneLoaded;
		/// <summary>Destroys the scene's objects but the kept ones and builds the named scene through the host.</summary>
		public static void LoadScene(string sceneName) { Host.RequestLoad(sceneName); }
		public static Scene GetActiveScene() { return new Scene { name = Host.activeScene }; }
		internal static void RaiseLoaded(string name) { sceneLoaded?.Invoke(new Scene { name = name }, LoadSceneMode.Single); }
	}
}
