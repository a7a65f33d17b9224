using System;
using UnityEngine;

/// <summary>
/// Works out the daily bonus streak and shows its popup once a day. Menu reads obj in its own
/// Awake, so this one must wake first.
/// </summary>
public class DailyBonusManager : MonoBehaviour
{
    public static DailyBonusManager obj;
    public bool dailyBonusON;
    public GameObject dailyBonusPopup;
    public GameObject LanguageChangeBtn;
    public int day;

    void Awake()
    {
        obj = this;
        string today = DateTime.Today.ToString("yyyy-MM-dd");
        string lastbonus = PlayerPrefs.GetString("DailyBonusDate", string.Empty);
        if (lastbonus == today)
        {
            dailyBonusPopup.SetActive(false);
            return;
        }
        // The day after the last bonus goes on with the streak; a first run or a missed day
        // starts it again.
        if (lastbonus == DateTime.Today.AddDays(-1).ToString("yyyy-MM-dd"))
        {
            day = PlayerPrefs.GetInt("DailyBonusDay", 0) + 1;
        }
        else
        {
            day = 1;
        }
        PlayerPrefs.SetString("DailyBonusDate", today);
        PlayerPrefs.SetInt("DailyBonusDay", day);
        dailyBonusON = true;
        dailyBonusPopup.SetActive(true);
        LanguageChangeBtn.SetActive(false);
    }
}
