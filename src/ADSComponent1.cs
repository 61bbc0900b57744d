/*
 * Shows Google Mobile Ads banner and interstitial ads from a Unity component. Start records the
 * first started component as the shared instance, then loads a banner at bannerPos and an
 * interstitial; the load handlers only log. PressForInterstitial shows the interstitial once it
 * has loaded. Closing it destroys that ad and loads a fresh one, so each interstitial object is
 * shown at most once. OnDestroy releases both ads.
 */
using GoogleMobileAds.Api;
using System;
using UnityEngine;

public class ADSComponent1 : MonoBehaviour
{

    private static ADSComponent1 instance;
    public AdPosition bannerPos;

    private BannerView bannerView;
    private InterstitialAd interstitial;

    private GameObject senderGO;

    /// <summary>
    /// instance is assigned only in Start, so this returns null until some ADSComponent1 has
    /// started, and the first one to start stays the instance.
    /// </summary>
    public static ADSComponent1 Instance
    {
        get
        {
            if (instance == null)
            {
                new ADSComponent1();
            }
            return instance;
        }
    }

    private void Start()
    {
        if (instance == null)
        {
            instance = this;
        }
        // Both requests run on every Start, even on a component that did not become the instance.
        RequestBanner();
        RequestInterstitial();
    }

    private void OnDestroy()
    {
        // The native ads outlive the scene; drop them before the next scene's component requests its own.
        bannerView.Destroy();
        interstitial.Destroy();
    }

    public void PressForInterstitial()
    {
        // Until the load callback has fired this press does nothing; no show is queued for later.
        if (interstitial.IsLoaded())
        {
            interstitial.Show();
        }
    }

    private void RequestBanner()
    {
        string adUnitId = "ca-app-pub-XXXXXXXXXXXXXXXX/XXXXXXXXXX";


        bannerView = new BannerView(adUnitId, AdSize.Banner, bannerPos);



        bannerView.OnAdLoaded += HandleOnBannerLoaded;
        bannerView.OnAdFailedToLoad += HandleOnBannerFailedToLoad;

        // The request registers the given test device before the banner load is started.
        AdRequest request = new AdRequest.Builder().AddTestDevice("твой айди девайса").Build();
        bannerView.LoadAd(request);
    }

    private void RequestInterstitial()
    {

        string adUnitId = "ca-app-pub-XXXXXXXXXXXXXXXX/YYYYYYYYYY";


        interstitial = new InterstitialAd(adUnitId);

        // Called when an ad request has successfully loaded.
        interstitial.OnAdLoaded += HandleInterstitialLoaded;
        // Called when an ad request failed to load.
        interstitial.OnAdFailedToLoad += HandleInterstitialFailedToLoad;

        interstitial.OnAdClosed += HandleInterstitialClosed;
        AdRequest request = new AdRequest.Builder().AddTestDevice("твой айди девайса").Build();
        interstitial.LoadAd(request);
    }

    public void HandleOnBannerLoaded(object sender, EventArgs args)
    {
        MonoBehaviour.print("Banner request has successfully loaded");
    }

    public void HandleOnBannerFailedToLoad(object sender, AdFailedToLoadEventArgs args)
    {
        MonoBehaviour.print("Banner Failed to load: " + args.Message);
    }

    public void HandleInterstitialLoaded(object sender, EventArgs args)
    {
        MonoBehaviour.print("Interstitial is loaded successfully");

    }

    public void HandleInterstitialFailedToLoad(object sender, AdFailedToLoadEventArgs args)
    {
        MonoBehaviour.print("Interstitial Failed to load: " + args.Message);
    }

    /// <summary>
    /// Closing destroys the used ad and builds a new InterstitialAd with its own handlers and
    /// request, so the next PressForInterstitial can show only after that new ad loads.
    /// </summary>
    public void HandleInterstitialClosed(object sender, EventArgs args)
    {
        MonoBehaviour.print("Interstitial is closed. It will be destroyed right now");

        interstitial.Destroy();
        RequestInterstitial();
    }
}
