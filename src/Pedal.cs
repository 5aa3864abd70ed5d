using System;
using UnityEngine;

/// <summary>
/// A HUD button held down. NGUI sends OnPress when it is pressed and let go.
/// </summary>
public class Pedal : MonoBehaviour
{
    public bool IsPressed { get; private set; }

    public event Action<bool> StateChange;

    void OnPress(bool isPressed)
    {
        IsPressed = isPressed;
        if (StateChange != null)
            StateChange(isPressed);
    }
}
