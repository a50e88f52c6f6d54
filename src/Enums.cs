/// <summary>The kinds of shop item; None is no item.</summary>
public enum ItemType { None, Weapon, Ring, Armor, Helmet, Boot }

/// <summary>The pooled cells that ItemPooler keeps.</summary>
public enum PoolType { ShopItem, InvenSkin }

/// <summary>The clips that AudioManager plays.</summary>
public enum AudioType { Win, Lose }

/// <summary>The mode of the match being played.</summary>
public enum GameMode { Campaign, Survival, BossMode }

/// <summary>A campaign level's or a boss's progress.</summary>
public enum LevelType { Lock, Active, Pass }

/// <summary>Whether a skin or item is locked, owned or equipped.</summary>
public enum EquipmentState { Lock, UnLock, Equip }

/// <summary>The fighter whose health changed.</summary>
public enum CharacterType { Player, Enemy, Boss }

/// <summary>The shop's tabs.</summary>
public enum ShopTabType { }
