// The example host's entry point: starts the game, then reads one command a line from standard
// input until "quit", the game quits, or the input ends.
using System;
using UnityEngine;

public static class Program
{
    public static void Main()
    {
        Host.Start();
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            if (line.Trim() == "quit") break;
            string output = Host.Run(line);
            if (output.Length > 0) Console.WriteLine(output.TrimEnd());
            if (Application.quitRequested) break;
        }
    }
}
