using UnityEngine;

/// <summary>
/// The backdrop behind the other panels, and the preloader image over the screen.
/// </summary>
public class PBlack : GuiALRORIO<PBlack> {
    public static readonly Color DarkGrey = new Color(0.15f, 0.15f, 0.15f),
                                 DarkGreyTransparent = new Color(0.15f, 0.15f, 0.15f, 0.7f);

    public UISprite BlackSprite;
    public UITexture PreloaderTexture;

    public void UpdatePreloaderStretch() {
        PreloaderTexture.width = Screen.width;
        PreloaderTexture.height = Screen.height;
    }
}
