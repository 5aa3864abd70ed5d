using System;
using UnityEngine;

/// <summary>
/// The vehicle choice: the chosen vehicle stands on GameStartPlayerPosition while the camera rig
/// orbits it on GameStartCamPosition.
/// </summary>
public class PCarCustomization : GuiALRORIO<PCarCustomization> {
    [SerializeField]
    UILabel _vehicleNameLabel;

    public void UpdateGui() {
        _vehicleNameLabel.text = Player.I.CurrentPlayerVehicleEnum.ToString();
        Player.I.Reset();
        CameraManager.I.ThisT.parent = GameStartCamPosition.I.ThisT;
        CameraManager.I.ZeroCam();
    }

    void NextVehicle() {
        int count = Enum.GetValues(typeof(VehicleType)).Length;
        Player.I.CurrentPlayerVehicleEnum = (VehicleType)(((int)Player.I.CurrentPlayerVehicleEnum + 1) % count);
        UpdateGui();
    }

    void Drive() {
        GameManager.I.ShowRoundStartScreen();
    }
}
