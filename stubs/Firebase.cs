// Stand-in for Firebase Analytics (namespace Firebase.Analytics): events are reported to the host.
// Only the members that the scripts, the other stand-ins or the host call.
using UnityEngine;

namespace Firebase.Analytics
{
    public static class FirebaseAnalytics
    {
        public static void LogEvent(string name)
        {
            Host.Report("Analytics event " + name);
        }
    }
}
