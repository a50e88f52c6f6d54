/*
 * Runs a survival match against one enemy after another. PlayNewGame starts again from the first
 * enemy and calls StartMatch, which resets the combo and first strike figures. A win moves on to
 * the next enemy and restarts the countdown without calling StartMatch, so those figures carry on
 * across the whole run. A loss shows the lose screen.
 */
using DemoObserver;
using UnityEngine;

/// <summary>
/// Plays a survival run: each beaten enemy brings the next one, until the player loses.
/// </summary>
public class SurvivalController : MonoBehaviour
{
    public static SurvivalController ins;
    public int curIndex;
    public GameObject survivalLoseUI;

    private void Awake()
    {
        ins = this;
        this.RegisterListener(EventID.OnSurvivalWin, NextEnemy);
        this.RegisterListener(EventID.OnSurvivalLose, param => survivalLoseUI.SetActive(true));
        this.RegisterListener(EventID.OnPlaySurvivalMode, param => PlayNewGame());
    }

    public void PlayNewGame()
    {
        curIndex = 0;
        GameController.ins.mode = GameMode.Survival;
        UIManager.ins.ShowPlayUI();
        GameController.ins.StartMatch();
    }

    private void NextEnemy(object param)
    {
        curIndex++;
        // The enemy's health bar is reset before the next countdown starts.
        OnPlayManager.ins.SetDefaultEnemyHealthBar();
        OnPlayManager.ins.StartCoroutine(OnPlayManager.ins.CountDownTimer());
    }

    public int GetMaxCombo()
    {
        return GameController.ins.maxCombo;
    }
}
