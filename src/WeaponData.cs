using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// One weapon skin: it can be bought once the campaign reaches levelCondition.
/// </summary>
public class Weapon
{
    public string skinName;
    public Sprite icon;
    public float scaler;
    public int star;
    public int levelCondition;
    public int buyCost;
}

/// <summary>
/// The weapon skins, loaded from Data/WeaponData.json.
/// </summary>
public class WeaponData : ScriptableObject
{
    public List<Weapon> weaponDatas;
}
