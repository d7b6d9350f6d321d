namespace GoogleMobileAds.Api
{
    /// <summary>
    /// Enum describing the screen position at which a banner ad should be placed.
    /// </summary>
    public enum AdPosition
    {
        /// <summary>
        /// Values follow declaration order, starting with Top = 0, so reordering changes them.
        /// </summary>
        Top,
        Bottom,
        TopLeft,
        TopRight,
        BottomLeft,
        BottomRight
    }
}
