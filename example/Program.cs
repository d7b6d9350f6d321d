// The start: plays Unity's part. PlayerPrefs are kept in PlayerPrefs.txt in the working folder;
// SplashScene loads, then commands are read from standard input until its end or Application.Quit:
//   wait N                      run N frames (60 frames a second)
//   tap Script.Method [arg]     a touch on a button wired to that public method of a live script
//   slide V                     the active slider moved to V
//   key Escape                  the Android back key, for one frame
// After each command it prints the scene, each active Text and Slider, the bodies and the sounds playing.
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityStandIn;

public static class Program
{
    public static void Main()
    {
        Engine.PrefsFile("PlayerPrefs.txt");
        Scenes.Register();
        SceneManager.LoadScene("SplashScene");
        Engine.Frame();
        Print();
        string line;
        while (!Engine.Quit && (line = Console.ReadLine()) != null)
        {
            var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            if (words.Length > 0 && Run(words)) Print();
        }
    }

    static bool Run(string[] words)
    {
        switch (words[0])
        {
            case "wait" when words.Length == 2 && int.TryParse(words[1], out int frames):
                for (int i = 0; i < frames && !Engine.Quit; i++) Engine.Frame();
                return true;
            case "tap" when words.Length >= 2:
                return Tap(words[1].Split('.'), words.Skip(2).ToArray());
            case "slide" when words.Length == 2 && float.TryParse(words[1], NumberStyles.Float, CultureInfo.InvariantCulture, out float value):
                var slider = Engine.Live<Slider>().FirstOrDefault();
                if (slider == null) return Skip("no active slider");
                slider.value = value;
                Engine.Frame();
                return true;
            case "key" when words.Length == 2 && words[1] == "Escape":
                Engine.Press(KeyCode.Escape);
                Engine.Frame();
                return true;
            default:
                return Skip("unknown command: " + string.Join(" ", words));
        }
    }

    /// <summary>Calls the method as the button's touch would, then runs the frame it happened in.</summary>
    static bool Tap(string[] name, string[] args)
    {
        if (name.Length != 2) return Skip("tap takes Script.Method");
        var script = Engine.Live<MonoBehaviour>().FirstOrDefault(b => b.GetType().Name == name[0]);
        if (script == null) return Skip("no live script " + name[0]);
        var method = script.GetType().GetMethod(name[1], BindingFlags.Public | BindingFlags.Instance);
        if (method == null || method.GetParameters().Length != args.Length) return Skip("no method " + name[0] + "." + name[1] + " taking " + args.Length + " argument(s)");
        try
        {
            method.Invoke(script, BindingFlags.DoNotWrapExceptions, null,
                method.GetParameters().Select((p, i) => Convert.ChangeType(args[i], p.ParameterType, CultureInfo.InvariantCulture)).ToArray(), null);
        }
        catch (FormatException) { return Skip("bad argument for " + name[0] + "." + name[1]); }
        catch (Exception e) { Debug.LogError(e); }
        Engine.Frame();
        return true;
    }

    static bool Skip(string why)
    {
        Console.WriteLine(why);
        return false;
    }

    static void Print()
    {
        Console.WriteLine("scene: " + SceneManager.GetActiveScene().name);
        foreach (var text in Engine.Live<Text>()) Console.WriteLine("  " + text.name + ": " + text.text);
        foreach (var slider in Engine.Live<Slider>()) Console.WriteLine("  " + slider.name + ": " + slider.value.ToString("0.00", CultureInfo.InvariantCulture));
        foreach (var body in Engine.Live<Rigidbody2D>()) Console.WriteLine("  " + body.name + " at " + body.transform.position);
        Console.WriteLine("  playing: " + string.Join(", ", Engine.Live<AudioSource>().Where(a => a.isPlaying).Select(a => a.clip.name)));
    }
}
