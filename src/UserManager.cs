using System;
using UnityEngine;

/// <summary>
/// The player's stores, kept in PlayerPrefs. coin is the premium currency (diamonds), gold the soft one.
/// </summary>
public class UserManager
{
    public static UserManager instance = new UserManager();

    public event Action onCoinChanged;
    public event Action onGoldChanged;

    public int coin
    {
        get { return PlayerPrefs.GetInt("coin"); }
        set
        {
            PlayerPrefs.SetInt("coin", value);
            if (onCoinChanged != null) onCoinChanged();
        }
    }

    public int gold
    {
        get { return PlayerPrefs.GetInt("gold"); }
        set
        {
            PlayerPrefs.SetInt("gold", value);
            if (onGoldChanged != null) onGoldChanged();
        }
    }

    public int Strength
    {
        get { return PlayerPrefs.GetInt("Strength"); }
        set { PlayerPrefs.SetInt("Strength", value); }
    }

    public int totalCost
    {
        get { return PlayerPrefs.GetInt("totalCost"); }
        set { PlayerPrefs.SetInt("totalCost", value); }
    }

    /// <summary>
    /// The role at its stored level; a role that costs nothing is always unlocked.
    /// </summary>
    public RoleInfo GetRoleInfo(Common.RoleType roleType)
    {
        RoleInfo info = GameRule.GetRoleInfo(roleType, PlayerPrefs.GetInt("RoleLevel_" + roleType));
        info.unlock = info.unlockPrice == 0 || PlayerPrefs.GetInt("RoleUnlock_" + roleType) == 1;
        return info;
    }

    public void UnlockRole(Common.RoleType roleType, bool free)
    {
        int price = GetRoleInfo(roleType).unlockPrice;
        PlayerPrefs.SetInt("RoleUnlock_" + roleType, 1);
        if (!free)
        {
            coin -= price;
        }
    }
}
