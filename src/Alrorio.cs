using UnityEngine;

namespace ALRORIO { }

/// <summary>
/// The base of the game's scripts. It caches its Transform in ThisT.
/// </summary>
public class Alrorio : MonoBehaviour
{
    public Transform ThisT { get; private set; }

    protected virtual void Awake()
    {
        ThisT = transform;
    }
}
