using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityStandIn;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test is a new launch: a fresh engine, empty PlayerPrefs, the scripts' statics at their start
/// values, and the example's scene layouts. What the stand-ins print is kept in Printed.
/// </summary>
public abstract class Launch
{
    static Dictionary<FieldInfo, object> startValues;
    protected readonly StringWriter Printed = new StringWriter();

    protected Launch() => NewLaunch();

    protected void NewLaunch(string prefsFile = null)
    {
        startValues ??= typeof(AudioManager).Assembly.GetTypes().Where(t => !t.ContainsGenericParameters)
            .SelectMany(t => t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
            .Where(f => !f.IsLiteral && !f.IsInitOnly).ToDictionary(f => f, f => f.GetValue(null));
        foreach (var field in startValues) field.Key.SetValue(null, field.Value);
        Engine.Reset();
        if (prefsFile != null) Engine.PrefsFile(prefsFile);
        Console.SetOut(Printed);
        Console.SetError(TextWriter.Null);
        Scenes.Register();
    }

    /// <summary>Loads SplashScene and runs past it to the main menu.</summary>
    protected void Start()
    {
        SceneManager.LoadScene("SplashScene");
        Frames(110);
        Assert.Equal("MainMenuScene", Scene);
    }

    /// <summary>How often the stand-ins printed the words.</summary>
    protected int Count(string words) => Printed.ToString().Split(words).Length - 1;

    protected static string Scene => SceneManager.GetActiveScene().name;

    protected static void Frames(int n)
    {
        for (int i = 0; i < n; i++) Engine.Frame();
    }

    /// <summary>Runs frames until the condition holds; false if it did not within the limit.</summary>
    protected static bool RunUntil(Func<bool> done, int limit = 8000, Action eachFrame = null)
    {
        for (int i = 0; i < limit && !done(); i++)
        {
            eachFrame?.Invoke();
            Engine.Frame();
        }
        return done();
    }

    /// <summary>A touch on a button wired to the live script's method, then the frame it happened in.</summary>
    protected static void Tap<T>(Action<T> touch) where T : MonoBehaviour
    {
        touch(Script<T>());
        Engine.Frame();
    }

    protected static void Escape()
    {
        Engine.Press(KeyCode.Escape);
        Engine.Frame();
    }

    protected static T Script<T>() where T : Component => Engine.Live<T>().First();
    protected static string Text(string name) => Engine.Live<Text>().First(t => t.name == name).text;
    protected static bool Playing(string sound) => Engine.Live<AudioSource>().Any(a => a.isPlaying && a.clip.name == sound);
    protected static GameObject Tagged(string tag) => GameObject.FindGameObjectWithTag(tag);
    protected static Rigidbody2D Body(string tag) => Tagged(tag).GetComponent<Rigidbody2D>();

    protected static void Place(string tag, float x, float y, float vx = 0, float vy = 0)
    {
        Tagged(tag).transform.position = new Vector3(x, y, 0);
        Body(tag).velocity = new Vector2(vx, vy);
    }

    /// <summary>From the main menu or the star choice, with Messi, to the field choice.</summary>
    protected static void ToChooseLevel()
    {
        if (Scene == "MainMenuScene") Tap<MainMenuScript>(m => m.ChoosePlayerScene(0));
        Tap<ChoosePlayerScript>(c => c.Messi());
    }

    /// <summary>Through the choices into a field; past the kick-off countdown when go is set.</summary>
    protected static void ToField(int field, bool go = true)
    {
        ToChooseLevel();
        Tap<ChooseLevelScript>(c => c.Level(field));
        Assert.Equal("Level" + field, Scene);
        if (go) Assert.True(RunUntil(() => Script<PlayerControllerScript>().enabled, 200));
    }

    /// <summary>Keeps the computer player still, so that only the test's own moves score.</summary>
    protected static void IdleComputer() => Tagged("Player2").GetComponent<Player2Script>().enabled = false;

    /// <summary>With a second left, the ball is put in a goal; then play runs on to the result screen.</summary>
    protected static void PlayToResult(bool win)
    {
        Assert.True(RunUntil(() => Text("Timer") == "1", eachFrame: IdleComputer));
        Place("Football", win ? 8.3f : -8.3f, -1);
        Assert.True(RunUntil(() => Scene == "GameOverScene", eachFrame: () => { if (Tagged("Player2")) IdleComputer(); }));
    }

    /// <summary>Each change of the Text, with the game time it happened at.</summary>
    protected static List<(float time, string text)> Watch(Text text, int frames)
    {
        var seen = new List<(float, string)> { (Time.time, text.text) };
        for (int i = 0; i < frames; i++)
        {
            Engine.Frame();
            if (text.text != seen[^1].Item2) seen.Add((Time.time, text.text));
        }
        return seen;
    }
}
