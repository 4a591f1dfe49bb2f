namespace GoogleMobileAds.Api
{
    // Represents the position of an ad.
    public enum AdPosition
    {
        // Top position.
        Top = 0,

        // Bottom position.
        Bottom = 1,

        // Top left position.
        TopLeft = 2,

        // Top right position.
        TopRight = 3,

        // Bottom left position.
        BottomLeft = 4,

        // Bottom right position.
        BottomRight = 5,

        // Center position.
        Center = 6,
    }
}
