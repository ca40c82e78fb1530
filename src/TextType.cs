/// <summary>
/// SelfDropBlood is 0, so it is the default for unset fields.
/// </summary>
public enum TextType
{
    SelfDropBlood,          //自己掉血
    EnemyDropBlood         //敌人掉血
}
