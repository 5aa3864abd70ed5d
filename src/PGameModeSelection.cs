/// <summary>
/// Each button message sets GameManager's game mode, then moves on to the tutorial screen.
/// </summary>
public class PGameModeSelection : GuiALRORIO<PGameModeSelection> {
    void TimeTrial() {
        GameManager.I.GameMode = GameModes.TimeTrial;
        GameManager.I.ShowTutorialScreen();
    }

    void FreeRoam() {
        GameManager.I.GameMode = GameModes.FreeRoam;
        GameManager.I.ShowTutorialScreen();
    }
}
