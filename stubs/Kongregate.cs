// Stand-in for the game portal's stats API (Kongregate): always connected; a submitted stat is
// written out as a line.
using System;

public static class Kongregate
{
    public static bool isConnected
    {
        get { return true; }
    }

    public static void SubmitStat(string statName, int value)
    {
        Console.WriteLine("stat " + statName + " " + value);
    }
}
