// Stand-in for the Google Mobile Ads plug-in.
namespace GoogleMobileAds.Api
{
    public class AdSize
    {
        public AdSize(int width, int height)
        {
        }
    }
}
