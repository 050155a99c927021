// Stand-in for the AUP (Android Ultimate Plugin) helpers (namespace AUP): Dispatcher, AUPHolder,
// Utils, GDPRAdmobCallback, DebugGeography and ConsentStatus.
// Only the members that the scripts, the other stand-ins or the host call.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace AUP
{
    /// <summary>Runs queued actions on the main thread, in Update. One kept object.</summary>
    public class Dispatcher : MonoBehaviour
    {
        private static Dispatcher instance;
        private readonly Queue<Action> queue = new Queue<Action>();

        public static Dispatcher GetInstance()
        {
            if (instance == null)
            {
                GameObject container = new GameObject("Dispatcher");
                instance = container.AddComponent<Dispatcher>();
                DontDestroyOnLoad(container);
            }
            return instance;
        }

        /// <summary>Queues an action (from any thread); it runs in the next Update.</summary>
        public void InvokeAction(Action action)
        {
            if (action == null) return;
            lock (queue)
            {
                queue.Enqueue(action);
            }
        }

        void Update()
        {
            Action[] actions;
            lock (queue)
            {
                if (queue.Count == 0) return;
                actions = queue.ToArray();
                queue.Clear();
            }
            foreach (Action action in actions) action();
        }
    }

    /// <summary>The kept parent object of the plugins' objects.</summary>
    public class AUPHolder : MonoBehaviour
    {
        private static AUPHolder instance;

        public static AUPHolder GetInstance()
        {
            if (instance == null)
            {
                GameObject container = new GameObject("AUPHolder");
                instance = container.AddComponent<AUPHolder>();
                DontDestroyOnLoad(container);
            }
            return instance;
        }
    }

    public static class Utils
    {
        public static void Message(string tag, string message)
        {
            Debug.Log(tag + message);
        }
    }

    /// <summary>
    /// The listener handed to the Java plugin: the Java side calls it by method name, and
    /// AndroidJavaProxy.Invoke runs the delegate in the field of that name.
    /// </summary>
    public class GDPRAdmobCallback : AndroidJavaProxy
    {
        public Action<int, bool> onConsentInfoUpdated;
        public Action<string> onFailedToUpdateConsentInfo;
        public Action<string> onPrivacyURLMalformedError;
        public Action onConsentFormLoaded;
        public Action onConsentFormOpened;
        public Action<int, bool> onConsentFormClosed;
        public Action<string> onConsentFormError;
        public Action<string> onGetAdProviders;

        public GDPRAdmobCallback() : base("com.gigadrillgames.androidplugin.gdpradmob.GDPRAdmobListener")
        {
        }
    }

    public enum DebugGeography
    {
        DEBUG_GEOGRAPHY_DISABLED = 0,
        DEBUG_GEOGRAPHY_EEA = 1,
        DEBUG_GEOGRAPHY_NOT_EEA = 2
    }

    public enum ConsentStatus
    {
        UNKNOWN = 0,
        NON_PERSONALIZED = 1,
        PERSONALIZED = 2
    }
}
