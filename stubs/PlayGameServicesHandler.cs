// Stand-in for Google Play Games sign-in, leaderboards and achievements: the service can't be
// reached here, so each button says so.
using UnityEngine;

public class PlayGameServicesHandler
{
    public static PlayGameServicesHandler Instance = new PlayGameServicesHandler();

    public void PlayGamesButtonClick()
    {
        Debug.Log("Play Games sign-in is not available here");
    }

    public void ShowLeaderBoard(string id)
    {
        Debug.Log("Play Games leaderboards are not available here");
    }

    public void ShowAcheivements()
    {
        Debug.Log("Play Games achievements are not available here");
    }
}
