using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// Starts named coroutines behind BC handles. A handle is stored before the routine's first step,
/// and a null behaviour runs the routine on BCManager's own.
/// </summary>
public class BCManager : MonoBehaviour
{
    static BCManager _own;

    static MonoBehaviour Own(MonoBehaviour mb)
    {
        if (mb != null)
            return mb;
        if (_own == null)
        {
            _own = new GameObject("BCManager").AddComponent<BCManager>();
            DontDestroyOnLoad(_own);
        }
        return _own;
    }

    public static void Begin(ref BC bc, IEnumerator routine, MonoBehaviour mb, string name)
    {
        if (BcIsRunning(bc))
            bc.Stop();
        bc = new BC();
        bc.Run(routine, Own(mb), name);
    }

    public static void Begin(ref BCAdvanced bc, IEnumerator routine, MonoBehaviour mb, Action onFinished, Action onStopped, string name)
    {
        if (BcIsRunning(bc))
            bc.Stop();
        bc = new BCAdvanced(onFinished, onStopped);
        bc.Run(routine, Own(mb), name);
    }

    public static bool BcIsRunning(BC bc)
    {
        return bc != null && bc.IsRunning;
    }
}
