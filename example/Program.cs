using System;
using UnityEngine;

// The start: loads the scene, as Unity does, then plays the player's input line by line from standard input.
// An optional first line that is a number sets the random seed, so that a run can be replayed.
string first = Console.ReadLine();
int seed = int.TryParse(first, out int given) ? given : Environment.TickCount;
Player player = new Player(Scene.Load(seed));
Console.WriteLine($"Зерно: {seed}. {Player.Help}");
EngineHost.RunFor(3);
Console.Write(player.Screen());

for (string line = first != null && !int.TryParse(first, out _) ? first : Console.ReadLine(); line != null && line.Trim() != "quit"; line = Console.ReadLine())
{
    Console.Write(player.Do(line) is string shown && shown.Length > 0 ? shown.TrimEnd() + "\n" : "");
}
