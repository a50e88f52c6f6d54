using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// One shop item: index is its position in ItemData.data; each upgrade array holds ten steps.
/// </summary>
public class Item
{
    public string itemName;
    public ItemType type;
    public int index;
    public int star;
    public Sprite icon;
    public int[] upgradeCost;
    public float[] upgradeAttack;
    public float[] upgradeCritRate;
    public float[] upgradeCritDamage;
    public float[] upgradeHealth;
}

/// <summary>
/// The shop's items, loaded from Data/ItemData.json.
/// </summary>
public class ItemData : ScriptableObject
{
    public List<Item> data;
}
