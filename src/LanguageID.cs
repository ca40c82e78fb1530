/// <summary>
/// 语言ID
/// </summary>
public enum LanguageID
{
    /// <summary>
    /// Chinese is 0, so unset or default values select Chinese.
    /// </summary>
    Chinese,
    English
}
