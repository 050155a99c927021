using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Loads scenes for the menus and levels, after a short fade when asked. Made on first use and
/// kept across scenes, so a pending load survives the scene that asked for it.
/// </summary>
public class TransitionManager : MonoBehaviour {

	public float fadeTime = 0.5f;

	private string sceneToLoad;

	private static TransitionManager _instance;
	public static TransitionManager Instance {
		get {
			if (_instance == null) {
				GameObject obj = new GameObject("TransitionManager");
				_instance = obj.AddComponent<TransitionManager>();
				DontDestroyOnLoad(obj);
			}
			return _instance;
		}
	}

	/// <summary>
	/// With fade, the scene loads fadeTime seconds later; a second call meanwhile replaces the
	/// pending scene. Without fade it loads at once.
	/// </summary>
	public void LoadScene(string name, bool fade) {
		CancelInvoke("LoadPendingScene");
		if (fade) {
			sceneToLoad = name;
			Invoke("LoadPendingScene", fadeTime);
		} else {
			sceneToLoad = null;
			SceneManager.LoadScene(name);
		}
	}

	void LoadPendingScene() {
		string name = sceneToLoad;
		sceneToLoad = null;
		SceneManager.LoadScene(name);
	}
}
