// Stand-in for the two ad plug-ins, Google Mobile Ads and Unity Ads: no ad network is reached here.
// Only the members that src/ and example/ call. An ad loads at once; a shown ad is closed, or ends, at once.
using System;

namespace GoogleMobileAds.Api
{
    public enum AdPosition { Bottom }

    public class AdSize
    {
        public static readonly AdSize Banner = new AdSize();
    }

    public class AdRequest
    {
        public class Builder
        {
            public Builder AddTestDevice(string deviceId) => this;
            public AdRequest Build() => new AdRequest();
        }
    }

    public class AdFailedToLoadEventArgs : EventArgs
    {
        public string Message;
    }

#pragma warning disable CS0067 // with no ad network, a load never fails
    public class BannerView
    {
        public event EventHandler<EventArgs> OnAdLoaded;
        public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;

        public BannerView(string adUnitId, AdSize adSize, AdPosition position) { }
        public void LoadAd(AdRequest request) => OnAdLoaded?.Invoke(this, EventArgs.Empty);
        public void Destroy() { }
    }

    public class InterstitialAd
    {
        private bool loaded;
        public event EventHandler<EventArgs> OnAdLoaded, OnAdClosed;
        public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;

        public InterstitialAd(string adUnitId) { }
        public bool IsLoaded() => loaded;
        public void Destroy() => loaded = false;

        public void LoadAd(AdRequest request)
        {
            loaded = true;
            OnAdLoaded?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>The viewer closes it at once.</summary>
        public void Show()
        {
            loaded = false;
            OnAdClosed?.Invoke(this, EventArgs.Empty);
        }
    }
}

namespace UnityEngine.Advertisements
{
    public enum ShowResult { Failed, Skipped, Finished }

    public class ShowOptions
    {
        public Action<ShowResult> resultCallback { get; set; }
    }

    public static class Advertisement
    {
        /// <summary>Set by Initialize; every placement is ready from then on. A test may clear it.</summary>
        public static bool isInitialized;
        /// <summary>What a shown video reports: Finished unless a test sets another.</summary>
        public static ShowResult NextResult = ShowResult.Finished;

        public static void Initialize(string gameId) => isInitialized = true;
        public static bool IsReady(string placementId = null) => isInitialized;

        public static void Show(string placementId = null, ShowOptions options = null)
        {
            Debug.Log("Unity Ads shows " + (placementId ?? "the default placement"));
            options?.resultCallback?.Invoke(NextResult);
        }
    }
}
