// The example that does Unity's part: sets the project up, starts the game in LevelLoaderScene and
// turns typed commands (one a line from standard input) into frames and input.
using System;
using StandIn;

public static class Program
{
    public static void Main()
    {
        HostGame.Setup();
        Engine.StartGame("LevelLoaderScene");

        string line;
        while (!Engine.QuitRequested && (line = Console.ReadLine()) != null)
        {
            if (!Commands.Execute(line, Console.Out))
            {
                break;
            }
        }
    }
}
