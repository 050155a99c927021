// Stand-in for the Vungle SDK's Unity class (global namespace): loading makes a placement playable
// at once, playing it reports to the host and makes it unplayable until loaded again.
// Only the members that the scripts, the other stand-ins or the host call.
using System;
using UnityEngine;

public class Vungle
{
    /// <summary>Raised with a placement id and whether that placement can be played now.</summary>
    public static event Action<string, bool> adPlayableEvent;

    public static void loadAd(string placementId)
    {
        Host.Report("Vungle loadAd " + placementId);
        if (adPlayableEvent != null) adPlayableEvent(placementId, true);
    }

    public static void playAd(string placementId)
    {
        Host.Report("Vungle playAd " + placementId);
        if (adPlayableEvent != null) adPlayableEvent(placementId, false);
    }
}
