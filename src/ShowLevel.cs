/*
 * Shows one stage's level map and its star-reward button. ShowStage.Awake sets the ins reference,
 * since this Awake only hooks up the buttons.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ShowLevel : MonoBehaviour
{
    public static ShowLevel ins;
    public List<CampaignLV> levels;
    public GameObject levelMap;
    public Button backBtn;
    public Text stageStarText;
    public Button reward;
    public int stageRewardCount;
    public GameObject rewardPopup;

    private void Awake()
    {
        backBtn.onClick.AddListener(Back);
        reward.onClick.AddListener(Reward);
    }

    public void ShowLevelMap(int startLevel)
    {
        levelMap.SetActive(true);
        stageStarText.text = GameManager.ins.GetStarInStage(ShowStage.ins.curStage) + "/" + stageRewardCount +
                             "\nstage reward";
        // Each widget gets its absolute level index: startLevel 40 with 20 widgets shows levels 40
        // to 59.
        for (int i = startLevel; i < levels.Count + startLevel; i++)
        {
            levels[i - startLevel].Show(i);
        }
    }

    public void HideLevelMap()
    {
        levelMap.SetActive(false);
    }

    private void Back()
    {
        HideLevelMap();
        ShowStage.ins.ShowStageMap();
    }

    private void Reward()
    {
        var index = ShowStage.ins.curStage;
        var star = GameManager.ins.GetStarInStage(index);
        // The stage reward is granted once. It needs enough stars and an unclaimed flag, which
        // SetStageReward then sets.
        if (star >= stageRewardCount && !GameManager.ins.GetStageReward()[index])
        {
            GameManager.ins.SetStageReward(index);
            rewardPopup.SetActive(true);
        }
    }
}
