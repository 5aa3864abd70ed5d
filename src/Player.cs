using UnityEngine;

/// <summary>
/// The player's vehicles, one per VehicleType, in that order among its children; only the driven
/// one is active. Enabled only during a round, it drives that vehicle: the gas pedal speeds it up,
/// the brake slows it and device tilt steers.
/// </summary>
public class Player : AlrorioSingleton<Player>
{
    const float FLY_CAM_TIME = 5,
                FLY_CAM_HEIGHT = 20,
                ACCELERATION = 4,
                BRAKING = 8,
                MAX_SPEED = 10,
                STEER_SPEED = 90;
    static readonly Vector3 DRIVER_SEAT = new Vector3(0, 1, 0);

    Vehicle[] _vehicles;
    VehicleType _currentPlayerVehicleEnum;
    bool _inFlyCam;
    float _speed;

    public float FlyCamTime { get; private set; }

    public VehicleType CurrentPlayerVehicleEnum {
        get { return _currentPlayerVehicleEnum; }
        set {
            _currentPlayerVehicleEnum = value;
            for (int i = 0; i < _vehicles.Length; i++)
                _vehicles[i].gameObject.SetActive(i == (int)value);
        }
    }

    public Vehicle CurrentPlayerVehicle {
        get { return _vehicles[(int)_currentPlayerVehicleEnum]; }
    }

    /// <summary>
    /// The view from high above the vehicle rather than from its driver seat.
    /// </summary>
    public bool InFlyCam {
        get { return _inFlyCam; }
        set {
            _inFlyCam = value;
            SetFlyCamCamera();
        }
    }

    protected override void Awake() {
        base.Awake();
        _vehicles = GetComponentsInChildren<Vehicle>();
        CurrentPlayerVehicleEnum = VehicleType.Car;
        enabled = false;
    }

    /// <summary>
    /// Puts the vehicle on GameStartPlayerPosition, stopped, with full fly-cam time.
    /// </summary>
    public void Reset() {
        CurrentPlayerVehicle.ThisT.position = GameStartPlayerPosition.I.ThisT.position;
        CurrentPlayerVehicle.ThisT.rotation = GameStartPlayerPosition.I.ThisT.rotation;
        CurrentPlayerVehicle.ThisR.velocity = Vector3.zero;
        _speed = 0;
        _inFlyCam = false;
        FlyCamTime = FLY_CAM_TIME;
    }

    public void SetFlyCamCamera() {
        Transform rig = CameraManager.I.ThisT;
        rig.parent = CurrentPlayerVehicle.ThisT;
        CameraManager.I.ZeroCam();
        if (InFlyCam) {
            rig.localPosition = new Vector3(0, FLY_CAM_HEIGHT, 0);
            rig.localEulerAngles = new Vector3(90, 0, 0);
        }
        else
            rig.localPosition = DRIVER_SEAT;
    }

    void Update() {
        // Fly-cam time drains while in use and refills otherwise; the view drops back at 0.
        FlyCamTime = Mathf.Clamp(FlyCamTime + (InFlyCam ? -Time.deltaTime : Time.deltaTime), 0, FLY_CAM_TIME);
        if (InFlyCam && FlyCamTime <= 0)
            InFlyCam = false;
        PHud.I.UpdateFlyCamSlider();
        PHud.I.UpdateFlyCamSliderColor(Color.Lerp(Color.red, Color.green, FlyCamTime / FLY_CAM_TIME));

        if (PHud.I.GasPedal.IsPressed)
            _speed += ACCELERATION * Time.deltaTime;
        if (PHud.I.BrakePedal.IsPressed)
            _speed -= BRAKING * Time.deltaTime;
        _speed = Mathf.Clamp(_speed, 0, MAX_SPEED);
        // Tilt turns the vehicle as it rolls, the sharper the faster it goes.
        Transform t = CurrentPlayerVehicle.ThisT;
        t.RotateAround(t.position, Vector3.up, Input.acceleration.x * STEER_SPEED * _speed / MAX_SPEED * Time.deltaTime);
        CurrentPlayerVehicle.ThisR.velocity = t.forward * _speed;
    }
}
