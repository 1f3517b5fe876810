namespace GoogleMobileAds.Api
{
    /// <summary>
    /// Members take the values 0 to 6 in declared order. Inserting one shifts every later value.
    /// </summary>
    public enum AdPosition
    {
        /// <summary>
        /// The ad is positioned at the top center of the screen.
        /// </summary>
        Top,

        /// <summary>
        /// The ad is positioned at the bottom center of the screen.
        /// </summary>
        Bottom,

        /// <summary>
        /// The ad is positioned at the top left of the screen.
        /// </summary>
        TopLeft,

        /// <summary>
        /// The ad is positioned at the top right of the screen.
        /// </summary>
        TopRight,

        /// <summary>
        /// The ad is positioned at the bottom left of the screen.
        /// </summary>
        BottomLeft,

        /// <summary>
        /// The ad is positioned at the bottom right of the screen.
        /// </summary>
        BottomRight,

        /// <summary>
        /// The ad is positioned at the center of the screen.
        /// </summary>
        Center
    }
}
