/*
 * Runs the shop screen as one shared instance. Tab buttons switch between the skin panel and the
 * item panel; the gear tabs also post OnChangeItemShop with the ItemType that ItemShopController
 * uses to refill its list. Tapping a cell calls ShowItemInfor or ShowSkinInfor, which store the
 * selected type and index in fields that the buy and equip methods read later, so a purchase acts
 * on whatever was shown last. Purchases check and deduct coins or gems through GameManager, save
 * the updated item or skin lists there, and post OnBuyItem, OnBuySkin and OnWeaponSkinChange so
 * other views redraw.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using DemoObserver;
using UnityEngine.UI;
using Object = UnityEngine.Object;

public class ShopManager : MonoBehaviour
{
    /// <summary>
    /// Set in Awake; SkinItem reads boxs and calls ShowSkinInfor through this reference.
    /// </summary>
    public static ShopManager ins;
    [Header("Shop GameObject")] public GameObject skinShop;
    [Header("Shop GameObject")] public GameObject itemShop;

    [Header("Data")] public WeaponData skinData;
    /// <summary>
    /// Index into GameManager.ins.itemData.data of the item last opened in ShowItemInfor;
    /// BuyItemCoin buys this item.
    /// </summary>
    public int curItemIndex;
    /// <summary>
    /// Skin last opened in ShowSkinInfor; BuySkinCoin, BuySkinGem and Equip_Skin all act on it.
    /// </summary>
    public int curSkinIndex;
    public ShopTabType type;
    /// <summary>
    /// Category of the item last shown; BuyItemCoin uses it to choose which equipped slot to check
    /// and which ItemType to post.
    /// </summary>
    private ItemType itemType;
    /// <summary>
    /// Frame sprites indexed by an item's or weapon's star value, so it needs an entry for every
    /// star value in the data.
    /// </summary>
    public List<Sprite> boxs;

    public Button showWeaponbtn;
    public Button showRingBtn;
    public Button showHelmetbtn;
    public Button showArmorBtn;
    public Button showBootBtn;
    public Button showSkinBtn;

    public Image titleIcon;
    public Sprite weaponIcon;
    public Sprite skinIcon;
    public Sprite helmetIcon;
    public Sprite ringIcon;
    public Sprite armorIcon;
    public Sprite bootIcon;

    public GameObject packShop;
    public GameObject normalShop;

    [Header("Item Infor")] public GameObject itemInfor;
    public Button buyItemCoinBtn;

    [Header("Item Shop Infor")] public Text itemName;
    public Image boxItem;
    public Image itemIcon;
    public Text line1Infor;
    public Text line2Infor;

    public Text costText;

    public Button buySkinCoinBtn;
    public Button buySkinGemBtn;

    public GraphicInventory uiPlayer;

    public Button btnEquip; // for change weapon skin
    
    public Text currentEquip;
    public Text skinNameText;
    public Text skinCostTxt;
    public Text skinGemCostTxt;

    /// <summary>
    /// Wires every button once; because this is Awake and not OnEnable, reopening the shop adds no
    /// duplicate listeners.
    /// </summary>
    private void Awake()
    {
        ins = this;
        buyItemCoinBtn.onClick.AddListener(BuyItemCoin);
        buySkinCoinBtn.onClick.AddListener(BuySkinCoin);
        buySkinGemBtn.onClick.AddListener(BuySkinGem);

        showWeaponbtn.onClick.AddListener(ShowWeaponShop);
        showRingBtn.onClick.AddListener(ShowRingShop);
        showHelmetbtn.onClick.AddListener(ShowHelmetShop);
        showArmorBtn.onClick.AddListener(ShowArmorShop);
        showBootBtn.onClick.AddListener(ShowBootShop);
        showSkinBtn.onClick.AddListener(ShowSkinShop);

        btnEquip.onClick.AddListener(Equip_Skin);
    }
    /// <summary>
    /// Each time the shop opens, it returns to the normal shop on the skin tab.
    /// </summary>
    private void OnEnable()
    {
        packShop.SetActive(false);
        normalShop.SetActive(true);
        ShowSkinShop();
        
    }
    
    /// <summary>
    /// The gear tabs differ only in which button is raised, which title sprite is shown and which
    /// ItemType is posted; the posted value is what makes ItemShopController refilter its list.
    /// </summary>
    public void ShowWeaponShop()
    {
        skinShop.SetActive(false);
        itemShop.SetActive(true);
        ShowWhenPress(showWeaponbtn);
        titleIcon.sprite = weaponIcon;
        titleIcon.SetNativeSize();
        this.PostEvent(EventID.OnChangeItemShop, ItemType.Weapon);   
    }

    /// <summary>
    /// Posts no event, unlike the gear tabs; instead it sets the pooled ShopItem cells inactive
    /// before the skin panel is shown.
    /// </summary>
    public void ShowSkinShop()
    {
        ItemPooler.ins.SetInActiveall(PoolType.ShopItem);
        skinShop.SetActive(true);
        itemShop.SetActive(false);
        titleIcon.sprite = skinIcon;
        titleIcon.SetNativeSize();
        ShowWhenPress(showSkinBtn);
    }
    
    public void ShowArmorShop()
    {
        skinShop.SetActive(false);
        itemShop.SetActive(true);
        ShowWhenPress(showArmorBtn);
        titleIcon.sprite = armorIcon;
        titleIcon.SetNativeSize();

        this.PostEvent(EventID.OnChangeItemShop, ItemType.Armor);
    }

    public void ShowRingShop()
    {
        skinShop.SetActive(false);
        itemShop.SetActive(true);
        ShowWhenPress(showRingBtn);
        titleIcon.sprite = ringIcon;
        titleIcon.SetNativeSize();

        this.PostEvent(EventID.OnChangeItemShop, ItemType.Ring);
    }
    
    public void ShowHelmetShop()
    {
        skinShop.SetActive(false);
        itemShop.SetActive(true);
        ShowWhenPress(showHelmetbtn);
        titleIcon.sprite = helmetIcon;
        titleIcon.SetNativeSize();

        this.PostEvent(EventID.OnChangeItemShop, ItemType.Helmet);
    }
    
    public void ShowBootShop()
    {
        skinShop.SetActive(false);
        itemShop.SetActive(true);
        ShowWhenPress(showBootBtn);
        titleIcon.sprite = bootIcon;
        titleIcon.SetNativeSize();

        this.PostEvent(EventID.OnChangeItemShop, ItemType.Boot);
    }

    /// <summary>
    /// Raised, full-size look for the selected tab: y set to -185 and scale to 1, with x kept as it
    /// was.
    /// </summary>
    void ShowButton(Button btnShow)
    {
        RectTransform rect = btnShow.GetComponent<RectTransform>();
        rect.anchoredPosition = new Vector2(rect.anchoredPosition.x,-185);
        rect.localScale = Vector3.one;
    }   
    /// <summary>
    /// Lowered, smaller look for unselected tabs: y set to -170 and scale to 0.8, with x kept.
    /// </summary>
    void HideButton(Button btnHide)
    {
        RectTransform rect = btnHide.GetComponent<RectTransform>();
        rect.anchoredPosition = new Vector2(rect.anchoredPosition.x,-170);
        rect.localScale = Vector3.one*.8f;
    }
    /// <summary>
    /// All six tabs are lowered first and the chosen one is raised last; btn is one of the six and
    /// would otherwise be lowered again.
    /// </summary>
    void ShowWhenPress(Button btn)
    {
        HideButton(showHelmetbtn);
        HideButton(showWeaponbtn);
        HideButton(showRingBtn);
        HideButton(showArmorBtn);
        HideButton(showBootBtn);
        HideButton(showSkinBtn);
        ShowButton(btn);
    }

    /// <summary>
    /// When the shop is closed it is opened through UIManager first. The two toggles come after
    /// that call, so they override the normal-shop default that OnEnable sets if this object
    /// becomes active.
    /// </summary>
    public void ShowPackShop()
    {
        if (!gameObject.activeInHierarchy)
        {
            UIManager.ins.ShowShop();
        }
        normalShop.SetActive(false);
        packShop.SetActive(true);
        IAPManager.ins.ShowPackShop();
    }

    /// <summary>
    /// Follows the same path as ShowPackShop but ends in the gem section of IAPManager.
    /// </summary>
    public void ShowGemShop()
    {
        if (!gameObject.activeInHierarchy)
        {
            UIManager.ins.ShowShop();
        }
        normalShop.SetActive(false);
        packShop.SetActive(true);
        IAPManager.ins.ShowGemShop();
    }
    
    
    
    /// <summary>
    /// Fills the item info popup and records type and index for a later BuyItemCoin; index is used
    /// directly on GameManager.ins.itemData.data. Each stat line shows entry 0 as the starting
    /// value and entry 9 as the max, so every upgrade array read here needs at least ten entries.
    /// The price shown is upgradeCost[0], the same amount BuyItemCoin charges.
    /// </summary>
    public void ShowItemInfor(ItemType type,int index, bool isCanBuy)
    {
        itemInfor.SetActive(true);
        itemType = type;
        curItemIndex = index;
        Item item = GameManager.ins.itemData.data[index];
        boxItem.sprite = boxs[item.star];
        itemIcon.sprite = item.icon;
        itemIcon.SetNativeSize();
        costText.text = item.upgradeCost[0].ToString();
        itemName.text = item.itemName;
        // Ring shows two stat lines and a 1.5x icon, while the other gear types show one line.
        // None leaves both lines as they were, and a value outside the enum throws.
        switch (type)
        {
            case ItemType.Weapon:
                line1Infor.gameObject.SetActive(true);
                line2Infor.gameObject.SetActive(false);
                itemIcon.transform.localScale = new Vector3(1f, 1f, 1f);
                line1Infor.text = "Atk:\t" + item.upgradeAttack[0] + "/ Max:\t" + item.upgradeAttack[9];
                break;

            case ItemType.Ring:
                line1Infor.gameObject.SetActive(true);
                line2Infor.gameObject.SetActive(true);
                itemIcon.transform.localScale = new Vector3(1.5f, 1.5f, 1f);
                line1Infor.text = "Crit:\t" + item.upgradeCritRate[0] + "/ Max:\t" + item.upgradeCritRate[9];
                line2Infor.text = "Crit Dmg:\t" + item.upgradeCritDamage[0] + "/ Max:\t" + item.upgradeCritDamage[9];
                break;
            
            case ItemType.Armor:
                line1Infor.gameObject.SetActive(true);
                line2Infor.gameObject.SetActive(false);
                itemIcon.transform.localScale = new Vector3(1f, 1f, 1f);
                line1Infor.text = "Health:\t" + item.upgradeHealth[0] + "/ Max:\t" + item.upgradeHealth[9];
                break;
            
            case ItemType.Helmet:
                line1Infor.gameObject.SetActive(true);
                line2Infor.gameObject.SetActive(false);
                itemIcon.transform.localScale = new Vector3(1f, 1f, 1f);
                line1Infor.text = "Health:\t" + item.upgradeHealth[0] + "/ Max:\t" + item.upgradeHealth[9];
                break;
            
            case ItemType.Boot:
                line1Infor.gameObject.SetActive(true);
                line2Infor.gameObject.SetActive(false);
                itemIcon.transform.localScale = new Vector3(1f, 1f, 1f);
                line1Infor.text = "Health:\t" + item.upgradeHealth[0] + "/ Max:\t" + item.upgradeHealth[9];
                break;
            case ItemType.None:
                
                break;
            default:
                throw new ArgumentOutOfRangeException(nameof(type), type, null);
        }

        // The buy button depends on isCanBuy alone; the details above are filled in either way.
        if (!isCanBuy)
        {
            this.buyItemCoinBtn.gameObject.SetActive(false);
        }
        else
        {
            this.buyItemCoinBtn.gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// If the player has at least upgradeCost[0] coins, the cost is deducted and a new ItemInfor
    /// with id maxId + 1 is appended and saved; with too few coins nothing changes. When the slot
    /// for this type reports -1 (nothing equipped), the slot is pointed at the new id and the item
    /// is stored as Equip; otherwise it is stored as UnLock and the equipped item stays. Example:
    /// with maxId 7 and no ring equipped, the ring slot becomes 8, the item gets id 8 and the saved
    /// max id becomes 8.
    /// </summary>
    public void BuyItemCoin()
    {
        // Stays -1 unless a slot lookup returns an equipped id; that value decides between the
        // UnLock and Equip branches below.
        int newIndex = -1;
        int maxId = GameManager.ins.GetMaxID();
        List<ItemInfor> items = GameManager.ins.itemInfors;
        Item item = GameManager.ins.itemData.data[curItemIndex];
        int coin = GameManager.ins.GetCoin();
        if (coin >= item.upgradeCost[0])
        {
            coin -= item.upgradeCost[0];
            GameManager.ins.SetCoin(coin);
            UIManager.ins.ChangeCoin(coin);
            switch (itemType)
            {
                case ItemType.Weapon:
                    newIndex = GameManager.ins.GetWeaponIndex();
                    if (newIndex == -1)
                    {
                        GameManager.ins.SetWeaponIndex(maxId+1);
                    }
                    break;
                case ItemType.Ring:
                    newIndex = GameManager.ins.GetRingIndex();
                    if (newIndex == -1)
                    {
                        GameManager.ins.SetRingIndex(maxId+1);
                    }
                    break;
                case ItemType.Armor:
                    newIndex = GameManager.ins.GetArmorIndex();
                    if (newIndex == -1)
                    {
                        GameManager.ins.SetArmorIndex(maxId+1);
                    }
                    break;
                case ItemType.Helmet:
                    newIndex = GameManager.ins.GetHelmetIndex();
                    if (newIndex == -1)
                    {
                        GameManager.ins.SetHelmetIndex(maxId+1);
                    }
                    break;
                case ItemType.Boot:
                    newIndex = GameManager.ins.GetBootIndex();
                    if (newIndex == -1)
                    {
                        GameManager.ins.SetBootIndex(maxId+1);
                    }
                    break;
                case ItemType.None:
                    return;
                default:
                    break;
            }
            if (newIndex!=-1)
            {
                ItemInfor newItem = new ItemInfor();
                newItem.state = EquipmentState.UnLock;
                newItem.index = curItemIndex;
                newItem.itemType = itemType;
                newItem.upgradeCount = 1;
                newItem.id = maxId + 1;
                // The pre-increment saves the same id that was just given to the item, so ids keep
                // rising by one per purchase.
                GameManager.ins.SetMaxID(++maxId);
                items.Add(newItem);
                GameManager.ins.SetItemInfor(items);
                
              
                this.PostEvent(EventID.OnBuyItem, itemType);
            }
            else
            {
                ItemInfor newItem = new ItemInfor();
                newItem.state = EquipmentState.Equip;
                newItem.index = curItemIndex;
                newItem.itemType = itemType;
                newItem.upgradeCount = 1;
                newItem.id = maxId + 1;
                GameManager.ins.SetMaxID(++maxId);
                items.Add(newItem);
                GameManager.ins.SetItemInfor(items);
                this.PostEvent(EventID.OnBuyItem, itemType);
            }
        }
    }

    /// <summary>
    /// If the player has at least buyCost coins, the cost is deducted and the equip state is
    /// swapped. The skin at the stored skin index becomes UnLock and the bought one becomes Equip,
    /// in that order, so buying the index that is already equipped leaves it Equip. It then saves
    /// and posts OnBuySkin, which makes the skin shop and inventory redraw. Next it posts
    /// OnWeaponSkinChange with the new index and switches the panel to the Current Equipment label.
    /// </summary>
    public void BuySkinCoin()
    {
        Weapon skin = GameManager.ins.weaponData.weaponDatas[curSkinIndex];
        int coin = GameManager.ins.GetCoin();
        if (coin >= skin.buyCost)
        {
            coin -= skin.buyCost;
            GameManager.ins.SetCoin(coin);
            UIManager.ins.ChangeCoin(coin);
            
            List<SkinInfor> skinInfors = GameManager.ins.skinInfors;
            int index = GameManager.ins.GetSkinIndex();
            // skinInfors is indexed by list position here, while ShowSkinInfor finds entries by
            // skinIndex, so each entry must sit at the position equal to its skinIndex.
            SkinInfor s = skinInfors[index];
            s.state = EquipmentState.UnLock;
            skinInfors[curSkinIndex].state = EquipmentState.Equip;
            GameManager.ins.SetSkinInfor(skinInfors);
            GameManager.ins.SetSkinIndex(curSkinIndex);
            this.PostEvent(EventID.OnBuySkin);
            this.PostEvent(EventID.OnWeaponSkinChange,curSkinIndex);
            this.btnEquip.gameObject.SetActive(false);
            this.buySkinCoinBtn.gameObject.SetActive(false);
            this.buySkinGemBtn.gameObject.SetActive(false);
            this.currentEquip.gameObject.SetActive(true);
            currentEquip.text = "Current Equipment";
        }
    }
    
    /// <summary>
    /// Works like BuySkinCoin but charges gems at buyCost / 10 with integer division, e.g. a cost
    /// of 1505 takes 150 gems, the same figure ShowSkinInfor displays.
    /// </summary>
    public void BuySkinGem()
    {
        Weapon skin = GameManager.ins.weaponData.weaponDatas[curSkinIndex];
        int gem = GameManager.ins.GetGem();
        if (gem >= skin.buyCost/10)
        {
            gem -= skin.buyCost/10;
            GameManager.ins.SetGem(gem);
            UIManager.ins.ChangeGem(gem);
            
            List<SkinInfor> skinInfors = GameManager.ins.skinInfors;
            int index = GameManager.ins.GetSkinIndex();
            SkinInfor s = skinInfors[index];
            s.state = EquipmentState.UnLock;
            skinInfors[curSkinIndex].state = EquipmentState.Equip;
            GameManager.ins.SetSkinInfor(skinInfors);
            GameManager.ins.SetSkinIndex(curSkinIndex);
            this.PostEvent(EventID.OnBuySkin);
            this.PostEvent(EventID.OnWeaponSkinChange,curSkinIndex);
            this.btnEquip.gameObject.SetActive(false);
            this.buySkinCoinBtn.gameObject.SetActive(false);
            this.buySkinGemBtn.gameObject.SetActive(false);
            this.currentEquip.gameObject.SetActive(true);
            currentEquip.text = "Current Equipment";
        }
    }
    
    /// <summary>
    /// curSkinIndex is set before the lookup, so it changes even when no entry has this skinIndex
    /// and the method returns early. For a buyable skin the panel follows its state: Equip shows
    /// the label, UnLock shows the equip button, and Lock shows both price buttons. For a skin that
    /// can't be bought, every button is hidden.
    /// </summary>
    public void ShowSkinInfor(int index, bool isCanBuy)
    {
        
        curSkinIndex = index;
        SkinInfor skin = GameManager.ins.skinInfors.Find(s => s.skinIndex == index);
        
        if (skin == null)
        {
            return;
        }

        if (isCanBuy)
        {
            switch (skin.state)
            {
                case EquipmentState.Equip:
                    this.btnEquip.gameObject.SetActive(false);
                    this.buySkinCoinBtn.gameObject.SetActive(false);
                    this.buySkinGemBtn.gameObject.SetActive(false);
                    this.currentEquip.gameObject.SetActive(true);
                    currentEquip.text = "Current Equipment";
                    break;
                case EquipmentState.UnLock:
                    this.btnEquip.gameObject.SetActive(true);
                    this.buySkinCoinBtn.gameObject.SetActive(false);
                    this.buySkinGemBtn.gameObject.SetActive(false);
                    this.currentEquip.gameObject.SetActive(false);
                    break;
                case EquipmentState.Lock:
                    this.btnEquip.gameObject.SetActive(false);
                    this.buySkinCoinBtn.gameObject.SetActive(true);
                    this.buySkinGemBtn.gameObject.SetActive(true);
                    this.currentEquip.gameObject.SetActive(false);
                    int cost = skinData.weaponDatas[index].buyCost;
                    skinCostTxt.text = cost+"";
                    // Integer division, the same gem price BuySkinGem charges.
                    skinGemCostTxt.text = cost / 10+"";
                    break;
                default:
                    break;
            }
        }
        else
        {
            this.btnEquip.gameObject.SetActive(false);
            this.buySkinCoinBtn.gameObject.SetActive(false);
            this.buySkinGemBtn.gameObject.SetActive(false);
            this.currentEquip.gameObject.SetActive(true);
            currentEquip.text = "Can't Buy This Item";
        }
        // Runs for every state and for skins that can't be bought, so the preview and name always
        // show the tapped skin once a matching entry exists.
        uiPlayer.ChangeSkin(index);
        skinNameText.text = uiPlayer.skinName;
    }

    /// <summary>
    /// Performs the same state swap, save and events as the buy methods without charging;
    /// ShowSkinInfor shows this button only for skins in the UnLock state.
    /// </summary>
    public void Equip_Skin()
    {
        List<SkinInfor> skinInfors = GameManager.ins.skinInfors;
        int index = GameManager.ins.GetSkinIndex();
        SkinInfor s = skinInfors[index];
        s.state = EquipmentState.UnLock;
        skinInfors[curSkinIndex].state = EquipmentState.Equip;
        GameManager.ins.SetSkinInfor(skinInfors);
        GameManager.ins.SetSkinIndex(curSkinIndex);
        this.PostEvent(EventID.OnBuySkin);
        this.PostEvent(EventID.OnWeaponSkinChange,curSkinIndex);
        this.btnEquip.gameObject.SetActive(false);
        this.buySkinCoinBtn.gameObject.SetActive(false);
        this.buySkinGemBtn.gameObject.SetActive(false);
        this.currentEquip.gameObject.SetActive(true);
        currentEquip.text = "Current Equipment";
    }
}
