/*
 * Drives the level-complete screen and the in-level pause menu. ShowLCPage reveals the page, hides
 * driving controls and music, awards earnedStuntCash, animates the buttons and bumps a completion
 * counter kept in PlayerPrefs. OnNextClick and OnRetryClick read that counter back to decide
 * whether a share or rate popup appears first. Either way the level ends in MoveToGame, which
 * reloads the scene recorded in Start. The other handlers pass requests on to the ad, purchase and
 * share singletons, pause by setting Time.timeScale, or load the menu scene.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class LevelComplete : MonoBehaviour
{
    /// <summary>
    /// Amount both shown and added to the player's cash each time ShowLCPage runs; the inspector
    /// value overrides 800.
    /// </summary>
    public int earnedStuntCash = 800;
    public Sprite[] titleimages;
    public Image titleimage;
    public GameObject LCPage;

    //Main Page
    public GameObject nxtbtns;
    public GameObject fullboard;
    public GameObject loading;

    public GameObject storepage;
    public GameObject shoppage;

    public GameObject lcCashbtn;
    public GameObject lcFreeCoinsbtn;
    public GameObject unlockAllVehicles;
    public GameObject AwesomeImage;

    public GameObject doubleRewardbtn;
    public GameObject cashBtn;

    public GameObject pausePage;
    public GameObject pausebtn;
    public GameObject flikeBtn;
    public GameObject TryMoreBtn;

    public Text bonuscash;
    public Text damagecash;
    public Text totalcash;
    public Text availablecash;
    public Text damage;

    public Image screenshot;
    public GameObject sharepopup;
    public GameObject ratepopup;

    public Text sharetext;
    public Text ratetext;

    public Button doublereward;

    /// <summary>
    /// Values read by the AssignDamage and ShowLCButtons coroutines to fill the damage and cash
    /// labels.
    /// </summary>
    int _damagepercentage;
    int _damagecash;
    float _damagebonus;

    public Text pack1amt, pack2amt, pack3amt, pack4amt, pack5amt;    
    /// <summary>
    /// Static handle assigned in Start, so the most recently started instance is the one other
    /// scripts reach.
    /// </summary>
    public static LevelComplete obj;

    GameObject playcanvas;
    GameObject bgmusic;

    /// <summary>
    /// ShowLCPage tests this before disabling it, so it may be left null.
    /// </summary>
    public static GameObject playercarsounds;
    /// <summary>
    /// Set when Reward2X requests a video and cleared by ShowLCPage; OnApplicationFocus uses it to
    /// keep the double-reward button disabled after one use per page showing.
    /// </summary>
    bool _isplayed = false;

    public Sprite citythemeimg;
    public Sprite pandorathemeimg;

    public static int levelcash = 0;
    // Use this for initialization
    void Start()
    {
        // Hidden at scene start; only ShowLCPage turns it on.
        LCPage.SetActive(false);
        obj = this;

        // GameObject.Find matches active objects by name and yields null if none exists;
        // ShowLCPage calls bgmusic.SetActive directly, so a BGMusic object must be present.
        playcanvas = GameObject.Find("RCCCanvas");
        bgmusic = GameObject.Find("BGMusic");

        // Records the current scene name in a static so MoveToGame can reload this same level
        // after popups or menu round trips.
        Menu.loadedlevelname = Application.loadedLevelName;

        // Keeps the loading overlay up for one second after the scene starts.
        Invoke("LoadingFalse", 1f);
        GameManager.GetCost("C2");
    }

    public int GetLCCount()
    {
        // Reads with default 0 before the HasKey check, so the first call returns 0 and also
        // writes the key as 0.
        int count = PlayerPrefs.GetInt("StuntUltraCOunt", 0);
        if (!PlayerPrefs.HasKey("StuntUltraCOunt"))
        {
            PlayerPrefs.SetInt("StuntUltraCOunt", 0);
        }
        return count;
    }

    /// <summary>
    /// Read-modify-write of the completion counter, e.g. a stored 4 becomes 5.
    /// </summary>
    public void SetCountInc()
    {
        int count = GetLCCount();
        count++;
        PlayerPrefs.SetInt("StuntUltraCOunt", count);
    }

    public void SetScreenShot(Sprite spr)
    {
        screenshot.sprite = spr;
    }

    public void OnHomeClick()
    {
        if (pausePage.activeInHierarchy)
        {
            pausePage.SetActive(false);
        }
        // Time.timeScale persists across scene loads, so leaving from the pause page must unfreeze
        // time or the menu would load paused.
        if (Time.timeScale == 0f)
        {
            Time.timeScale = 1f;
        }
        ResetVars();
        // Requires RVehicleStarter.obj to exist in this scene.
        RVehicleStarter.obj.mobilecontrols.SetActive(false);
        loading.SetActive(true);
        SceneManager.LoadScene("Menu");
    }

    public void LoadingFalse()
    {
        loading.SetActive(false);
    }

    public void OnShareClickOnPopup()
    {
        FacebookHandler.Instance.Share();
        RateNShareCLose();
    }

    public void OnRateClickOnPopup()
    {
        AdsManager.Instance.RateGame();
        RateNShareCLose();
    }

    /// <summary>
    /// Shared exit for both popups: hides both and reloads the level, so sharing or rating always
    /// continues into the next play.
    /// </summary>
    public void RateNShareCLose()
    {
        ratepopup.SetActive(false);
        sharepopup.SetActive(false);
        MoveToGame();
    }

    public void ShowSharePopup()
    {
        sharetext.text = AdsManager.Instance.shareMessage;
        sharepopup.SetActive(true);
    }

    public void ShowRatePoup()
    {
        ratetext.text = AdsManager.Instance.rateMessage;
        ratepopup.SetActive(true);
    }

    /// <summary>
    /// Ordering matters: the counter increment comes last, after the reward and labels are set.
    /// </summary>
    public void ShowLCPage()
    {
        _isplayed = false;
        LCPage.SetActive(true);
        RVehicleStarter.obj.mobilecontrols.SetActive(false);
        if (AdsManager.Instance)
        {
            // The ad manager is notified only if its singleton exists, passing its own configured
            // delay for this page.
            AdsManager.Instance.SetStatusWithDelay(ReachedPage.LevelComplete, AdsManager.Instance.levelCompleteAdDelay,0);
        }

        //to animate buttons
        iTween.ScaleFrom(AwesomeImage, iTween.Hash("x", 0, "y", 0, "z", 0, "time", 0.85f, "delay", 0.25f, "easetype", iTween.EaseType.easeInOutExpo));

        // ScaleFrom grows each object from zero to its current scale; delays of 0.25, 0.5, 0.75
        // and 0.95 seconds stagger the entrance.
        iTween.ScaleFrom(doubleRewardbtn, iTween.Hash("x", 0, "y", 0, "z", 0, "time", 1.1f, "delay", 0.5f, "easetype", iTween.EaseType.easeInOutExpo));
        iTween.ScaleFrom(cashBtn, iTween.Hash("x", 0, "y", 0, "z", 0, "time", 1.1f, "delay", 0.5f, "easetype", iTween.EaseType.easeInOutExpo));

        iTween.ScaleFrom(nxtbtns.transform.GetChild(0).gameObject, iTween.Hash("x", 0, "y", 0, "z", 0, "time", 1.1f, "delay", 0.75f, "easetype", iTween.EaseType.easeInOutExpo));

        // MoveFrom starts each object at the given offscreen coordinate and slides it to where it
        // sits in the layout.
        iTween.MoveFrom(flikeBtn, iTween.Hash("x", -150, "time", 1.2f, "delay",0.95f, "easetype", iTween.EaseType.easeInOutExpo));
        iTween.MoveFrom(lcCashbtn, iTween.Hash("x", 1500, "time", 1.2f, "delay", 0.95f, "easetype", iTween.EaseType.easeInOutExpo));
        iTween.MoveFrom(lcFreeCoinsbtn, iTween.Hash("x", 1500, "time", 1.2f, "delay", 0.95f, "easetype", iTween.EaseType.easeInOutExpo));
        iTween.MoveFrom(unlockAllVehicles, iTween.Hash("y", -150, "time", 1.2f, "delay", 0.95f, "easetype", iTween.EaseType.easeInOutExpo));
        iTween.MoveFrom(TryMoreBtn, iTween.Hash("x", 1500, "time", 1.2f, "delay", 0.95f, "easetype", iTween.EaseType.easeInOutExpo));

        // The label shows the reward before it is added. The available-cash label then reads
        // UltraRampAvailCash straight from PlayerPrefs after AddCash, unlike UpdateCash, which
        // asks GameManager.
        bonuscash.text = string.Empty + earnedStuntCash;
        GameManager.AddCash(earnedStuntCash);
        availablecash.text = string.Empty + PlayerPrefs.GetInt("UltraRampAvailCash");

        // First punch after 1 second, then every 2 seconds until the scene is unloaded.
        InvokeRepeating("AnimateUnlockAllVehicles", 1f, 2f);

        bgmusic.SetActive(false);

        if (playercarsounds)
        {
            playercarsounds.SetActive(false);
        }

        // Because this runs on every showing, the value OnNextClick reads counts this completion
        // too, e.g. the third completion reads 3.
        SetCountInc();
    }

    /// <summary>
    /// Runs on focus changes, such as returning from a rewarded video. It reapplies the one-use
    /// lock on the double-reward button and refreshes the cash label half a second later.
    /// </summary>
    void OnApplicationFocus()
    {
        if (_isplayed)
        {
            doublereward.interactable = false;
        }
        else
        {
            doublereward.interactable = true;
        }
        Invoke("UpdateCash", 0.5f);
    }

    public void UpdateCash()
    {
        availablecash.text = GameManager.GetAvailableCash().ToString();
    }

    /// <summary>
    /// After a 1-second wait, counts i from 0 to _damagepercentage inclusive at 0.01 s per step.
    /// "{0:00}" pads to two digits, so 45 shows "00%" through "45%".
    /// </summary>
    IEnumerator AssignDamage()
    {
        yield return new WaitForSeconds(1f);
        for (int i = 0; i <= _damagepercentage; i++)
        {
            yield return new WaitForSeconds(0.01f);
            damage.text = string.Format("{0:00}", i) + "%";
        }
    }


    /// <summary>
    /// Reveals damage cash, bonus and total half a second apart, then bounces nxtbtns to x scale 1.
    /// </summary>
    IEnumerator ShowLCButtons()
    {
        yield return new WaitForSeconds(0.5f);
        damagecash.text = string.Format("{0:00}", _damagecash);
        yield return new WaitForSeconds(0.5f);
        // Formatting the float with "00" rounds to a whole number, e.g. 12.6 displays as "13".
        bonuscash.text = string.Format("{0:00}", _damagebonus);
        yield return new WaitForSeconds(0.5f);
        totalcash.text = GameManager.GetAvailableCash().ToString();
        yield return new WaitForSeconds(0.5f);
        iTween.ScaleTo(nxtbtns, iTween.Hash("x", 1, "time", 0.5f, "easeType", iTween.EaseType.easeOutBounce));
    }

    /// <summary>
    /// startedstunts is static and survives scene loads, so it is cleared before every reload or
    /// scene change.
    /// </summary>
    void ResetVars()
    {
        EnterStartStunts.startedstunts = false;

    }

    /// <summary>
    /// For each index i, shareLevels[i] is checked before rateLevels[i], and the first match wins;
    /// rateLevels must have at least as many entries as shareLevels. With count 5, shareLevels
    /// {3,5} and rateLevels {5,8}, index 0 already matches on rate, so the rate popup appears in 3
    /// s if the game is not rated. With no AdsManager or no match, the level reloads at once.
    /// </summary>
    public void OnNextClick()
    {
        int currentlevel = GetLCCount();

        bool invokeadcalled = false;

        if (AdsManager.Instance)
        {
            for (int i = 0; i < AdsManager.Instance.shareLevels.Count; i++)
            {
                if (AdsManager.Instance.shareLevels[i] == currentlevel)
                {
                    Invoke("ShowSharePopup", 3f);
                    invokeadcalled = true;
                    break;
                }
                else if ((AdsManager.Instance.rateLevels[i] == currentlevel) && (!AdsManager.Instance.IsRated))
                {
                    Invoke("ShowRatePoup", 3f);
                    invokeadcalled = true;
                    break;
                }
            }
        }
        if (!invokeadcalled)
        {
            MoveToGame();
        }


    }

    /// <summary>
    /// Same selection as OnNextClick but with a 0.5 s popup delay; both reload the same recorded
    /// level.
    /// </summary>
    public void OnRetryClick()
    {
        int currentlevel = GetLCCount();
        bool invokeadcalled = false;

        if (AdsManager.Instance)
        {
            for (int i = 0; i < AdsManager.Instance.shareLevels.Count; i++)
            {
                if (AdsManager.Instance.shareLevels[i] == currentlevel)
                {
                    Invoke("ShowSharePopup", 0.5f);
                    invokeadcalled = true;
                    break;
                }
                else if ((AdsManager.Instance.rateLevels[i] == currentlevel) && (!AdsManager.Instance.IsRated))
                {
                    Invoke("ShowRatePoup", 0.5f);
                    invokeadcalled = true;
                    break;
                }
            }
        }

        if (!invokeadcalled)
        {
            MoveToGame();
        }
        
    }

    /// <summary>
    /// Reloads the scene recorded in Start after clearing the replay flag and the stunt flag.
    /// </summary>
    void MoveToGame()
    {
        GameManager.replay = false;
        ResetVars();
        SceneManager.LoadScene(Menu.loadedlevelname);
    }

    public void ShowMoreGames()
    {
        AdsManager.Instance.ShowMoreGames();
    }
    /// <summary>
    /// The lock is set when the video is requested, not when it finishes.
    /// </summary>
    public void Reward2X()
    {
        AdsManager.Instance.ShowRewardedVideo(RewardType.DoubleReward);
        _isplayed = true;
    }

    public void FreeCashClick()
    {
        AdsManager.Instance.ShowRewardedVideo(RewardType.Coins);
    }

    public void OnShareClick()
    {
        FacebookHandler.Instance.Share();
    }

    public void OnCashClick()
    {
        ShowShopPage();
    }

    /// <summary>
    /// Closes both the store and shop pages together.
    /// </summary>
    public void OnStoreClose()
    {
        storepage.SetActive(false);
        CloseShopPage();
    }

    /// <summary>
    /// Product indices 0 and 1 are no-ads and unlock-all, and pack n uses index n+1. This matches
    /// the productIds entries that ShowShopPage reads for the price labels.
    /// </summary>
    public void NoAdsClick()
    {
        Purchaser.Instance.BuyProductID(0);
    }

    public void Onunlockallclick()
    {
        Purchaser.Instance.BuyProductID(1);
    }

    public void BuyPack1()
    {
        Purchaser.Instance.BuyProductID(2);
    }

    public void BuyPack2()
    {
        Purchaser.Instance.BuyProductID(3);
    }

    public void BuyPack3()
    {
        Purchaser.Instance.BuyProductID(4);
    }

    public void BuyPack4()
    {
        Purchaser.Instance.BuyProductID(5);
    }

    public void BuyPack5()
    {
        Purchaser.Instance.BuyProductID(6);
    }

    public void CloseShopPage()
    {
        shoppage.SetActive(false);
    }

    /// <summary>
    /// Each label shows the text saved in PlayerPrefs under that product's id, or "BUY" when
    /// nothing is stored.
    /// </summary>
    public void ShowShopPage()
    {
        shoppage.SetActive(true);
        pack1amt.text = PlayerPrefs.GetString(AdsManager.Instance.productIds[2].id, "BUY");
        pack2amt.text = PlayerPrefs.GetString(AdsManager.Instance.productIds[3].id, "BUY");
        pack3amt.text = PlayerPrefs.GetString(AdsManager.Instance.productIds[4].id, "BUY");
        pack4amt.text = PlayerPrefs.GetString(AdsManager.Instance.productIds[5].id, "BUY");
        pack5amt.text = PlayerPrefs.GetString(AdsManager.Instance.productIds[6].id, "BUY");

    }

    public void OnTweeterShareClick()
    {
        // EscapeDataString percent-encodes the message so spaces and symbols survive in the query.
        // Setting SharedTwitter to 1 on open is what PurchaseChecr checks before letting vehicle
        // C2 be driven.
        Application.OpenURL("https://twitter.com/intent/tweet?text=" + System.Uri.EscapeDataString(AdsManager.Instance.shareMessage));
        PlayerPrefs.SetInt("SharedTwitter", 1);
    }

    public void OnWhatsappShareClick()
    {
        // Unlike the tweet path, this sets no PlayerPrefs flag.
        Application.OpenURL("whatsapp://send?text=" + System.Uri.EscapeDataString(AdsManager.Instance.shareMessage));
    }

    /// <summary>
    /// Called repeatedly from ShowLCPage; punches three buttons in sequence at delays of 0, 0.2 and
    /// 0.3 seconds.
    /// </summary>
    public void AnimateUnlockAllVehicles()
    {
        iTween.PunchScale(unlockAllVehicles, iTween.Hash("X", 0.2f, "y", 0.2f, "time", 0.5f));
        iTween.PunchScale(nxtbtns, iTween.Hash("X", 0.2f, "y", 0.2f, "time", 0.5f, "delay", 0.2f));
        iTween.PunchScale(TryMoreBtn, iTween.Hash("X", 0.25f, "y", 0.25f, "time", 0.5f, "delay", 0.3f));
    }

    /// <summary>
    /// Toggle: timeScale 0 freezes physics and time-scaled updates while the pause page is up, and
    /// 1 resumes them.
    /// </summary>
    public void OnPauseClick()
    {
        if (!pausePage.activeInHierarchy)
        {
            pausePage.SetActive(true);
            Time.timeScale = 0f;
        }
        else
        {
            pausePage.SetActive(false);
            Time.timeScale = 1f;
        }
    }

    /// <summary>
    /// Unconditional close, unlike the toggle in OnPauseClick.
    /// </summary>
    public void pauseClose()
    {
        pausePage.SetActive(false);
        Time.timeScale = 1f;
    }

    public void OnLCMoreGamesClick()
    {
        AdsManager.Instance.ShowMoreGames();
    }

    public void OnLCLikeClick()
    {
        Application.OpenURL("https://www.facebook.com/examplestudio/");
    }

    /// <summary>
    /// Restores normal time before reloading, since timeScale carries over into the reloaded scene.
    /// </summary>
    public void pauseRetry()
    {
        Time.timeScale = 1f;
        ResetVars();
        SceneManager.LoadScene(SceneManager.GetActiveScene().name);
    }

    public void pausemoregames()
    {
        AdsManager.Instance.ShowMoreGames();
    }
}
