/// <summary>
/// Four currency kinds: three gold variants and Diamond.
/// </summary>
public enum GoldType
{
    BigGold,
    SmallGold,
    SliverGold,
    Diamond
}
