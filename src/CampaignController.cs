using DemoObserver;
using UnityEngine;

/// <summary>
/// Plays campaign levels and opens the win or lose screen; enemyWinCount counts the losses on the
/// level since it was started from the level map.
/// </summary>
public class CampaignController : MonoBehaviour
{
    public static CampaignController ins;
    public int curIndex;
    public int enemyWinCount;
    public GameObject campaignWinUI;
    public GameObject campaignLoseUI;

    private void Awake()
    {
        ins = this;
        this.RegisterListener(EventID.OnCampaignModeWin, OnWin);
        this.RegisterListener(EventID.OnCampaignModeLose, OnLose);
        this.RegisterListener(EventID.OnPlayCampaignGame, param => Play());
    }

    public void PlayNewGame(int index)
    {
        curIndex = index;
        enemyWinCount = 0;
        Play();
    }

    private void Play()
    {
        GameController.ins.mode = GameMode.Campaign;
        UIManager.ins.ShowPlayUI();
        GameController.ins.StartMatch();
    }

    private void OnWin(object param)
    {
        OnPlayManager.ins.SetHideOnplay();
        campaignWinUI.SetActive(true);
    }

    private void OnLose(object param)
    {
        enemyWinCount++;
        campaignLoseUI.SetActive(true);
    }

    public int GetMaxCombo()
    {
        return GameController.ins.maxCombo;
    }
}
