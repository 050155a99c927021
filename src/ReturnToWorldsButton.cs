/*
 * Provides a back button that loads WorldsScene. It sits near the left screen edge and responds to
 * the mouse, to Escape and, on consoles, to the B or Circle button of the detected joystick. Start
 * picks the joystick and its key codes, places the button and schedules enableMouseOptions after
 * 2.7 seconds. Until then every OnMouse handler does nothing. Update routes key releases through
 * wasClicked and OnMouseUp, the same path a mouse release takes, and re-places the button whenever
 * the screen width changes.
 */
using UnityEngine;
using MadLevelManager;

public class ReturnToWorldsButton : MonoBehaviour {
    public Camera menuCamera;
    bool wasClicked;
    bool enableMouse;
    /// <summary>
    /// Index 0 is the rest look and index 2 the pressed look, so the array needs at least three
    /// entries.
    /// </summary>
    public Material[] materials = new Material[3];

    enum JController {None, Xbox, PlayStation, Another};

    JController Controller;

    /// <summary>
    /// Index into Input.GetJoystickNames of the joystick GetJoystick chose; it stays 0 when no
    /// joystick is found.
    /// </summary>
    int JIndex;
    int lastScreenWidth = -1;

    
    bool once = true;

    KeyCode xboxJButtonB = KeyCode.Joystick1Button1;
    KeyCode psJButtonO = KeyCode.Joystick1Button2;         
        
    // Use this for initialization
    public void Start() {

        // Only the x coordinate changes. On a 1920-pixel-wide screen the button moves to x = 96,
        // one twentieth of the width, and keeps its screen height and camera depth.
        Vector3 screenPoint = menuCamera.WorldToScreenPoint(this.gameObject.transform.position);
        Vector3 newPosition = menuCamera.ScreenToWorldPoint(new Vector3((Screen.width / 20.0f), screenPoint.y, screenPoint.z));


        if (GamePlay.isConsole)
        {
            Controller = GetJoystick();
            // Indexes 1 to 3 select joysticks two to four, while 0, and any index above 3, keep
            // the Joystick1 defaults.
            if (JIndex == 1)
            {
                xboxJButtonB = KeyCode.Joystick2Button1;
                psJButtonO = KeyCode.Joystick2Button2;
            }
            if (JIndex == 2)
            {
                xboxJButtonB = KeyCode.Joystick3Button1;
                psJButtonO = KeyCode.Joystick3Button2;

            }
            if (JIndex == 3)
            {
                xboxJButtonB = KeyCode.Joystick4Button1;
                psJButtonO = KeyCode.Joystick4Button2;
            }
        }

        lastScreenWidth = Screen.width;
        this.gameObject.transform.position = newPosition;

        // Until this fires, enableMouse is false and OnMouseUp ignores every release, including
        // the key-driven ones from Update.
        Invoke("enableMouseOptions", 2.7f);

        
    }
    // Update is called once per frame
    public void Update()
    {                
        if (GamePlay.isConsole)
        {
            if (Controller == JController.Xbox)
            {
                if (Input.GetKeyDown(xboxJButtonB))
                {
                    this.transform.gameObject.GetComponent<Renderer>().material = materials[2];
                }
                else if (Input.GetKeyUp(xboxJButtonB))
                {
                    this.transform.gameObject.GetComponent<Renderer>().material = materials[0];
                    // No OnMouseDown happens for a button press, so the flag is set here;
                    // OnMouseUp then switches to material 2 and loads the scene.
                    wasClicked = true;
                    OnMouseUp();
                }
            }
            else if (Controller == JController.PlayStation)
            {
                if (Input.GetKeyDown(psJButtonO))
                {
                    this.transform.gameObject.GetComponent<Renderer>().material = materials[2];
                }
                else if (Input.GetKeyUp(psJButtonO))
                {
                    this.transform.gameObject.GetComponent<Renderer>().material = materials[0];
                    wasClicked = true;
                    OnMouseUp();
                }
            }
            
        }


        // Escape is checked on every platform and skips the pressed material.
        if (Input.GetKeyDown(KeyCode.Escape))
            {
                wasClicked = true;
                OnMouseUp();
            }

        if (Screen.width != lastScreenWidth)
        {

            Vector3 screenPoint = menuCamera.WorldToScreenPoint(this.gameObject.transform.position);
            Vector3 newPosition = menuCamera.ScreenToWorldPoint(new Vector3((Screen.width / 20.0f), screenPoint.y, screenPoint.z));
            lastScreenWidth = Screen.width;

            this.gameObject.transform.position = newPosition;
        }
    }

    JController GetJoystick()
    {

        // Scans the names in order and decides on the first non-empty one. "XBOX 360" or "Xbox
        // One" in the name gives Xbox, the exact name "Wireless Controller" gives PlayStation, and
        // anything else gives None, which leaves both button branches in Update inactive.
        string[] controllers = Input.GetJoystickNames();
                
        if (controllers.Length > 0)
        {
            for (int i = 0; i < controllers.Length; i++)
            {
                if (controllers[i] != string.Empty)
                {
                    JIndex = i;

                    if (controllers[i].IndexOf("XBOX 360") > 0 || controllers[i].IndexOf("Xbox One") > 0)
                    {
                        return JController.Xbox;
                    }
                    if (controllers[i] == "Wireless Controller")
                    {
                        return JController.PlayStation;
                    }

                    Debug.Log("Another weird Controller! - (Use Xbox Mapping)");
                    return JController.None;

                }
            }
        }

        return JController.None;

    }

    public void OnMouseDown()
    {

        if (enableMouse)
        {
            wasClicked = true;
            this.transform.gameObject.GetComponent<Renderer>().material = materials[2];
            Activate();
        }
    }

    /// <summary>
    /// Loads the scene only after a press that OnMouseExit has not cancelled.
    /// </summary>
    public void OnMouseUp()
    {
        if (enableMouse)
        {
            if (wasClicked)
            {
                wasClicked = false;
                this.transform.gameObject.GetComponent<Renderer>().material = materials[2];
                TransitionManager.Instance.LoadScene("WorldsScene", true);
            }
        }
    }


    

    public void OnMouseExit()
    {

        if (enableMouse)
        {
            wasClicked = false;
            this.transform.gameObject.GetComponent<Renderer>().material = materials[0];
            Deactivate();
        }
    }
    

    public void Activate()
    {

    }
    public void Deactivate()
    {
        
    }

    private void enableMouseOptions()
    {
        enableMouse = true;
    }
}
