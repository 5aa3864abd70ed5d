/*
 * Shows the online highscore table and keeps it up to date. Refresh asks BratalinAPI for scores
 * and draws a placeholder row at once. The API's success or failure event then updates the status
 * label, and on success redraws the table. Each HighScore adds one line to each of three column
 * labels, so the columns stay aligned row by row.
 */
using System;
using System.Linq;
using UnityEngine;
using _Authentication.Scripts;

public class PHighscoreTableScreen : GuiALRORIO<PHighscoreTableScreen> {
    [SerializeField]
    UILabel _tableNameLabel,
             _tableScoreLabel,
             _tableTimesParkedLabel,
             _statusLabel;

    private void Start() {
        // Handlers are attached once in Start, so every later Refresh reports back through these
        // two methods and not through callbacks passed to GetHighscores.
        BratalinAPI.I.GetHighscoresSuccess += GetHighscoresSuccess;
        BratalinAPI.I.GetHighscoresFail += GetHighscoresFailure;
    }

    public void Refresh() {
        BratalinAPI.I.GetHighscores(12, null, null);
        GA.API.Design.NewEvent("Highscores Refreshed");
        _statusLabel.text = "Getting epic scores...";
        // A single "..." row with zero score and zero parks fills the table until the API
        // responds.
        HighScore[] highScores = {new HighScore("...", 0, 0)};
        DisplayHighscores(highScores);
    }

    public void Back() {
        GameManager.I.ShowGameModeScreen();
    }

    void GetHighscoresSuccess(HighScore[] scores) {
        DateTime now = DateTime.Now;
        // Only minutes and seconds get two digits: 9 hours, 5 minutes, 3 seconds shows as
        // "9:05:03".
        _statusLabel.text = "Refreshed highscores at " + now.Hour + ":" + now.Minute.ToString("00") + ":" + now.Second.ToString("00");
        DisplayHighscores(scores);
    }

    void GetHighscoresFailure(Exception exc) {
        _statusLabel.text = "Failed to get scores. Sorry about that. Please try again later!";
    }

    void DisplayHighscores(HighScore[] highScores) {
        // The header line of each column is followed by the white colour code, so every entry
        // below it is drawn in white.
        string hex = ExtensionMethods.Hex(Color.white);
        // Each Aggregate starts from the header and appends one field plus a newline per entry;
        // for scores ("A",10,3) and ("B",5,1) this column becomes the header, the colour code,
        // then "A\nB\n".
        _tableNameLabel.text = highScores.Aggregate("Player ------\n" + hex,
                                                    (current, highScore) => current + (highScore.User + "\n"));
        _tableScoreLabel.text = highScores.Aggregate("------ Score\n" + hex,
                                                    (current, highScore) => current + (highScore.Score + "\n"));
        _tableTimesParkedLabel.text = highScores.Aggregate("------ Times Parked\n" + hex,
                                                           (current, highScore) => current + (highScore.TimesParked.ToString() + "\n"));
    }
}
