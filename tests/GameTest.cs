using System.Linq;
using DemoObserver;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts a new player's game from the scene the example builds, and plays it by taps.
/// </summary>
public abstract class GameTest
{
    protected GameTest()
    {
        PlayerPrefs.DeleteAll();
        Scene.Build();
    }

    protected static GameManager Game => GameManager.ins;

    protected static void Tap(string name, int n = 1) => Scene.Tap(name, n);

    /// <summary>A fighter's health changes, and the bar has time to ease there.</summary>
    protected static void Hit(CharacterType fighter, float health)
    {
        Scene.Hit(fighter, health);
        Scene.Wait(0.5f);
    }

    /// <summary>Mission, prize, perfect, first strike and max combo as a result screen shows them.</summary>
    protected static string Figures(dynamic screen) => string.Join(" ", (string)screen.missionText.text, (string)screen.prizeText.text,
        (string)screen.perfectText.text, (string)screen.firstStrikeText.text, (string)screen.maxComboText.text);

    /// <summary>Counts the posts of an event from now on, in the first entry.</summary>
    protected static int[] Posts(EventID id)
    {
        var posts = new int[1];
        EventDispatcher.Instance.RegisterListener(id, param => posts[0]++);
        return posts;
    }

    protected static void PlayLevel(int level, int stage = 1)
    {
        Tap("campaign");
        Tap("btnStage", stage);
        Tap("btnLevel", level);
    }

    /// <summary>The cells shown in a list, in order.</summary>
    protected static T[] Cells<T>(RectTransform content) where T : class => Enumerable.Range(0, content.childCount)
        .Select(i => content.GetChild(i).gameObject).Where(o => o.activeSelf).Select(o => o.GetComponent<T>()).ToArray();
}
