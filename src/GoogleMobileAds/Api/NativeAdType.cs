namespace GoogleMobileAds.Api
{
    /// <summary>
    /// Custom templates are the only native ad format listed here.
    /// </summary>
    public enum NativeAdType
    {
        /// Custom native template ad format. 
        CustomTemplate
    }
}
