using UnityEngine;
using UnityEngine.Advertisements;
using Xunit;

public class AdTests : SceneTest
{
    public AdTests() : base(1) { }

    [Fact]
    public void AdsComponentRequestsBannerAndInterstitialAndTheFirstStartedIsInstance()
    {
        var first = Find<ADSComponent1>();
        Assert.Same(first, ADSComponent1.Instance);
        // The extra component gets Start on the next frame, yet Instance stays the first one, and
        // each component logs its own banner and interstitial load.
        new GameObject("MoreAds").AddComponent<ADSComponent1>();
        Player.RunFrame();
        Assert.Same(first, ADSComponent1.Instance);
        Assert.Equal(2, Printed("Banner request has successfully loaded"));
        Assert.Equal(2, Printed("Interstitial is loaded successfully"));
    }

    [Fact]
    public void InterstitialShowsAndANewOneLoadsAfterItCloses()
    {
        Program.Run("click PressForInterstitial");
        Program.Run("click PressForInterstitial");
        Assert.Equal(2, Printed("Interstitial is closed"));
        // One load at start plus one after each of the two closes gives three.
        Assert.Equal(3, Printed("Interstitial is loaded successfully"));
    }

    [Fact]
    public void RewardedAdHandsOnItsResultWhenReady()
    {
        var ads = Find<UnityAdsScript>();
        int shown = 0, skipped = 0;
        ads.onVideoShow += () => shown++;
        ads.onVideoSkiped += () => skipped++;
        ads.ShowRewardedAd();
        Advertisement.NextResult = ShowResult.Skipped;
        ads.ShowRewardedAd();
        Advertisement.NextResult = ShowResult.Failed;
        ads.ShowRewardedAd();
        Advertisement.isInitialized = false;
        ads.ShowRewardedAd();
        // Finished counts as shown, Skipped as skipped and Failed logs the error; once
        // isInitialized is cleared nothing is shown, so three of the four calls reach Show.
        Assert.Equal((1, 1), (shown, skipped));
        Assert.Equal(3, Printed("Unity Ads shows rewardedVideo"));
        Assert.Equal(1, Printed("Error: The ad failed to be shown."));
    }

    [Fact]
    public void ShowAdShowsTheDefaultPlacementWhenReady()
    {
        var ads = Find<UnityAdsScript>();
        ads.ShowAd();
        Advertisement.isInitialized = false;
        ads.ShowAd();
        Assert.Equal(1, Printed("Unity Ads shows the default placement"));
    }
}
