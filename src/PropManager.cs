/*
 * Loads prop level data from the Data/Prop text resource on the first GetPropInfo call and serves
 * every later call from that cache, which is never reloaded.
 */
using System.Collections.Generic;
using UnityEngine;

namespace GameData
{
    public class PropLevelInfo
    {
        public int level;
        public int price;
        public float time;
        public int value;
    }
}

/// <summary>
/// Serves the prop data file Data/Prop: a line per prop level, type,level,price,time,value.
/// </summary>
public static class PropManager
{
    private static Dictionary<string, GameData.PropLevelInfo> _props;

    public static GameData.PropLevelInfo GetPropInfo(PropType type, int level)
    {
        if (_props == null)
        {
            _props = new Dictionary<string, GameData.PropLevelInfo>();
            foreach (string line in Resources.Load<TextAsset>("Data/Prop").text.Split('\n'))
            {
                string[] row = line.Trim().Split(',');
                int parsedLevel;
                // Only lines with exactly five fields and a whole-number level are kept, so blank
                // or header lines drop out; a repeated type and level overwrites the earlier row.
                if (row.Length == 5 && int.TryParse(row[1], out parsedLevel))
                {
                    _props[row[0] + "_" + parsedLevel] = new GameData.PropLevelInfo
                    {
                        level = parsedLevel,
                        price = int.Parse(row[2]),
                        time = float.Parse(row[3], System.Globalization.CultureInfo.InvariantCulture),
                        value = int.Parse(row[4])
                    };
                }
            }
        }
        // The key uses the enum value's name, so the first column must match it exactly; a missing
        // type and level throws KeyNotFoundException.
        return _props[type + "_" + level];
    }
}
