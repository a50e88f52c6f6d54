/*
 * Runs the in-match overlay for all three game modes. On enable it picks the mode panels and enemy
 * avatar; it also runs a 99-second countdown and animates the player, enemy and boss health bars
 * from health events. Each OnUpdateHealth event starts a short fill animation. When an animation
 * ends at exactly zero, OnGameOver routes to OnLose or OnWin. Those two post the mode's result
 * events once per match, guarded by isLose and isWin, which the SetDefault methods reset. The
 * result panels read the player's last health fraction and the remaining seconds.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using DemoObserver;
using UnityEngine;
using UnityEngine.UI;

public class OnPlayManager : MonoBehaviour
{
    public static OnPlayManager ins;
    public GameObject campaginMode;
    public GameObject survivalMode;
    public GameObject bossMode;
    public GameObject onPlayUi;
    public GameObject backGround;

    public Text timeCountDown;
    public Image leftHealth;
    public Image rightHealth;
    public Image bossHealthBar1;
    public Image bossHealthBar2;
    private float percentHealth;

    private bool isLose;
    private bool isWin;
    public Image enemyAvatar;
    /// <summary>
    /// Seconds left in the countdown; the campaign win panel pays this out as its perfect bonus.
    /// </summary>
    public int count = 99;

    public GameObject enemyHealth;
    public GameObject bossHealth;

    private void Awake()
    {
        ins = this;
    }

    private void Start()
    {
        // Registered in Start, so the listener is added once for the object's lifetime rather than
        // on each enable.
        this.RegisterListener(EventID.OnUpdateHealth, OnUpdateHealth);
    }

    private void OnEnable()
    {
        ManagerAds.Ins.HideBanner();
        SetDefaults();
        SetDefaultHealthBar();
        backGround.SetActive(true);
        var curIndex =
            GameController.ins.mode == GameMode.Campaign
                ? CampaignController.ins.curIndex
                : (GameController.ins.mode == GameMode.Survival
                    ? SurvivalController.ins.curIndex
                    : BossModeController.ins.curIndex);
        // Enemy skins repeat every 20 levels, so index 27 shows skin 7.
        int index = curIndex%20;
        enemyAvatar.sprite = GameManager.ins.config.enemySkins[index].icon;
        enemyAvatar.SetNativeSize();
        switch (GameController.ins.mode)
        {
            case GameMode.Campaign:
                campaginMode.SetActive(true);
                survivalMode.SetActive(false);
                bossMode.SetActive(false);
                enemyHealth.SetActive(true);
                bossHealth.SetActive(false);
                break;
            case GameMode.Survival:
                campaginMode.SetActive(false);
                survivalMode.SetActive(true);
                bossMode.SetActive(false);
                enemyHealth.SetActive(true);
                bossHealth.SetActive(false);
                break;
            case GameMode.BossMode:
                campaginMode.SetActive(false);
                survivalMode.SetActive(false);
                bossMode.SetActive(true);
                enemyHealth.SetActive(false);
                bossHealth.SetActive(true);
                break;
            default:
                throw new ArgumentOutOfRangeException();
        }
    }

    /// <summary>
    /// Ticks once a second from 99. At zero it sets isLose, so a later OnLose call does nothing,
    /// and posts the current mode's loss events itself.
    /// </summary>
    public IEnumerator CountDownTimer()
    {
        count = 99;
        timeCountDown.text = count.ToString();
        while (count > 0)
        {
            yield return new WaitForSeconds(1);
            count--;
            timeCountDown.text = count.ToString();
        }
        isLose = true;
        switch (GameController.ins.mode)
        {
            case GameMode.Campaign:
                this.PostEvent(EventID.OnCampaignModeLose);
                break;
            case GameMode.Survival:
                this.PostEvent(EventID.OnSurvivalLose);
                this.PostEvent(EventID.OnEndGame);
                break;
            case GameMode.BossMode:
                this.PostEvent(EventID.OnBossModeLose);
                this.PostEvent(EventID.OnEndGame);
                break;
            default:
                throw new ArgumentOutOfRangeException();
        }
    }

    private void SetDefaults()
    {
        campaginMode.SetActive(false);
        survivalMode.SetActive(false);
        bossMode.SetActive(false);
    }

    public void SetHideOnplay()
    {
        onPlayUi.SetActive(false);
        backGround.SetActive(false);
    }

    public void SetDefaultHealthBar()
    {
        leftHealth.fillAmount = 1;
        rightHealth.fillAmount = 1;
        percentHealth = 1f;
        isLose = false;
        isWin = false;
    }

    public void SetDefaultEnemyHealthBar()
    {
        rightHealth.fillAmount = 1;
        isLose = false;
        isWin = false;
        lastAmount = 1;
    }

    /// <summary>
    /// Boss health fraction that the next boss animation starts from; it is set to each new target
    /// as soon as that target's animation starts.
    /// </summary>
    private float lastAmount = 1;
    /// <summary>
    /// Boss health fraction after the last finished animation, read through GetBossHealthAmount.
    /// </summary>
    private float bossHealthAmount = 1f;

    /// <summary>
    /// Sets both boss bars straight to percent, with no animation, and resets the win and lose
    /// guards. Health is split into five 20% bands, each with its own color from bossHealthColors,
    /// so that list needs at least five entries.
    /// </summary>
    public void SetDefaultBossHealthBar(float percent)
    {

        int phase = 0;
        lastAmount = percent;
        bossHealthAmount = percent;
        // The first band whose lower edge percent reaches is used. For 0.65, the 0.8 edge fails
        // and the 0.6 edge passes, so phase is 1. Bar 1 is then filled to (0.65-0.6)/0.2 = 0.25 in
        // color 1, over bar 2 shown full in color 2.
        for (int i = 0; i < 5; i++)
        {
            if (percent >= 1f - (i + 1)*0.2f)
            {
                phase = i;
                break;
            }
        }
        if (phase < 4)
        {
            bossHealthBar1.color = bossHealthColors[phase];
            bossHealthBar1.fillAmount = (percent - (1f - (phase + 1)*0.2f))/0.2f;
            bossHealthBar2.color = bossHealthColors[phase + 1];
            bossHealthBar2.fillAmount = 1;
        }
        else
        {
            // In the lowest band no color remains behind it, so bar 2 is emptied.
            bossHealthBar1.color = bossHealthColors[4];
            bossHealthBar1.fillAmount = (percent - (1f - (phase + 1) * 0.2f)) / 0.2f;
            bossHealthBar2.fillAmount = 0;
        }
        isLose = false;
        isWin = false;
    }

    /// <summary>
    /// Uses the same banding as SetDefaultBossHealthBar, applied on each frame of a boss animation
    /// without touching lastAmount or the guards.
    /// </summary>
    private void SetBossHealth(float percent)
    {
        int phase = 0;
        for (int i = 0; i < 5; i++)
        {
            if (percent >= 1f - (i + 1) * 0.2f)
            {
                phase = i;
                break;
            }
        }
        if (phase < 4)
        {
            bossHealthBar1.color = bossHealthColors[phase];
            bossHealthBar1.fillAmount = (percent - (1f - (phase + 1) * 0.2f)) / 0.2f;
            bossHealthBar2.color = bossHealthColors[phase + 1];
            bossHealthBar2.fillAmount = 1;
        }
        else
        {
            bossHealthBar1.color = bossHealthColors[4];
            bossHealthBar1.fillAmount = (percent - (1f - (phase + 1) * 0.2f)) / 0.2f;
            bossHealthBar2.fillAmount = 0;
        }
    }

    public void OnLose()
    {
        if (!isLose)
        {
            // Stopping all coroutines also halts the countdown and any health animations still
            // running.
            StopAllCoroutines();
            switch (GameController.ins.mode)
            {
                case GameMode.Campaign:
                    isLose = true;
                    this.PostEvent(EventID.OnCampaignModeLose);

                    break;
                case GameMode.Survival:
                    isLose = true;
                    this.PostEvent(EventID.OnSurvivalLose);
                    this.PostEvent(EventID.OnEndGame);
                    break;
                case GameMode.BossMode:
                    isLose = true;
                    this.PostEvent(EventID.OnBossModeLose);
                    this.PostEvent(EventID.OnEndGame);
                    break;
                default:
                    break;
            }
        }
    }

    /// <summary>
    /// A survival win posts only OnSurvivalWin, while a boss win also posts OnEndGame.
    /// </summary>
    public void OnWin()
    {
        if (!isWin)
        {
            StopAllCoroutines();
            switch (GameController.ins.mode)
            {
                case GameMode.Campaign:
                    isWin = true;
                    this.PostEvent(EventID.OnCampaignModeWin);
                    break;
                case GameMode.Survival:
                    isWin = true;
                    this.PostEvent(EventID.OnSurvivalWin);
                    break;
                case GameMode.BossMode:
                    isWin = true;
                    this.PostEvent(EventID.OnBossModeWin);
                    this.PostEvent(EventID.OnEndGame);
                    break;
                default:
                    break;
            }
        }
    }

    /// <summary>
    /// Eases the bar from its current fill to amount over about a quarter second, since i grows by
    /// four times the frame time.
    /// </summary>
    private IEnumerator AbateHealth(Image healthImage, float amount, CharacterType type)
    {
        float curAmount = healthImage.fillAmount;
        float i = 0;
        while (i < 1)
        {
            i += Time.deltaTime * 4f;
            healthImage.fillAmount = Mathf.SmoothStep(curAmount, amount, Mathf.Clamp(i, 0, 1));
            yield return null;
        }
        // Only a target of exactly zero ends the match; the clamp in OnUpdateHealth turns any
        // negative health into 0.
        if(amount == 0)
        {
            OnGameOver(type);
        }
    }

    private IEnumerator BossHealthControl(float amount, CharacterType type)
    {
        // Reads lastAmount before OnUpdateHealth overwrites it, because a coroutine runs up to its
        // first yield inside StartCoroutine.
        float curAmount = lastAmount;
        float i = 0;
        while (i < 1)
        {
            i += Time.deltaTime*4f;
            var percent = Mathf.SmoothStep(curAmount, amount, Mathf.Clamp(i, 0, 1));
            SetBossHealth(percent);
            yield return null;
        }
        bossHealthAmount = amount;
	    if (amount == 0)
	    {
	        OnGameOver(type);
	    }
    }

    public float GetBossHealthAmount()
    {
        return bossHealthAmount;
    }

    /// <summary>
    /// The player reaching zero loses the match; an enemy or boss reaching zero wins it.
    /// </summary>
    public void OnGameOver(CharacterType type)
    {
        switch (type)
        {
            case CharacterType.Player:
                OnLose();
                break;
            case CharacterType.Enemy:
            case CharacterType.Boss:
                OnWin();
                break;
            default:
                break;
        }
    }

    private void OnUpdateHealth(object data)
    {
        HealthInfor info = (HealthInfor) data;
        // Health is reported as a fraction clamped to 0..1, so overkill damage still reads as 0.
        var amount = Mathf.Clamp(info.curHealth/info.maxHealth,0,1);
        switch (info.type)
        {
            case CharacterType.Player:
                // Stored right away rather than after the animation, so the win panel's star
                // rating sees the final value.
                percentHealth = amount;
                StartCoroutine(AbateHealth(leftHealth, amount, CharacterType.Player));
                break;
            case CharacterType.Enemy:
                StartCoroutine(AbateHealth(rightHealth, amount, CharacterType.Enemy));
                break;
            case CharacterType.Boss:
                StartCoroutine(BossHealthControl(amount,CharacterType.Boss));
                // A hit that arrives mid-animation starts its own animation from this target, not
                // from the value the bar is showing.
                lastAmount = amount;
                break;
            default:
                break;
        }
    }

    public float GetPercentHealth()
    {
        return percentHealth;
    }

	public List<Color> bossHealthColors;
}
