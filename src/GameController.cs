using DemoObserver;
using UnityEngine;

/// <summary>
/// Starts a match and keeps its figures from the fighters' health updates: whether the player struck
/// first, and the longest run of hits on the opponent with no hit on the player.
/// </summary>
public class GameController : MonoBehaviour
{
    public static GameController ins;
    public GameMode mode;
    public int coinGetInLevel;
    public bool isFirstStrike;
    public int maxCombo;
    private int combo;
    private int hitCount;

    private void Awake()
    {
        ins = this;
        this.RegisterListener(EventID.OnUpdateHealth, OnUpdateHealth);
    }

    public void StartMatch()
    {
        isFirstStrike = false;
        hitCount = 0;
        combo = 0;
        maxCombo = 0;
        OnPlayManager.ins.StartCoroutine(OnPlayManager.ins.CountDownTimer());
    }

    private void OnUpdateHealth(object data)
    {
        var onOpponent = ((HealthInfor) data).type != CharacterType.Player;
        if (hitCount++ == 0)
        {
            isFirstStrike = onOpponent;
        }
        combo = onOpponent ? combo + 1 : 0;
        maxCombo = Mathf.Max(maxCombo, combo);
    }
}
