using UnityEngine;

/// <summary>
/// Saved game state: the cash and the vehicles, named C1, C2, ... by their number.
/// </summary>
public static class GameManager
{
    public static bool replay;

    /// <summary>
    /// Unlocked from the start; all but C1 still wait on a social task in PurchaseChecr.
    /// </summary>
    static string[] _freevehicles = { "C1", "C2", "C5", "C12", "C18" };

    public static int GetAvailableCash()
    {
        return PlayerPrefs.GetInt("UltraRampAvailCash", 0);
    }

    public static void AddCash(int cash)
    {
        PlayerPrefs.SetInt("UltraRampAvailCash", GetAvailableCash() + cash);
    }

    public static void DeductCash(int cash)
    {
        PlayerPrefs.SetInt("UltraRampAvailCash", GetAvailableCash() - cash);
    }

    public static bool IsVUnLocked(string vname)
    {
        if (PlayerPrefs.GetInt("UnlockAllVehicles", 0) == 1)
        {
            return true;
        }
        int unlocked = System.Array.IndexOf(_freevehicles, vname) >= 0 ? 1 : 0;
        return PlayerPrefs.GetInt(vname + "Unlocked", unlocked) == 1;
    }

    public static void UnLockVehicle(string vname)
    {
        PlayerPrefs.SetInt(vname + "Unlocked", 1);
    }

    public static void UnLockAllVehicles()
    {
        PlayerPrefs.SetInt("UnlockAllVehicles", 1);
    }

    /// <summary>
    /// Fixed per vehicle: 1000 times its number, unlocked or not.
    /// </summary>
    public static int GetCost(string vname)
    {
        return 1000 * VehicleNumber(vname);
    }

    /// <summary>
    /// Videos still to watch; at first as many as the vehicle's number.
    /// </summary>
    public static int GetVideoCount(string vname)
    {
        return PlayerPrefs.GetInt(vname + "Videos", VehicleNumber(vname));
    }

    public static void VideoWatched(string vname)
    {
        int count = GetVideoCount(vname) - 1;
        PlayerPrefs.SetInt(vname + "Videos", count);
        if (count <= 0)
        {
            UnLockVehicle(vname);
        }
    }

    static int VehicleNumber(string vname)
    {
        return int.Parse(vname.Substring(1));
    }
}
