/// <summary>
/// Body is 0, so it is the default for unset fields.
/// </summary>
public enum RoleTriggerType
{
    Body,
    Magnet
}
