/*
 * Lists the shop items of one ItemType as pooled cells in a scroll view, ordered by star. Awake
 * builds the list, and Start sizes the scroll view and shows the cells. The list is rebuilt
 * whenever an OnChangeItemShop event carries a new ItemType, which is what the gear tab buttons in
 * ShopManager post.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DemoObserver;
using UnityEngine;
using UnityEngine.UI;


public class ItemShopController : MonoBehaviour
{
    public ItemData itemData;
    public RectTransform content;
    public GameObject item;

    /// <summary>
    /// Kept in a field so the null check in Awake registers the listener only once per instance.
    /// </summary>
    private  Action<object> A_OnChange;

    private List<Item> items;
    public ItemType type;
    public ScrollViewController scroll;
    public ScrollRect scrollRect;

    private void Awake()
    {
        if (A_OnChange == null)
        {
            A_OnChange = OnChange;
            this.RegisterListener(EventID.OnChangeItemShop, A_OnChange);
        }
        // A stable sort: items with equal star keep their order from itemData.data.
        items = itemData.data.Where(s => s.type == type).OrderBy(s=>s.star).ToList();
       
    }

    void Start()
    {
        scroll.SetUpNewItems(items.Count);
        ShowShop();
    }


    void OnChange(object obj)
    {
        scrollRect.horizontalNormalizedPosition = 0f;
        // The event payload must be an ItemType; any other object makes this cast throw an
        // InvalidCastException.
        type = (ItemType) obj;
        items = itemData.data.Where(s => s.type == type).OrderBy(s=>s.star).ToList();
        scroll.SetUpNewItems(items.Count);
        ShowShop();
         
    }

    public void ShowShop()
    {
        ItemPooler.ins.SetInActiveall(PoolType.ShopItem);
        Debug.Log(items.Count);
        for (int i = 0; i < items.Count; i++)
        {
            GameObject cell = ItemPooler.ins.GetObject(PoolType.ShopItem, content);
            UIItem uiItem = cell.GetComponent<UIItem>();
            // The second argument is the item's own index field, not its position in the filtered
            // list.
            uiItem.SetUp(items[i],items[i].index);
        }
    }
}
