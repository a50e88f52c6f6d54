using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Carousel panel for one boss: its icon and whether it is locked.
/// </summary>
public class BossItem : MonoBehaviour
{
    public Image icon;
    public Image lockIcon;

    public void SetUp(PlayerBossLevelInfor infor)
    {
        icon.sprite = GameManager.ins.config.enemySkins[infor.index].icon;
        lockIcon.gameObject.SetActive(infor.lvType == LevelType.Lock);
    }
}
