using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The shop's preview of the player holding a weapon skin.
/// </summary>
public class GraphicInventory : MonoBehaviour
{
    public Image weapon;
    public string skinName;

    public void ChangeSkin(int index)
    {
        var skin = GameManager.ins.weaponData.weaponDatas[index];
        weapon.sprite = skin.icon;
        skinName = skin.skinName;
    }
}
