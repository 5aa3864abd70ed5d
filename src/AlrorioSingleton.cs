/// <summary>
/// The one instance of T in the scene, set in Awake. Each T gets its own static I.
/// </summary>
public class AlrorioSingleton<T> : Alrorio where T : AlrorioSingleton<T>
{
    public static T I { get; private set; }

    protected override void Awake()
    {
        base.Awake();
        I = (T)this;
    }
}
