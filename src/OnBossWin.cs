/*
 * Shows the boss-mode victory panel. When enabled, it marks the chosen boss as passed, opens the
 * next boss, adds up the coin reward, credits it at once and plays the win animation. The boss
 * index and base prize come from ShowBossUI. The saved boss list is read from
 * GameManager.BossInfor, changed, and assigned back. On a successful rewarded video, the reward
 * button credits the same total a second time. Both buttons then close the panel and return to the
 * boss stage screen.
 */
using UnityEngine;
using UnityEngine.UI;

public class OnBossWin : MonoBehaviour
{
    public static OnBossWin ins;
    public Text missionText;
    public Text prizeText;
    public Text perfectText;
    public Text firstStrikeText;
    public Text maxComboText;
    public Button rewardVideoBtn;
    public Button continueBtn;
    private int prize;
    private int perfect;
    private int firstStrike;
    private int maxCombo;
    public int total;
    public Animation winAnim;
    private int curIndex;
    /// <summary>
    /// Button listeners are attached here, once per object, so enabling the panel again does not
    /// add duplicate handlers.
    /// </summary>
    private void Awake()
    {
        ins = this;
        rewardVideoBtn.onClick.AddListener(RewardVideo);
        continueBtn.onClick.AddListener(Continue);
    }
    private void OnEnable()
    {
        AudioManager.instance.PlayAudio(AudioType.Win);
	    curIndex = ShowBossUI.ins.curIndex;
	    var playerInfo = GameManager.ins.BossInfor;
	    var data = playerInfo.data[curIndex];
	    data.isMaxHealth = false;
	    data.lvType = LevelType.Pass;
	    data.percent = 0f;
	    // This check keeps the next index within the 20 entries that ShowBossUI reads. A next boss
	    // that is already passed stays Pass and does not go back to Active.
	    if (curIndex < 19)
	    {
	        var nextData = playerInfo.data[curIndex + 1];
	        nextData.lvType =
	            nextData.lvType == LevelType.Pass
	                ? LevelType.Pass
	                : LevelType.Active;
	    }
	    GameManager.ins.BossInfor = playerInfo;
	    // Example: coinPrize 40 and heSo 2 give 80. No enemy win adds 25 (105), a first strike
	    // adds 10 (115), and a max combo of 5 adds 15, for 130.
	    total = ShowBossUI.ins.coinPrize*GameManager.ins.heSo;
        missionText.text = total + "";

        if (CampaignController.ins.enemyWinCount == 0)
        {
            prizeText.text = 25.ToString();
            total += 25;
        }
        else
        {
            prizeText.text = 0.ToString();
        }
        perfectText.text = 0.ToString();
        if (GameController.ins.isFirstStrike)
        {
            total += 10;
            firstStrikeText.text = 10 + "";
        }
        else
        {
            firstStrikeText.text = 0 + "";
        }
        maxCombo = BossModeController.ins.GetMaxCombo();
        maxComboText.text = maxCombo*3+"";
        total += maxCombo*3;
        winAnim.Play("CampaignWinUI");
        OnWinAll();
    }

    private void OnWinAll()
    {
        GameManager.ins.Win10AllMode++;
        var newCoin = GameManager.ins.GetCoin() + total;
        GameManager.ins.SetCoin(newCoin);
        UIManager.ins.ChangeCoin(newCoin);
    }

    private void RewardVideo()
    {
        ManagerAds.Ins.ShowRewardedVideo(OnComplete);
    }

    private void OnComplete(bool success)
    {
        if (success)
        {
            var newCoin = GameManager.ins.GetCoin() + total;
            GameManager.ins.SetCoin(newCoin);
            UIManager.ins.ChangeCoin(newCoin);
            gameObject.SetActive(false);
            MultiTarget.ins.HideBG();
            UIManager.ins.ShowHomePage();
            UIManager.ins.ShowBossStage();
        }
    }

    private void Continue()
    {
        AudioManager.instance.StopAudio();
        gameObject.SetActive(false);
        MultiTarget.ins.HideBG();
        UIManager.ins.ShowHomePage();
        UIManager.ins.ShowBossStage();
    }
}
