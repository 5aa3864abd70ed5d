/*
 * Sways a child transform around the parent's forward view to give a drunken wobble. A target
 * point inside a circle of radius 0.7 is re-rolled every 3 to 9 whole seconds. Each frame, the
 * current point accelerates toward the target on each axis with capped velocity. The child then
 * looks at that point projected 10 units ahead, and its rotation is eased back toward the
 * parent's.
 */
using UnityEngine;
using System.Collections;

public class DrunkEffect : Alrorio
{
    const float WOBBLE_SIZE = 0.7f;
    const float SWAY_SPEED = 0.01f;
    const float DAMPENER = 2.0f;
    const float MAX_SPEED = 3.0f;

    Vector2 _velocity;
    Vector2 _randPointTarget;
    Vector2 _randPointCurrent;

    Transform _child;

    protected override void Awake()
    {
        base.Awake();
        _child = ThisT.GetChild(0);
    }

    void OnEnable()
    {
        StartCoroutine(CR_CaclulateRandomLookAtPointLoop());
        // Both axes start with the same random speed, between 0 and 3.
        _velocity = new Vector2(MAX_SPEED, MAX_SPEED) * Random.value;
        // The current point starts on the first target; the loop picks later targets.
        _randPointCurrent = CalculateRandomLookAtPoint();
    }

    void OnDisable()
    {
        StopAllCoroutines();
    }

    IEnumerator CR_CaclulateRandomLookAtPointLoop()
    {
        while (this.enabled)
        {
            // The integer overload of Random.Range excludes 10, so waits are 3 to 9 seconds.
            yield return new WaitForSeconds(Random.Range(3, 10));

            CalculateRandomLookAtPoint();
        }
    }

    Vector3 CalculateRandomLookAtPoint()
    {
        // Random Point close to where we are facing
        _randPointTarget = Random.insideUnitCircle * WOBBLE_SIZE;

        return _randPointTarget;
    }
    
    Vector3 PutInFrontOfCamera(Vector3 point)
    {
        // Transform direction local to world
        point = ThisT.TransformDirection(point);
        // Offset from the camera position, 10 units forward
        return point + ThisT.position + ThisT.forward * 10.0f;
    }

    void Update()
    {
        // Move toward goal

        // X
        if (_randPointCurrent.x < _randPointTarget.x)
        {
            // Velocity steps by 0.01 each frame, so the point overshoots and swings back around
            // the target instead of settling.
            _velocity.x += SWAY_SPEED;
        }
        else
        {
            _velocity.x -= SWAY_SPEED;
        }

        // Y
        if (_randPointCurrent.y < _randPointTarget.y)
        {
            _velocity.y += SWAY_SPEED;
        }
        else
        {
            _velocity.y -= SWAY_SPEED;
        }

        _velocity.x = Mathf.Clamp(_velocity.x, -MAX_SPEED, MAX_SPEED);
        _velocity.y = Mathf.Clamp(_velocity.y, -MAX_SPEED, MAX_SPEED);
        
        // Halved and time-scaled, so at the maximum speed of 3 the point moves 1.5 units per
        // second.
        Vector2 velocity = _velocity * Time.deltaTime * 0.5f;
        _randPointCurrent += velocity;

        // Do look at
        _child.LookAt(PutInFrontOfCamera(_randPointCurrent));

        // Pulls the child's rotation a fraction of 2 * deltaTime back toward the parent's,
        // softening the look-at each frame.
        _child.rotation = Quaternion.Lerp(_child.rotation, ThisT.rotation, Time.deltaTime * 2f);
    }
}
