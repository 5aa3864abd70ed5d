/// <summary>
/// The round's score and damages, and what the post-round stats count.
/// </summary>
public class ScoreManager : AlrorioSingleton<ScoreManager>
{
    public delegate void ScoreHandle();

    float _cnt, _damages;

    public event ScoreHandle OnScoreChange;
    public event ScoreHandle OnDamagesChange;

    public float Cnt
    {
        get { return _cnt; }
        set
        {
            _cnt = value;
            if (OnScoreChange != null)
                OnScoreChange();
        }
    }

    /// <summary>
    /// The damages since the last park. Each rise also adds to DamagesTotal, which OnPark's reset
    /// leaves alone.
    /// </summary>
    public float Damages
    {
        get { return _damages; }
        set
        {
            if (value > _damages)
                DamagesTotal += value - _damages;
            _damages = value;
            if (OnDamagesChange != null)
                OnDamagesChange();
        }
    }

    public float DamagesTotal { get; private set; }
    public int CrashTimes { get; set; }
    public int ParkTimes { get; set; }
    public int PowerupTimes { get; set; }

    public void Reset()
    {
        Cnt = 0;
        Damages = 0;
        DamagesTotal = 0;
        CrashTimes = ParkTimes = PowerupTimes = 0;
    }
}
