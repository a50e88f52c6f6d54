/*
 * Holds one armor entry's index and its icon, equip, unlock and lock images.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using Object = UnityEngine.Object;

public class ArmorItem : MonoBehaviour
{
    public Image icon;
    public int index;
    public Image equipIcon;
    public Image unlockIcon;
    public Image lockIcon;

   
}
