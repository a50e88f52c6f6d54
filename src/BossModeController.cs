/*
 * Listens for the boss win and lose events; PlayNewGame records which boss is fought, so a later
 * loss writes the remaining health into that boss's entry and reopens the boss stage.
 */
using DemoObserver;
using UnityEngine;

/// <summary>
/// Plays a boss fight, new or resumed at the health the boss kept; a loss stores that health.
/// </summary>
public class BossModeController : MonoBehaviour
{
    public static BossModeController ins;
    public int curIndex;
    public GameObject bossWinUI;

    private void Awake()
    {
        ins = this;
        this.RegisterListener(EventID.OnBossModeWin, param => bossWinUI.SetActive(true));
        this.RegisterListener(EventID.OnBossModeLose, OnLose);
    }

    public void PlayNewGame(int index, bool isContinue, float percent)
    {
        curIndex = index;
        OnPlayManager.ins.SetDefaultBossHealthBar(percent);
        GameController.ins.StartMatch();
    }

    private void OnLose(object param)
    {
        var bossInfor = GameManager.ins.BossInfor;
        // Reads the list, changes one entry, then assigns it back through the BossInfor property,
        // using the curIndex set by PlayNewGame.
        bossInfor.data[curIndex].percent = OnPlayManager.ins.GetBossHealthAmount();
        GameManager.ins.BossInfor = bossInfor;
        MultiTarget.ins.HideBG();
        UIManager.ins.ShowBossStage();
    }

    public int GetMaxCombo()
    {
        return GameController.ins.maxCombo;
    }
}
