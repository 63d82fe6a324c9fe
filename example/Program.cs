using System;
using System.Globalization;
using UnityEngine;

/// <summary>
/// Starts the game at its splash scene and plays it from input lines on standard input.
/// Options: --platform NAME (LinuxPlayer, Android or IPhonePlayer) and --dpi N.
/// </summary>
public static class Program
{
    public static void Main(string[] args)
    {
        CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
        var platform = RuntimePlatform.LinuxPlayer;
        var dpi = 0f;
        for (var n = 0; n + 1 < args.Length; n += 2)
        {
            if (args[n] == "--platform")
            {
                platform = Enum.Parse<RuntimePlatform>(args[n + 1], true);
            }
            else if (args[n] == "--dpi")
            {
                dpi = float.Parse(args[n + 1], CultureInfo.InvariantCulture);
            }
        }
        var game = new Game(platform, dpi);
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            game.Line(line);
        }
    }
}
