using System;

/// <summary>
/// Starts the game with the "talk" scene and reads commands, one a line, until quit or the end of
/// input: wait S, click PATH, press PATH, release PATH, swipe PIXELS, pause, show. --seed N seeds
/// Random.
/// </summary>
public static class Program
{
    public static void Main(string[] args)
    {
        int? seed = null;
        for (int i = 0; i + 1 < args.Length; i++)
        {
            if (args[i] == "--seed")
            {
                seed = int.Parse(args[i + 1]);
            }
        }
        Host.start(seed);
        string line;
        while ((line = Console.ReadLine()) != null && line.Trim() != "quit")
        {
            string output = Host.command(line);
            if (output.Length > 0)
            {
                Console.WriteLine(output);
            }
        }
        Host.quit();
    }
}
