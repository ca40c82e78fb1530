namespace Common
{
    /// <summary>
    /// Monster is 0, so it is the default. Reordering shifts stored values.
    /// </summary>
    public enum EntityType
    {
        Monster,              //怪物
        Gold,                 //金币
        Roadblock,           //路障
        LandMine,          //地雷
        EffectText,        //效果文本掉血增血等
        CatchProps,     //吃道具表示
        PropBroken,     //道具被摧毁
    }
}
