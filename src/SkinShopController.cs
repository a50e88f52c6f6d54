/*
 * Fills the skin shop with one SkinItem per Weapon in weaponData. The cells are instantiated on
 * the first enable, and later SetupWeapon is run again on the same cells. That refresh happens on
 * every later enable and on each OnBuySkin event, so lock states follow the latest campaign
 * progress.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DemoObserver;
using UnityEngine;
using UnityEngine.UI;
using Object = UnityEngine.Object;
using Random = UnityEngine.Random;

public class SkinShopController : MonoBehaviour
{
    /// <summary>
    /// Reassigned on every enable, so it points at the most recently enabled instance.
    /// </summary>
    public static SkinShopController ins;
    public WeaponData weaponData;
    public RectTransform content;
    public GameObject SkinItem;
    private Action<object> A_BuyItem;
    public ScrollViewController scrollController;
    public ScrollRect scroll;
    private List<SkinItem> items;

    private void OnEnable()
    {
        ins = this;
        if (A_BuyItem == null)
        {
            A_BuyItem = BuyItem;
            this.RegisterListener(EventID.OnBuySkin, A_BuyItem);
        }

        // items is null only on the first enable, so cells are created once; later enables refresh
        // them with the current campaign progress.
        if (items == null)
        {
            items = new List<SkinItem>();
            ShowWeaponShop();
        }
        else
        {
            ReshowSkinShop();
        }
    }

    private void BuyItem(object obj)
    {
        ReshowSkinShop();
    }

    public void ShowWeaponShop()
    {
        List<Weapon> skins = weaponData.weaponDatas;
       scrollController.SetUpNewItems(skins.Count);
       // Scrolls back to the start before the new cells are added.
       scroll.horizontalNormalizedPosition = 0f;
        for (int i = 0; i < skins.Count; i++)
        {
            
            var cell = GameObject.Instantiate(SkinItem,content);
            var item = cell.GetComponent<SkinItem>();
            item.SetupWeapon(skins[i],i);
            items.Add(item);
        }
    }

    /// <summary>
    /// Relies on items holding one cell per weapon in the same order as weaponDatas, as
    /// ShowWeaponShop builds it.
    /// </summary>
    public void ReshowSkinShop()
    {
        List<Weapon> skins = weaponData.weaponDatas;
        for (int i = 0; i < skins.Count; i++)
        {
            items[i].SetupWeapon(skins[i],i);
        }
    }
}
