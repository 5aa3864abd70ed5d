// Stand-in for the AdMob Android plug-in: no ads are fetched. A requested interstitial is ready,
// and showing it logs and uses it up.
using UnityEngine;

public static class AdMobAndroid
{
    static bool _interstitialReady;

    public static void init(string publisherId) { }

    public static void requestInterstital(string unitId) { _interstitialReady = true; }

    public static bool isInterstitalReady() { return _interstitialReady; }

    public static void displayInterstital()
    {
        _interstitialReady = false;
        Debug.Log("Interstitial ad shown");
    }
}
