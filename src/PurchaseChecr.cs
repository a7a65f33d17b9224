/*
 * Keeps a vehicle panel's buttons in step with the lock state of the vehicle named by the static
 * vname. A locked vehicle shows the lock set with its cost, required video count and the player's
 * cash. An unlocked vehicle shows the drive button, except C18, C2, C12 and C5, which first show a
 * task button until their PlayerPrefs flag is nonzero. CheckLock reruns on enable, half a second
 * after focus changes, and after a successful cash purchase.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class PurchaseChecr : MonoBehaviour
{

    /// <summary>
    /// Must be set before the panel is enabled, because OnEnable checks it immediately.
    /// </summary>
    public static string vname;

    public GameObject drivebutton;
    public GameObject Lockset;

    public GameObject sharebtn, twitterSharebtn, SubYoutubebtn, FollowInsta;
    public Text vehiclecost;
    public Text videocount;
    public Text totalcash;

    public static PurchaseChecr obj;
    // Use this for initialization
    void Start()
    {
        obj = this;

    }

    void OnEnable()
    {
        CheckLock();

    }

    void OnApplicationFocus()
    {
        Invoke("CheckLock", 0.5f);
    }

    /// <summary>
    /// Maps C18 to SharedFB and sharebtn, C2 to SharedTwitter, C12 to SubYoutube and C5 to
    /// FollowInsta. Each unlocked branch turns on exactly one of the five buttons. For example, C2
    /// with SharedTwitter 0 shows only the tweet button; once the flag is 1, the next check shows
    /// the drive button.
    /// </summary>
    void CheckLock()
    {
        if (GameManager.IsVUnLocked(vname))
        {
            Lockset.SetActive(false);
            if (vname == "C18")
            {
                if (PlayerPrefs.GetInt("SharedFB") == 0)
                {
                    sharebtn.SetActive(true);
                    drivebutton.SetActive(false);

                    twitterSharebtn.SetActive(false);
                    SubYoutubebtn.SetActive(false);
                    FollowInsta.SetActive(false);

                }
                else
                {
                    drivebutton.SetActive(true);
                    sharebtn.SetActive(false);

                    twitterSharebtn.SetActive(false);
                    SubYoutubebtn.SetActive(false);
                    FollowInsta.SetActive(false);

                }
            }
            else if (vname == "C2")
            {
                if (PlayerPrefs.GetInt("SharedTwitter") == 0)
                {
                    twitterSharebtn.SetActive(true);
                    drivebutton.SetActive(false);

                    sharebtn.SetActive(false);
                    SubYoutubebtn.SetActive(false);
                    FollowInsta.SetActive(false);

                }
                else
                {
                    drivebutton.SetActive(true);
                    twitterSharebtn.SetActive(false);

                    sharebtn.SetActive(false);
                    SubYoutubebtn.SetActive(false);
                    FollowInsta.SetActive(false);

                }
            }
            else if (vname == "C12")
            {
                if (PlayerPrefs.GetInt("SubYoutube") == 0)
                {
                    SubYoutubebtn.SetActive(true);
                    drivebutton.SetActive(false);

                    sharebtn.SetActive(false);
                    twitterSharebtn.SetActive(false);
                    FollowInsta.SetActive(false);

                }
                else
                {
                    drivebutton.SetActive(true);
                    SubYoutubebtn.SetActive(false);

                    sharebtn.SetActive(false);
                    twitterSharebtn.SetActive(false);
                    FollowInsta.SetActive(false);

                }
            }
            else if (vname == "C5")
            {
                if (PlayerPrefs.GetInt("FollowInsta") == 0)
                {
                    FollowInsta.SetActive(true);

                    drivebutton.SetActive(false);

                    sharebtn.SetActive(false);
                    twitterSharebtn.SetActive(false);
                    SubYoutubebtn.SetActive(false);


                }
                else
                {
                    FollowInsta.SetActive(false);
                    drivebutton.SetActive(true);

                    sharebtn.SetActive(false);
                    twitterSharebtn.SetActive(false);
                    SubYoutubebtn.SetActive(false);

                }
            }
            else
            {
                drivebutton.SetActive(true);
                sharebtn.SetActive(false);
                FollowInsta.SetActive(false);

                twitterSharebtn.SetActive(false);
                SubYoutubebtn.SetActive(false);


            }
        }
        else
        {
            // Locked case: every action button is hidden and the purchase labels are filled
            // instead.
            Lockset.SetActive(true);
            drivebutton.SetActive(false);
            sharebtn.SetActive(false);
            FollowInsta.SetActive(false);

            twitterSharebtn.SetActive(false);
            SubYoutubebtn.SetActive(false);

            vehiclecost.text = GameManager.GetCost(vname).ToString();
            videocount.text = GameManager.GetVideoCount(vname).ToString();
            totalcash.text = GameManager.GetAvailableCash().ToString();
        }
    }

    /// <summary>
    /// Affordable when cash is at least the cost. With 1000 cash and a cost of 800, the vehicle
    /// unlocks, 800 is deducted leaving 200, and the panel refreshes; equal cash also succeeds.
    /// </summary>
    public void OnBuyClick()
    {
        if (GameManager.GetAvailableCash() >= GameManager.GetCost(vname))
        {
            GameManager.UnLockVehicle(vname);
            GameManager.DeductCash(GameManager.GetCost(vname));
            CheckLock();
        }
        else
        {
            AdsManager.Instance.ShowToast("Not Enough Cash!");
        }
    }

    public void OnWatchVidClick()
    {
        // The panel rechecks the lock half a second after focus changes, which covers returning
        // from the video.
        AdsManager.Instance.ShowRewardedVideo(RewardType.Unlock);
    }

}
