/*
 * Loads the level of the selected grid icon when the player submits with Return or, on consoles,
 * with the A or Cross button of the detected joystick. Start maps the joystick index to its key
 * codes. Update ignores all input while the draggable grid is being dragged or is still animating.
 */
using UnityEngine;
using MadLevelManager;

public class SelectWorldOnSubmit : MonoBehaviour {

    public MadDragStopDraggable draggable;
    public MadLevelGridLayout gridLayout;


	enum JController {None, Xbox, PlayStation, Another};

	JController Controller;

	int JIndex;

	KeyCode xboxJButtonA = KeyCode.Joystick1Button0;
	KeyCode psJButtonX = KeyCode.Joystick1Button1;

    // Use this for initialization
    void Start () {

		if (GamePlay.isConsole) {
			Controller = GetJoystick ();
			if (JIndex == 1) {
				xboxJButtonA = KeyCode.Joystick2Button0;
				psJButtonX = KeyCode.Joystick2Button1;
			}
			if (JIndex == 2) {
				xboxJButtonA = KeyCode.Joystick3Button0;
				psJButtonX = KeyCode.Joystick3Button1;

			}
			if (JIndex == 3) {
				xboxJButtonA = KeyCode.Joystick4Button0;
				psJButtonX = KeyCode.Joystick4Button1;
			}
		}
    }

    // Update is called once per frame
    void Update()
    {
        // No level loads while the grid is dragged or settling.
        if (!draggable.dragging && !draggable.animating)
        {

			if (GamePlay.isConsole) {
				
				if (Controller == JController.Xbox) {
					if (Input.GetKeyDown(xboxJButtonA))
					{
						if (gridLayout.GetCurrentIcon() != null)
						{
							gridLayout.GetCurrentIcon().LoadLevel();
						}
					}
				} else if (Controller == JController.PlayStation) {
					if (Input.GetKeyDown(psJButtonX))
					{
						if (gridLayout.GetCurrentIcon() != null)
						{
							gridLayout.GetCurrentIcon().LoadLevel();
						}
					}
				}
			}

			// Return acts on release, while the joystick buttons act on press.
			if (Input.GetKeyUp(KeyCode.Return))
			{
				if (gridLayout.GetCurrentIcon() != null)
				{
					gridLayout.GetCurrentIcon().LoadLevel();
				}
			}
			
			
        }
    }

	JController GetJoystick()
	{

		string[] controllers = Input.GetJoystickNames();

		if (controllers.Length > 0)
		{
			for (int i = 0; i < controllers.Length; i++)
			{
				if (controllers [i] != string.Empty)
				{
					// The first non-empty name wins, so later joysticks are never checked.
					JIndex = i;

					if (controllers [i].IndexOf ("XBOX 360") > 0 || controllers [i].IndexOf ("Xbox One") > 0) 
					{
						return JController.Xbox;
					} 
					if (controllers [i] == "Wireless Controller") 
					{
						return JController.PlayStation;
					}

					// Unlike GetJoystick in the back and alert buttons, an unrecognised controller
					// falls back to the Xbox mapping here.
					Debug.Log("Another weird Controller! - (Use Xbox Mapping)");
					return JController.Xbox;

				}
			}
		}

		return JController.None;

	}
}
