using UnityEngine;

public class Vehicle : Alrorio
{
    public Rigidbody ThisR { get; private set; }

    protected override void Awake()
    {
        base.Awake();
        ThisR = GetComponent<Rigidbody>();
    }

    void OnCollisionEnter(Collision collision)
    {
        // Only the driven vehicle counts, and only during a round, when Player is enabled.
        if (Player.I.CurrentPlayerVehicle != this || !Player.I.enabled)
            return;
        ScoreManager.I.CrashTimes++;
        GameManager.I.OnCollide(collision.relativeVelocity.magnitude);
    }
}
