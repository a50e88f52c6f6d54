using System.Collections.Generic;

/// <summary>A skin the player has: skinIndex is its position in WeaponData.weaponDatas.</summary>
public class SkinInfor
{
    public int skinIndex;
    public EquipmentState state;
}

/// <summary>An item the player bought: index is its position in ItemData.data.</summary>
public class ItemInfor
{
    public int id;
    public int index;
    public ItemType itemType;
    public EquipmentState state;
    public int upgradeCount;
}

/// <summary>The player's progress on one campaign level.</summary>
public class PlayerCampaignLevelInfor
{
    public int index;
    public LevelType lvType;
    public int star;
}

/// <summary>The player's progress on every campaign level.</summary>
public class PlayerCampaignLevelData
{
    public List<PlayerCampaignLevelInfor> data;
}

/// <summary>The player's progress on one boss: percent is the health it kept after a loss.</summary>
public class PlayerBossLevelInfor
{
    public int index;
    public LevelType lvType;
    public float percent;
    public bool isMaxHealth;
}

/// <summary>The player's progress on every boss.</summary>
public class PlayerBossLevelData
{
    public List<PlayerBossLevelInfor> data;
}

/// <summary>A fighter's health, posted with OnUpdateHealth.</summary>
public class HealthInfor
{
    public CharacterType type;
    public float curHealth;
    public float maxHealth;
}
