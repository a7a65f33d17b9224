using UnityEngine;

/// <summary>
/// Kept across scenes: buys the products of AdsManager.productIds through the store and grants
/// them once paid.
/// </summary>
public class Purchaser : MonoBehaviour
{
    public static Purchaser Instance;

    // Cash of the packs at product indexes 2–6.
    public int[] packCash = { 5000, 10000, 25000, 50000, 100000 };

    void Awake()
    {
        Instance = this;
        DontDestroyOnLoad(gameObject);
    }

    public void BuyProductID(int index)
    {
        if (!BillingStore.Buy(AdsManager.Instance.productIds[index].id))
        {
            AdsManager.Instance.ShowToast("Purchase Failed");
            return;
        }

        if (index == 0)
        {
            PlayerPrefs.SetInt("RemoveAds", 1);
        }
        else if (index == 1)
        {
            GameManager.UnLockAllVehicles();
        }
        else
        {
            GameManager.AddCash(packCash[index - 2]);
        }
        AdsManager.Instance.ShowToast("Purchase Successful");
    }
}
