/*
 * Keeps an object at a fixed fraction from the right screen edge on the Google Play build and
 * destroys it on every other build. Start computes the position, and Update repeats the
 * computation whenever the screen width changes.
 */
using UnityEngine;
using MadLevelManager;

public class SetPositionObjectScreen : MonoBehaviour {

    Camera menuCamera;
    public float valueX;
    public float valueY;

    int lastScreenWidth = -1;

    // Use this for initialization
    void Start () {

        if (GamePlay.androidversion == AndroidVersion.GooglePlay)
        {

            menuCamera = GameObject.Find("Main Camera").GetComponent<Camera>();
            Vector3 screenPoint = menuCamera.WorldToScreenPoint(this.gameObject.transform.position);

            // A non-positive valueX is replaced by the object's current screen x.
            if (valueX <= 0)
                valueX = screenPoint.x;
            if (valueY <= 0)
                valueY = screenPoint.y;

            // x = width - width / valueX, so with width 1920 and valueX 10 the object sits at 1728
            // pixels.
            Vector3 newPosition = menuCamera.ScreenToWorldPoint(new Vector3(Screen.width - (Screen.width / valueX), screenPoint.y, screenPoint.z));

            lastScreenWidth = Screen.width;
            this.gameObject.transform.position = newPosition;
        }
        else
        {            
            Destroy(this.gameObject);
        }
    }


    // Update is called once per frame
    void Update () {
	
        // menuCamera stays null when Start took the destroy branch, so this check also keeps
        // repositioning off.
        if (menuCamera != null && Screen.width != lastScreenWidth)
        {

            Vector3 screenPoint = menuCamera.WorldToScreenPoint(this.gameObject.transform.position);
            Vector3 newPosition = menuCamera.ScreenToWorldPoint(new Vector3(Screen.width - (Screen.width / valueX), screenPoint.y, screenPoint.z));
            lastScreenWidth = Screen.width;

            this.gameObject.transform.position = newPosition;
        }
    }
}
