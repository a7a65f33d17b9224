/*
 * Keeps the ad, popup and store settings in one instance that Awake publishes through Instance and
 * keeps across scene loads, so Purchaser and the scene scripts can reach it. Interstitials go
 * through SetStatusWithDelay, which records the page and invokes ShowInterstitial after the delay;
 * a saved RemoveAds flag suppresses them. Rewarded videos pass RewardUser as the callback, which
 * either credits cash through GameManager or counts one video toward the vehicle named in
 * PurchaseChecr.vname.
 */
using System.Collections.Generic;
using UnityEngine;

public enum ReachedPage
{
    Menu,
    LevelComplete
}

public enum RewardType
{
    DoubleReward,
    Coins,
    Unlock
}

/// <summary>
/// Kept across scenes: the ads, the share and rate popup settings, the store products and the
/// rewards of the videos.
/// </summary>
public class AdsManager : MonoBehaviour
{
    public class Product
    {
        public string id;
    }

    public static AdsManager Instance;

    // Completion counts; OnNextClick indexes both lists with one index, so they are equally long.
    public List<int> shareLevels = new List<int> { 3, 10 };
    public List<int> rateLevels = new List<int> { 5, 15 };

    public string shareMessage = "I am pulling crazy stunts in this game! Can you beat me?";
    public string rateMessage = "Enjoying the stunts? Rate us 5 stars!";
    public float levelCompleteAdDelay = 1f;
    public int freeCash = 500;

    /// <summary>
    /// 0 removes ads, 1 unlocks everything, 2–6 are the cash packs.
    /// </summary>
    public Product[] productIds =
    {
        new Product { id = "com.examplestudio.stunts.noads" },
        new Product { id = "com.examplestudio.stunts.unlockall" },
        new Product { id = "com.examplestudio.stunts.cash1" },
        new Product { id = "com.examplestudio.stunts.cash2" },
        new Product { id = "com.examplestudio.stunts.cash3" },
        new Product { id = "com.examplestudio.stunts.cash4" },
        new Product { id = "com.examplestudio.stunts.cash5" }
    };

    ReachedPage _reachedpage;

    public bool IsRated
    {
        get { return PlayerPrefs.GetInt("IsRated", 0) == 1; }
    }

    void Awake()
    {
        Instance = this;
        DontDestroyOnLoad(gameObject);
    }

    public void RateGame()
    {
        Application.OpenURL("https://play.google.com/store/apps/details?id=com.examplestudio.stunts");
        PlayerPrefs.SetInt("IsRated", 1);
    }

    public void ShowMoreGames()
    {
        Application.OpenURL("https://play.google.com/store/apps/developer?id=examplestudio");
    }

    public void ShowToast(string message)
    {
        Debug.Log(message);
    }

    public void SetStatusWithDelay(ReachedPage page, float delay, int n)
    {
        // Stored before the Invoke because ShowInterstitial reads the page only when it runs; a
        // second call within the delay replaces it.
        _reachedpage = page;
        Invoke("ShowInterstitial", delay);
    }

    void ShowInterstitial()
    {
        // Purchaser saves RemoveAds when the no-ads product is bought.
        if (PlayerPrefs.GetInt("RemoveAds", 0) == 0)
        {
            AdsNetwork.ShowInterstitial(_reachedpage.ToString());
        }
    }

    public void ShowRewardedVideo(RewardType type)
    {
        AdsNetwork.ShowRewardedVideo(() => RewardUser(type));
    }

    void RewardUser(RewardType type)
    {
        if (type == RewardType.DoubleReward)
        {
            // Pays LevelComplete.obj.earnedStuntCash once more on top of what the level already
            // paid, which is what doubles it: 800 earned becomes 1600 in total.
            GameManager.AddCash(LevelComplete.obj.earnedStuntCash);
            ShowToast(LevelComplete.obj.earnedStuntCash + " Cash Added Successfully");
        }
        else if (type == RewardType.Coins)
        {
            GameManager.AddCash(freeCash);
            ShowToast(freeCash + " Cash Added Successfully");
        }
        else if (type == RewardType.Unlock)
        {
            // One video counts toward whichever vehicle PurchaseChecr.vname last named;
            // GameManager unlocks it when its remaining count reaches zero, so C3 unlocks after
            // three calls.
            GameManager.VideoWatched(PurchaseChecr.vname);
            ShowToast("1 Video Added Successfully");
        }
    }
}
