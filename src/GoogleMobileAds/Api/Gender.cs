namespace GoogleMobileAds.Api
{
    /// <summary>
    /// Unknown is 0, so it is also the default value.
    /// </summary>
    public enum Gender
    {
        // Indicates that the user's gender is unknown.
        Unknown = 0,

        // Indicates that the user is male.
        Male = 1,

        // Indicates that the user is female.
        Female = 2
    }
}
