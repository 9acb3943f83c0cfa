// The host's part: starts the game in Menu and reads one command a line from standard input until its
// end.
using System;
using System.IO;

public static class Program
{
    public static void Main()
    {
        string dataPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData, Environment.SpecialFolderOption.Create), "rpg-aldea");
        Directory.CreateDirectory(dataPath);
        Game.Start(dataPath);
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            Game.Do(line);
        }
    }
}
