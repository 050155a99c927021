// Stand-in for the Google Mobile Ads plugin (namespaces GoogleMobileAds, GoogleMobileAds.Api):
// a plain interstitial that loads at once and reports to the host; no ad service.
// Only the members that the scripts, the other stand-ins or the host call.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace GoogleMobileAds.Api
{
    public static class MobileAds
    {
        public static void Initialize(string appId)
        {
            Host.Report("MobileAds initialized " + appId);
        }
    }

    public class AdRequest
    {
        /// <summary>The request's extras (e.g. "npa" = "1" for non-personalized ads).</summary>
        public readonly Dictionary<string, string> Extras = new Dictionary<string, string>();

        public class Builder
        {
            private readonly Dictionary<string, string> extras = new Dictionary<string, string>();

            public Builder AddExtra(string key, string value)
            {
                extras[key] = value;
                return this;
            }

            public AdRequest Build()
            {
                AdRequest request = new AdRequest();
                foreach (KeyValuePair<string, string> e in extras) request.Extras[e.Key] = e.Value;
                return request;
            }
        }
    }

    public class AdFailedToLoadEventArgs : EventArgs
    {
        public string Message { get; set; }
    }

    public class InterstitialAd
    {
        public event EventHandler<EventArgs> OnAdLoaded;
        public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;
        public event EventHandler<EventArgs> OnAdOpening;
        public event EventHandler<EventArgs> OnAdClosed;
        public event EventHandler<EventArgs> OnAdLeavingApplication;

        public readonly string adUnitId;
        private bool loaded;

        public InterstitialAd(string adUnitId)
        {
            this.adUnitId = adUnitId;
        }

        /// <summary>Reports the request and its extras, then loads at once.</summary>
        public void LoadAd(AdRequest request)
        {
            List<string> extras = new List<string>();
            if (request != null)
                foreach (KeyValuePair<string, string> e in request.Extras) extras.Add(e.Key + "=" + e.Value);
            Host.Report("Ad request: interstitial " + adUnitId + " extras: " + (extras.Count > 0 ? string.Join(",", extras) : "none"));
            loaded = true;
            if (OnAdLoaded != null) OnAdLoaded(this, EventArgs.Empty);
        }

        public bool IsLoaded()
        {
            return loaded;
        }

        /// <summary>Shows a loaded ad: it opens and closes at once.</summary>
        public void Show()
        {
            if (!loaded) return;
            loaded = false;
            Host.Report("Ad shown: interstitial");
            if (OnAdOpening != null) OnAdOpening(this, EventArgs.Empty);
            if (OnAdClosed != null) OnAdClosed(this, EventArgs.Empty);
        }

        /// <summary>Releases the ad: it is no longer loaded.</summary>
        public void Destroy()
        {
            loaded = false;
            Host.Report("Ad destroyed: interstitial");
        }
    }
}
