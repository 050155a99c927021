// Stand-in for the EasyTouch package (global namespace): the two-finger and pinch events the game
// listens to, SetEnableTwist/SetEnablePinch, instance.zoomInScene/zoomOutScene, and Gesture.
// The host's pinch is EasyTouch.Pinch(pinchIn, count).
// Only the members that the scripts, the other stand-ins or the host call.

/// <summary>A gesture's data: the game's handlers read none of it.</summary>
public class Gesture { }

public class EasyTouch
{
    public delegate void GestureHandler(Gesture gesture);

    public static event GestureHandler On_TouchStart2Fingers;
    public static event GestureHandler On_PinchIn;
    public static event GestureHandler On_PinchOut;
    public static event GestureHandler On_PinchEnd;
    public static event GestureHandler On_Cancel2Fingers;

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

    /// <summary>No twist gesture is raised here: nothing to turn off.</summary>
    public static void SetEnableTwist(bool enable)
    {
    }

    public static void SetEnablePinch(bool enable)
    {
        enablePinch = enable;
    }

    /// <summary>Zooms the scene in: one pinch out.</summary>
    public void zoomInScene(float delta)
    {
        RaisePinch(false);
    }

    /// <summary>Zooms the scene out: one pinch in.</summary>
    public void zoomOutScene(float delta)
    {
        RaisePinch(true);
    }

    /// <summary>
    /// The host's two-finger pinch: On_TouchStart2Fingers, then count times On_PinchIn (pinchIn)
    /// or On_PinchOut, then On_PinchEnd.
    /// </summary>
    public static void Pinch(bool pinchIn, int count)
    {
        Raise(On_TouchStart2Fingers);
        for (int i = 0; i < count; i++) RaisePinch(pinchIn);
        Raise(On_PinchEnd);
    }

    private static void RaisePinch(bool pinchIn)
    {
        if (!enablePinch) return;
        Raise(pinchIn ? On_PinchIn : On_PinchOut);
    }

    private static void Raise(GestureHandler handler)
    {
        if (handler != null) handler(new Gesture());
    }
}
