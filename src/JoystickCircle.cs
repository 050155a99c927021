using UnityEngine;

/// <summary>
/// On-screen joystick of the 3D level: a touch that begins in the bottom-left quarter of the screen is followed, and the angle
/// of its drag from where it began is read by CameraRelativeControlExt.
/// </summary>
public class JoystickCircle : MonoBehaviour
{
    /// <summary>
    /// The followed finger, -1 when none.
    /// </summary>
    public int lastFingerId = -1;

    /// <summary>
    /// Time.time when the followed touch began.
    /// </summary>
    public float moveTapTime;

    /// <summary>
    /// True while no touch is followed.
    /// </summary>
    public bool isResetPreviously = true;

    /// <summary>
    /// Angle of the drag measured from up, clockwise: Atan2(dx, dy), so a drag to the right gives
    /// PI/2.
    /// </summary>
    public float outputAngleRad;

    /// <summary>
    /// Seconds a touch must last before it counts as a drag rather than a tap.
    /// </summary>
    public float movementTheshold = 0.1f;

    private Vector2 startPosition;

    void Update()
    {
        Touch[] touches = Input.touches;

        for (int i = 0; i < touches.Length; i++)
        {
            Touch touch = touches[i];

            if (lastFingerId == -1)
            {
                if (touch.phase == TouchPhase.Began && new Rect(0, 0, Screen.width * 0.5f, Screen.height * 0.5f).Contains(touch.position))
                {
                    lastFingerId = touch.fingerId;
                    startPosition = touch.position;
                    moveTapTime = Time.time;
                    outputAngleRad = 0f;
                    isResetPreviously = false;
                }
            }
            else if (touch.fingerId == lastFingerId)
            {
                if (touch.phase == TouchPhase.Ended || touch.phase == TouchPhase.Canceled)
                {
                    ResetJoystick();
                }
                else if (touch.phase == TouchPhase.Moved)
                {
                    Vector2 drag = touch.position - startPosition;
                    if (drag.x != 0f || drag.y != 0f)
                    {
                        outputAngleRad = Mathf.Atan2(drag.x, drag.y);
                    }
                }
            }
        }
    }

    void ResetJoystick()
    {
        lastFingerId = -1;
        isResetPreviously = true;
    }
}
