namespace GoogleMobileAds.Api
{
    /// <summary>
    /// Only Top is explicit. The rest count up from it, so Bottom is 1 and Center is 6.
    /// </summary>
    public enum AdPosition
    {
        // Positions the ad at the top of the screen.
        Top = 0,

        // Positions the ad at the bottom of the screen.
        Bottom,

        // Positions the ad at the top-left corner of the screen.
        TopLeft,

        // Positions the ad at the top-right corner of the screen.
        TopRight,

        // Positions the ad at the bottom-left corner of the screen.
        BottomLeft,

        // Positions the ad at the bottom-right corner of the screen.
        BottomRight,

        // Positions the ad at the center of the screen
        Center
    }
}
