/// <summary>
/// Four combo states, from ComboIdle through ComboShow and ComboContinue to ComboDone.
/// </summary>
public enum ComboStatus
{
    ComboIdle,
    ComboShow,
    ComboContinue,
    ComboDone
}
