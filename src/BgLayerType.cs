/// <summary>
/// Lists background layer kinds: Sky, Far, Middle and Near.
/// </summary>
public enum BgLayerType
{
    Sky,
    Far,
    Middle,
    Near
}
