/*
 * Drives an on-screen sprite cursor from joystick axes on console builds and disables its object
 * on other builds. Awake keeps a single static instance. Each frame, Update moves the cursor and
 * swaps its sprite on the Submit button, then hides or shows it from the shared GameGUI pause and
 * finish flags. Movement is processed only if the cursor was visible on the previous frame. An
 * axis step is allowed only while the position lies within the world point of the screen's
 * top-right corner or its negation.
 */
using UnityEngine;

public class CJoystickCursor : MonoBehaviour {

	public static CJoystickCursor _instance = null;

	private bool isVisible = true;

	void Awake()
	{
		// A second copy destroys only this component, not its GameObject, and the first registered
		// copy stays in _instance.
		if (_instance != null && _instance != this) 
		{
			Destroy (this);
		} else 
		{
			_instance = this;
		}
	}

	public static CJoystickCursor Instance
	{
		get { return _instance; }
	}

	public Sprite spriteNormal, spritePressed;
	public Camera gameCamera;
	public float acceleration = 9f;

	// Use this for initialization
	void Start () {
		if ( !GamePlay.isConsole )
		{
			gameObject.SetActive (false);
		}
	}
	
	// Update is called once per frame
	void Update () {
		if ( GamePlay.isConsole )
		{
			// isVisible still holds what HideCursor or ShowCursor set on the previous frame, so
			// after an unpause input resumes one frame later.
			if ( isVisible && !GameGUI.gamePaused && !GameGUI.gameFinished )
			{
				UpdateInputs ();
			}
		}

		if ( GameGUI.gamePaused || GameGUI.gameFinished )
		{
			HideCursor ();
		} else 
		{
			ShowCursor ();
		}
	}

	void OnGui(){

	}

	void UpdateInputs(){
		if(Input.GetButtonDown("Submit")){
			gameObject.GetComponent<SpriteRenderer>().sprite = spritePressed;
		}else if (Input.GetButtonUp("Submit")) {
			gameObject.GetComponent<SpriteRenderer>().sprite = spriteNormal;
		}

		// This is the top-right screen corner in world space, so on x the cursor may step while
		// its position lies between -extents.x and extents.x.
		Vector3 screenCoord= new Vector3(Screen.width,Screen.height,0);
		Vector3 extents= gameCamera.ScreenToWorldPoint(screenCoord);
		// The joystick axis only chooses which bound to test. The step size comes from the
		// "Horizontal" axis scaled by acceleration and frame time, e.g. 1 × 9 × 0.02 = 0.18 units,
		// and the bound is checked before the step is added.
		if (Input.GetAxis("Horizontal_Joystick") > 0) {
			Vector3 direction = Vector3.zero;
			direction.x = Input.GetAxis("Horizontal")* acceleration* Time.deltaTime;
			if (gameObject.transform.position.x <= extents.x){
				gameObject.transform.position = new Vector3(gameObject.transform.position.x + direction.x, gameObject.transform.position.y, gameObject.transform.position.z);
			}
		}
		if (Input.GetAxis("Horizontal_Joystick") < 0) {
			Vector3 direction = Vector3.zero;
			direction.x = Input.GetAxis("Horizontal")* acceleration* Time.deltaTime;
			if (gameObject.transform.position.x >= -extents.x){
				gameObject.transform.position = new Vector3(gameObject.transform.position.x + direction.x, gameObject.transform.position.y, gameObject.transform.position.z);
			}
		}
		if (Input.GetAxis("Vertical_Joystick") > 0) {
			Vector3 direction = Vector3.zero;
			direction.y = Input.GetAxis("Vertical")* acceleration* Time.deltaTime;
			if (gameObject.transform.position.y <= extents.y){
				gameObject.transform.position = new Vector3(gameObject.transform.position.x, gameObject.transform.position.y + direction.y, gameObject.transform.position.z);
			}
		}
		if (Input.GetAxis("Vertical_Joystick") < 0) {
			Vector3 direction = Vector3.zero;
			direction.y = Input.GetAxis("Vertical") * acceleration*Time.deltaTime;
			if (gameObject.transform.position.y >= -extents.y){
				gameObject.transform.position = new Vector3(gameObject.transform.position.x, gameObject.transform.position.y + direction.y, gameObject.transform.position.z);
			}
		}


	}


	public void ShowCursor(){
		if( GamePlay.isConsole )
		{
			isVisible = true;
			gameObject.GetComponent<SpriteRenderer>().color = new Color (255, 255, 255, 255);
		}
	}

	public void HideCursor(){
		if( GamePlay.isConsole )
		{
			// With isVisible false, Update stops calling UpdateInputs, and zero alpha leaves the
			// sprite in place but drawn invisible.
			isVisible = false;
			gameObject.GetComponent<SpriteRenderer>().color = new Color (255, 255, 255, 0);
		}
	}
}
