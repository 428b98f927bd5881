// Stand-in for the ad helpers (xLib.libAdvert), an ad service: no network and no ads; they keep what
// they were asked.
using UnityEngine;

namespace xLib.libAdvert
{
    /// <summary>The scene's ad helper; counts the interstitials asked for.</summary>
    public class HelperAdvert : MonoBehaviour
    {
        public int interstitials;

        public void TryShowInterstitial() { interstitials++; }
    }
}

namespace xLib.libAdvert.xGoogleAds
{
    public class GoogleAdsBanner : MonoBehaviour
    {
        public bool shown;
        public int loads;

        public void Show() { shown = true; }
        public void Hide() { shown = false; }
        public void Load() { loads++; }
    }
}

namespace xLib.libAdvert.xAudienceNetwork
{
    public class AudienceNetworkBanner : MonoBehaviour { }
}
