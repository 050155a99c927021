/*
 * Back button that loads "LevelsScene" when a click is released over it or Escape is pressed. It
 * keeps itself pinned horizontally at one twentieth of the screen width.
 */
using UnityEngine;

public class ReturnToLevelsButton : MonoBehaviour {

	public Camera menuCamera;
	private bool wasClicked;
    private int lastScreenWidth = -1;

	// Use this for initialization
	public void Start() {
        Vector3 screenPoint = menuCamera.WorldToScreenPoint(gameObject.transform.position);
        // Keeps the screen y and depth and moves only x, for example to 64 pixels on a 1280-wide
        // screen.
        Vector3 worldPoint = menuCamera.ScreenToWorldPoint(new Vector3(Screen.width/20f, screenPoint.y, screenPoint.z));
        lastScreenWidth = Screen.width;
        gameObject.transform.position = worldPoint;
	}

	public void Update() {

        // Setting wasClicked first lets OnMouseUp pass its check.
        if (Input.GetKeyDown(KeyCode.Escape)) {
            wasClicked = true;
            OnMouseUp();
        }

        // Re-pins the button whenever the screen width changes.
        if (Screen.width != lastScreenWidth) {
            Vector3 screenPoint = menuCamera.WorldToScreenPoint(gameObject.transform.position);
            Vector3 worldPoint = menuCamera.ScreenToWorldPoint(new Vector3(Screen.width/20f, screenPoint.y, screenPoint.z));
            lastScreenWidth = Screen.width;
            gameObject.transform.position = worldPoint;
        }
	}

	public void OnMouseDown() {
		wasClicked = true;
		Activate();
	}

	public void OnMouseUp() {
		if (wasClicked) {
			wasClicked = false;
			TransitionManager.Instance.LoadScene("LevelsScene", true);
		}
	}
	
	public void OnMouseEnter() {
		if(wasClicked) {
			Activate();
		}
	}
	
	public void OnMouseExit() {
		wasClicked = false;
		Deactivate();
	}
	
	public void Activate() {
	}

	public void Deactivate() {
	}
}
