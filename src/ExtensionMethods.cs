/*
 * Holds small shared helpers: NGUI colour codes, a random pick from a sequence, and an extension
 * form of BCManager.BcIsRunning.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public static class ExtensionMethods
{
    /// <summary>
    /// NGUI's colour code: red gives "[FF0000]".
    /// </summary>
    public static string Hex(Color color)
    {
        // Each channel is scaled to 0–255 and written as two hex digits, e.g. 0.5 × 255 = 127.5
        // rounds to 128, which gives "80".
        return "[" + Mathf.RoundToInt(color.r * 255).ToString("X2") + Mathf.RoundToInt(color.g * 255).ToString("X2")
            + Mathf.RoundToInt(color.b * 255).ToString("X2") + "]";
    }

    public static T Rand<T>(this IEnumerable<T> items)
    {
        List<T> list = items.ToList();
        // The upper bound of the integer Random.Range is exclusive, so every index can come up; an
        // empty sequence gives index 0 and fails.
        return list[Random.Range(0, list.Count)];
    }

    public static bool BcIsRunning(this BC bc)
    {
        return BCManager.BcIsRunning(bc);
    }
}
