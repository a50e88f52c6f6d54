/*
 * Drives the boss selection screen. On enable it fills the 20 boss cards from the saved boss list
 * and snaps the scroller to the first card. Selecting a panel shows that boss's name, saved
 * progress and buttons, and stores curIndex and percent, which the start and continue buttons and
 * the boss win panel read. Start new match begins the boss at full health. Continue first needs a
 * completed rewarded video and a nonzero saved percent, then resumes from that percent.
 */
using System.Collections.Generic;
using DanielLochner.Assets.SimpleScrollSnap;
using UnityEngine;
using UnityEngine.UI;

public class ShowBossUI : MonoBehaviour
{
    public static ShowBossUI ins;
    public Text bossName;
    public Text percentText;
    public Button startNewMatchBtn;
    public Button continueBtn;
    public Image foreIm;
    public SimpleScrollSnap snapScroll;
    public List<BossItem> items;
    private PlayerBossLevelData bossData;
    public int curIndex;
    private float percent;
    public int coinPrize;

    private void Awake()
    {
        ins = this;
        startNewMatchBtn.onClick.AddListener(StartNewMatch);
        continueBtn.onClick.AddListener(ContinueBoss);
    }

    private void ContinueBoss()
    {
        ManagerAds.Ins.ShowRewardedVideo(OnComplete);
    }

    private void OnComplete(bool success)
    {
        if (success)
        {
            // A boss with no saved percent cannot be continued, even after the video plays.
            if (percent != 0f)
            {
                GameController.ins.mode = GameMode.BossMode;
                GameManager.ins.JoinOneBossMode++;
                UIManager.ins.ShowPlayUI();
                BossModeController.ins.PlayNewGame(curIndex, true, percent);
            }
        }
    }

    private void StartNewMatch()
    {
        GameController.ins.mode = GameMode.BossMode;
        GameManager.ins.JoinOneBossMode++;
        UIManager.ins.ShowPlayUI();
        BossModeController.ins.PlayNewGame(curIndex, false, 1f);
    }

    private void OnEnable()
    {
        bossData = GameManager.ins.BossInfor;
        var bossInfor = GameManager.ins.BossInfor;
        for (int i = 0; i < 20; i++)
        {
            items[i].SetUp(bossInfor.data[i]);
        }
        snapScroll.GoToPanel(0);
    }

    public void ShowInfor(int index)
    {
        curIndex = index;
        bossName.text = GameManager.ins.config.enemySkins[index].enemyName;
        // The cast truncates, so 0.657 shows as 65%.
        percentText.text = (int) (bossData.data[index].percent*100) + "%";
        foreIm.fillAmount = bossData.data[index].percent;
        percent = bossData.data[index].percent;
        // Locked bosses hide both buttons, so neither start path can be reached for them.
        if (bossData.data[index].lvType == LevelType.Lock)
        {
            startNewMatchBtn.gameObject.SetActive(false);
            continueBtn.gameObject.SetActive(false);
        }
        else
        {
            startNewMatchBtn.gameObject.SetActive(true);
            continueBtn.gameObject.SetActive(true);
        }
    }

    public void OnSelectedPanel()
    {
        ShowInfor(snapScroll.TargetPanel);
    }
}
