/*
 * Wraps the AdMob Android plugin as a singleton: it initializes the plugin on Start, lets callers
 * request an interstitial, and shows one only after the plugin reports it is ready.
 */
using UnityEngine;

public class Admob : AlrorioSingleton<Admob>
{
    void Start () 
	{
        AdMobAndroid.init("pub-XXXXXXXXXXXXXXXX");
	}

    public void RequestInterstital()
    {
        // ADMOB Receiver ID
    	AdMobAndroid.requestInterstital("ca-app-pub-XXXXXXXXXXXXXXXX/XXXXXXXXXX");
    }

    public bool DisplayInterstital()
    {
        // Returns false without showing anything when the plugin reports no interstitial loaded.
        if (!this.IsInterstitalReady)
            return false;

        AdMobAndroid.displayInterstital();
        return true;

    }

    public bool IsInterstitalReady
    {
        get
        {
			return AdMobAndroid.isInterstitalReady();
        }
    }

}
