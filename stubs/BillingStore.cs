// Stand-in for the app store's billing service. It can't be reached here: it offers no prices
// and every purchase answers unpaid; only a test's own call sets paid.
using UnityEngine;

public static class BillingStore
{
    public static bool paid;

    public static bool Buy(string productId)
    {
        Debug.Log("billing: " + productId + (paid ? " paid" : " not paid"));
        return paid;
    }
}
