/*
 * Aims a child-rendered arrow at the ParkingChecker singleton and scales it with distance. The
 * arrow stays hidden and idle until something enables the component.
 */
using UnityEngine;

public class ArrowPointer : AlrorioSingleton<ArrowPointer>
{
    const float SCALE = 0.001f;
    Renderer[] _renderers;

    protected override void Awake()
    {
        base.Awake();
        _renderers = GetComponentsInChildren<Renderer>();
        this.enabled = false;
    }

    void Update()
    {
        ThisT.LookAt(ParkingChecker.I.ThisT);
        // Scale grows linearly with distance; at 50 units it is 0.001 * (50 * 0.4 + 10) = 0.03.
        ThisT.localScale = new Vector3(SCALE, SCALE, SCALE) * (Vector3.Distance(ThisT.position, ParkingChecker.I.ThisT.position) * 0.4f + 10.0f);
    }

    void OnEnable()
    {
        foreach (Renderer r in _renderers)
        {
            r.enabled = true;
        }
        // Runs Update immediately so the arrow faces and sizes correctly on its first visible
        // frame.
        Update();
    }

    void OnDisable()
    {
        foreach (Renderer r in _renderers)
        {
            r.enabled = false;
        }
    }
}
