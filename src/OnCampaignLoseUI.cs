/*
 * Shows the campaign defeat panel, which still pays a small total made only of first-strike and
 * combo bonuses; mission, prize and perfect are shown as zero. The coins are saved as soon as the
 * panel is enabled. Retry posts the event that starts a campaign game again, while Ok returns to
 * the campaign stage and reopens its level map.
 */
using DemoObserver;
using UnityEngine;
using UnityEngine.UI;

public class OnCampaignLoseUI : MonoBehaviour
{
    public static OnCampaignLoseUI ins;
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

    private void OnEnable()
    {
        AudioManager.instance.PlayAudio(AudioType.Lose);
        // Example: a first strike (20) and a max combo of 4 (12) give a total of 32.
        total = 0;
        prizeText.text = 0.ToString();
        perfectText.text = 0 + "";
        missionText.text = 0.ToString();
        if (GameController.ins.isFirstStrike)
        {
            total += 20;
            firstStrikeText.text = 20 + "";
        }
        else
        {
            firstStrikeText.text = 0 + "";
        }
        maxCombo = CampaignController.ins.GetMaxCombo();
        maxComboText.text = maxCombo*3+"";
        total += maxCombo*3;
        winAnim.Play("CampaignWinUI");
        OnLoseAll();
    }

    private void OnLoseAll()
    {
        var newCoin = GameManager.ins.GetCoin() + total;
        GameManager.ins.SetCoin(newCoin);
    }

    private void Retry()
    {
        AudioManager.instance.StopAudio();
        gameObject.SetActive(false);
        this.PostEvent(EventID.OnPlayCampaignGame);
    }

    private void Ok()
    {
        AudioManager.instance.StopAudio();
        gameObject.SetActive(false);
        MultiTarget.ins.HideBG();
        UIManager.ins.ShowHomePage();
        UIManager.ins.ShowCampaignStage();
        // curStage is zero-based, so stage 2 reopens the map at level 40.
        ShowLevel.ins.ShowLevelMap(ShowStage.ins.curStage*20);
    }
}
