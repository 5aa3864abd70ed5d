/*
 * Gives each GUI panel singleton a static PanelTween handle and fades panels in and out.
 * GuiALRORIO<T> fetches or adds the PanelTween in Awake and starts it fully transparent.
 * GuiManager fades lists of these handles over 0.3 s and keeps a stack of panel sets that GoBack
 * restores, newest first.
 */
using System.Collections.Generic;
using System.Linq;
using ALRORIO;
using UnityEngine;

public class GuiALRORIO<T> : AlrorioSingleton<T> where T : GuiALRORIO<T>
{
    /// <summary>
    /// There is one static per closed type T, set in Awake, so PT is null until that panel's Awake
    /// has run.
    /// </summary>
    public static PanelTween PT { get; private set; }

    protected override void Awake()
    {
        base.Awake();
        PT = GetComponent<PanelTween>();
        if (PT == null)
        {
            // With no PanelTween present, one is added to the UIPanel's GameObject.
            var panel = GetComponent<UIPanel>();
            PT = panel.gameObject.AddComponent<PanelTween>();
        }
        PT.SetAlpha(0);
    }
}
public class GuiManager : AlrorioSingleton<GuiManager>
{
    /// <summary>
    /// A stack of saved panel sets: PanelsToGoBackToLater pushes one and GoBack pops the last.
    /// </summary>
    public List<List<PanelTween>> LastWindows = new List<List<PanelTween>>();

    public bool CanGoBack
    {
        get { return LastWindows.Count > 0; }
    }
    
    public void GoBack()
    {
        if (LastWindows.Count <= 0) return;

        // Everything fades out first, then the last saved set fades back in and is popped.
        FadeAllOut();
        foreach (PanelTween panelTween in LastWindows[LastWindows.Count - 1])
        {
            panelTween.FadePanelIn(0.3f);
        }
        LastWindows.RemoveAt(LastWindows.Count - 1);
    }

    public void PanelsToGoBackToLater(params PanelTween[] panelTween)
    {
        LastWindows.Add(panelTween.ToList());
    }

    public void FadeManyIn(params PanelTween[] panels)
    {
        foreach (PanelTween panelTween in panels)
        {
            panelTween.FadePanelIn(0.3f);
        }
    }

    public void FadeManyOut(params PanelTween[] panels)
    {
        foreach (PanelTween panelTween in panels)
        {
            panelTween.FadePanelOut(0.3f);
        }
    }

    public void FadeAllOut()
    {
        // FindObjectsOfType searches the whole scene on every call and finds only active objects.
        foreach (PanelTween panelTween in FindObjectsOfType(typeof(PanelTween)).Cast<PanelTween>())
        {
            panelTween.FadePanelOut(0.3f);
        }
    }
}
