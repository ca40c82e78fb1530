/*
 * Holds the game's balancing rules as stateless static methods that return fixed values or values
 * that grow with a level. RoleInfo and WeaponInfo are plain records filled by GetRoleInfo and
 * GetWeaponInfo. Every weapon but BaseGun takes its numbers from PropManager, and role names and
 * intros come from GameManager's language lookup. Callers may use the methods in any order; Now
 * depends only on the clock.
 */
using UnityEngine;

/// <summary>
/// Stats for one role at one level; level holds one more than the argument given to GetRoleInfo,
/// and jumpMax and skillMax flag stats that have reached their caps.
/// </summary>
public class RoleInfo
{
    public Common.RoleType roleType;
    public string name;
    public string intro;
    public Common.GunType weapon;
    public int life;
    public int hp;
    public int atk;
    public int uniqueSkill;
    public int uniqueSkillAtk;
    public int tap;
    public int jump;
    public int level;
    public int price;
    public bool unlock;
    public int unlockPrice;
    public Feature feature;
    //满级
    public bool jumpMax;
    public bool skillMax;
}

/// <summary>
/// bullets is -1 for BaseGun; the other guns copy the prop's time value into it.
/// </summary>
public class WeaponInfo
{
    public int level;
    public int coin;
    public float bullets;
    public int atk;
}

public class GameRule
{
    //人物血量
    public static int GetMaxHP()
    {
        return 100;
    }
    //基础生命
    public static int GetBaseLife()
    {
        return 3;
    }
    //血量
    public static int GetHp(int level)
    {
        // Linear in level: level 3 gives 160.
        return 100 + level * 20;
    }
    //点击间隔ms
    public static int GetTap(int level)
    {
        // Level 2 gives 700 ms.
        return 500 + level * 100;
    }
    //基础必杀
    public static int GetBaseUniqueSkill()
    {
        return 3;
    }
    //观看广告获得coin
    public static int GetADCoin()
    {
        return 10;
    }
    /// <summary>
    /// /生命增加价格
    /// </summary>
    public static int GetLifePrice(int level)
    {
        // Quadratic: level 0 costs 0 and level 3 costs 900.
        return 100 * level * level;
    }
    /// <summary>
    /// 血量增加价格
    /// </summary>
    public static int GetHpPrice(int level)
    {
        // Level 3 costs 100 + 20 * 9 = 280.
        return 100 + 20 * level * level;
    }
    /// <summary>
    /// 升级必杀技
    /// </summary>
    public static int GetUniqueSkillPrice(int level)
    {
        // Level 2 costs 500 + 200 * 4 = 1300.
        return 500 + 200 * level * level;
    }
    /// <summary>
    /// 点击伤害增加
    /// </summary>
    public static int GetTapPrice(int level)
    {
        // Level 3 costs 1000 + 100 * 9 = 1900.
        return 1000 + 100 * level * level;
    }
    
    /// <summary>
    /// Returns null for gun types with no case below.
    /// </summary>
    public static WeaponInfo GetWeaponInfo(Common.GunType weapon, int level)
    {
        WeaponInfo info = new WeaponInfo();
        info.level = level;
        // Only a starting value; every branch that reads it first replaces it.
        GameData.PropLevelInfo levelInfo = new GameData.PropLevelInfo();
        switch (weapon)
        {
            case Common.GunType.BaseGun:
                // Only BaseGun is priced by the level argument: level 5 costs 800 + 250 = 1050,
                // and its atk is always 0.
                info.coin = 800 + 10 * level * level;
                info.bullets = -1;
                info.atk = 0 * level;
                break;
            case Common.GunType.ProjectileGun:
                // The other guns ignore the level argument and always read PropManager's entry 0,
                // taking level, price, time and value from it.
                levelInfo = PropManager.GetPropInfo(PropType.ProjectileGun, 0);
                info.level = levelInfo.level;
                info.coin = levelInfo.price;
                info.bullets = levelInfo.time;
                info.atk = levelInfo.value;
                break;
            case Common.GunType.IonGun:
                levelInfo = PropManager.GetPropInfo(PropType.IonGun, 0);
                info.level = levelInfo.level;
                info.coin = levelInfo.price;
                info.bullets = levelInfo.time;
                info.atk = levelInfo.value;
                break;
            case Common.GunType.ScatterGun:
                levelInfo = PropManager.GetPropInfo(PropType.ScatterGun, 0);
                info.level = levelInfo.level;
                info.coin = levelInfo.price;
                info.bullets = levelInfo.time;
                info.atk = levelInfo.value;
                break;
            case Common.GunType.ImpulseGun:
                // ImpulseGun reads the ImPlusGun prop type.
                levelInfo = PropManager.GetPropInfo(PropType.ImPlusGun, 0);
                info.level = levelInfo.level;
                info.coin = levelInfo.price;
                info.bullets = levelInfo.time;
                info.atk = levelInfo.value;
                break;
            case Common.GunType.SoundWave:
                levelInfo = PropManager.GetPropInfo(PropType.SoundWaveGun, 0);
                info.level = levelInfo.level;
                info.coin = levelInfo.price;
                info.bullets = levelInfo.time;
                info.atk = levelInfo.value;
                break;
            default:
                return null;
        }

        return info;
    }
    
