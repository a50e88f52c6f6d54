/*
 * Shows one skin in the inventory list, with a cyan background when it is the equipped one, and
 * counts quick repeated clicks.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using DemoObserver;
using UnityEngine;
using UnityEngine.UI;
using Object = UnityEngine.Object;

public class SkinItemInven : MonoBehaviour
{
    public Image icon;
    public Image backGround;
    public int curIndex;
    private int clickCount = 0;

    internal void SetUp(Weapon weapon,int index,bool isEquip,bool isSkin = false)
    {
        curIndex = index;
        icon.sprite = weapon.icon;
        icon.transform.localScale = Vector3.one*weapon.scaler;
        icon.SetNativeSize();
        if (isEquip)
        {
            // Only the equipped skin is tinted; a reused pooled cell goes back to white.
            backGround.color = Color.cyan;
        }
        else
        {
            backGround.color = Color.white;
        }

    }

    public void ShowInfor()
    {
        StartCoroutine(Count());
    }

    /// <summary>
    /// Each click adds one, and the count returns to 0 on the second click or 0.3 seconds after any
    /// click. Each coroutine resets the count independently, so a click's count can be cleared
    /// early by an earlier click's timer.
    /// </summary>
    private IEnumerator Count()
    {

        clickCount = clickCount + 1;
        if (clickCount >= 2)
        {
            clickCount = 0;
        }
        yield return new WaitForSeconds(.3f);
        clickCount = 0;
    }
}
