using UnityEngine;

/// <summary>
/// Marks that the stunts of the level have started.
/// </summary>
public class EnterStartStunts : MonoBehaviour
{
    public static bool startedstunts;
}
