using System;

/// <summary>
/// A BC with callbacks: onFinished when the routine ends, onStopped when it is stopped or fails.
/// </summary>
public class BCAdvanced : BC
{
    public BCAdvanced(Action onFinished, Action onStopped)
    {
        OnFinished = onFinished;
        OnStopped = onStopped;
    }
}
