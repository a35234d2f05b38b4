namespace GoogleMobileAds.Api
{
    /// <summary>
    /// Gender used for AdRequest.
    /// </summary>
    public enum Gender 
    {
        /// <summary>
        /// Unknown is listed first, so it is the default value.
        /// </summary>
        Unknown, Male, Female 
    };
}
