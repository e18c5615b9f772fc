namespace GoogleMobileAds.Api
{
    // Gender
    public enum Gender
    {
        // Unknown
        Unknown,
        // Male
        Male,
        // Female
        Female
    }
}
