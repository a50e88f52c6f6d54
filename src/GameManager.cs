/*
 * Keeps the player's state in PlayerPrefs, with ints stored directly and lists or progress records
 * stored as JSON. When a key is missing, a getter builds a default and returns it without storing
 * it. The campaign has 200 levels in stages of 20. The first level and the first boss start Active
 * and the rest Locked, and the first weapon skin starts equipped. Each getter parses a fresh copy,
 * so a caller must change that copy and pass it back to the matching setter; nothing here calls
 * PlayerPrefs.Save.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// Holds the data assets and keeps the player's progress, coins, gems, skins and items in
/// PlayerPrefs (lists as JSON).
/// </summary>
public class GameManager : MonoBehaviour
{
    public static GameManager ins;
    public GameConfig config;
    public ItemData itemData;
    public WeaponData weaponData;
    public int heSo = 1;
    public int Win10AllMode;
    public int WinCampaignCount;
    public int WinCampaignAndGet3Star;
    public int WinNewCampaign;
    public int JoinOneBossMode;

    /// <summary>
    /// 200 levels in stages of 20 gives 10 stages, and so 10 stage reward flags.
    /// </summary>
    private const int CampaignLevelCount = 200;
    private const int LevelsPerStage = 20;
    private const int BossCount = 20;

    private void Awake()
    {
        ins = this;
    }

    /// <summary>
    /// The default is built on each read until something is stored under that key.
    /// </summary>
    private T Load<T>(string key, Func<T> makeDefault)
    {
        return PlayerPrefs.HasKey(key) ? JsonUtility.FromJson<T>(PlayerPrefs.GetString(key)) : makeDefault();
    }

    private void Store(string key, object value)
    {
        PlayerPrefs.SetString(key, JsonUtility.ToJson(value));
    }

    public int GetCoin() { return PlayerPrefs.GetInt("Coin", 0); }
    public void SetCoin(int coin) { PlayerPrefs.SetInt("Coin", coin); }
    public int GetGem() { return PlayerPrefs.GetInt("Gem", 0); }
    public void SetGem(int gem) { PlayerPrefs.SetInt("Gem", gem); }

    /// <summary>
    /// -1 until the first level is passed, so the first index passed is 0.
    /// </summary>
    public int GetMaxCampaignLevelPass() { return PlayerPrefs.GetInt("MaxCampaignLevelPass", -1); }
    public void SetMaxCampaignLevelPass(int index) { PlayerPrefs.SetInt("MaxCampaignLevelPass", index); }
    public int GetMaxSurvivalLevelPass() { return PlayerPrefs.GetInt("MaxSurvivalLevelPass", 0); }
    public void SetMaxSurvivalLevelPass(int index) { PlayerPrefs.SetInt("MaxSurvivalLevelPass", index); }

    public PlayerCampaignLevelData GetCampaignLevel()
    {
        // By default, level 0 is Active and levels 1 to 199 are Lock, with no stars.
        return Load("CampaignLevel", () => new PlayerCampaignLevelData
        {
            data = Enumerable.Range(0, CampaignLevelCount).Select(i => new PlayerCampaignLevelInfor
            {
                index = i,
                lvType = i == 0 ? LevelType.Active : LevelType.Lock,
            }).ToList()
        });
    }

    /// <summary>
    /// Stores the level and makes the next one playable.
    /// </summary>
    public void UpdateCampaignLevel(PlayerCampaignLevelInfor level)
    {
        // Reads a fresh copy, changes it and writes all of it back; changes a caller made to an
        // older copy are not kept.
        var levels = GetCampaignLevel();
        // The whole entry is replaced, type and stars included.
        levels.data[level.index] = level;
        // Only a locked next level is made Active; a level already passed keeps its state. The
        // last level, index 199, has no next level.
        if (level.index + 1 < levels.data.Count && levels.data[level.index + 1].lvType == LevelType.Lock)
        {
            levels.data[level.index + 1].lvType = LevelType.Active;
        }
        Store("CampaignLevel", levels);
    }

    public void UpgradeStarCampaignLevel(PlayerCampaignLevelInfor level)
    {
        var levels = GetCampaignLevel();
        // Only the stars change; the level's type stays as stored.
        levels.data[level.index].star = level.star;
        Store("CampaignLevel", levels);
    }

    public int GetStarInStage(int stage)
    {
        // Stage 2 adds up the stars of levels 40 to 59; a stage past 9 has no levels and gives 0.
        return GetCampaignLevel().data.Skip(stage * LevelsPerStage).Take(LevelsPerStage).Sum(l => l.star);
    }

    /// <summary>
    /// One flag per stage: whether its star reward has been taken.
    /// </summary>
    public List<bool> GetStageReward()
    {
        // By default there are 10 false flags, one per stage.
        return Load("StageReward", () => new List<bool>(new bool[CampaignLevelCount / LevelsPerStage]));
    }

    public void SetStageReward(int stage)
    {
        var rewards = GetStageReward();
        // A stage outside 0 to 9 throws, because the list holds only 10 flags.
        rewards[stage] = true;
        Store("StageReward", rewards);
    }

    /// <summary>
    /// Each read is a fresh copy; changes stick only when it is set again.
    /// </summary>
    public PlayerBossLevelData BossInfor
    {
        get
        {
            return Load("BossLevel", () => new PlayerBossLevelData
            {
                data = Enumerable.Range(0, BossCount).Select(i => new PlayerBossLevelInfor
                {
                    index = i,
                    lvType = i == 0 ? LevelType.Active : LevelType.Lock,
                }).ToList()
            });
        }
        set { Store("BossLevel", value); }
    }

    public List<SkinInfor> skinInfors
    {
        get
        {
            // The default has one entry per weapon skin in weaponData, in the same order, with
            // skin 0 equipped and the rest locked.
            return Load("SkinInfors", () => weaponData.weaponDatas.Select((w, i) => new SkinInfor
            {
                skinIndex = i,
                state = i == 0 ? EquipmentState.Equip : EquipmentState.Lock,
            }).ToList());
        }
    }

    public void SetSkinInfor(List<SkinInfor> skins) { Store("SkinInfors", skins); }
    public int GetSkinIndex() { return PlayerPrefs.GetInt("SkinIndex", 0); }
    public void SetSkinIndex(int index) { PlayerPrefs.SetInt("SkinIndex", index); }

    public List<ItemInfor> itemInfors
    {
        get { return Load("ItemInfors", () => new List<ItemInfor>()); }
    }

    public void SetItemInfor(List<ItemInfor> items) { Store("ItemInfors", items); }
    /// <summary>
    /// -1 until the first id is stored.
    /// </summary>
    public int GetMaxID() { return PlayerPrefs.GetInt("MaxID", -1); }
    public void SetMaxID(int id) { PlayerPrefs.SetInt("MaxID", id); }

    /// <summary>
    /// Each equipment slot reads -1 until a value is stored for it.
    /// </summary>
    public int GetWeaponIndex() { return PlayerPrefs.GetInt("WeaponIndex", -1); }
    public void SetWeaponIndex(int id) { PlayerPrefs.SetInt("WeaponIndex", id); }
    public int GetRingIndex() { return PlayerPrefs.GetInt("RingIndex", -1); }
    public void SetRingIndex(int id) { PlayerPrefs.SetInt("RingIndex", id); }
    public int GetArmorIndex() { return PlayerPrefs.GetInt("ArmorIndex", -1); }
    public void SetArmorIndex(int id) { PlayerPrefs.SetInt("ArmorIndex", id); }
    public int GetHelmetIndex() { return PlayerPrefs.GetInt("HelmetIndex", -1); }
    public void SetHelmetIndex(int id) { PlayerPrefs.SetInt("HelmetIndex", id); }
    public int GetBootIndex() { return PlayerPrefs.GetInt("BootIndex", -1); }
    public void SetBootIndex(int id) { PlayerPrefs.SetInt("BootIndex", id); }
}
