/*
 * Provides a button near the right screen edge that opens a confirmation dialog. It shows the
 * dialog's sprites, text and yes/no colliders, hides the level object, and disables the back
 * button and its own collider. Mouse clicks drive it, and so, on consoles, do the B or Circle
 * button of the detected joystick, whose releases fake a click through wasClicked and OnMouseUp.
 * Input has no effect until enableMouseOptions runs 2.7 seconds after Start. The public static
 * isAlertEnabled flag records that the dialog was opened.
 */
using UnityEngine;
using MadLevelManager;
using UnityEngine.UI;

public class ShowAlertButton : MonoBehaviour {
    public Camera menuCamera;
    bool wasClicked;
    bool enableMouse;

    enum JController {None, Xbox, PlayStation, Another};

    JController Controller;

    int JIndex;
    public GameObject alertResetScore;
    /// <summary>
    /// Index 0 is the rest look and index 2 the pressed look, so at least three entries are needed.
    /// </summary>
    public Material[] materials = new Material[3];
    public SpriteRenderer background;
    public SpriteRenderer borderWindow;
    public SpriteRenderer btnYes;
    public SpriteRenderer btnNo;
    public TextMesh textDialog;
    public GameObject madLevelObject;
    public GameObject backButton;

    int lastScreenWidth = -1;

    /// <summary>
    /// This class only ever sets it to true.
    /// </summary>
    public static bool isAlertEnabled = false;
    bool once = true;

    KeyCode xboxJButtonB = KeyCode.Joystick1Button1;
    KeyCode psJButtonO = KeyCode.Joystick1Button2;
    
    // Use this for initialization
    void Start () {

        Vector3 screenPoint = menuCamera.WorldToScreenPoint(this.gameObject.transform.position);
        // Screen.width / 1.07 puts the button at about 93.5% of the width (x ≈ 1794 on a
        // 1920-pixel screen) and keeps y and depth.
        Vector3 newPosition = menuCamera.ScreenToWorldPoint(new Vector3((Screen.width / 1.07f), screenPoint.y, screenPoint.z));

        lastScreenWidth = Screen.width;
        this.gameObject.transform.position = newPosition;

        Invoke("enableMouseOptions", 2.7f);

        if (GamePlay.isConsole)
        {
            Controller = GetJoystick();
            // JIndex 1 to 3 selects joysticks two to four, while 0 and higher indexes keep
            // Joystick1.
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

    }
	
	// Update is called once per frame
	void Update () {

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
                    // Material 0 is set here, but OnMouseUp replaces it with 2 when it opens the
                    // dialog.
                    this.transform.gameObject.GetComponent<Renderer>().material = materials[0];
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

        // Re-anchors the button when the screen width changes.
        if (Screen.width != lastScreenWidth)
        {

            Vector3 screenPoint = menuCamera.WorldToScreenPoint(this.gameObject.transform.position);
            Vector3 newPosition = menuCamera.ScreenToWorldPoint(new Vector3((Screen.width / 1.07f), screenPoint.y, screenPoint.z));
            lastScreenWidth = Screen.width;

            this.gameObject.transform.position = newPosition;
        }
    }

    /// <summary>
    /// Takes the first non-empty joystick name: Xbox or PlayStation by name, otherwise None, which
    /// leaves the console branch of Update idle.
    /// </summary>
    JController GetJoystick()
    {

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

    void OnMouseDown()
    {
        if (enableMouse)
        {
            wasClicked = true;
            this.transform.gameObject.GetComponent<Renderer>().material = materials[2];
            Activate();
        }
    }

    /// <summary>
    /// Opens the dialog only after a registered press, which OnMouseExit cancels.
    /// </summary>
    void OnMouseUp()
    {
        if (enableMouse)
        {
            if (wasClicked)
            {
                wasClicked = false;
                this.transform.gameObject.GetComponent<Renderer>().material = materials[2];
                enableObjects(true);
            }
        }
    }

    void OnMouseExit()
    {
        if (enableMouse)
        {
            wasClicked = false;
            this.transform.gameObject.GetComponent<Renderer>().material = materials[0];
            Deactivate();
        }
    }

    void Activate()
    {
        
    }
    void Deactivate()
    {

    }

    private void enableMouseOptions()
    {
        enableMouse = true;
    }

    /// <summary>
    /// True opens the dialog and false closes it, with the dialog's parts and the controls behind
    /// it flipped in opposite sense, while the static flag is set to true on every call. Needs
    /// BoxColliders on btnYes, btnNo and backButton and a MeshCollider on this object.
    /// </summary>
    private void enableObjects(bool enable)
    {
        ShowAlertButton.isAlertEnabled = true;
        
        madLevelObject.SetActive(!enable);
        background.enabled = enable;
        borderWindow.enabled = enable;
        btnYes.enabled = enable;
        btnYes.GetComponent<BoxCollider>().enabled = enable;
        btnNo.enabled = enable;
        btnNo.GetComponent<BoxCollider>().enabled = enable;
        textDialog.GetComponent<Renderer>().enabled = enable;

        // disable others buttons
        backButton.GetComponent<BoxCollider>().enabled = !enable;
        this.GetComponent<MeshCollider>().enabled = !enable;

    }
}
