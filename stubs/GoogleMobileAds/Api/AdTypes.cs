// Stand-ins for Google Mobile Ads' AdSize and AdRequest: empty, since the game only names them.
namespace GoogleMobileAds.Api
{
    public class AdSize { }

    public class AdRequest { }
}