    public static int GetMaxScoreCount()
    {
        return 5;
    }
    public static int GetMaxScoreToCoin(int score)
    {
        // Integer division with a floor of 100: 25000 gives 250, while 5000 gives 50, which is
        // raised to 100.
        int result = score / 100;
        if (result < 100)
        {
            result = 100;
        }
        return result;
    }
    /// <summary>
    /// 最多计算5小时
    /// </summary>
    public static int GetMaxScondsForHangUp()
    {
        // 18000 seconds equals the 5 hours the summary names.
        return 18000;
    }
    /// <summary>
    /// 当前时间戳
    /// </summary>
    public static int Now()
    {
        // Whole seconds since a fixed UTC epoch, truncated to int; subtracting two results gives a
        // duration in seconds.
        return (int)(System.DateTime.UtcNow - new System.DateTime(2016, 1, 1, 0, 0, 0, 0)).TotalSeconds;
    }
    public static int GetRevivePrice(int reviveCount)
    {
        // Quadratic in the count and capped at 99999: 3 revives cost 900, and 32 would be 102400,
        // so it returns 99999.
        return Mathf.Clamp(100 * reviveCount * reviveCount, 0, 99999);
    }
    /// <summary>
    /// 角色信息
    /// </summary>
    public static RoleInfo GetRoleInfo(Common.RoleType roleType, int level)
    {
        RoleInfo info = new RoleInfo();
        info.roleType = roleType;
        // Stored one-based, so argument 0 shows as level 1; life is 1 for every role.
        info.level = level + 1;
        info.life = 1;
        switch (roleType)
        {
            case Common.RoleType.LSL:
                info.name = MonoSingleton<GameManager>.Instance().GetMutiLanguage("Text_00001");
                info.intro = MonoSingleton<GameManager>.Instance().GetMutiLanguage("Text_00002");
                info.weapon = Common.GunType.BaseGun;
                info.hp = 100 + level * 20;
                info.atk = 50 + level * 10;
                //大招成长
                info.uniqueSkill = 1 + level / 5;                                  //自身增加,4级满
                if (info.uniqueSkill > 4)
                {
                    info.uniqueSkill = 4;
                }
                info.skillMax = info.uniqueSkill == 4;
                info.uniqueSkillAtk = 500 + level * 100;
                info.tap = 300 + level * 100;
                //价格成长
                info.price = 200 + 20 * level * level;
                //二段跳和三段跳
                info.jump = 2 + level / 5;
                if (level >= 6)
                { info.jump = 3; }
                if (level >= 10)
                {
                    info.jump = 4;
                }
                info.jumpMax = info.jump == 4;
                info.unlockPrice = 0;
                info.feature = Feature.Jump;
                break;
            case Common.RoleType.MRJH:
                info.name = MonoSingleton<GameManager>.Instance().GetMutiLanguage("Text_00003");
                info.intro = MonoSingleton<GameManager>.Instance().GetMutiLanguage("Text_00004");
                info.weapon = Common.GunType.BaseGun;
                info.hp = 200 + level * 25;
                info.atk = 100 + level * 20;
                info.uniqueSkill = 1 + level / 5;                                   //自身增加,4级满
                if (info.uniqueSkill > 4)
                {
                    info.uniqueSkill = 4;
                }
                info.skillMax = info.uniqueSkill == 4;
                info.uniqueSkillAtk = 600 + level * 100;
                info.tap = 300 + level * 100;
                info.jump = 2 + level / 5;
                // From level 4 jump is fixed at 3, so it never exceeds 3 and jumpMax turns true
                // there.
                if (level > 3)
                { info.jump = 3; }
                info.jumpMax = info.jump == 3;
                //价格成长
                info.price = 500 + 20 * level * level;
                info.unlockPrice = 58888;
                info.feature = Feature.Hp;
                break;
            case Common.RoleType.JYN:
                info.name = MonoSingleton<GameManager>.Instance().GetMutiLanguage("Text_00005");
                info.intro = MonoSingleton<GameManager>.Instance().GetMutiLanguage("Text_00006");
                info.weapon = Common.GunType.BaseGun;
                info.hp = 70 + level * 10;
                info.atk = 150 + level * 25;
                // Capped at 3 instead of 4, which is reached at level 10.
                info.uniqueSkill = 1 + level / 5;                                //自身增加,3级满
                if (info.uniqueSkill > 3)
                {
                    info.uniqueSkill = 3;
                }
                info.skillMax = info.uniqueSkill == 3;
                info.uniqueSkillAtk = 600 + level * 200;
                info.tap = 300 + level * 100;
                //价格成长
                info.price = 500 + 20 * level * level;
                info.jump = 2 + level / 5;
                if (level > 3)
                { info.jump = 3; }
                info.jumpMax = info.jump == 3;
                info.unlockPrice = 9888;
                info.feature = Feature.Atk;
                break;
            case Common.RoleType.NLDS:
                info.name = MonoSingleton<GameManager>.Instance().GetMutiLanguage("Text_00007");
                info.intro = MonoSingleton<GameManager>.Instance().GetMutiLanguage("Text_00008");
                info.weapon = Common.GunType.BaseGun;
                info.hp = 100 + level * 20;
                info.atk = 100 + level * 20;
                //自身增加、值增加
                info.uniqueSkill = 2 + level / 3;                                 // 6级满
                if (info.uniqueSkill > 6)
                {
                    info.uniqueSkill = 6;
                }
                info.skillMax = info.uniqueSkill == 6;
                info.uniqueSkillAtk = 1000 + level * 100;
                info.tap = 300 + level * 80;
                info.jump = 2 + level / 5;
                if (level > 3)
                { info.jump = 3; }
                info.jumpMax = info.jump == 3;
                //价格成长
                info.price = 300 + 20 * level * level;
                info.unlockPrice = 38888;
                info.feature = Feature.Skill;
                break;
            // Unknown role types return info with only roleType, level and life set.
            default:
                break;
        }

        return info;
    }
}
