using UnityEngine;

/// <summary>
/// A power-up: while its bonus holds, collisions cost nothing.
/// </summary>
public class PuInvulnerable : AlrorioList<PuInvulnerable>
{
    public static bool Invulnerable;

    void OnTriggerEnter(Collider other) {
        PowerUpManager.I.PickUp(this, other, isOn => Invulnerable = isOn);
    }
}
