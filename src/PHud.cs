/*
 * Drives the in-round heads-up display. Damage and score labels redraw from ScoreManager change
 * events, and also once in Start so they are filled before the first event. The round timer
 * redraws every frame. The fly-cam pedal switches the player's fly-cam view directly. Other code
 * must call the slider and game-mode methods.
 */
using System;
using UnityEngine;

public class PHud : GuiALRORIO<PHud> {
    [SerializeField]
    UILabel _damagesLabel,
             _scoreLabel,
             _thisParkLabel,
             _timerLabel,
             _gameModeLabel;
    [SerializeField]
    UISlider _flyCamTimeSlider;
    [SerializeField]
    public Pedal GasPedal,
                  BrakePedal,
                  FlyCamPedal;

    void Start() {
        ScoreManager.I.OnDamagesChange += UpdateDamagesLabel;
        ScoreManager.I.OnScoreChange += UpdateScoreLabel;
        UpdateDamagesLabel();
        UpdateScoreLabel();

        // The pedal's pressed state maps straight onto Player.I.InFlyCam, so the fly-cam view
        // lasts only while the pedal is held.
        FlyCamPedal.StateChange += isPressed => Player.I.InFlyCam = isPressed;
    }

    public void UpdateGameModeLabel() {
        switch (GameManager.I.GameMode) {
        case GameModes.TimeTrial:
            _gameModeLabel.text = "Time Trial";
            break;
        case GameModes.FreeRoam:
            _gameModeLabel.text = "Free Roam";
            break;
        // Any game mode other than TimeTrial and FreeRoam throws.
        default: throw new ArgumentOutOfRangeException();
        }
    }

    void PauseMenu() {
        // Pausing only disables GameLoop; PPauseMenu.Resume enables it again.
        GameLoop.I.enabled = false;
    }

    /// <summary>
    /// The slider is full at a FlyCamTime of 5, e.g. 2.5 gives 0.5.
    /// </summary>
    public void UpdateFlyCamSlider() { _flyCamTimeSlider.value = Player.I.FlyCamTime/5f; }

    void Update() {
        // RoundTime is scaled by 0.001 and shown with one decimal, e.g. 45230 becomes "45.2".
        _timerLabel.text = (GameManager.I.RoundTime*0.001f).ToString("0.0");
    }

    public void UpdateDamagesLabel() {
        _damagesLabel.text = "$" + ScoreManager.I.Damages.ToString("0.00");
        // This-park value is 1000 minus damages, floored at 0: 250 in damages shows "750.00", and
        // 1200 shows "0.00".
        _thisParkLabel.text = (1000f - ScoreManager.I.Damages > 0 ? 1000f - ScoreManager.I.Damages : 0).ToString("0.00");
    }

    public void UpdateScoreLabel() {
        _scoreLabel.text = ScoreManager.I.Cnt.ToString("0.00");
    }

    public void UpdateFlyCamSliderColor(Color color) {
        _flyCamTimeSlider.foregroundWidget.GetComponent<UIWidget>().color = color;
    }
}
