/*
 * Fills one skin cell in the skin shop from a Weapon entry and locks it when campaign progress is
 * too low. A click forwards the cell's index, and whether it can be bought, to
 * ShopManager.ShowSkinInfor.
 */
using UnityEngine;
using UnityEngine.UI;
using Object = UnityEngine.Object;

public class SkinItem : MonoBehaviour
{
    public Image icon;
    public Image box;
    public int index;
    public Image lockIcon;
    public Text conditionText;
    public Button btnShow;

    private bool isCanBuy;
    
    private void Awake()
    {
        btnShow.onClick.AddListener(ShowSkin);
    }

    public void SetupWeapon(Weapon weapon,int index )
    {
        this.index = index;
        this.transform.name = index + "";
        icon.gameObject.SetActive(true);
        icon.sprite = weapon.icon;
            icon.transform.localScale = Vector3.one*weapon.scaler;
        icon.SetNativeSize();
        box.sprite = ShopManager.ins.boxs[weapon.star];
        int condition = weapon.levelCondition;
        int curLevel = GameManager.ins.GetMaxCampaignLevelPass();
        // A skin can be bought when its level condition is at most one past the highest level
        // passed. Example: condition 45 unlocks with 44 passed (45 <= 45) but stays locked with 43
        // passed.
        if (condition <= curLevel+1)
        {
            isCanBuy = true;
            lockIcon.gameObject.SetActive(false);
            conditionText.gameObject.SetActive(false);
        }
        else
        {
            isCanBuy = false;
            lockIcon.gameObject.SetActive(true);
            conditionText.gameObject.SetActive(true);
            // For condition 45 this reads "2 - 5 to unlock".
            conditionText.text = condition/20 +" - "+ condition%20 + " to unlock";
        }
    }

    void ShowSkin()
    {
        ShopManager.ins.ShowSkinInfor(index,isCanBuy);
    }
}
