/// <summary>
/// The two game modes that the mode-selection screen sets on GameManager.
/// </summary>
public enum GameModes
{
    TimeTrial,
    FreeRoam
}
