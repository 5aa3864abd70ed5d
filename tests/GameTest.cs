using System;
using System.IO;
using UnityEngine;
using Xunit;

// The engine stand-in's state is static: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// A fresh scene for each test, built and driven as the start does; Do returns what it printed.
/// Settings and highscores go to a folder of the test's own.
/// </summary>
public abstract class GameTest : IDisposable
{
    readonly TextWriter _console = Console.Out;
    readonly StringWriter _out = new StringWriter();
    protected readonly string Folder = Directory.CreateTempSubdirectory().FullName;

    protected GameTest()
    {
        Environment.SetEnvironmentVariable("PLAYERPREFS_FILE", Path.Combine(Folder, "prefs"));
        Environment.SetEnvironmentVariable("HIGHSCORES_FILE", Path.Combine(Folder, "scores"));
        Console.SetOut(_out);
        Engine.Reset();
        Scene.Build();
        Engine.Run(0.4f);
        // After GameManager's own seed: the same hints, places and power-ups every run.
        UnityEngine.Random.seed = 7;
    }

    protected string Do(params string[] commands)
    {
        _out.GetStringBuilder().Clear();
        foreach (string command in commands)
            Commands.Run(command);
        return _out.ToString();
    }

    protected string StartRound(string mode = "TimeTrial")
    {
        return Do("wait 3", "click PMenu Play", "click PGameModeSelection " + mode, "click PTutorial GotIt", "click PCarCustomization Drive", "wait 3");
    }

    protected static string Text(string label)
    {
        return GameObject.Find(label).GetComponent<UILabel>().text;
    }

    /// <summary>
    /// Stands the driven vehicle on the parking target, as a driver who stopped there would.
    /// </summary>
    protected static void StopOnTarget(float turn = 0)
    {
        Transform vehicle = Player.I.CurrentPlayerVehicle.ThisT;
        vehicle.position = ParkingChecker.I.ThisT.position;
        vehicle.rotation = Quaternion.AngleAxis(turn, Vector3.up) * ParkingChecker.I.ThisT.rotation;
    }

    public void Dispose()
    {
        Console.SetOut(_console);
        Directory.Delete(Folder, true);
    }
}
