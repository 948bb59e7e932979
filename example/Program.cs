using System;

// Starts the game as the engine would and reads taps from standard input, one a line.
Scene scene = Scene.Load();
Console.Write(scene.Screen());
string line;
while ((line = Console.ReadLine()) != null && line.Trim() != "quit")
{
    if (line.Trim().Length > 0)
    {
        Console.WriteLine("> " + line.Trim());
        Console.Write(scene.Tap(line));
    }
}
