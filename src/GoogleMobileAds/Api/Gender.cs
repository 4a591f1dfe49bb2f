namespace GoogleMobileAds.Api
{
    // Represents a targeting information based on gender.
    public enum Gender
    {
        // Represents an unknown gender.
        Unknown = 0,

        // Represents a male gender.
        Male = 1,

        // Represents a female gender.
        Female = 2
    }
}
