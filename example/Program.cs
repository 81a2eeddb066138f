// Starts the game: loads MainMenu, then plays the lines read from standard input until it ends or
// the game quits, printing the screen after each line.
using System;

var host = new Host();
Console.WriteLine(host.Screen());
string line;
while (!host.Quit && (line = Console.ReadLine()) != null)
{
    var screen = host.Play(line);
    if (screen != null) Console.WriteLine(screen);
}
