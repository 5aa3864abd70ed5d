/*
 * Pause menu actions: Resume restarts GameLoop, Restart resets time scale, power-ups and vehicles,
 * Quit opens the post-round ad screen.
 */
using UnityEngine;

public class PPauseMenu : GuiALRORIO<PPauseMenu> {
    void Resume() {
        GameLoop.I.enabled = true;
    }

    void Restart() {
        GameManager.I.ShowRoundStartScreen();
        Time.timeScale = 1;
        PowerUpManager.I.RunPowerUps = false;
        VehicleSorter.I.SortVehicles();
    }

    void Quit() {
        GameManager.I.ShowPostRoundAdScreen();
    }
}
