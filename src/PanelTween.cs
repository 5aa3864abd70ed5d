/*
 * Fades a panel's alpha with TweenAlpha and keeps the UIPanel enabled only when it has something
 * to draw. Every fade or set first disables the previous tween so two tweens never fight. Each
 * finished tween re-checks alpha and disables the panel at 0. The component survives scene loads
 * and re-fetches its panel after each load.
 */
using System;
using UnityEngine;

/// <summary>
/// Fades a UIPanel's alpha and keeps the panel enabled only while alpha is above 0 or fading in.
/// </summary>
public class PanelTween : Alrorio {
    const float TRANSITION_SPEED = 0.3f;

    [NonSerialized]
    UIPanel _panel;
    TweenAlpha _ta;

    public bool IsVisible { get { return _panel.alpha > 0; } }

    float Alpha {
        get { return _panel.alpha; }
        set { _panel.alpha = value; }
    }

    protected override void Awake() {
        base.Awake();
        DontDestroyOnLoad(this);
        _panel = GetComponent<UIPanel>();
        // Starts hidden: alpha 0 also disables the panel.
        SetAlpha(0);
    }

    void CheckEnablePanel() {
        _panel.enabled = Alpha > 0;
    }

    void OnLevelWasLoaded() {
        _panel = GetComponent<UIPanel>();
    }

    public void SetAlpha(float alpha) {
        StopIfRunning();
        _panel.alpha = alpha;
        CheckEnablePanel();
    }

    public void FadePanelToAlpha(float targetAlpha, float time = TRANSITION_SPEED) {
        StopIfRunning();
        _ta = UITweener.Begin<TweenAlpha>(gameObject, time);
        _ta.from = Alpha;
        _ta.to = targetAlpha;
        // The panel is enabled up front only for a visible target, so a fade-in can be seen. A
        // fade to 0 keeps it enabled until the finish callback turns it off.
        if (targetAlpha > 0)
            _panel.enabled = true;
        // EventDelegate.Set replaces earlier finish listeners instead of adding to them.
        EventDelegate.Set(_ta.onFinished, CheckEnablePanel);
    }

    public void FadePanelIn(float time = TRANSITION_SPEED) {
        StopIfRunning();
        _ta = UITweener.Begin<TweenAlpha>(gameObject, time);
        _ta.from = Alpha;
        _ta.to = 1;
        _panel.enabled = true;
        EventDelegate.Set(_ta.onFinished, CheckEnablePanel);
    }

    public void FadePanelOut(float time = TRANSITION_SPEED) {
        StopIfRunning();
        _ta = UITweener.Begin<TweenAlpha>(gameObject, time);
        _ta.from = Alpha;
        _ta.to = 0;
        EventDelegate.Set(_ta.onFinished, CheckEnablePanel);
    }

    public void FadePanelOutIn() {
        // Snaps to invisible first, so the fade-in always starts from 0 whatever the current alpha
        // is.
        SetAlpha(0);
        FadePanelIn(TRANSITION_SPEED);
    }

    void StopIfRunning() {
        if (_ta != null)
            _ta.enabled = false;
    }

    public static void FadeManyIn(params PanelTween[] pts) {
        foreach (PanelTween pt in pts)
            pt.FadePanelIn(TRANSITION_SPEED);
    }
    public static void FadeManyOut(params PanelTween[] pts) {
        foreach (PanelTween pt in pts)
            pt.FadePanelOut(TRANSITION_SPEED);
    }
}
