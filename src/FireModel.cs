/// <summary>
/// Three firing modes, plus a constant that holds a leaderboard ID.
/// </summary>
public enum FireModel
{
    Normal,
    AutoFire,
    TouchFire
}

public static class GPGSIds
{
    public const string leaderboard_leaderboard = "LEADERBOARD_ID_PLACEHOLDER";
}
