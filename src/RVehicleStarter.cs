using UnityEngine;

/// <summary>
/// Starts the player's vehicle; holds the on-screen driving controls.
/// </summary>
public class RVehicleStarter : MonoBehaviour
{
    public static RVehicleStarter obj;
    public GameObject mobilecontrols;

    void Awake()
    {
        obj = this;
    }
}
