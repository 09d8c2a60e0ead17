using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// The scripts share static state (the pitch, the overlay, the stored settings), so tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Drives the host as a player does: typed lines in, with checks run between them, and what it wrote out.
/// </summary>
static class Play
{
    public static readonly object[] MATCH = { "click 50 280", "frames 2" };
    public static readonly object[] KICK_OFF = { "frames 150", "key space", "frames 2" };

    /// <summary>
    /// Stored values as on a new machine, or as given.
    /// </summary>
    public static void Store(int level = 0, string highScore = "0", string highScoreTime = "0", int points = 0)
    {
        PlayerPrefs.SetInt("level", level);
        PlayerPrefs.SetString("highScore", highScore);
        PlayerPrefs.SetString("highScoreTime", highScoreTime);
        PlayerPrefs.SetInt("points", points);
        PlayerPrefs.SetFloat("shiftValue", 0.5f);
        PlayerPrefs.SetFloat("rotateValue", 0.5f);
        PlayerPrefs.SetInt("invertRotation", 0);
        PlayerPrefs.SetInt("controlsHidden", 0);
        PlayerPrefs.SetInt("quality", 1);
    }

    /// <summary>
    /// Steps are typed lines, lists of them, or checks to run at that point.
    /// </summary>
    public static string Run(params object[] steps)
    {
        Input.held.Clear();
        Input.axes.Clear();
        Event.current = new Event();
        StringWriter output = new StringWriter();
        TextWriter console = Console.Out;
        Console.SetOut(output);
        try
        {
            new Host().Run(new Steps(steps));
        }
        finally
        {
            Console.SetOut(console);
        }
        return output.ToString();
    }

    /// <summary>
    /// The texts the last GUI pass drew.
    /// </summary>
    public static List<string> Screen()
    {
        return GUI.drawn.Select(text => text.Value).ToList();
    }

    /// <summary>
    /// The text drawn at that spot in the last GUI pass.
    /// </summary>
    public static string At(float x, float y)
    {
        return GUI.drawn.First(text => text.Key.x == x && text.Key.y == y).Value;
    }

    public static Rigidbody Body(string name)
    {
        return GameObject.Find(name).GetComponent<Rigidbody>();
    }

    private class Steps : TextReader
    {
        private readonly Queue<object> steps;

        public Steps(object[] steps)
        {
            this.steps = new Queue<object>(steps.SelectMany(step => step as object[] ?? new[] { step }));
        }

        public override string ReadLine()
        {
            while (steps.Count > 0)
            {
                object step = steps.Dequeue();
                if (step is Action check)
                {
                    check();
                }
                else
                {
                    return (string)step;
                }
            }
            return null;
        }
    }
}
