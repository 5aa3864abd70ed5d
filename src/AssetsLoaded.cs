/*
 * Waits three end-of-frame yields after Start, then tells GameManager that all assets are loaded.
 */
using UnityEngine;
using System.Collections;

public class AssetsLoaded : MonoBehaviour {

	// Use this for initialization
	IEnumerator Start () {
        yield return new WaitForEndOfFrame();
        yield return new WaitForEndOfFrame();
        yield return new WaitForEndOfFrame();

        GameManager.I.OnAllAssetsLoaded();
    }
}
