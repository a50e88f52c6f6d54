/*
 * Shows the campaign victory panel. It builds a coin total from the level's coins plus several
 * bonuses, credits it, then records the result in the saved campaign progress. A level beyond the
 * highest one passed pays full coins and becomes the new highest pass. A replayed level pays 30
 * percent and only raises its stored stars if the new rating is higher. The star rating comes from
 * the player's remaining health fraction held by OnPlayManager. On success, the reward-video
 * button credits the same total again, and both buttons return to the campaign level map.
 */
using UnityEngine;
using UnityEngine.UI;

public class OnCampaignWinUI : MonoBehaviour
{
    public static OnCampaignWinUI ins;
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

    private void Awake()
    {
        ins = this;
        rewardVideoBtn.onClick.AddListener(RewardVideo);
        continueBtn.onClick.AddListener(Continue);
    }

    private void OnEnable()
    {
        AudioManager.instance.PlayAudio(AudioType.Win);
        curIndex = CampaignController.ins.curIndex;
        // This is integer arithmetic. With coinGetInLevel 50 and heSo 2, a first win pays 100,
        // while a replay pays 50*3/10 = 15, times 2 = 30. The division truncates, so 7 coins give
        // 2 before heSo.
        if (curIndex > GameManager.ins.GetMaxCampaignLevelPass())
        {
            missionText.text = GameController.ins.coinGetInLevel*GameManager.ins.heSo + "";
            total = GameController.ins.coinGetInLevel*GameManager.ins.heSo;
        }
        else
        {
            missionText.text = GameController.ins.coinGetInLevel*3/10*GameManager.ins.heSo + "";
            total = GameController.ins.coinGetInLevel*3/10*GameManager.ins.heSo;
        }

        if (CampaignController.ins.enemyWinCount == 0)
        {
            prizeText.text = 25.ToString();
            total += 25;
        }
        else
        {
            prizeText.text = 0.ToString();
        }
        // The seconds left on OnPlayManager's countdown are paid out as one coin each for the
        // perfect bonus.
        var perfect = OnPlayManager.ins.count;
        perfectText.text = perfect.ToString();
        total += perfect;
        if (GameController.ins.isFirstStrike)
        {
            total += 10;
            firstStrikeText.text = 10 + "";
        }
        else
        {
            firstStrikeText.text = 0 + "";
        }
        maxCombo = CampaignController.ins.GetMaxCombo();
        maxComboText.text = maxCombo*3 + "";
        total += maxCombo*3;
        winAnim.Play("CampaignWinUI");
        OnWinAll();
    }

    private void OnWinAll()
    {
        GameManager.ins.Win10AllMode++;
        GameManager.ins.WinCampaignCount++;
        var percentHealth = OnPlayManager.ins.GetPercentHealth();
        // Player health of 0.6 gives 2 stars. Health of 0.7 or more gives 3 stars and also counts
        // toward WinCampaignAndGet3Star.
        var star = 1;
        if (percentHealth < 0.5f)
        {
            star = 1;
        }
        else if (percentHealth < 0.7f)
        {
            star = 2;
        }
        else
        {
            star = 3;
            GameManager.ins.WinCampaignAndGet3Star++;
        }
        var newCoin = GameManager.ins.GetCoin() + total;
        GameManager.ins.SetCoin(newCoin);
        UIManager.ins.ChangeCoin(newCoin);
        // This repeats the check from OnEnable before SetMaxCampaignLevelPass changes the value,
        // so the coin payout and the progress update agree.
        if (curIndex > GameManager.ins.GetMaxCampaignLevelPass())
        {
            GameManager.ins.WinNewCampaign++;
            var playerLevelData = new PlayerCampaignLevelInfor()
            {
                index = curIndex,
                lvType = LevelType.Pass,
                star = star
            };
            GameManager.ins.UpdateCampaignLevel(playerLevelData);
            GameManager.ins.SetMaxCampaignLevelPass(curIndex);
        }
        else
        {
            // Stored stars never drop: a 2-star replay of a 3-star level changes nothing.
            if (GameManager.ins.GetCampaignLevel().data[curIndex].star < star)
            {
                var playerLevelData = new PlayerCampaignLevelInfor()
                {
                    index = curIndex,
                    lvType = LevelType.Pass,
                    star = star
                };
                GameManager.ins.UpgradeStarCampaignLevel(playerLevelData);
            }
        }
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
            UIManager.ins.ShowCampaignStage();
            ShowLevel.ins.ShowLevelMap(ShowStage.ins.curStage*20);
        }
    }

    private void Continue()
    {
        AudioManager.instance.StopAudio();
        gameObject.SetActive(false);
        MultiTarget.ins.HideBG();
        UIManager.ins.ShowHomePage();
        UIManager.ins.ShowCampaignStage();
        ShowLevel.ins.ShowLevelMap(ShowStage.ins.curStage*20);
    }
}
