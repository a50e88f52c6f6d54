// Stand-in for the in-app store (IAPManager): a store with no products. It opens its pack or gem
// page; nothing can be bought there and no gem is ever given.
using UnityEngine;

public class IAPManager : MonoBehaviour
{
    public static IAPManager ins;
    public GameObject packPage;
    public GameObject gemPage;

    private void Awake()
    {
        ins = this;
    }

    public void ShowPackShop()
    {
        gemPage.SetActive(false);
        packPage.SetActive(true);
    }

    public void ShowGemShop()
    {
        packPage.SetActive(false);
        gemPage.SetActive(true);
    }
}
