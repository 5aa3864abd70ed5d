// Stand-in for GameAnalytics: each design event is logged, and nothing is sent anywhere.
using UnityEngine;

public static class GA
{
    public static readonly GA_API API = new GA_API();
}

public class GA_API
{
    public readonly GA_Design Design = new GA_Design();
}

public class GA_Design
{
    public void NewEvent(string eventName) { Debug.Log("GA event: " + eventName); }
    public void NewEvent(string eventName, float value) { Debug.Log("GA event: " + eventName + " = " + value); }
    public void NewEvent(string eventName, Vector3 position) { Debug.Log("GA event: " + eventName + " at " + position); }
}
