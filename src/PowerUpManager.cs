using System;
using System.Collections;
using System.Linq;
using UnityEngine;
using Random = UnityEngine.Random;

/// <summary>
/// Shows the power-ups at random places on the map while RunPowerUps is true. One that the driven
/// vehicle drives into vanishes, and its bonus holds for a while.
/// </summary>
public class PowerUpManager : AlrorioSingleton<PowerUpManager>
{
    const float MAP_RADIUS = 30,
                FLOAT_HEIGHT = 1,
                BONUS_TIME = 10;
    bool _runPowerUps;

    /// <summary>
    /// Each change ends any bonus. True puts every power-up at a new random place; false hides them.
    /// </summary>
    public bool RunPowerUps {
        get { return _runPowerUps; }
        set {
            _runPowerUps = value;
            StopAllCoroutines();
            PuCashForCrash.CashForCrash = PuInvulnerable.Invulnerable = false;
            foreach (Alrorio powerUp in PuCashForCrash.Units.Cast<Alrorio>().Concat(PuInvulnerable.Units).Where(p => p != null)) {
                Vector2 place = Random.insideUnitCircle * MAP_RADIUS;
                powerUp.ThisT.position = new Vector3(place.x, FLOAT_HEIGHT, place.y);
                powerUp.gameObject.SetActive(value);
            }
        }
    }

    void Start() {
        RunPowerUps = false;
    }

    public void PickUp(Alrorio powerUp, Collider other, Action<bool> setBonus) {
        if (other.gameObject != Player.I.CurrentPlayerVehicle.gameObject)
            return;
        powerUp.gameObject.SetActive(false);
        ScoreManager.I.PowerupTimes++;
        PHints.I.ShowHintPowerup();
        GameManager.I.PlayBombSound();
        StartCoroutine(CR_Bonus(setBonus));
    }

    IEnumerator CR_Bonus(Action<bool> setBonus) {
        setBonus(true);
        yield return new WaitForSeconds(BONUS_TIME);
        setBonus(false);
    }
}
