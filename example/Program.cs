using System;

// Starts the game at the scene named on the command line and plays the commands read from the input.
public static class Program
{
    public static void Main(string[] args)
    {
        Host host = new Host(args.Length > 0 ? args[0] : "Menu PC", Console.Out);
        string line;
        while (!host.quit && (line = Console.ReadLine()) != null)
        {
            host.Run(line);
        }
    }
}
