/*
 * A shop cell: SetUp keeps an item and its list position and fills the icon, the name and a box
 * sprite picked by the item's star count; a tap, wired once in Awake, sends the item's type and
 * that position to ShopManager.ShowItemInfor.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shop cell for one item; tapping it opens the item's info.
/// </summary>
public class UIItem : MonoBehaviour
{
    public Image icon;
    public Image box;
    public Text itemName;
    public Button btnItem;
    private Item item;
    private int index;

    private void Awake()
    {
        btnItem.onClick.AddListener(ShowInfor);
    }

    public void SetUp(Item item, int index)
    {
        this.item = item;
        this.index = index;
        icon.sprite = item.icon;
        box.sprite = ShopManager.ins.boxs[item.star];
        itemName.text = item.itemName;
    }

    private void ShowInfor()
    {
        ShopManager.ins.ShowItemInfor(item.type, index, true);
    }
}
