/*
 * Shows the survival-mode result panel at the end of a run and pays out for it. The payout is the
 * run's coins scaled by heSo, ten coins per level beyond the saved best, a first-strike bonus and
 * a combo bonus. A new best level is saved before the total is shown. The sum is credited and the
 * coin display updated when the panel is enabled. Retry posts the event that starts a new survival
 * run, and Ok returns home.
 */
using DemoObserver;
using UnityEngine;
using UnityEngine.UI;

public class OnSurvivalLose : MonoBehaviour
{
    public static OnSurvivalLose ins;
    public Text missionText;
    public Text prizeText;
    public Text perfectText;
    public Text firstStrikeText;
    public Text maxComboText;
    public Button retryBtn;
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
        retryBtn.onClick.AddListener(Retry);
        continueBtn.onClick.AddListener(Ok);
    }

    private void Ok()
    {
        AudioManager.instance.StopAudio();
        MultiTarget.ins.HideBG();
        gameObject.SetActive(false); 
        UIManager.ins.ShowHomePage();
    }

    private void Retry()
    {
        AudioManager.instance.StopAudio();
        gameObject.SetActive(false);
        this.PostEvent(EventID.OnPlaySurvivalMode);
    }

    private void OnEnable()
    {
        AudioManager.instance.PlayAudio(AudioType.Lose);
        total = GameController.ins.coinGetInLevel*GameManager.ins.heSo;
        missionText.text = total.ToString();
        perfectText.text = 0 + "";
	    var curIndex = SurvivalController.ins.curIndex;
	    var maxIndex = GameManager.ins.GetMaxSurvivalLevelPass();
	    // Example: reaching level 12 with a saved best of 5 gives 7 new levels, pays 70 coins and
	    // raises the best to 12. No progress pays 0 and saves nothing. The bonus is capped at 60
	    // levels.
	    var prize = Mathf.Clamp(curIndex - maxIndex, 0, 60);
	    if (prize > 0)
	    {
			GameManager.ins.SetMaxSurvivalLevelPass(curIndex);
		}
		prizeText.text = prize*10+"";
        total += prize*10;
        if (GameController.ins.isFirstStrike)
        {
            total += 20;
            firstStrikeText.text = 20 + "";
        }
        else
        {
            firstStrikeText.text = 0 + "";
        }
        maxCombo = SurvivalController.ins.GetMaxCombo();
        maxComboText.text = maxCombo*3+"";
        total += maxCombo*3;
        winAnim.Play("CampaignWinUI");
        OnLoseAll();
    }

    private void OnLoseAll()
    {
        var newCoin = GameManager.ins.GetCoin() + total;
        GameManager.ins.SetCoin(newCoin);
        UIManager.ins.ChangeCoin(newCoin);
    }
}
