/*
 * Rate-us screen whose rated state is saved in PlayerPrefs under "RatedBefore". Once rated, the
 * button is greyed and its collider disabled so it cannot be pressed again. Both rating and
 * continuing invoke the Completed callback if one is set.
 */
using System;
using UnityEngine;

public class PRateUs : GuiALRORIO<PRateUs> {
    const string RATE_ME_URL = "https://play.google.com/store/apps/details?id=com.soltalix.drunkparking";

    [SerializeField]
    UILabel _rateMeLabel;
    [SerializeField]
    UIWidget _rateMeBackground;
    [SerializeField]
    Collider _rateMeCollider;

    public System.Action Completed;

    public bool HasBeenRated { get; private set; }

    void Start() {
        // Any nonzero stored value counts as rated; the default 0 means not rated.
        HasBeenRated = PlayerPrefs.GetInt("RatedBefore", 0) != 0;
        if (HasBeenRated)
            OnRateGui();
        else
            _rateMeLabel.text = "Rate Me";
    }

    void OnRateGui() {
        Debug.Log("OnRate");
        _rateMeLabel.text = "Thanks for rating";
        _rateMeBackground.color = Color.grey;
        _rateMeCollider.enabled = false;
    }

    void RateMe() {
        HasBeenRated = true;
        // The flag is stored before the store page opens, so the button stays disabled on later
        // launches.
        PlayerPrefs.SetInt("RatedBefore", 1);
        Application.OpenURL(RATE_ME_URL);
        OnRateGui();
        Continue();
    }

    void Continue() {
        PT.FadePanelOut(0.3f);
        if (Completed != null)
            Completed();
    }
}
