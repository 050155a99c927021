/*
 * Turns a camera pivot from a single on-screen touch joystick and from the arrow keys. ResetCamera
 * restores the pivot to a given rotation and the main camera to GameGUI.originalFOV. Joystick
 * rotation starts once the touch has lasted past the joystick's movement threshold. The moving
 * flag keeps it going until the joystick's finger id returns to -1, the joystick is reset, or the
 * game pauses.
 */
using UnityEngine;

public class CameraRelativeControlExt : MonoBehaviour {
	public JoystickCircle joystickSingle;
	public Transform cameraPivot;
	public Vector2 rotationSpeed = new Vector2(180, 220);
	public bool moving = false;

	// Use this for initialization
	void Start () {		
	}
	
	// Update is called once per frame
	void Update () {
		if (SnapView.isSnapView) return;
		
		int numTouches = Input.touchCount;
		if (numTouches > 1) return;
		
		if (!joystickSingle.isResetPreviously && joystickSingle.lastFingerId != -1 && !GameGUI.gamePaused) {
			if (moving || Time.time - joystickSingle.moveTapTime > joystickSingle.movementTheshold) {
				moving = true;
				Vector2 outputAngles;
				// The joystick angle splits into yaw and pitch: an angle of 0 gives sin 0 and cos
				// 1, so only pitch, while π/2 gives only yaw.
				outputAngles = new Vector2(Mathf.Sin (joystickSingle.outputAngleRad), Mathf.Cos (joystickSingle.outputAngleRad));
				outputAngles.x *= rotationSpeed.x;
				outputAngles.y *= rotationSpeed.y;
				
				outputAngles *= Time.deltaTime*2.2f;
				cameraPivot.Rotate(0,outputAngles.x,0, Space.Self);
				cameraPivot.Rotate(outputAngles.y*-5f,0,0);
			}		
		}else{
			moving = false;
		}
		
		if (Input.GetKey(KeyCode.LeftArrow)) {
			cameraPivot.Rotate(0, -(rotationSpeed.x*(Time.deltaTime*2.2f)), 0, Space.Self);
		}else if (Input.GetKey(KeyCode.RightArrow)) {
			cameraPivot.Rotate(0, rotationSpeed.x*(Time.deltaTime*2.2f), 0, Space.Self);
		}
		
		if (Input.GetKey(KeyCode.UpArrow)) {
			cameraPivot.Rotate((rotationSpeed.y*(Time.deltaTime*2.2f))*-5f, 0, 0);		
		}else if (Input.GetKey(KeyCode.DownArrow)) {
			cameraPivot.Rotate((-(rotationSpeed.y*(Time.deltaTime*2.2f)))*-5f, 0, 0);
		}
		
	}

	public void ResetCamera (Vector3 cameraPivotRot) {
		Camera.main.fieldOfView = GameGUI.originalFOV;
		cameraPivot.Rotate(0,0,0, Space.Self);
		cameraPivot.rotation = Quaternion.Euler(cameraPivotRot.x, cameraPivotRot.y, cameraPivotRot.z);
	}
}
