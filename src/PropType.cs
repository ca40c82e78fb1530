/*
 * Prop kinds numbered 1 to 10, so zero, the default, names no prop.
 */
using Common;

public enum PropType
{
    ImPlusGun = 1,
    IonGun = 2,
    ProjectileGun =3,
    ScatterGun =4,
    Invincible = 5,
    Magent = 6,
    GoldX2 = 7,
    RecoverLife = 8,
    Shield = 9,
    SoundWaveGun = 10
}
