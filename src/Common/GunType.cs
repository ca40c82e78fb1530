/*
 * Enumerates six gun kinds, each value tagged with a Chinese description of the weapon.
 */
namespace Common
{
    public enum GunType
    {
        BaseGun,                                     //基本的枪
        ProjectileGun,                        //追踪枪
        IonGun,                                     //离子枪
        ScatterGun,                            //散弹枪
        ImpulseGun,                         //冲击炮
        SoundWave                          //超声波炮
    }
}
