namespace GoogleMobileAds.Api
{
    /// <summary>
    /// Gender targeting options for an ad request.
    /// </summary>
    public enum Gender
    {
        /// <summary>
        /// Unknown is the zero value, so a request that never sets a gender reads as Unknown.
        /// </summary>
        Unknown,
        Male,
        Female,
    }
}
