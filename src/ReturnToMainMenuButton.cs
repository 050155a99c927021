/*
 * Back button that loads "MainMenu" when a click is released over it, Escape is pressed or the
 * pad's back button is released. Start pins it at one twentieth of the screen width, and Update
 * re-pins it when the width changes. Start also schedules mouse enabling after 2.7 seconds and, on
 * console, detects the pad and remaps the button codes. Every path ends in OnMouseUp, which checks
 * enableMouse, so nothing leaves the scene before then.
 */
using UnityEngine;

public class ReturnToMainMenuButton : MonoBehaviour {

	public Camera menuCamera;
	private bool wasClicked;
    private int lastScreenWidth = -1;

	private enum JController {None, Xbox, PlayStation, Another};

	/// <summary>
	/// Needs at least three entries: index 0 is the resting look and index 2 the pressed look.
	/// </summary>
	public Material[] materials = new Material[3]; 
	private bool once = true;
	
	private bool enableMouse = false;
	
	private JController Controller;

	/// <summary>
	/// Defaults to joystick 1's buttons; Start may move them to pads 2 to 4.
	/// </summary>
	private KeyCode xboxJButtonB = KeyCode.Joystick1Button1;
	private KeyCode psJButtonO = KeyCode.Joystick1Button2;
	private int JIndex;


	// Use this for initialization
	void Start () {
        // Keeps the screen y and depth and moves x to Screen.width / 20.
        Vector3 screenPoint = menuCamera.WorldToScreenPoint(gameObject.transform.position);
        Vector3 worldPoint = menuCamera.ScreenToWorldPoint(new Vector3(Screen.width/20f, screenPoint.y, screenPoint.z));
        lastScreenWidth = Screen.width;
        gameObject.transform.position = worldPoint;

        // OnMouseUp checks enableMouse, so Escape and pad releases are ignored for the first 2.7
        // seconds, as well as clicks.
        Invoke("enableMouseOptions",2.7f);

        if(GamePlay.isConsole){
                Controller = GetJoystick();
                // A zero-based JIndex of 1 to 3 moves the buttons to pads 2, 3 and 4.
                if(JIndex == 1) {
                    xboxJButtonB = KeyCode.Joystick2Button1;
                    psJButtonO = KeyCode.Joystick2Button2;
                }    

                if(JIndex == 2){
                    xboxJButtonB = KeyCode.Joystick3Button1;
                    psJButtonO = KeyCode.Joystick3Button2;
                }  

                if(JIndex == 3){
                    xboxJButtonB = KeyCode.Joystick4Button1;
                    psJButtonO = KeyCode.Joystick4Button2;
                }
            }   
	}
	
	// Update is called once per frame
	void Update () {

		if(GamePlay.isConsole){
            if(Controller == JController.Xbox) {
                if(Input.GetKeyDown(xboxJButtonB)) {
                    gameObject.transform.gameObject.GetComponent<Renderer>().material = materials[2];                    
                } else if(Input.GetKeyUp(xboxJButtonB)) {
                    gameObject.transform.gameObject.GetComponent<Renderer>().material = materials[0];
                    // Setting wasClicked lets OnMouseUp accept the pad release as a click.
                    wasClicked = true;
                    OnMouseUp();
                }
            } else if(Controller == JController.PlayStation) {
                if(Input.GetKeyDown(psJButtonO)) {
                    gameObject.transform.gameObject.GetComponent<Renderer>().material = materials[2];
                 } else if(Input.GetKeyUp(psJButtonO)) {
                    gameObject.transform.gameObject.GetComponent<Renderer>().material = materials[0];
                    wasClicked = true;
                    OnMouseUp();
                }
            } 
        }

        // Escape is skipped while ShowAlertButton.isAlertEnabled is set, as PopupResetScore does
        // while its popup shows. Escape then closes that popup instead of leaving the scene.
        if (Input.GetKeyDown(KeyCode.Escape) && !ShowAlertButton.isAlertEnabled) {
            wasClicked = true;
            OnMouseUp();
        }

        if (Screen.width != lastScreenWidth) {
            Vector3 screenPoint = menuCamera.WorldToScreenPoint(gameObject.transform.position);
            Vector3 worldPoint = menuCamera.ScreenToWorldPoint(new Vector3(Screen.width/20f, screenPoint.y, screenPoint.z));
            lastScreenWidth = Screen.width;
            gameObject.transform.position = worldPoint;
        }
	}



	 /// <summary>
	 /// Unlike PlayButton's version, an unrecognised non-empty name returns None here, so no pad
	 /// button is read for it. JIndex is still set to that pad's index.
	 /// </summary>
	 private JController GetJoystick() {
          string[] names = Input.GetJoystickNames();
          if (names.Length > 0) {
               for (int i = 0; i < names.Length; ++i) {
                   if (names[i] != string.Empty) {

                       JIndex = i;
                       
                       if (names[i].IndexOf ("XBOX 360") > 0 || names[i].IndexOf ("Xbox One") > 0){
                           return JController.Xbox;
                       } else if (names[i] == "Wireless Controller") {
                            return JController.PlayStation;
                       } else {
                            Debug.Log ("Another weird Controller! - (Use Xbox Mapping)");
                            return JController.None;
                       }
                   }
                   
               }
          }
          return JController.None;
     }

	void OnMouseDown() {
		if(enableMouse){
			wasClicked = true;
			gameObject.transform.gameObject.GetComponent<Renderer>().material = materials[2];
			Activate();
		}
	}
	
	/// <summary>
	/// Shows the pressed material right before the scene load starts.
	/// </summary>
	void OnMouseUp() {
		if (enableMouse && wasClicked) {
			wasClicked = false;
			gameObject.transform.gameObject.GetComponent<Renderer>().material = materials[2];
			TransitionManager.Instance.LoadScene("MainMenu", true);
		}
	}
	
	/// <summary>
	/// Clearing wasClicked means a release after dragging off the button does not leave the scene.
	/// </summary>
	void OnMouseExit() {
		if(enableMouse){
			wasClicked = false;
			gameObject.transform.gameObject.GetComponent<Renderer>().material = materials[0];
			Deactivate();
		}
	}

	void Activate() {
	}
	
	void Deactivate() {
	}

	private void enableMouseOptions(){
		enableMouse = true;
	}
}
