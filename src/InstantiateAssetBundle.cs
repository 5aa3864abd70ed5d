/*
 * Loads an asset bundle and hands its main GameObject to a callback. The constructor starts CR_Get
 * under a BCAdvanced wrapper with the given failure action. CR_Get builds a local file URL from
 * the product prefix and the bundle extension, and CR_WWW fetches it through Unity's versioned
 * cache. If the local request reports an error, it tries once more with the same name on a remote
 * backup host.
 */
using System;
using System.Collections;
using UnityEngine;


public class InstantiateAssetBundle
{
    /// <summary>
    /// The cache version passed to LoadFromCacheOrDownload; a bundle cached under another version
    /// is fetched again.
    /// </summary>
    private const int VERSION_NUMBER = 23;
    private const string UNITY_EXTENSION = ".unity3d";
    private const string BACKUP_URL = "https://www.weltanix.com/games/";
    private const string PRODUCT_NAME = "TALRELIADrunkParking";

    private readonly Action<GameObject> _functionOnGet;
    private readonly BCAdvanced _get;
    private WWW _www;

    public InstantiateAssetBundle(string assetName, Action<GameObject> functionOnGet, Action onFail, bool getLocally = true)
    {
        _functionOnGet = functionOnGet;
        BCManager.Begin(ref _get, CR_Get(assetName, getLocally), null, null, onFail, "??");
    }
    public float Progress { get { return _www != null && !_www.isDone ? _www.progress : 100; } }

    private IEnumerator CR_Get(string assetName, bool getLocally)
    {
        // Extension first, then prefix: "Cars" becomes "TALRELIADrunkParkingCars.unity3d".
        if (assetName.Contains(UNITY_EXTENSION) == false)
            assetName += UNITY_EXTENSION;

        assetName = PRODUCT_NAME + assetName;

        string url = "file://" + Application.dataPath;

        url += "/" + assetName;
        
        // The local try has no success continuation and uses CR_GetBackUp as its failure path.
        yield return _get.Bcmb.StartCoroutine(CR_WWW(url, null, CR_GetBackUp(assetName)));
    }

    private IEnumerator CR_GetBackUp(string assetName)
    {
        // The backup request has no failure path, so an error here throws.
        yield return _get.Bcmb.StartCoroutine(CR_WWW(BACKUP_URL + assetName));
    }
    
    private IEnumerator CR_WWW(string url, IEnumerator onSucceed = null, IEnumerator onFail = null)
    {
        _www = WWW.LoadFromCacheOrDownload(url, VERSION_NUMBER);
        yield return _www;
        // On error with a fallback, the fallback runs and this coroutine stops; without one, it
        // throws the WWW error text.
        if (_www.error != null)
        {
            if (onFail != null)
            {
                yield return _get.Bcmb.StartCoroutine(onFail);
                yield break;
            }
            throw new Exception(_www.error);
        }
        yield return new WaitForSeconds(0.5f);
        AssetBundle bundle = _www.assetBundle;
        // Loads the bundle's main asset by name, asynchronously and typed as GameObject, and
        // passes it to the callback before any onSucceed runs.
        AssetBundleRequest request = bundle.LoadAsync(bundle.mainAsset.name, typeof(GameObject));
        yield return request;

        _functionOnGet((GameObject) request.asset);

        if (onSucceed != null)
            yield return _get.Bcmb.StartCoroutine(onSucceed);
    }
    
}
