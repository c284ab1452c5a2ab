/*
 * Base for the xUnit test classes. Each test resets the static Host, loads a scene, and drives it
 * one frame at a time through clicks, keys, presses and timed frames. It then reads state back
 * through GameObject.Find. Tests run one at a time because every helper shares Host's static
 * state. Dispose fails the test if Host recorded any error.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Opens a scene as the example does and, after each test, checks that no script failed.
public abstract class Game : IDisposable
{
    protected static void Load(string scene, Action prefs = null)
    {
        // With no file set, preferences stay in memory, so one test's preferences do not reach the
        // next test.
        Host.PrefsFile = null;
        Host.Reset();
        Scenes.Register();
        // Runs after Register and before the scene loads, so the scene's scripts already see these
        // preferences.
        prefs?.Invoke();
        Host.Load(scene);
    }

    protected static void Open(string scene, Action prefs = null)
    {
        Load(scene, prefs);
        Host.Frame();
    }

    protected static void Frames(int n, float seconds = 0.02f, Action input = null)
    {
        for (int i = 0; i < n; i++)
        {
            input?.Invoke();
            Host.Frame(seconds);
        }
    }

    protected static void Click(float x, float y)
    {
        Host.Click(x, y);
        Host.Frame();
    }

    protected static void Key(KeyCode key, int n = 1) { Frames(n, input: () => Host.Key(key)); }

    protected static void Press(string method)
    {
        Host.Press(method);
        Host.Frame();
    }

    protected static GameObject Find(string name) { return GameObject.Find(name); }
    protected static bool Shown(string texture) { return Find(texture).GetComponent<GUITexture>().enabled; }
    protected static string Text(string name) { return Find(name).GetComponent<UnityEngine.UI.Text>().text; }
    protected static string Level { get { return Application.loadedLevelName; } }
    protected static bool Played(string sound) { return Host.sounds.Contains(sound); }
    protected static int Count(string tag) { return GameObject.FindGameObjectsWithTag(tag).Length; }

    public void Dispose() { Assert.Empty(Host.Errors); }
}
