// Stand-in for the Google Play Games plugin (namespaces GooglePlayGames, GooglePlayGames.BasicApi):
// a plain platform that reports to the host; it does not rebuild Google's service.
// Tests: PlayGamesPlatform.AuthenticateSucceeds decides sign-in.
// Only the members that the scripts, the other stand-ins or the host call.
using System;
using System.Globalization;
using UnityEngine;
using UnityEngine.SocialPlatforms;

namespace GooglePlayGames.BasicApi
{
    public class PlayGamesClientConfiguration
    {
        public class Builder
        {
            public Builder() { }

            public PlayGamesClientConfiguration Build()
            {
                return new PlayGamesClientConfiguration();
            }
        }
    }
}

namespace GooglePlayGames
{
    using GooglePlayGames.BasicApi;

    public class PlayGamesLocalUser : ILocalUser
    {
        private bool signedIn;

        public bool authenticated { get { return signedIn; } }

        /// <summary>Succeeds unless PlayGamesPlatform.AuthenticateSucceeds is false; answers at once.</summary>
        public void Authenticate(Action<bool> callback)
        {
            signedIn = PlayGamesPlatform.AuthenticateSucceeds;
            Host.Report("GooglePlayGames sign-in " + (signedIn ? "ok" : "failed"));
            if (callback != null) callback(signedIn);
        }

        internal void SignOut()
        {
            signedIn = false;
        }
    }

    public class PlayGamesPlatform : ISocialPlatform
    {
        /// <summary>Whether Authenticate succeeds (a test sets it).</summary>
        public static bool AuthenticateSucceeds = true;

        public static bool DebugLogEnabled;

        private static PlayGamesPlatform sInstance;
        private readonly PlayGamesLocalUser user = new PlayGamesLocalUser();

        private PlayGamesPlatform(PlayGamesClientConfiguration config)
        {
        }

        public static PlayGamesPlatform Instance
        {
            get
            {
                if (sInstance == null) InitializeInstance(new PlayGamesClientConfiguration.Builder().Build());
                return sInstance;
            }
        }

        public static void InitializeInstance(PlayGamesClientConfiguration configuration)
        {
            if (sInstance == null) sInstance = new PlayGamesPlatform(configuration);
        }

        public static PlayGamesPlatform Activate()
        {
            Social.Active = Instance;
            return Instance;
        }

        /// <summary>For tests: forgets the instance and lets sign-in succeed.</summary>
        public static void Reset()
        {
            sInstance = null;
            AuthenticateSucceeds = true;
            DebugLogEnabled = false;
        }

        public ILocalUser localUser { get { return user; } }

        public void SignOut()
        {
            user.SignOut();
            Host.Report("GooglePlayGames sign-out");
        }

        public void ShowAchievementsUI()
        {
            Host.Report("GooglePlayGames achievements UI");
        }

        public void ReportProgress(string achievementID, double progress, Action<bool> callback)
        {
            Host.Report("Achievement " + achievementID + " " + progress.ToString(CultureInfo.InvariantCulture));
            if (callback != null) callback(true);
        }
    }
}
