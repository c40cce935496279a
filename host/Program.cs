// The start: does the engine editor's and player's part. Registers the scenes, loads MainMenu,
// then turns each typed line into the UI event or input the scene would send.
using System;
using System.IO;

static class Program
{
    static void Main(string[] args)
    {
        string data = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".platformer-data");
        for (int i = 0; i + 1 < args.Length; i++) if (args[i] == "--data") data = args[i + 1];
        var game = new Game(data);
        string line;
        while (!game.Over && (line = Console.ReadLine()) != null)
        {
            string output = game.Command(line.Trim());
            if (output != null) Console.WriteLine(output);
        }
    }
}
