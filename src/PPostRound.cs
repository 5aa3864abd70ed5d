/*
 * Runs the end-of-round screen. UpdateStats starts a count-up of the final score and writes a
 * coloured summary of the round. It sends analytics events and decides whether the highscore entry
 * widgets appear. The name field colours itself as the player types. Submit validates the name,
 * posts the score through BratalinAPI and hides the widgets while waiting. Success opens the
 * rate-us screen and then the highscore table; failure shows the widgets again. _doRespondToResult
 * makes a late success do nothing once the player has left for the menu.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using _Authentication.Scripts;
using UnityEngine;
using System.Linq;

public class PPostRound : GuiALRORIO<PPostRound> {
    [SerializeField]
    UILabel _postGameLabel,
            _totalDamagesLabel;
    [SerializeField]
    UIInput _scoreInput;
    [SerializeField]
    UILabel _statusLabel;
    [SerializeField]
    UIWidget[] _submitHighscoreWidgets;
    bool _doRespondToResult;
    BCAdvanced _bcShowFinalScore;

    protected override void Awake() {
        base.Awake();
        _scoreInput.onChange.Add(new EventDelegate(OnScoreInputNameChange));
        // The name field starts with the operating system's user name.
        _scoreInput.defaultText = Environment.UserName;
        _scoreInput.value = _scoreInput.defaultText;
    }

    void OnScoreInputNameChange() {
        // ValidateUsername calls into BratalinAPI.I, so the check is skipped while there is no API
        // instance.
        if (BratalinAPI.I != null)
            _scoreInput.activeTextColor = ValidateUsername(_scoreInput.value) ? Color.green : Color.red;
    }

    bool ValidateUsername(string value) {
        // Empty input and any text containing the placeholder words fail before the API's own
        // field check runs.
        if (string.IsNullOrEmpty(value) || value.Contains("InputName") || value.Contains("InsertName"))
            return false;
        return BratalinAPI.I.IsValidFieldString(value);
    }

    void PostHighscoresSucess() {
        // GoToMenu clears this flag, so a success that arrives after leaving does not open the
        // rate-us screen.
        if (!_doRespondToResult)
            return;
        Debug.Log("PostHighscoresSuccess");
        GameManager.I.ShowRateUsScreen(() => GameManager.I.ShowHighscoreTableScreen());
    }

    void PostHighscoresFail(Exception exc) {
        EnableHighscoreWidgets(true);
        Debug.Log("PostHighscoresFail: " + exc.Message);
        _statusLabel.text = "Failed to post highscore! Sorry about that. Please try again later!";
    }

    void Submit() {
        Debug.Log("Submitting");
        if (!ValidateUsername(_scoreInput.value)) {
            _statusLabel.text = "Invalid input. Please don't use spaces or special characters.";
            return;
        }
        _doRespondToResult = true;
        // The score is cast to int, which truncates: 123.87 is posted as 123.
        BratalinAPI.I.PostHighscores(new HighScore(_scoreInput.value, (int)ScoreManager.I.Cnt, ScoreManager.I.ParkTimes), PostHighscoresSucess, PostHighscoresFail);
        _statusLabel.text = "Posting epic score...";
        GA.API.Design.NewEvent("Highscore Posted");
        // The widgets stay hidden until a failure brings them back.
        EnableHighscoreWidgets(false);
    }

    void GoToMenu() {
        _doRespondToResult = false;
        PT.FadePanelOut(0.3f);
        GameManager.I.ShowGameModeScreen();
    }

    public void UpdateStats() {
        // FinishScore is given for both callbacks, so the final value and sound are applied
        // however the count-up ends.
        BCManager.Begin(ref _bcShowFinalScore, CR_ShowFinalScore(), this, FinishScore, FinishScore, "Show Final Score");

        string hex = ExtensionMethods.Hex(_totalDamagesLabel.color),
               hexRed = ExtensionMethods.Hex(Color.red),
               hexGreen = ExtensionMethods.Hex(Color.green);
        // Damages use format "0." and show as whole dollars; each number is wrapped in red or
        // green and followed by the label's own colour.
        _totalDamagesLabel.text = "You totalled " + hexRed + "$" + ScoreManager.I.DamagesTotal.ToString("0.") + hex + " in damages, crashing a total of " + hexRed + ScoreManager.I.CrashTimes + hex + " times! You managed to park " + hexGreen + ScoreManager.I.ParkTimes + hex + " times, picking up " + hexGreen + ScoreManager.I.PowerupTimes + hex + " powerups!";
        _statusLabel.text = string.Empty;

        GA.API.Design.NewEvent("Rounds Completed");
        GA.API.Design.NewEvent("Parked Times", ScoreManager.I.ParkTimes);
        GA.API.Design.NewEvent("Score", ScoreManager.I.Cnt);
        GA.API.Design.NewEvent("Crash Times", ScoreManager.I.CrashTimes);
        GA.API.Design.NewEvent("Powerups Picked Up", ScoreManager.I.PowerupTimes);
        GA.API.Design.NewEvent(GameManager.I.GameMode.ToString());
        GA.API.Design.NewEvent(Player.I.CurrentPlayerVehicleEnum.ToString());

        // Highscore widgets appear only in Time Trial with a score above zero. Free Roam, or Time
        // Trial scoring 0 or less, hides them and shows a reason.
        bool isTimeTrial = GameManager.I.GameMode == GameModes.TimeTrial;
        if (!isTimeTrial) _statusLabel.text = "No highscores in Free Roam!";
        if (isTimeTrial && ScoreManager.I.Cnt <= 0) {
            isTimeTrial = false;
            _statusLabel.text = "Your score is too low to post... Sorry.";
        }

        EnableHighscoreWidgets(isTimeTrial);
        _scoreInput.isSelected = true;
    }

    void EnableHighscoreWidgets(bool isOn) {
        foreach (UIWidget widget in _submitHighscoreWidgets)
            widget.gameObject.SetActive(isOn);
    }

    void FinishScore() {
        _postGameLabel.text = ScoreManager.I.Cnt.ToString("0.00");
        GameManager.I.PlayMoneySound();
    }

    /// <summary>
    /// Each frame moves 2% of the remaining amount into the shown value. For a score of 100, frame
    /// one shows 2.00, frame two 3.96, and the loop stops when less than 0.005 is left, after about
    /// 491 frames. A score of 0.005 or less skips the loop.
    /// </summary>
    IEnumerator CR_ShowFinalScore() {
        float amount = ScoreManager.I.Cnt,
              current = 0;
        while (amount > 0.005f) {
            yield return new WaitForEndOfFrame();
            float add = amount*0.02f;
            current += add;
            amount -= add;

            string postGameLabelNewText = current.ToString("0.00");
            // The money sound plays only when the two-decimal text actually changes, not on every
            // frame.
            if (postGameLabelNewText != _postGameLabel.text) {
                _postGameLabel.text = postGameLabelNewText;
                GameManager.I.PlayMoneySound();
            }
        }
        // The loop never reaches the exact score, so the true value is written at the end.
        _postGameLabel.text = ScoreManager.I.Cnt.ToString("0.00");
    }

    void OnDisable() {
        if (_bcShowFinalScore.BcIsRunning())
            _bcShowFinalScore.Stop();
    }
}
