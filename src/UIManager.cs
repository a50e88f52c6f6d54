using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Opens one panel at a time (home, campaign, boss, shop, play HUD) and shows the coins and gems.
/// </summary>
public class UIManager : MonoBehaviour
{
    public static UIManager ins;
    public GameObject homePanel;
    public GameObject campaignPanel;
    public GameObject bossPanel;
    public GameObject shopPanel;
    public GameObject playPanel;
    public Text coinText;
    public Text gemText;

    private void Awake()
    {
        ins = this;
    }

    private void Start()
    {
        ChangeCoin(GameManager.ins.GetCoin());
        ChangeGem(GameManager.ins.GetGem());
    }

    /// <summary>
    /// Closes every panel, then opens this one, so a panel opened again starts afresh.
    /// </summary>
    private void Show(GameObject panel)
    {
        homePanel.SetActive(false);
        campaignPanel.SetActive(false);
        bossPanel.SetActive(false);
        shopPanel.SetActive(false);
        playPanel.SetActive(false);
        panel.SetActive(true);
    }

    public void ShowHomePage()
    {
        Show(homePanel);
    }

    public void ShowCampaignStage()
    {
        Show(campaignPanel);
        ShowLevel.ins.HideLevelMap();
        ShowStage.ins.ShowStageMap();
    }

    public void ShowBossStage()
    {
        Show(bossPanel);
    }

    public void ShowShop()
    {
        Show(shopPanel);
    }

    public void ShowPlayUI()
    {
        Show(playPanel);
    }

    public void ChangeCoin(int coin)
    {
        coinText.text = coin.ToString();
    }

    public void ChangeGem(int gem)
    {
        gemText.text = gem.ToString();
    }
}
