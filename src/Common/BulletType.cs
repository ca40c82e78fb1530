namespace Common
{
    /// <summary>
    /// Values are implicit from 0, so reordering changes any serialized ints.
    /// </summary>
    public enum BulletType
    {
        Linear,       //直线
        Angle,        //按指定角度
        Parabola,    //抛物线状态
    }
}
