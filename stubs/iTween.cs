// Stand-in for the iTween animation library. No frames are drawn here, so the tweens do nothing.
using System.Collections;
using UnityEngine;

public class iTween
{
    public enum EaseType
    {
        easeInOutBounce, easeOutBack, easeOutBounce, easeInOutExpo
    }

    public enum LoopType
    {
        loop
    }

    public static Hashtable Hash(params object[] args)
    {
        Hashtable hash = new Hashtable();
        // An odd argument count throws here, where iTween logs an error and returns null.
        for (int i = 0; i < args.Length; i += 2)
        {
            hash[args[i]] = args[i + 1];
        }
        return hash;
    }

    public static void ScaleFrom(GameObject target, Hashtable args)
    {
    }

    public static void MoveFrom(GameObject target, Hashtable args)
    {
    }

    public static void ScaleTo(GameObject target, Hashtable args)
    {
    }

    public static void MoveTo(GameObject target, Hashtable args)
    {
    }

    public static void RotateTo(GameObject target, Hashtable args)
    {
    }

    public static void PunchScale(GameObject target, Hashtable args)
    {
    }
}
