using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// A handle for a named coroutine that BCManager started. The run is wrapped so that the handle
/// knows when it has ended: onFinished when the routine ends, onStopped when it is stopped or fails.
/// </summary>
public class BC
{
    public string Name;
    public MonoBehaviour Bcmb;
    protected Action OnFinished, OnStopped;
    Coroutine _coroutine;

    internal bool IsRunning { get; private set; }

    internal void Run(IEnumerator routine, MonoBehaviour mb, string name)
    {
        Name = name;
        Bcmb = mb;
        IsRunning = true;
        _coroutine = Bcmb.StartCoroutine(CR_Run(routine));
    }

    IEnumerator CR_Run(IEnumerator routine)
    {
        bool finished = false;
        try
        {
            while (routine.MoveNext())
                yield return routine.Current;
            finished = true;
        }
        finally
        {
            // Reached as well when the engine ends the run for a failure in a coroutine it waits on.
            End(finished ? OnFinished : OnStopped);
        }
    }

    /// <summary>
    /// Ends the run. Stop(false) skips onStopped.
    /// </summary>
    public void Stop(bool callOnStopped = true)
    {
        if (!IsRunning)
            return;
        if (_coroutine != null)
            Bcmb.StopCoroutine(_coroutine);
        End(callOnStopped ? OnStopped : null);
    }

    void End(Action callback)
    {
        if (!IsRunning)
            return;
        IsRunning = false;
        if (callback != null)
            callback();
    }
}
