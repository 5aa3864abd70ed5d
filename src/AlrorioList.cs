/*
 * Keeps static registries of every instance of a derived component. Awake adds each instance to
 * Units permanently, while OnEnable and OnDisable track which instances are currently active.
 */
using UnityEngine;
using System.Collections.Generic;

public abstract class AlrorioList<T> : Alrorio  where T : AlrorioList<T>
{
    /// <summary>
    /// Because these lists are static on the generic type, each T gets its own pair.
    /// </summary>
    public static List<T> Units { get; private set; }
    public static List<T> ActiveUnits { get; private set; }

    /// <summary>
    /// Counts all registered instances, active or not.
    /// </summary>
    public static int Cnt { get { return Units.Count; } }

    protected override void Awake()
    {
        base.Awake();

        if (Units == null)
        {
            Units = new List<T>();
            ActiveUnits = new List<T>();
        }

        Units.Add(this as T);
    }

    protected virtual void OnEnable()
    {
        ActiveUnits.Add(this as T);
    }

    protected virtual void OnDisable()
    {
        ActiveUnits.Remove(this as T);
    }
}
