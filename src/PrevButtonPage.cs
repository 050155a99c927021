/*
 * Button that calls tutorialManager.gotoPreviousPage when a click is released over it. Its
 * visibility follows the static showButton every frame through enableButton.
 */
using UnityEngine;

public class PrevButtonPage : MonoBehaviour {

    public TutorialManager tutorialManager;
    public static bool showButton = false;
	private bool wasClicked;

	public Material[] materials = new Material[3]; 

	// Use this for initialization
	void Start () {
	    enableButton(showButton);
	}
	
	// Update is called once per frame
	void Update () {
	    enableButton(showButton);
	}

	void OnMouseDown() {		
        wasClicked = true;
        gameObject.transform.gameObject.GetComponent<Renderer>().material = materials[2];
        Activate();
	}

	void OnMouseUp() {
        // The page only changes if the press began here and the pointer did not leave in between.
        if (wasClicked) {
            wasClicked = false;
            gameObject.transform.gameObject.GetComponent<Renderer>().material = materials[1];
            if(tutorialManager != null) {
                tutorialManager.gotoPreviousPage();
            }
        }
	}
	void OnMouseExit() {
		wasClicked = false;
		gameObject.transform.gameObject.GetComponent<Renderer>().material = materials[0];
		Deactivate();
	}
	
	void Activate() {
	}

	void Deactivate() {
	}

	/// <summary>
	/// The renderer and collider are toggled together, so a hidden button can't be clicked. In the
	/// FREE version it is hidden in any scene whose lowercased name lacks "tutorial".
	/// </summary>
	public void enableButton(bool show){

        if(GamePlay.version == Version.FREE && 
            Application.loadedLevelName.ToLower().IndexOf("tutorial") == -1) {
            show = false;
        }

		transform.GetComponent<Renderer>().enabled = show;
		transform.GetComponent<Collider>().enabled = show;
	}

}
