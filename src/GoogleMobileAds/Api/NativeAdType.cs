namespace GoogleMobileAds.Api
{
    // Represents the type of a native ad.
    public enum NativeAdType
    {
        /// <summary>
        /// The only member. Its value 0 is also what an unset field of this type holds.
        /// </summary>
        CustomTemplate = 0
    }
}
