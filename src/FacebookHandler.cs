using UnityEngine;

/// <summary>
/// Kept across scenes: shares the game on Facebook, the task that C18 waits on.
/// </summary>
public class FacebookHandler : MonoBehaviour
{
    public static FacebookHandler Instance;

    void Awake()
    {
        Instance = this;
        DontDestroyOnLoad(gameObject);
    }

    public void Share()
    {
        Application.OpenURL("https://www.facebook.com/sharer/sharer.php?u=https%3A%2F%2Fplay.google.com%2Fstore%2Fapps%2Fdetails%3Fid%3Dcom.examplestudio.stunts");
        PlayerPrefs.SetInt("SharedFB", 1);
    }
}
