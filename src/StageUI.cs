/*
 * Shows one stage card, locked or open according to campaign progress. Clicking an open card opens
 * that stage's level map, which starts at (stage - 1) * 20.
 */
using UnityEngine;
using UnityEngine.UI;

public class StageUI : MonoBehaviour
{
    public Button btnStage;
    public Text stageName;
    public Image stageIcon;
    public Image lockIcon;
    public Image frame;
    private bool isCanShowLevel;

    private void Awake()
    {
        btnStage.onClick.AddListener(ShowStageLevel);
    }

    private int stageIndex;

    public void SetUp(int index)
    {
        stageIndex = index;
        stageName.text = "Stage " + index;
        // Stage numbers are 1-based, so stage 1 uses skin 0.
        stageIcon.sprite = GameManager.ins.config.enemySkins[index - 1].icon;
        int maxCampaignLevel = GameManager.ins.GetMaxCampaignLevelPass();
        // If the highest level passed is 18, then 19/20+1 = 1, so only stage 1 is open. If it is
        // 19, the result is 2 and stage 2 opens.
        int permissionStage = (maxCampaignLevel + 1)/20 + 1;
        if (index > permissionStage)
        {
            lockIcon.gameObject.SetActive(true);
            frame.sprite = ShowStage.ins.lockFrame;
            isCanShowLevel = false;
            stageIcon.color = ShowStage.ins.lockColor;
        }
        else
        {
            lockIcon.gameObject.SetActive(false);
            frame.sprite = ShowStage.ins.unlockFrame;
            isCanShowLevel = true;
            stageIcon.color = ShowStage.ins.unlockColor;
        }

	}

    private void ShowStageLevel()
    {
        if (isCanShowLevel)
        {
            // Stage 3 stores curStage 2 and opens levels 40 onward.
            ShowStage.ins.HideStageMap(stageIndex-1);
            ShowLevel.ins.ShowLevelMap((stageIndex - 1)*20);
        }
    }
}
