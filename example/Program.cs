using System;
using UnityEngine;

// The start: builds the scene, lets the splash load, then reads commands from standard input.
Scene.Build();
Engine.Run(0.4f);
Console.Write(Commands.Screen());
string line;
while ((line = Console.ReadLine()) != null)
{
    Console.WriteLine("> " + line);
    Commands.Run(line);
}
