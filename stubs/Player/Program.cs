// The console player: the host's part (a Unity player would be the host). Starts the engine and the
// game's main, reads commands from standard input, runs the engine's clock and prints the screen.
using System;
using System.Globalization;
using UnityEngine;

public static class Program
{
    /// <summary>
    /// Engine time that passes after a click, press or release.
    /// </summary>
    const float STEP = 0.1f;

    public static int Main(string[] args)
    {
        main.UsingDevMode = Array.IndexOf(args, "--dev") >= 0;
        Engine.Reset();
        new GameObject("main").AddComponent<main>();
        Engine.Run(STEP);
        Console.Write(ScreenText.Print());

        string line;
        while (null != (line = Console.ReadLine()))
        {
            string[] words = line.Trim().Split(new[] { ' ' }, 2, StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 0)
                continue;
            if (words[0] == "quit")
                break;

            Console.WriteLine("> " + line.Trim());
            string error = Command(words[0], words.Length > 1 ? words[1].Trim() : string.Empty);
            if (null != error)
                Console.WriteLine(error);
            Console.Write(ScreenText.Print());
        }
        return 0;
    }

    /// <summary>
    /// Runs one command and the clock after it; answers an error text, or null.
    /// </summary>
    public static string Command(string verb, string arg)
    {
        if (verb == "wait")
        {
            float seconds;
            if (false == float.TryParse(arg, NumberStyles.Float, CultureInfo.InvariantCulture, out seconds))
                return "wait SECONDS";
            Engine.Run(seconds);
            return null;
        }

        if (verb != "click" && verb != "press" && verb != "release")
            return "commands: click NAME, press NAME, release NAME, wait SECONDS, quit";

        UIButton button = ScreenText.FindButton(arg);
        if (null == button)
            return "no button " + arg + " on the screen";

        bool fired = false;
        if (verb == "press" || verb == "click")
            fired |= button.Press();
        if (verb == "release" || verb == "click")
            fired |= button.Release();
        if (verb == "click")
            fired |= button.Click();

        Engine.Run(STEP);
        return fired ? null : arg + " is disabled";
    }
}
