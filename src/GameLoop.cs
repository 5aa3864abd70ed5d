/*
 * Drives the round clock every frame and doubles as the pause switch, because disabling this
 * component pauses play and enabling it resumes. In time trial the shared GameManager.RoundTime
 * counts down in milliseconds and ends the round at zero, while in free roam it counts up. P or
 * Escape flips enabled, so OnEnable and OnDisable swap the HUD and pause panels and set
 * Time.timeScale.
 */
using UnityEngine;

public class GameLoop : AlrorioSingleton<GameLoop>
{
    /// <summary>
    /// True while a round is running, which lets OnDisable tell a pause apart from the end of a
    /// round.
    /// </summary>
    private bool _playing = false;
    
    private void Update()
    {
        switch (AlrorioSingleton<GameManager>.I.GameMode)
        {
            case GameModes.TimeTrial:
                // deltaTime is in seconds, so it is scaled by 1000 to match RoundTime's
                // milliseconds; a 1/30 s frame takes off about 33.3.
                AlrorioSingleton<GameManager>.I.RoundTime -= Time.deltaTime * 1000;
                if (AlrorioSingleton<GameManager>.I.RoundTime <= 0)
                {
                    AlrorioSingleton<GameManager>.I.ShowPostRoundAdScreen();
                    // Cleared before disabling so that OnDisable skips the pause panels and
                    // GameManager's post-round screens stay up.
                    _playing = false;
                    enabled = false;
                }
                break;
            case GameModes.FreeRoam:
                AlrorioSingleton<GameManager>.I.RoundTime += Time.deltaTime * 1000;
                break;
        }
        CheckPause();
    }

    private void CheckPause()
    {
        if (Input.GetKeyDown(KeyCode.P) || Input.GetKeyDown(KeyCode.Escape))
        {
            // Flipping enabled makes Unity call OnDisable, which pauses, or OnEnable, which
            // resumes.
            enabled = !enabled;
        }
    }

    private void OnEnable()
    {
        AlrorioSingleton<GuiManager>.I.FadeManyOut(GuiALRORIO<PTitle>.PT, GuiALRORIO<PPauseMenu>.PT, GuiALRORIO<PBlack>.PT);
        AlrorioSingleton<GuiManager>.I.FadeManyIn(GuiALRORIO<PHud>.PT, GuiALRORIO<PHints>.PT);
        Time.timeScale = 1;
        _playing = true;
    }

    private void OnDisable()
    {
        // Only a pause gets here with _playing still true.
        if (_playing)
        {
            Time.timeScale = 0;
            AlrorioSingleton<GuiManager>.I.FadeManyIn(GuiALRORIO<PPauseMenu>.PT, GuiALRORIO<PBlack>.PT);
            AlrorioSingleton<GuiManager>.I.FadeManyOut(GuiALRORIO<PMenu>.PT, GuiALRORIO<PHud>.PT, GuiALRORIO<PHints>.PT);

            AlrorioSingleton<PBlack>.I.BlackSprite.color = PBlack.DarkGreyTransparent;
        }
    }
}
