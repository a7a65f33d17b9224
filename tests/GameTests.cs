/*
 * Drives the game end to end: each test boots through Host, feeds it the same text commands a
 * console user would type, then checks the printed lines, the shown state of named objects and the
 * saved PlayerPrefs. PlayerPrefs, the loaded objects, Time.timeScale and the billing flag are all
 * static, which is why parallel runs are disabled and the constructor resets what it can. Within
 * one test, several Run calls share saved prefs, so a later run sees what an earlier one stored.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts the game through the example's boot, from cleared PlayerPrefs kept in the
/// temp folder, and reads what it prints.
/// </summary>
public class GameTests
{
    StringWriter _output = new StringWriter();

    /// <summary>
    /// On Unix-like systems the user-profile folder follows HOME, so the PlayerPrefs file lands in
    /// the temp folder; DeleteAll then empties both the cached dictionary and that file for a fresh
    /// start.
    /// </summary>
    public GameTests()
    {
        Environment.SetEnvironmentVariable("HOME", Path.GetTempPath());
        PlayerPrefs.DeleteAll();
        // A static flag, so a paid test would leak into the next one without this reset.
        BillingStore.paid = false;
        Console.SetOut(_output);
    }

    string Run(params string[] commands)
    {
        // Cleared first so the returned text holds only this run's lines; Boot then rebuilds the
        // kept objects and the Menu scene from scratch.
        _output.GetStringBuilder().Clear();
        Host.Boot();
        foreach (string command in commands)
        {
            Host.Command(command);
        }
        return _output.ToString();
    }

    static bool Shown(string name)
    {
        // Reads activeSelf, not activeInHierarchy, and relies on the stub's Find returning hidden
        // objects; a name missing from the scene throws.
        return GameObject.Find(name).activeSelf;
    }

    static int Count(string text, string line)
    {
        // Compares whole trimmed lines, so a line that only contains the text among other words is
        // not counted.
        return text.Split('\n').Count(l => l.Trim() == line);
    }

    [Fact]
    public void MenuOpensWithSavedSoundAndHoldsAnimationForBonus()
    {
        PlayerPrefs.SetInt("UltraRampAudioSet", 0);
        string output = Run();
        Assert.Contains("audiotxt: SOUND-OFF", output);
        Assert.Equal(0, AudioListener.volume);
        // Expects 0 rather than the -1 default, so the boot must have saved SharedFB.
        Assert.Equal(0, PlayerPrefs.GetInt("SharedFB", -1));
        Assert.Contains("ad: interstitial on Menu", output);
        Assert.True(Shown("dailyBonusPopup"));
        Assert.False(Shown("mpage"));
    }

    [Theory]
    [InlineData(null, 0, "100 Cash Added Successfully")]
    [InlineData(1, 3, "400 Cash Added Successfully")]
    [InlineData(2, 3, "100 Cash Added Successfully")]
    public void DailyBonusPaysByStreakDay(int? daysAgo, int savedDay, string toast)
    {
        // With no saved date the streak starts at day 1; yesterday's date continues it, saved day
        // 3 becoming day 4; a date two days ago resets it to day 1. The toasts are the host's
        // dailyCoins amounts for those days, 100 and 400.
        if (daysAgo != null)
        {
            PlayerPrefs.SetString("DailyBonusDate", DateTime.Today.AddDays(-daysAgo.Value).ToString("yyyy-MM-dd"));
            PlayerPrefs.SetInt("DailyBonusDay", savedDay);
        }
        Assert.Contains(toast, Run("Menu.ClaimButtonClick"));
        // Cash starts at 0 from the cleared prefs, so the balance equals the toast's leading
        // number.
        Assert.Equal(int.Parse(toast.Split(' ')[0]), GameManager.GetAvailableCash());
        Assert.True(Shown("mpage"));
        Assert.False(Shown("dailyBonusPopup"));
    }

    [Fact]
    public void DailyBonusShowsOnceADay()
    {
        Run();
        Assert.True(Shown("dailyBonusPopup"));
        // Prefs survive between runs, so the second boot finds today's date already saved and
        // keeps the popup hidden.
        Run();
        Assert.False(Shown("dailyBonusPopup"));
        Assert.True(Shown("mpage"));
    }

    [Fact]
    public void SettingsToggleSoundAndHomeReturns()
    {
        string output = Run("Menu.OnSettingsClick", "Menu.Audio_Click");
        Assert.True(Shown("setpage"));
        Assert.Contains("audiotxt: SOUND-OFF", output);
        Assert.Equal(0, PlayerPrefs.GetInt("UltraRampAudioSet"));
        // The 0 saved by the first run makes this click switch the sound back on.
        Run("Menu.Audio_Click", "Menu.OnHomeClick");
        Assert.Equal(1, AudioListener.volume);
        Assert.False(Shown("setpage"));
        Assert.True(Shown("mpage"));
    }

    [Fact]
    public void StoreShowsBuyAndUnpaidPurchasesGrantNothing()
    {
        string output = Run("Menu.StoreClick", "Menu.NoAdsClick", "Menu.Onunlockallclick");
        Assert.True(Shown("storepage"));
        Assert.Equal(2, Count(output, "noadscosttext: BUY") + Count(output, "unlockallcosttext: BUY"));
        // BillingStore.paid is false, so each Buy fails and Purchaser toasts once per click,
        // granting nothing; C7 is not a free vehicle and stays locked.
        Assert.Equal(2, Count(output, "Purchase Failed"));
        Assert.False(GameManager.IsVUnLocked("C7"));
        Assert.Equal(0, PlayerPrefs.GetInt("RemoveAds"));
    }

    [Fact]
    public void PaidProductsAreGranted()
    {
        BillingStore.paid = true;
        string output = Run("Menu.NoAdsClick", "Menu.Onunlockallclick", "Menu.OnPlayClick", "LevelComplete.ShowLCPage", "vehicle C7", "LevelComplete.BuyPack3");
        // The paid no-ads purchase saves RemoveAds, so AdsManager skips the level-complete
        // interstitial.
        Assert.DoesNotContain("ad: interstitial on LevelComplete", output);
        Assert.True(Shown("drivebutton"));
        // One completed level pays 800; the pack bought here adds 25000.
        Assert.Equal(800 + 25000, GameManager.GetAvailableCash());
    }

    [Fact]
    public void HelpOpensAndHomeClosesIt()
    {
        Run("Menu.OnHelpClick");
        Assert.True(Shown("helppage"));
        Run("Menu.OnHelpClick", "Menu.OnHomeClick");
        Assert.False(Shown("helppage"));
    }

    [Fact]
    public void PlayLoadsTheGameScenes()
    {
        Assert.Contains("scene URGameBus", Run("Menu.OnPlayClick"));
        Assert.NotNull(GameObject.Find("LevelComplete"));
        string output = Run("Menu.ThemeSelectionOn", "Menu.AvatarThemeButton");
        Assert.Contains("ThemeSelection shown", output);
        Assert.Contains("scene Avatar1", output);
        Assert.Contains("scene URGameBus", Run("Menu.CityThemeButton"));
        Assert.Equal("URGameBus", Menu.loadedlevelname);
    }

    [Fact]
    public void MoreGamesAndFacebookShareOpenTheirPages()
    {
        string output = Run("Menu.OnMoreGamesClick", "Menu.MenuFbShare");
        Assert.Contains("open https://play.google.com/store/apps/developer?id=examplestudio", output);
        Assert.Contains("open https://www.facebook.com/sharer/", output);
        Assert.Equal(1, PlayerPrefs.GetInt("SharedFB"));
    }

    [Fact]
    public void PlayGamesButtonsReachTheSignInStandIn()
    {
        string output = Run("Menu.GSignIn", "Menu.LeadeboardsShow", "Menu.AchivementsShow");
        // Each of the three Play Games stub methods prints one line ending this way.
        Assert.Equal(3, output.Split('\n').Count(l => l.EndsWith("not available here")));
    }

    [Fact]
    public void LevelCompletePaysAndCounts()
    {
        Run("Menu.OnPlayClick");
        RVehicleStarter.obj.mobilecontrols.SetActive(true);
        string output = Run("Menu.OnPlayClick", "LevelComplete.ShowLCPage", "LevelComplete.ShowLCPage");
        // Each ShowLCPage pays 800, so two give 800 then 1600 and the saved completion count
        // reaches 2.
        Assert.Contains("availablecash: 800", output);
        Assert.Contains("availablecash: 1600", output);
        Assert.Contains("ad: interstitial on LevelComplete", output);
        Assert.Contains("BGMusic hidden", output);
        Assert.False(Shown("mobilecontrols"));
        Assert.True(Shown("LCPage"));
        Assert.Equal(2, PlayerPrefs.GetInt("StuntUltraCOunt"));
    }

    [Theory]
    [InlineData(3, false, "sharepopup shown")]
    [InlineData(5, false, "ratepopup shown")]
    [InlineData(15, true, null)]
    [InlineData(1, false, null)]
    public void NextShowsThePopupOfTheCompletionOrReloads(int completions, bool rated, string popup)
    {
        // Saved one short, so this run's ShowLCPage makes the count equal completions: 3 is in
        // shareLevels, 5 in rateLevels, 15 in rateLevels but already rated, 1 in neither.
        PlayerPrefs.SetInt("StuntUltraCOunt", completions - 1);
        PlayerPrefs.SetInt("IsRated", rated ? 1 : 0);
        string output = Run("Menu.OnPlayClick", "LevelComplete.ShowLCPage", "LevelComplete.OnNextClick");
        if (popup != null)
        {
            Assert.Contains(popup, output);
        }
        Assert.DoesNotContain(popup == null ? "popup shown" : "popup hidden", output);
        // Without a popup, OnNextClick reloads the level, adding a second URGameBus line to the
        // one from Play.
        Assert.Equal(popup == null ? 2 : 1, Count(output, "scene URGameBus"));
    }

    [Fact]
    public void PopupButtonsShareOrRateThenReload()
    {
        // Completion 5 is a rate level, so retrying shows the rate popup with its message.
        PlayerPrefs.SetInt("StuntUltraCOunt", 4);
        string output = Run("Menu.OnPlayClick", "LevelComplete.ShowLCPage", "LevelComplete.OnRetryClick");
        Assert.Contains("ratetext: " + AdsManager.Instance.rateMessage, output);
        output = Run("Menu.OnPlayClick", "LevelComplete.OnRateClickOnPopup", "LevelComplete.OnShareClickOnPopup");
        Assert.Contains("open https://play.google.com/store/apps/details?id=com.examplestudio.stunts", output);
        Assert.True(AdsManager.Instance.IsRated);
        Assert.Equal(1, PlayerPrefs.GetInt("SharedFB"));
        // Play, plus one reload after each popup button.
        Assert.Equal(3, Count(output, "scene URGameBus"));
    }

    [Fact]
    public void DoubleRewardAndFreeCash()
    {
        string output = Run("Menu.OnPlayClick", "LevelComplete.ShowLCPage", "LevelComplete.Reward2X", "LevelComplete.OnApplicationFocus");
        // The stub's rewarded video reports watched at once, so Reward2X adds the earned 800
        // again.
        Assert.Contains("availablecash: 1600", output);
        Assert.Contains("doublereward turned off", output);
        Run("Menu.OnPlayClick", "LevelComplete.FreeCashClick");
        // The 1600 saved by the first run stays, and the free-cash video adds freeCash on top.
        Assert.Equal(1600 + AdsManager.Instance.freeCash, GameManager.GetAvailableCash());
    }

    [Fact]
    public void CoinShopShowsBuyAndUnpaidPackGrantsNothing()
    {
        string output = Run("Menu.OnPlayClick", "LevelComplete.OnCashClick", "LevelComplete.BuyPack3");
        Assert.True(Shown("shoppage"));
        Assert.Contains("pack5amt: BUY", output);
        Assert.Contains("Purchase Failed", output);
        // An unpaid pack adds nothing to the 0 balance.
        Assert.Equal(0, GameManager.GetAvailableCash());
        Run("Menu.OnPlayClick", "LevelComplete.OnCashClick", "LevelComplete.OnStoreClose");
        Assert.False(Shown("shoppage"));
    }

    [Fact]
    public void PauseFreezesAndEachWayOutRestoresTime()
    {
        Run("Menu.OnPlayClick", "LevelComplete.OnPauseClick");
        // Time.timeScale is static and survives each new boot, so every later run checks that its
        // way out puts it back to 1.
        Assert.Equal(0, Time.timeScale);
        Assert.True(Shown("pausePage"));
        Run("Menu.OnPlayClick", "LevelComplete.OnPauseClick", "LevelComplete.pauseClose");
        Assert.Equal(1, Time.timeScale);
        Assert.False(Shown("pausePage"));
        EnterStartStunts.startedstunts = true;
        // Two URGameBus lines, from Play and from the retry's reload; the retry also clears the
        // static startedstunts set just before.
        Assert.Equal(2, Count(Run("Menu.OnPlayClick", "LevelComplete.OnPauseClick", "LevelComplete.pauseRetry"), "scene URGameBus"));
        Assert.Equal(1, Time.timeScale);
        Assert.False(EnterStartStunts.startedstunts);
        // Two Menu lines: the boot and the way home.
        Assert.Equal(2, Count(Run("Menu.OnPlayClick", "LevelComplete.OnPauseClick", "LevelComplete.OnHomeClick"), "scene Menu"));
        Assert.Equal(1, Time.timeScale);
    }

    [Fact]
    public void ShareButtonsOpenTheirAddresses()
    {
        string output = Run("Menu.OnPlayClick", "LevelComplete.OnTweeterShareClick", "LevelComplete.OnWhatsappShareClick", "LevelComplete.OnLCLikeClick", "LevelComplete.pausemoregames");
        // The shared links carry the share message percent-escaped.
        string message = Uri.EscapeDataString(AdsManager.Instance.shareMessage);
        Assert.Contains("open https://twitter.com/intent/tweet?text=" + message, output);
        Assert.Contains("open whatsapp://send?text=" + message, output);
        Assert.Contains("open https://www.facebook.com/examplestudio/", output);
        Assert.Contains("open https://play.google.com/store/apps/developer?id=examplestudio", output);
    }

    [Fact]
    public void PanelShowsLockOrDrive()
    {
        string output = Run("Menu.OnPlayClick", "vehicle C7");
        Assert.True(Shown("Lockset"));
        // C7 costs 1000 times 7 and needs 7 videos at first, per GameManager; cash is 0 after the
        // cleared prefs.
        Assert.Contains("vehiclecost: 7000", output);
        Assert.Contains("videocount: 7", output);
        Assert.Contains("totalcash: 0", output);
        Run("Menu.OnPlayClick", "vehicle C1");
        Assert.True(Shown("drivebutton"));
        Assert.False(Shown("Lockset"));
    }

    [Theory]
    [InlineData("C18", "sharebtn")]
    [InlineData("C2", "twitterSharebtn")]
    [InlineData("C5", "FollowInsta")]
    [InlineData("C12", "SubYoutubebtn")]
    public void FreeVehiclesWaitOnTheirSocialTask(string vehicle, string button)
    {
        Run("Menu.OnPlayClick", "vehicle " + vehicle);
        // These four are unlocked by default in GameManager but still wait on their social task,
        // so neither the drive button nor the lock panel shows.
        Assert.True(Shown(button));
        Assert.False(Shown("drivebutton"));
        Assert.False(Shown("Lockset"));
    }

    [Fact]
    public void SharingUnlocksC18AndC2OnFocus()
    {
        Run("Menu.OnPlayClick", "vehicle C18", "LevelComplete.OnShareClick", "PurchaseChecr.OnApplicationFocus");
        Assert.True(Shown("drivebutton"));
        Assert.False(Shown("sharebtn"));
        Run("Menu.OnPlayClick", "vehicle C2", "LevelComplete.OnTweeterShareClick", "PurchaseChecr.OnApplicationFocus");
        Assert.True(Shown("drivebutton"));
        Assert.False(Shown("twitterSharebtn"));
    }

    [Fact]
    public void BuyNeedsEnoughCashThenUnlocksAndDeducts()
    {
        string output = Run("Menu.OnPlayClick", "vehicle C7", "PurchaseChecr.OnBuyClick");
        Assert.Contains("Not Enough Cash!", output);
        Assert.True(Shown("Lockset"));
        // Nine completions at 800 each give 7200, enough for C7's 7000, leaving 200.
        Run(new[] { "Menu.OnPlayClick" }.Concat(Enumerable.Repeat("LevelComplete.ShowLCPage", 9)).Concat(new[] { "vehicle C7", "PurchaseChecr.OnBuyClick" }).ToArray());
        Assert.True(Shown("drivebutton"));
        Assert.Equal(7200 - 7000, GameManager.GetAvailableCash());
    }

    [Fact]
    public void WatchingAllVideosUnlocks()
    {
        // C3 starts with 3 videos; one watched leaves 2, and the second run's two more reach 0,
        // which unlocks it in GameManager.
        string output = Run("Menu.OnPlayClick", "vehicle C3", "PurchaseChecr.OnWatchVidClick", "PurchaseChecr.OnApplicationFocus");
        Assert.Contains("videocount: 2", output);
        Run("Menu.OnPlayClick", "vehicle C3", "PurchaseChecr.OnWatchVidClick", "PurchaseChecr.OnWatchVidClick", "PurchaseChecr.OnApplicationFocus");
        Assert.True(Shown("drivebutton"));
    }
}
