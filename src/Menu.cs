/*
 * Runs the main menu scene. Awake hides the sub-pages, applies the saved audio setting and seeds
 * four social-task flags to 0 if absent. It shows the animated menu only when DailyBonusManager
 * has no bonus pending; otherwise ClaimButtonClick grants that day's coins and then calls
 * ShowMenu. Button handlers swap which page is active, scale store and help in from zero, start
 * purchases, and load the game scenes. The sound toggle is stored under UltraRampAudioSet and
 * applied through AudioListener.volume.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class Menu : MonoBehaviour
{
    public GameObject cam;
    public Image ScreenShot;
    public GameObject title;
    public GameObject moregames;
    public GameObject settings;
    public GameObject startgame;
    public GameObject storebtn;
    public GameObject helpbtn;

    public GameObject mpage;
    public GameObject setpage;
    public GameObject storepage;
    public GameObject storeblackbg;
    public GameObject loading;
    public GameObject helppage;
    public GameObject helpblackbg;
    public GameObject ThemeSelection;
    public GameObject LocalizationDropDownBtn;
    public Text noadscosttext;
    public Text unlockallcosttext;
    public Text audiotxt;
    /// <summary>
    /// Written by LevelComplete.Start with the active level's scene name so that level can be
    /// reloaded later.
    /// </summary>
    public static string loadedlevelname;
    public GameObject DailyBonuspopup;
    public static Menu obj;
    public Image sound;
    public Sprite soundON, soundOFF;
    /// <summary>
    /// Indexed by day minus one; days 7 and above all use the last entry.
    /// </summary>
    public int[] dailyCoins = new int[7];
    /// <summary>
    /// 1 means sound on and 0 means off; re-read from PlayerPrefs in Awake and SoundSpriteUpdate.
    /// </summary>
    static int _audiovol = 1;
    // Use this for initialization
    void Awake()
    {
        _audiovol = PlayerPrefs.GetInt("UltraRampAudioSet", 1);
        setpage.SetActive(false);
        storepage.SetActive(false);
        loading.SetActive(false);
        // Relies on DailyBonusManager.obj already being assigned when this Awake runs; with a
        // bonus pending, the menu waits for ClaimButtonClick.
        if (!DailyBonusManager.obj.dailyBonusON)
        {
            ShowMenu();
        }
        SoundSpriteUpdate();

        // Seeds the flags PurchaseChecr reads; 0 means the task is still required before the
        // matching vehicle can be driven.
        if (!PlayerPrefs.HasKey("SharedFB"))
        {
            PlayerPrefs.SetInt("SharedFB", 0);
        }

        if (!PlayerPrefs.HasKey("SharedTwitter"))
        {
            PlayerPrefs.SetInt("SharedTwitter", 0);
        }

        if (!PlayerPrefs.HasKey("FollowInsta"))
        {
            PlayerPrefs.SetInt("FollowInsta", 0);
        }

        if (!PlayerPrefs.HasKey("SubYoutube"))
        {
            PlayerPrefs.SetInt("SubYoutube", 0);
        }
    }

    public void moveCameraAction()
    {
        // Overlapping tweens: an 8 s move and tilt to x 25, then at 3.5 s a 5 s turn to (65, 90),
        // then at 5 s a 12 s move to (720, 900).
        iTween.MoveTo(cam, iTween.Hash("x", 740, "y", 875, "time", 8f));
        iTween.RotateTo(cam, iTween.Hash("x", 25, "time", 8f));
        iTween.RotateTo(cam, iTween.Hash("x", 65, "y", 90, "time", 5f, "delay", 3.5f));
        iTween.MoveTo(cam, iTween.Hash("x", 720, "y", 900, "time", 12f, "delay", 5f));
    }

    public void StoreClick()
    {
        // Prices are filled from PlayerPrefs before the page opens; the parent is activated first
        // because a child stays hidden under an inactive parent.
        noadscosttext.text = PlayerPrefs.GetString(AdsManager.Instance.productIds[0].id, "BUY");
        unlockallcosttext.text = PlayerPrefs.GetString(AdsManager.Instance.productIds[1].id, "BUY");
        storepage.transform.parent.gameObject.SetActive(true);
        mpage.SetActive(false);
        LocalizationDropDownBtn.SetActive(false);
        setpage.SetActive(false);
        storepage.SetActive(true);
        storeblackbg.SetActive(true);
        iTween.ScaleFrom(storepage, iTween.Hash("x", 0, "y", 0, "time", 0.5f));
    }

    public void OnHelpClick()
    {
        helppage.transform.parent.gameObject.SetActive(true);
        helppage.SetActive(true);
        helpblackbg.SetActive(true);
        iTween.ScaleFrom(helppage, iTween.Hash("x", 0, "y", 0, "time", 0.5f));
    }

    void Start()
    {
        // The static handle is set in Start, later than Awake, so it is not yet available to other
        // scripts' Awake calls.
        obj = this;
        if (AdsManager.Instance)
        {
            AdsManager.Instance.SetStatusWithDelay(ReachedPage.Menu, 3f, 0);
        }

    }

    void SetBlinker()
    {
        // Looping punches on the start and more-games buttons, each cycle lasting 2 seconds.
        iTween.PunchScale(startgame, iTween.Hash("x", 0.35f, "y", 0.35f, "looptype", iTween.LoopType.loop, "delay", 1.5f, "time", 2));
        iTween.PunchScale(moregames, iTween.Hash("x", 0.35f, "y", 0.35f, "looptype", iTween.LoopType.loop, "delay", 2f, "time", 2));
    }

    void RestoreImg()
    {
        SetAlpha(title.GetComponent<Image>(), 1);
    }

    /// <summary>
    /// Color is a value type, so the copy is changed and then assigned back to take effect.
    /// </summary>
    void SetAlpha(Image img, float val)
    {
        Color col = img.color;
        col.a = val;
        img.color = col;

    }

    void Update()
    {
        if (Input.GetKeyDown(KeyCode.S))
        {
            print("SSSSS");
        }
    }

    public void OnPlayClick()
    {
        iTween.PunchScale(startgame, iTween.Hash("x", 1.1f, "y", 1.1f, "time", 0.5f));
        iTween.ScaleFrom(ThemeSelection, iTween.Hash("x", 0, "y", 0, "time", 0.5f));

        mpage.SetActive(false);
        LocalizationDropDownBtn.SetActive(false);
        setpage.SetActive(false);
        loading.SetActive(true);
        // The 0.1 s delay lets the loading overlay appear before the scene load begins.
        Invoke("GameScene", 0.1f);

    }

    public void ThemeSelectionOn()
    {
        ThemeSelection.SetActive(true);
    }
    public void GameScene()
    {
        SceneManager.LoadScene("URGameBus");
    }
    public void CityThemeButton()
    {
        loading.SetActive(true);
        // LoadScene completes on a later frame, so the SetActive below still runs in this scene.
        SceneManager.LoadScene("URGameBus");
        ThemeSelection.SetActive(false);
    }
    public void AvatarThemeButton()
    {
        loading.SetActive(true);
        SceneManager.LoadScene("Avatar1");
        ThemeSelection.SetActive(false);
    }

    void StartGame()
    {
        loading.SetActive(true);
        SceneManager.LoadScene("URGameBus");
    }

    public void OnSettingsClick()
    {
        mpage.SetActive(false);
        setpage.SetActive(true);
        LocalizationDropDownBtn.SetActive(false);
        SoundSpriteUpdate();
    }

    /// <summary>
    /// Returns to the main page by hiding every sub-page, including the theme selection if it is
    /// showing.
    /// </summary>
    public void OnHomeClick()
    {
        mpage.SetActive(true);
        LocalizationDropDownBtn.SetActive(true);
        setpage.SetActive(false);
        storeblackbg.SetActive(false);
        storepage.SetActive(false);
        helppage.SetActive(false);
        helpblackbg.SetActive(false);
        if(ThemeSelection.activeInHierarchy)
        {
            ThemeSelection.SetActive(false);
        }
    }

    public void NoAdsClick()
    {
        Purchaser.Instance.BuyProductID(0);
    }

    public void Onunlockallclick()
    {
        Purchaser.Instance.BuyProductID(1);
    }

    public void OnMoreGamesClick()
    {
        AdsManager.Instance.ShowMoreGames();
    }

    /// <summary>
    /// Flips between 1 and 0, saves the result, then reapplies the volume, text and icon.
    /// </summary>
    public void Audio_Click()
    {
        if (_audiovol == 1)
        {
            _audiovol = 0;
        }
        else
        {
            _audiovol = 1;
        }
        PlayerPrefs.SetInt("UltraRampAudioSet", _audiovol);
        SoundSpriteUpdate();
    }


    /// <summary>
    /// Clears the pending bonus and shows the menu before granting coins. For example, day 3 adds
    /// dailyCoins[2] and shows a toast; day 9 adds dailyCoins[6]; a day of 0 or below grants
    /// nothing.
    /// </summary>
    public void ClaimButtonClick()
    {
        DailyBonusManager.obj.dailyBonusON = false;
        DailyBonusManager.obj.dailyBonusPopup.SetActive(false);
        DailyBonusManager.obj.LanguageChangeBtn.SetActive(true);
        ShowMenu();

        if (DailyBonusManager.obj.day == 1)
        {
            GameManager.AddCash(dailyCoins[0]);
            AdsManager.Instance.ShowToast(dailyCoins[0] + " Cash Added Successfully");

        }
        else if (DailyBonusManager.obj.day == 2)
        {
            GameManager.AddCash(dailyCoins[1]);
            AdsManager.Instance.ShowToast(dailyCoins[1] + " Cash Added Successfully");
        }
        else if (DailyBonusManager.obj.day == 3)
        {
            GameManager.AddCash(dailyCoins[2]);
            AdsManager.Instance.ShowToast(dailyCoins[2] + " Cash Added Successfully");
        }
        else if (DailyBonusManager.obj.day == 4)
        {
            GameManager.AddCash(dailyCoins[3]);
            AdsManager.Instance.ShowToast(dailyCoins[3] + " Cash Added Successfully");
        }
        else if (DailyBonusManager.obj.day == 5)
        {
            GameManager.AddCash(dailyCoins[4]);
            AdsManager.Instance.ShowToast(dailyCoins[4] + " Cash Added Successfully");
        }
        else if (DailyBonusManager.obj.day == 6)
        {
            GameManager.AddCash(dailyCoins[5]);
            AdsManager.Instance.ShowToast(dailyCoins[5] + " Cash Added Successfully");
        }
        else if (DailyBonusManager.obj.day >= 7)
        {
            GameManager.AddCash(dailyCoins[6]);
            AdsManager.Instance.ShowToast(dailyCoins[6] + " Cash Added Successfully");
        }


    }


    /// <summary>
    /// Staggered entrance of the title and buttons over about 1.7 s; the blinker starts at 3 s and
    /// the camera fly-through begins immediately.
    /// </summary>
    public void ShowMenu()
    {
        mpage.SetActive(true);

        iTween.ScaleFrom(title, iTween.Hash("x", 0, "y", 0, "time", 0.75f, "easeType", iTween.EaseType.easeInOutBounce, "delay", 1.2f));
        iTween.MoveFrom(settings, iTween.Hash("y", -100, "time", 0.5f, "easeType", iTween.EaseType.easeOutBack, "delay", 1.3f));
        iTween.ScaleFrom(settings, iTween.Hash("x", 0, "y", 0, "time", 0.2f, "easeType", iTween.EaseType.easeOutBounce));
        iTween.MoveFrom(moregames, iTween.Hash("y", -100, "time", 0.5f, "easeType", iTween.EaseType.easeOutBack, "delay", 1.5f));
        iTween.ScaleFrom(moregames, iTween.Hash("x", 0, "y", 0, "time", 0.2f, "easeType", iTween.EaseType.easeOutBounce));
        iTween.MoveFrom(helpbtn, iTween.Hash("y", -100, "time", 0.5f, "easeType", iTween.EaseType.easeOutBack, "delay", 1.7f));
        iTween.ScaleFrom(helpbtn, iTween.Hash("x", 0, "y", 0, "time", 0.2f, "easeType", iTween.EaseType.easeOutBounce));
        iTween.ScaleFrom(startgame, iTween.Hash("x", 0, "y", 0, "time", 0.2f, "easeType", iTween.EaseType.easeOutBounce, "delay", 0.9f));

        iTween.MoveFrom(storebtn, iTween.Hash("y", 1000, "time", 0.5f, "easeType", iTween.EaseType.easeOutBack, "delay", 1.7f));
        iTween.ScaleFrom(storebtn, iTween.Hash("x", 0, "y", 0, "time", 0.2f, "easeType", iTween.EaseType.easeOutBounce));
        iTween.MoveFrom(LocalizationDropDownBtn, iTween.Hash("y", 1000, "time", 0.5f, "easeType", iTween.EaseType.easeOutBack, "delay", 1.7f));

        iTween.ScaleFrom(LocalizationDropDownBtn, iTween.Hash("x", 0, "y", 0, "time", 0.5f, "easeType", iTween.EaseType.easeInOutBounce, "delay", 1.7f));
        Invoke("SetBlinker", 3f);
        moveCameraAction();


    }

    public void MenuFbShare()
    {
        FacebookHandler.Instance.Share();
    }

    /// <summary>
    /// A missing key counts as sound on, since the default read is 1.
    /// </summary>
    public void SoundSpriteUpdate()
    {
        _audiovol = PlayerPrefs.GetInt("UltraRampAudioSet", 1);

        if (_audiovol == 0)
        {
            AudioListener.volume = 0;
            audiotxt.text = "SOUND-OFF";
            sound.sprite = soundOFF;

        }
        else
        {
            AudioListener.volume = 1;
            audiotxt.text = "SOUND-ON";
            sound.sprite = soundON;
        }

    }

    public void GSignIn()
    {
        PlayGameServicesHandler.Instance.PlayGamesButtonClick();
    }

    public void LeadeboardsShow()
    {
        // Passes null as the argument.
        PlayGameServicesHandler.Instance.ShowLeaderBoard(null);
    }

    public void AchivementsShow()
    {
        PlayGameServicesHandler.Instance.ShowAcheivements();
    }
}
