/*
 * Moves a UI RawImage cursor across a canvas with the left stick on console builds. The triggers
 * call EasyTouch zoom and the right stick turns the camera pivot. Singleton registration,
 * console-only activation and the pause-driven hide and show follow the same pattern as the sprite
 * cursor, so input is read only when the previous frame left the cursor visible. Submit swaps
 * between the normal and pressed textures. Cursor bounds come from the canvas rect size, with zero
 * as the lower limit on each axis.
 */
using UnityEngine;
using UnityEngine.UI;

public class CJoystickCursor3D : MonoBehaviour {

	public static CJoystickCursor3D _instance = null;

	public Canvas CanvasJoystick;
	public Texture textureNormal, texturePressed;
	public Camera gameCamera;
	public Transform cameraPivot;
	public float acceleration = 90f;
	public Vector2 rotationSpeed = new Vector2(180, 220);

	private bool isVisible = true;

	void Awake()
	{
		if (_instance != null && _instance != this) 
		{
			Destroy (this);
		} else 
		{
			_instance = this;
		}
	}

	public static CJoystickCursor3D Instance
	{
		get { return _instance; }
	}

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

	void UpdateInputs(){
		if(Input.GetButtonDown("Submit")){
			gameObject.GetComponent<RawImage>().texture = texturePressed;
		}else if (Input.GetButtonUp("Submit")) {
			gameObject.GetComponent<RawImage>().texture = textureNormal;
		}

		// Any trigger value above zero calls the zoom with 2, so holding a trigger repeats the
		// call every frame.
		if (Input.GetAxis("RT_Xbox") > 0) {
			EasyTouch.instance.zoomInScene (2);
		}

		if (Input.GetAxis("LT_Xbox") > 0) {
			EasyTouch.instance.zoomOutScene (2);
		}

		// Only the stick's sign matters here: each frame yaws by a fixed rotationSpeed.x ×
		// deltaTime × 2.2 around the pivot's own Y axis, about 6.6 degrees at 60 frames per
		// second.
		if (Input.GetAxis ("R_Joystick_H") < 0) {
			cameraPivot.Rotate(0, -(rotationSpeed.x*(Time.deltaTime*2.2f)), 0, Space.Self);
		} else if (Input.GetAxis("R_Joystick_H") > 0) {
			cameraPivot.Rotate(0, rotationSpeed.x*(Time.deltaTime*2.2f), 0, Space.Self);
		}

		// Pitch uses the same product times -5, so with rotationSpeed.y at 220 and 60 frames per
		// second each frame turns about 40 degrees. A negative stick value gives a negative X
		// rotation.
		if (Input.GetAxis ("R_Joystick_V") < 0) {
			cameraPivot.Rotate((rotationSpeed.y*(Time.deltaTime*2.2f))*-5f, 0, 0);		
		}else if (Input.GetAxis ("R_Joystick_V") > 0) {
			cameraPivot.Rotate((-(rotationSpeed.y*(Time.deltaTime*2.2f)))*-5f, 0, 0);
		}

		// The canvas rect's width and height, read each frame, serve as the upper bounds for the
		// cursor's position.
		Vector3 extents = new Vector3(CanvasJoystick.GetComponent<RectTransform>().rect.width,CanvasJoystick.GetComponent<RectTransform>().rect.height,0);
		if (Input.GetAxis("Horizontal_Joystick") > 0) {
			Vector3 direction = Vector3.zero;
			direction.x = Input.GetAxis("Horizontal")* acceleration* Time.deltaTime;
			if (GetComponent<RectTransform>().position.x <= extents.x){
				GetComponent<RectTransform>().position = new Vector3(GetComponent<RectTransform>().position.x + direction.x, GetComponent<RectTransform>().position.y, GetComponent<RectTransform>().position.z);
			}
		}
		if (Input.GetAxis("Horizontal_Joystick") < 0) {
			Vector3 direction = Vector3.zero;
			direction.x = Input.GetAxis("Horizontal")* acceleration* Time.deltaTime;
			// The bound is tested before the step is added, and the step size comes from the
			// "Horizontal" axis, not the joystick axis that chose this branch.
			if (GetComponent<RectTransform>().position.x >= 0){
				GetComponent<RectTransform>().position = new Vector3(GetComponent<RectTransform>().position.x + direction.x, GetComponent<RectTransform>().position.y, GetComponent<RectTransform>().position.z);
			}
		}
		if (Input.GetAxis("Vertical_Joystick") > 0) {
			Vector3 direction = Vector3.zero;
			direction.y = Input.GetAxis("Vertical")* acceleration* Time.deltaTime;
			if (GetComponent<RectTransform>().position.y <= extents.y){
				GetComponent<RectTransform>().position = new Vector3(GetComponent<RectTransform>().position.x, GetComponent<RectTransform>().position.y + direction.y, GetComponent<RectTransform>().position.z);
			}
		}
		if (Input.GetAxis("Vertical_Joystick") < 0) {
			Vector3 direction = Vector3.zero;
			direction.y = Input.GetAxis("Vertical") * acceleration*Time.deltaTime;
			if (GetComponent<RectTransform>().position.y >= 0){
				GetComponent<RectTransform>().position = new Vector3(GetComponent<RectTransform>().position.x, GetComponent<RectTransform>().position.y + direction.y, GetComponent<RectTransform>().position.z);
			}
		}
	}

	public void ShowCursor(){
		if( GamePlay.isConsole )
		{
			isVisible = true;
			gameObject.GetComponent<RawImage>().color = new Color (255, 255, 255, 255);
		}
	}

	public void HideCursor(){
		if( GamePlay.isConsole )
		{
			isVisible = false;
			gameObject.GetComponent<RawImage>().color = new Color (255, 255, 255, 0);
		}
	}
}
