using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// One of the 20 enemies: the same ones are the stages' icons, the opponents and the bosses.
/// </summary>
public class EnemySkin
{
    public string enemyName;
    public Sprite icon;
}

/// <summary>
/// The game's settings, loaded from Data/GameConfig.json.
/// </summary>
public class GameConfig : ScriptableObject
{
    public List<EnemySkin> enemySkins;
}
