using UnityEngine;

/// <summary>
/// A power-up: while its bonus holds, a collision's cost is paid out as score.
/// </summary>
public class PuCashForCrash : AlrorioList<PuCashForCrash>
{
    public static bool CashForCrash;

    void OnTriggerEnter(Collider other) {
        PowerUpManager.I.PickUp(this, other, isOn => CashForCrash = isOn);
    }
}
