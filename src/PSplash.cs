/*
 * Splash screen that waits two seconds, fades the splash images and loads the assets scene
 * additively. When GameManager raises AllAssetsLoaded, vehicles are read from the "_Assets" object
 * and the menu is shown. The handler is attached before the load starts.
 */
using System.Collections;
using UnityEngine;

public class PSplash : GuiALRORIO<PSplash> {
    const string SCENE_NAME = "AssetsScene", ASSETS_NAME = "_Assets";
    float _percentage;
    public UILabel Label;
    [SerializeField]
    UIWidget[] _splashImages;

    public void Start() {
        Label.text = "Loading";
        GameManager.I.AllAssetsLoaded += () => {
            VehicleSorter.I.LoadVehicles(GameObject.Find(ASSETS_NAME));
            GameManager.I.ShowMenuScreen();
        };
        StartCoroutine(CR_LoadLevel());
        // Disabling the component does not stop the coroutine just started.
        enabled = false;
    }

    IEnumerator CR_LoadLevel() {
        yield return new WaitForSeconds(2f);
        foreach (UIWidget splashImage in _splashImages)
            TweenAlpha.Begin(splashImage.gameObject, 0.5f, 0);
        LoadLevel();
    }
        
    void LoadLevel() {
        Application.LoadLevelAdditive(SCENE_NAME);
        enabled = false;
    }

    float _perc;
}
