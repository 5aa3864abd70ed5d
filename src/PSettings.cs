/*
 * Settings screen for volume, fullscreen and a highscore button. The volume slider is saved to
 * PlayerPrefs under "Volume", with a default of 0.2. Each change sets the global AudioListener
 * volume, updates the percentage label and tints the volume label.
 */
using UnityEngine;

public class PSettings : GuiALRORIO<PSettings> {
    [SerializeField]
    UILabel _volumeLabel;
    [SerializeField]
    UISlider _volumeSlider;
    [SerializeField]
    UILabel _volumeSliderLabel;
    [SerializeField]
    UIWidget _highscoreButton;
    bool _showHighscoreLabel;

    void Start() {
        _volumeSlider.onChange.Add(new EventDelegate(OnVolumeSliderChange));
        _volumeSlider.value = PlayerPrefs.GetFloat("Volume", 0.2f);
        // Called directly so the label, listener volume and tint match the loaded value from the
        // start.
        OnVolumeSliderChange();
    }

    public bool ShowHighscoreLabel {
        get { return _showHighscoreLabel; }
        set {
            _showHighscoreLabel = value;
            _highscoreButton.gameObject.SetActive(_showHighscoreLabel);
        }
    }

    void ToggleFullscreen() {
        // Fullscreen switches to a 960x600 window. Windowed mode switches to fullscreen at the
        // display's current resolution and refresh rate.
        if (Screen.fullScreen)
            Screen.SetResolution(960, 600, false);
        else {
            Resolution currentRes = Screen.currentResolution;
            Screen.SetResolution(currentRes.width, currentRes.height, true, currentRes.refreshRate);
        }
        if (PBlack.I != null)
            PBlack.I.UpdatePreloaderStretch();
    }

    void Highscores() {
        GameManager.I.ShowHighscoreTableScreen();
    }

    void OnVolumeSliderChange() {
        // The label shows a rounded percentage, e.g. 0.37 gives "37", or "Off" at 0, where the
        // label also fades to red over one second.
        _volumeSliderLabel.text = _volumeSlider.value > 0 ? Mathf.RoundToInt(_volumeSlider.value*100).ToString() : "Off";
        AudioListener.volume = _volumeSlider.value;
        TweenColor.Begin(_volumeLabel.gameObject, 1f, _volumeSlider.value > 0 ? Color.white : Color.red);
        PlayerPrefs.SetFloat("Volume", _volumeSlider.value);
    }
}
