/*
 * Menu screen whose Play action opens the game mode selection screen.
 */
using UnityEngine;

public class PMenu : GuiALRORIO<PMenu> {
    void Play() {
        GameManager.I.ShowGameModeScreen();
    }
}
