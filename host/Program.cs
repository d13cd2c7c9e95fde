// The start of the game: dotnet run --project host [-- -screen-width W -screen-height H], then one
// command a line on standard input. Debug.Log goes to standard error.
using System;
using System.IO;

public static class Program
{
    public static void Main(string[] args)
    {
        int width = 1280, height = 720;
        for (int i = 0; i + 1 < args.Length; i++)
        {
            if (args[i] == "-screen-width")
                width = int.Parse(args[i + 1]);
            else if (args[i] == "-screen-height")
                height = int.Parse(args[i + 1]);
        }
        Game.Start(width, height);
        Console.WriteLine("MainMenu loaded; commands: " + Game.Commands);
        string line;
        while ((line = Console.ReadLine()) != null && line.Trim() != "quit")
        {
            try
            {
                Console.WriteLine(Game.Command(line));
            }
            catch (Exception e) when (e is FormatException || e is IndexOutOfRangeException || e is IOException)
            {
                Console.WriteLine("error: " + e.Message + " (commands: " + Game.Commands + ")");
            }
        }
    }
}
