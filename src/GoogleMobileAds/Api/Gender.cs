namespace GoogleMobileAds.Api
{
    /// <summary>
    /// Enum identifying the gender options available to be specified for ad requests.
    /// </summary>
    public enum Gender
    {
        /// <summary>
        /// Unknown comes first, so it is the default value 0.
        /// </summary>
        Unknown,
        Male,
        Female
    }
}
