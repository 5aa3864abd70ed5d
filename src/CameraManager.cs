/*
 * Defines three scene singletons. CameraManager finds its child camera and can reset its local
 * transform. GameStartCamPosition orbits the start player position while enabled, and
 * GameStartPlayerPosition marks that point.
 */
using ALRORIO;
using UnityEngine;

public class CameraManager : AlrorioSingleton<CameraManager>
{
    public Camera Cam;

    protected override void Awake()
    {
        base.Awake();
        Cam = GetComponentInChildren<Camera>();
    }

    public void ZeroCam()
    {
        ThisT.localPosition = Vector3.zero;
        ThisT.localEulerAngles = Vector3.zero;
    }
}

public class GameStartCamPosition : AlrorioSingleton<GameStartCamPosition> {
    private const float ROT_SPEED = 10;

    protected override void Awake() {
        base.Awake();
        enabled = false;
    }

    private void Update() {
        // Orbits around the world Y axis at 10 degrees per second, scaled by frame time.
        ThisT.RotateAround(AlrorioSingleton<GameStartPlayerPosition>.I.ThisT.position, new Vector3(0, 1, 0),
            Time.deltaTime * ROT_SPEED);
    }
}
public class GameStartPlayerPosition : AlrorioSingleton<GameStartPlayerPosition> {
}
