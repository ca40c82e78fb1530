public static class StaticConfig
{
    /// <summary>
    /// PlayerPrefs key of the best score.
    /// </summary>
    public const string maxScore = "maxScore";
}
