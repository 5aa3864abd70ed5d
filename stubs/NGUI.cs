// Stand-in for NGUI, the interface kit: only the widgets, panels, inputs, delegates and tweens that
// the game calls. Nothing is drawn; tweens really run over unscaled time and call onFinished.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class UIWidget : MonoBehaviour
{
    public Color color = Color.white;
    public int width = 100, height = 100;

    public float alpha
    {
        get { return color.a; }
        set { color.a = value; }
    }
}

public class UILabel : UIWidget
{
    public string text = "";
}

public class UISprite : UIWidget { }

public class UITexture : UIWidget { }

/// <summary>
/// In this stub, alpha is a bare field that changes no widget, unlike NGUI, where a panel's alpha
/// fades every widget under it.
/// </summary>
public class UIPanel : MonoBehaviour
{
    public float alpha = 1;
}

public class UISlider : MonoBehaviour
{
    public UIWidget foregroundWidget;
    public List<EventDelegate> onChange = new List<EventDelegate>();
    float _value = 1;

    /// <summary>
    /// 0 to 1; a change runs onChange.
    /// </summary>
    public float value
    {
        get { return _value; }
        set
        {
            if (Mathf.Clamp01(value) == _value)
                return;
            _value = Mathf.Clamp01(value);
            EventDelegate.Execute(onChange);
        }
    }
}

public class UIInput : MonoBehaviour
{
    public string defaultText;
    public Color activeTextColor = Color.white;
    public bool isSelected;
    public List<EventDelegate> onChange = new List<EventDelegate>();
    string _value = "";

    /// <summary>
    /// A change runs onChange.
    /// </summary>
    public string value
    {
        get { return _value; }
        set
        {
            if (value == _value)
                return;
            _value = value;
            EventDelegate.Execute(onChange);
        }
    }
}

public class EventDelegate
{
    public delegate void Callback();

    readonly Callback _callback;

    public EventDelegate(Callback callback) { _callback = callback; }

    public static void Set(List<EventDelegate> list, Callback callback)
    {
        list.Clear();
        list.Add(new EventDelegate(callback));
    }

    public static void Execute(List<EventDelegate> list)
    {
        foreach (EventDelegate d in list.ToList())
            d._callback();
    }
}

public abstract class UITweener : MonoBehaviour
{
    public List<EventDelegate> onFinished = new List<EventDelegate>();
    public float duration;
    float _factor;

    /// <summary>
    /// Starts the object's tween of that type over again, adding one where there is none.
    /// </summary>
    public static T Begin<T>(GameObject go, float duration) where T : UITweener
    {
        T tween = go.GetComponent<T>() ?? go.AddComponent<T>();
        tween.duration = duration;
        tween._factor = 0;
        tween.enabled = true;
        return tween;
    }

    /// <summary>
    /// In this stub, a tween plays once only, unlike NGUI, whose tweens can also loop or ping-pong.
    /// </summary>
    void Update()
    {
        _factor = Mathf.Clamp01(_factor + Time.unscaledDeltaTime / duration);
        OnUpdate(_factor);
        if (_factor < 1)
            return;
        enabled = false;
        EventDelegate.Execute(onFinished);
    }

    protected abstract void OnUpdate(float factor);
}

/// <summary>
/// Fades the UIPanel on its object, or else the UIWidget.
/// </summary>
public class TweenAlpha : UITweener
{
    public float from, to = 1;

    float Value
    {
        get { return GetComponent<UIPanel>() is UIPanel panel ? panel.alpha : GetComponent<UIWidget>().alpha; }
        set
        {
            if (GetComponent<UIPanel>() is UIPanel panel)
                panel.alpha = value;
            else
                GetComponent<UIWidget>().alpha = value;
        }
    }

    public static TweenAlpha Begin(GameObject go, float duration, float alpha)
    {
        var tween = Begin<TweenAlpha>(go, duration);
        tween.from = tween.Value;
        tween.to = alpha;
        return tween;
    }

    protected override void OnUpdate(float factor) { Value = Mathf.Lerp(from, to, factor); }
}

public class TweenColor : UITweener
{
    public Color from, to;

    public static TweenColor Begin(GameObject go, float duration, Color color)
    {
        var tween = Begin<TweenColor>(go, duration);
        tween.from = go.GetComponent<UIWidget>().color;
        tween.to = color;
        return tween;
    }

    protected override void OnUpdate(float factor) { GetComponent<UIWidget>().color = Color.Lerp(from, to, factor); }
}
