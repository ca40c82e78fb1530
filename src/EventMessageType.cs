/// <summary>
/// Declares event message kinds for game notifications, and a separate Feature enum with Jump, Atk,
/// Hp and Skill.
/// </summary>
public enum EventMessageType
{
    GoldChange,
    PlayerHpChange,
    BossHpChange,
    MagnetCatch,
    HpAdd,
    DiamondAdd,
    Invincible,
    AddScore,
    GameResult,
    BuyDiamondCancel,
    AriseRoleStatus,
    DoubleGold,
    RefreshRevive,
    GamePause,
    Ads
}

public enum Feature
{
    Jump,
    Atk,
    Hp,
    Skill
}
