// Stand-in for the EasyTouch package (global namespace): the two-finger and pinch events the game
// listens to, SetEnableTwist/SetEnablePinch, instance.zoomInScene/zoomOutScene, and Gesture.
// The host's pinch is EasyTouch.Pinch(pinchIn, count).
using UnityEngine;

public class Gesture
{
    public int fingerIndex;
    public int touchCount;
    public Vector2 position;
    public float deltaPinch;
}

public class EasyTouch
{
    public delegate void GestureHandler(Gesture gesture);

    public static event GestureHandler On_TouchStart2Fingers;
    public static event GestureHandler On_PinchIn;
    public static event GestureHandler On_PinchOut;
    public static event GestureHandler On_PinchEnd;
    public static event GestureHandler On_Cancel2Fingers;

    public static bool enableTwist = true;
    public static bool enablePinch = true;

    private static EasyTouch sInstance;

    public static EasyTouch instance
    {
        get
        {
            if (sInstance == null) sInstance = new EasyTouch();
            return sInstance;
        }
    }

    public static void SetEnableTwist(bool enable)
    {
        enableTwist = enable;
    }

    public static void SetEnablePinch(bool enable)
    {
        enablePinch = enable;
    }

    /// <summary>Zooms the scene in: one pinch out of the given size.</summary>
    public void zoomInScene(float delta)
    {
        RaisePinch(false, delta);
    }

    /// <summary>Zooms the scene out: one pinch in of the given size.</summary>
    public void zoomOutScene(float delta)
    {
        RaisePinch(true, delta);
    }

    /// <summary>
    /// The host's two-finger pinch: On_TouchStart2Fingers, then count times On_PinchIn (pinchIn)
    /// or On_PinchOut, then On_PinchEnd.
    /// </summary>
    public static void Pinch(bool pinchIn, int count)
    {
        Raise(On_TouchStart2Fingers, 0f);
        for (int i = 0; i < count; i++) RaisePinch(pinchIn, 1f);
        Raise(On_PinchEnd, 0f);
    }

    private static void RaisePinch(bool pinchIn, float delta)
    {
        if (!enablePinch) return;
        if (pinchIn) Raise(On_PinchIn, -delta);
        else Raise(On_PinchOut, delta);
    }

    private static void Raise(GestureHandler handler, float deltaPinch)
    {
        if (handler == null) return;
        Gesture gesture = new Gesture();
        gesture.fingerIndex = 0;
        gesture.touchCount = 2;
        gesture.deltaPinch = deltaPinch;
        handler(gesture);
    }
}
