/*
 * Reads commands from standard input one line at a time and sends each one to Scene by its first
 * word. Scene.Build runs before the loop because every command walks or posts into the objects it
 * makes. A bad number or name prints the usage, and an error the scene raises prints its own
 * message. PlayerPrefs are saved once, after quit or the end of input.
 */
using System;
using System.Globalization;
using UnityEngine;

/// <summary>
/// Starts the game and plays a player's commands, one a line, until quit or the end of input.
/// </summary>
public static class Program
{
    private const string Usage =
        "Commands: tap NAME [N] | swipe N | hit Player|Enemy|Boss HEALTH | wait SECONDS | show | quit";

    public static void Main()
    {
        // With invariant culture, "0.5" parses the same on every machine, and Show prints decimals
        // with a dot.
        CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
        Scene.Build();
        Console.WriteLine(Usage);
        string line;
        // The line is trimmed first, so " quit " also stops the loop.
        while ((line = Console.ReadLine()) != null && line.Trim() != "quit")
        {
            var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 0)
            {
                continue;
            }
            try
            {
                Run(words);
            }
            catch (Exception e) when (e is FormatException || e is ArgumentException)
            {
                Console.WriteLine(Usage);
            }
            catch (InvalidOperationException e)
            {
                Console.WriteLine(e.Message);
            }
        }
        PlayerPrefs.Save();
    }

    /// <summary>
    /// Each case is guarded by its word count, so a known command with the wrong number of words
    /// falls to default and prints the usage.
    /// </summary>
    private static void Run(string[] words)
    {
        switch (words[0])
        {
            case "tap" when words.Length == 2 || words.Length == 3:
                // With no count the first match is tapped: "tap home 2" clicks the second active
                // "home" button.
                Scene.Tap(words[1], words.Length == 3 ? int.Parse(words[2]) : 1);
                break;
            case "swipe" when words.Length == 2:
                Scene.Swipe(int.Parse(words[1]));
                break;
            case "hit" when words.Length == 3:
                // The name ignores case, so "hit boss 40" reports the Boss at 40 out of 100.
                Scene.Hit(Enum.Parse<CharacterType>(words[1], true), float.Parse(words[2]));
                break;
            case "wait" when words.Length == 2:
                Scene.Wait(float.Parse(words[1]));
                break;
            case "show" when words.Length == 1:
                Console.Write(Scene.Show());
                break;
            default:
                Console.WriteLine(Usage);
                break;
        }
    }
}
