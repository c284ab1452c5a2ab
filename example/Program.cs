// The host's part, as Unity's player would play it: loads "start", runs frames, and reads commands
// from standard input, one a line, printing after each, once the following frame has run, what the
// screen shows.
//   click X Y        a click or tap at X,Y, pixels from the top-left, for one frame
//   touch X Y [N]    a finger held at X,Y for N frames
//   key NAME [N]     a key (as in KeyCode) held for N frames
//   press METHOD     a uGUI button: the scene's script method of that name
//   wait N [SECONDS] N frames, each SECONDS long (0.02)
//   quit
using System;
using System.Globalization;
using UnityEngine;
using UnityEngine.SceneManagement;

public static class Program
{
    public static void Main(string[] args)
    {
        Host.PrefsFile = args.Length > 0 ? args[0] : "playerprefs.txt";
        Host.Reset(Environment.TickCount);
        Scenes.Register();
        Host.Load("start");
        Frames(2, () => { });
        Console.WriteLine(Host.Shows());
        string line;
        while (!Host.Quitting && (line = Console.ReadLine()) != null)
        {
            string[] w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            if (w.Length == 0) continue;
            if (w[0] == "quit") break;
            try
            {
                Run(w);
                // The screen shows once the following frame has drawn what the command did; a scene
                // loaded at that frame's end, from its first frame on.
                string level = Application.loadedLevelName;
                if (!Host.Quitting) Host.Frame();
                if (Application.loadedLevelName != level && !Host.Quitting) Host.Frame();
            }
            catch (Exception e) when (e is FormatException || e is IndexOutOfRangeException || e is ArgumentException)
            {
                Console.WriteLine("not a command: " + line);
                continue;
            }
            Console.WriteLine(Host.Shows());
        }
        Host.Save();
    }

    static void Run(string[] w)
    {
        float Number(int i, float otherwise) { return w.Length > i ? float.Parse(w[i], CultureInfo.InvariantCulture) : otherwise; }
        switch (w[0])
        {
            case "click":
                Host.Click(Number(1, 0), Number(2, 0));
                Frames(1, () => { });
                break;
            case "touch":
                Frames((int)Number(3, 1), () => Host.Touch(Number(1, 0), Number(2, 0)));
                break;
            case "key":
                KeyCode key = Enum.Parse<KeyCode>(w[1]);
                Frames((int)Number(2, 1), () => Host.Key(key));
                break;
            case "press":
                Host.Press(w[1]);
                Frames(1, () => { });
                break;
            case "wait":
                Frames((int)Number(1, 1), () => { }, Number(2, 0.02f));
                break;
            default:
                throw new FormatException();
        }
    }

    static void Frames(int n, Action input, float seconds = 0.02f)
    {
        for (int i = 0; i < n && !Host.Quitting; i++)
        {
            input();
            Host.Frame(seconds);
        }
    }
}
