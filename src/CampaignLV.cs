using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Level cell of the level map: number, stars and lock; tapping it plays the level unless locked.
/// </summary>
public class CampaignLV : MonoBehaviour
{
    public Button btnLevel;
    public Text levelText;
    public Text starText;
    public Image lockIcon;
    private int index;
    private bool isLock;

    private void Awake()
    {
        btnLevel.onClick.AddListener(Play);
    }

    public void Show(int index)
    {
        this.index = index;
        var level = GameManager.ins.GetCampaignLevel().data[index];
        levelText.text = (index + 1).ToString();
        starText.text = new string('*', level.star);
        isLock = level.lvType == LevelType.Lock;
        lockIcon.gameObject.SetActive(isLock);
    }

    private void Play()
    {
        if (!isLock)
        {
            CampaignController.ins.PlayNewGame(index);
        }
    }
}
