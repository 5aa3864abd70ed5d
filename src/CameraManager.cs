using UnityEngine;

public class CameraManager : AlrorioSingleton<CameraManager>
{
    public Camera Cam;

    protected override void Awake()
    {
        base.Awake();
        Cam = GetComponentInChildren<Camera>();
    }

    /// <summary>
    /// Puts the rig back on its parent, clearing any local offset and rotation.
    /// </summary>
    public void ZeroCam()
    {
        ThisT.localPosition = Vector3.zero;
        ThisT.localEulerAngles = Vector3.zero;
    }
}
