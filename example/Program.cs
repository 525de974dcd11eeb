using System;
using UnityEngine;

/// <summary>
/// Starts the game at scene 0 and plays the commands on standard input, one a line, until the
/// input ends or the game quits.
/// </summary>
public static class Program
{
    public static void Main()
    {
        Host.Start();
        string line;
        while (!Engine.quit && (line = Console.ReadLine()) != null)
        {
            try
            {
                Host.Do(line);
            }
            catch (FormatException)
            {
                Console.WriteLine("[host] not a number in: " + line);
            }
        }
    }
}
