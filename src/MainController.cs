/*
 * Runs the game scene. Fish centers start one second apart, and each fish tap adds a point to the
 * score shown in scoresText. The player also picks backgrounds and unlocks fish. Unlocks persist
 * in PlayerPrefs as "fish_N" and "Back_unlocked_N" keys, and the chosen background index persists
 * as "BCK", which the start scene also reads and writes. Unlocking a locked item calls a rewarded
 * ad and records the unlock right after that call, without waiting for the ad's result.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

/// <summary>
/// Parameterless callback type used by UnityAdsScript's events.
/// </summary>
public delegate void EmptyHandler();

public class MainController : MonoBehaviour
{
    public List<FIshCenterScript> fishCenters;
    public List<Image> fishSettingLockers;
    public List<Image> backgroundLockers;

    public UnityAdsScript uAds;

    public List<Sprite> backgroundImages;
    public SpriteRenderer background;

    public int ChoosedBackground
    {
        // GetInt yields 0 when the key is missing, and the value indexes backgroundImages, so it
        // must stay below that list's count.
        get { return PlayerPrefs.GetInt("BCK"); }
        set
        {
            PlayerPrefs.SetInt("BCK", value);
        }
    }

    public int Scores
    {
        get { return scores; }
        set
        {
            scores = value;
            scoresText.text = value.ToString();
        }
    }
    private int scores;
    public Text scoresText;

    void Start()
    {
        if (!PlayerPrefs.HasKey("BCK"))
        {
            PlayerPrefs.SetInt("BCK", 0);
        }
        // Background 0 is unlocked on every start so the default choice never shows as locked.
        UnlockBack(0);
        StartCoroutine("StartingCoroutine");
        UpdateLockersState();
        UpdateBackgrounsLockState();
        // Setting through the property also resets scoresText to "0".
        Scores = 0;
        UpdateBack();
    }
    /// <summary>
    /// Fish center i starts swimming after i seconds, e.g. three centers start at 0, 1 and 2 s;
    /// each gets the tap handler as it starts.
    /// </summary>
    IEnumerator StartingCoroutine()
    {
        for (int i = 0; i < fishCenters.Count; i++)
        {
            fishCenters[i].StartSwim();
            fishCenters[i].onFishTap += MainController_onFishTap;
            yield return new WaitForSeconds(1);
        }
    }

    private void MainController_onFishTap()
    {
        Scores++;
    }

    void Update()
    {

    }

    public void UnlockFish(int fishIndex)
    {
        // Only key presence counts; the stored value is never read.
        if (PlayerPrefs.HasKey("fish_"+ fishIndex))
        {
            //уже есть этот фиш, выходим
            return;
        }
        uAds.ShowRewardedAd();
        PlayerPrefs.SetInt("fish_" + fishIndex, 1);
        UpdateLockersState();
    }

    public void UpdateLockersState()
    {
        for (int x=0; x< fishSettingLockers.Count; x++)
        {
            // Locker x maps to key fish_(x+1), so UnlockFish takes 1-based indices: UnlockFish(1)
            // hides locker 0.
            if (PlayerPrefs.HasKey("fish_"+(x+1).ToString()))
            {
                fishSettingLockers[x].gameObject.SetActive(false);
            }
            else
            {
                fishSettingLockers[x].gameObject.SetActive(true);
            }
        }
    }
    #region Backs
    bool IsBackUnlocked (int backIndex)
    {
        return PlayerPrefs.HasKey("Back_unlocked_"+backIndex);
    }
    void UnlockBack(int backIndex)
    {
        PlayerPrefs.SetInt("Back_unlocked_" + backIndex,1);
        UpdateBackgrounsLockState();
    }
    public void ChooseBack(int backIndex)
    {
        if (IsBackUnlocked(backIndex))
        {
            ChoosedBackground = backIndex;
            UpdateBack();
        }
        else
        {
            uAds.ShowRewardedAd();
            UnlockBack(backIndex);
            ChoosedBackground = backIndex;
            UpdateBack();
        }

        UpdateBackgrounsLockState();
    }
    void UpdateBack ()
    {
        background.sprite = backgroundImages[ChoosedBackground];
    }
    #endregion
    public void ToMainMenu()
    {
        SceneManager.LoadScene(0);
    }

    void UpdateBackgrounsLockState ()
    {
        // Background lockers are 0-based and use the same index as Back_unlocked_ keys and
        // ChooseBack.
        for (int x = 0; x < backgroundLockers.Count; x++)
        {
            if (IsBackUnlocked(x))
            {
                backgroundLockers[x].gameObject.SetActive(false);
            }
            else
            {
                backgroundLockers[x].gameObject.SetActive(true);

            }
        }
    }
}
