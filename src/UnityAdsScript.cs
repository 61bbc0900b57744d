/*
 * Wraps Unity Ads. ShowRewardedAd plays the "rewardedVideo" placement and turns its result into
 * onVideoShow or onVideoSkiped, while ShowAd plays the default placement.
 */
using UnityEngine;
using UnityEngine.Advertisements;

public class UnityAdsScript : MonoBehaviour {

    public event EmptyHandler onVideoShow;
    public event EmptyHandler onVideoSkiped;

    public void ShowRewardedAd()
    {
        // If the placement is not ready, nothing is shown and no event fires.
        if (Advertisement.IsReady("rewardedVideo"))
        {
            var options = new ShowOptions { resultCallback = HandleShowResult };
            Advertisement.Show("rewardedVideo", options);
        }
    }
    private void HandleShowResult(ShowResult result)
    {
        switch (result)
        {
            case ShowResult.Finished:
                Debug.Log("The ad was successfully shown.");
                onVideoShow?.Invoke();
                break;
            case ShowResult.Skipped:
                Debug.Log("The ad was skipped before reaching the end.");
                onVideoSkiped?.Invoke();
                break;
            // A failed show raises neither event.
            case ShowResult.Failed:
                Debug.LogError("The ad failed to be shown.");
                break;
        }
    }

    public void ShowAd()
    {
        // This checks readiness of the default placement, not rewardedVideo.
        if (Advertisement.IsReady())
        {
            Advertisement.Show();
        }
    }
}
