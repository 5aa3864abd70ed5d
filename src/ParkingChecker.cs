/*
 * Checks each frame whether the player's vehicle is parked in this spot and shows the spot marker
 * that matches the vehicle type. The component turns itself off in Awake, so Update runs only
 * after other code enables it. Parking counts when the vehicle is within 1 unit of the spot, lined
 * up within 9 degrees either way, and slower than 0.9.
 */
using UnityEngine;

public class ParkingChecker : AlrorioSingleton<ParkingChecker> {
    [SerializeField]
    Renderer _bus;
    [SerializeField]
    Renderer _car;
    [SerializeField]
    float _angle, _distance;
    float _angleThreshold, _distThreshold, _speedThreshold;

    protected override void Awake() {
        base.Awake();
        enabled = false;
        _distThreshold = 1;
        _angleThreshold = 9;
        _speedThreshold = 0.9f;
    }

    void Update() {
        CheckParking();
        UpdateParkingSpotGui();
    }

    public void CheckParking() {
        _angle = Vector3.Angle(ThisT.forward, Player.I.CurrentPlayerVehicle.ThisT.forward);
        _distance = Vector3.Distance(Player.I.CurrentPlayerVehicle.ThisT.position, ThisT.position);
        if (_distance < _distThreshold) {
            // Either facing counts: an angle of 175 gives |175 − 180| = 5, which is under 9 and
            // passes, like an angle of 5.
            if (_angle < _angleThreshold || Mathf.Abs(_angle - 180) < _angleThreshold) {
                if (Player.I.CurrentPlayerVehicle.ThisR.velocity.magnitude < _speedThreshold)
                    GameManager.I.OnPark();
            }
        }
    }

    public void UpdateParkingSpotGui() {
        // Exactly one marker renderer matches the current vehicle type; any other type hides both.
        _car.enabled = Player.I.CurrentPlayerVehicleEnum == VehicleType.Car;
        _bus.enabled = Player.I.CurrentPlayerVehicleEnum == VehicleType.Bus;
    }
}
