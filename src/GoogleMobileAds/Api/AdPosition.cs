namespace GoogleMobileAds.Api
{
    /// <summary>
    /// Ad positions supported by AdMob ad views.
    /// </summary>
    public enum AdPosition
    {
        /// <summary>
        /// Top is the zero value and the position RestartGame uses for its banner.
        /// </summary>
        Top,

        Bottom,

        TopLeft,

        TopRight,

        BottomLeft,

        BottomRight,
    }
}
