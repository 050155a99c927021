using UnityEngine;

public class NextButtonPage : MonoBehaviour {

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
	    // Polled every frame, like PrevButtonPage, so TutorialManager's static flag shows on the
	    // next frame.
	    enableButton(showButton);
	}

	void OnMouseDown() {		
        wasClicked = true;
        gameObject.transform.gameObject.GetComponent<Renderer>().material = materials[2];
        Activate();
	}

	void OnMouseUp() {
        if (wasClicked) {
            wasClicked = false;
            gameObject.transform.gameObject.GetComponent<Renderer>().material = materials[1];
            if(tutorialManager != null) {
                tutorialManager.gotoNextPage();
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

	public void enableButton(bool show){

        // Same rule as PrevButtonPage: the free version hides it outside tutorial scenes.
        if(GamePlay.version == Version.FREE && 
            Application.loadedLevelName.ToLower().IndexOf("tutorial") == -1) {
            show = false;
        }

		transform.GetComponent<Renderer>().enabled = show;
		transform.GetComponent<Collider>().enabled = show;
	}

}
