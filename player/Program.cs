using System;
using System.IO;

namespace Player
{
    /// <summary>
    /// dotnet run --project player [-- DATA_FOLDER [SCENE]]: loads "Title" (or SCENE) and reads
    /// commands from standard input, one a line. PlayerPrefs live in DATA_FOLDER, else
    /// $GAME_DATA_DIR, else a folder under the user's local application data.
    /// </summary>
    public static class Program
    {
        public static void Main(string[] args)
        {
            string data = args.Length > 0 ? args[0] : Environment.GetEnvironmentVariable("GAME_DATA_DIR");
            if (string.IsNullOrEmpty(data))
                data = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "mini-game-stages");
            Session.Start(data, args.Length > 1 ? args[1] : "Title");
            Console.WriteLine("Commands: tap NAME | hold NAME SECONDS | drag NAME onto NAME | wait SECONDS | show | quit");
            string line;
            while ((line = Console.ReadLine()) != null)
            {
                if (line.Trim() == "quit") break;
                if (Console.IsInputRedirected && line.Trim().Length > 0) Console.WriteLine("> " + line.Trim());
                string result = Session.Run(line);
                if (!string.IsNullOrEmpty(result)) Console.WriteLine(result);
            }
            Session.Quit();
        }
    }
}
