/*
 * Rebuilds the inventory skin list from pooled cells: the equipped skin first, then every other
 * skin whose state is not Lock. It runs on each enable and on every OnBuySkin event, which
 * ShopManager posts from its buy and equip paths.
 */
using System;
using System.Collections.Generic;
using DemoObserver;
using UnityEngine;

public class SkinIventoryController : MonoBehaviour
{
    public WeaponData data;
    public GameObject prefab;
    public RectTransform content;
    /// <summary>
    /// Null only until the first enable, so the OnBuySkin listener is registered once even though
    /// OnEnable runs many times.
    /// </summary>
    private Action<object> A_BuyItem;

    private void OnEnable()
    {
        if (A_BuyItem == null)
        {
            A_BuyItem = (param) =>
            {
                ShowSkin();
            };
            this.RegisterListener(EventID.OnBuySkin, A_BuyItem);
        }
        ShowSkin();
    }

    private void Awake()
    {
    }

    void ShowSkin()
    {
        ItemPooler.ins.SetInActiveall(PoolType.InvenSkin);
        List<SkinInfor> skinInfors = GameManager.ins.skinInfors;
        int skinIndex = GameManager.ins.GetSkinIndex();
        // The stored skin index and list position i both index skinInfors and data.weaponDatas, so
        // the two lists must stay in the same order.
        SkinInfor skinData = skinInfors[skinIndex];
        GameObject cell = ItemPooler.ins.GetObject(PoolType.InvenSkin,content);
        SkinItemInven equippedItem = cell.GetComponent<SkinItemInven>();
        equippedItem.SetUp(data.weaponDatas[skinIndex],skinIndex, true);
        for (int i = 0; i < skinInfors.Count; i++)
        {
            // Skipping skinIndex stops the equipped skin, already placed first, from appearing
            // twice.
            if (i == skinIndex || skinInfors[i].state == EquipmentState.Lock)
            {
                continue;
            }
            GameObject otherCell = ItemPooler.ins.GetObject(PoolType.InvenSkin,content);
            SkinItemInven item = otherCell.GetComponent<SkinItemInven>();
            item.SetUp(data.weaponDatas[i],i,false);
        }
    }
}
