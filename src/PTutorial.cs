/*
 * Writes the tutorial text for the current game mode. It adds a mode-specific part, then the
 * shared control instructions and a red warning. Key words are wrapped in the green colour code
 * and followed by the label's own colour code, so the rest of the text keeps its normal colour.
 * GotIt moves on to car customization.
 */
using System;
using UnityEngine;

public class PTutorial : GuiALRORIO<PTutorial> {
    [SerializeField]
    UILabel _tutorial;
    
    public void UpdateTutorialText() {
        string hex = ExtensionMethods.Hex(_tutorial.color),
               hexGreen = ExtensionMethods.Hex(Color.green);
        switch (GameManager.I.GameMode) {
        case GameModes.TimeTrial:
            _tutorial.text =
                "Park in the " + hexGreen + "GREEN RECTANGLE" + hex
                + " as many times as you can before the timer reaches "
                + hexGreen + "ZERO" + hex + "!\n\nEvery time you park, the " + hexGreen + "TARGET LOCATION"
                + hex + " will " + hexGreen + "MOVE" + hex
                + " and all the cars will be " + hexGreen + "SHUFFLED" + hex + "!\n\nIf you "
                + hexGreen + "HIT" + hex + " anything, you will drain " + hexGreen
                + "POINTS" + hex + "!\n\nDrive into the " + hexGreen + "FLOATING POWERUPS" + hex + " to get temporary "+hexGreen+"BONUSES"+hex+"!\n\n";
            break;
        case GameModes.FreeRoam:
            _tutorial.text = hexGreen + "DRIVE AROUND" + hex
                + " to your hearts content!\n\n" + hexGreen
                + "EXPLORE" + hex + " the entire " + hexGreen
                + "MAP" + hex + ", " + hexGreen + "FREE" + hex
                + " from all time constraints!!\n\n";
            break;
        // Any game mode other than the two handled throws, and no text is written.
        default: throw new ArgumentOutOfRangeException();
        }
        // Appended after the switch, so both modes end with the same control instructions and
        // warning.
        _tutorial.text += hexGreen + "TILTING THE DEVICE" + hex
            + " will " + hexGreen + "STEER" + hex + " the vehicles!\n\nThe "
            + hexGreen + "GAS PEDAL" + hex + " and " + hexGreen
            + "BRAKE PEDAL" + hex + " controls " + hexGreen
            + "ACCELERATION"+hex+" and "+hexGreen+"BRAKING"+hex+"!\n\nPress the "+hexGreen+"CAMERA ICON"+hex+" to enter a "+hexGreen+"TOP-DOWN"+hex+" camera view! This should help you to "+hexGreen+"PARK"+hex+"!\n\n\n" + ExtensionMethods.Hex(Color.red) + "*** Warning ***\n\nThis 3D Driving game is made for educational purposes only! Under no circumstances do we encourage people to drive while under the influence of any perception altering substances.";
    }

    void GotIt() {
        GameManager.I.ShowCarCustomizationScreen();
    }
}
