/*
 * Shows the round-start countdown: the seconds left, or "Go!" at zero.
 */
using UnityEngine;

public class PRoundStart : GuiALRORIO<PRoundStart> {
    [SerializeField]
    UILabel _startTimeLabel;

    public void SetTime(int secondsLeft) {
        _startTimeLabel.text = secondsLeft == 0 ? "Go!" : secondsLeft.ToString();
    }
}
