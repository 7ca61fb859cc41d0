using System.Reflection;
using System.Runtime.CompilerServices;
using UnityEngine;
using Xunit;

/// <summary>The player's game on a fresh engine, with fresh script statics and the saved progress given.</summary>
public class Game
{
    static readonly Dictionary<FieldInfo, object> initial = typeof(interfaz).Assembly.GetTypes()
        .SelectMany(type =>
        {
            RuntimeHelpers.RunClassConstructor(type.TypeHandle);
            return type.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic);
        })
        .Where(field => !field.IsLiteral && !field.IsInitOnly)
        .ToDictionary(field => field, field => field.GetValue(null));

    public readonly StringWriter log = new StringWriter();

    /// <summary>Boots on the splash; prefs are "key=value", times ("tiempoN") as floats, the rest as ints.</summary>
    public Game(string menu = "interfaz", params string[] prefs)
    {
        foreach (var (field, value) in initial)
            field.SetValue(null, value is Array array ? array.Clone() : value);
        Console.SetError(log);
        PlayerPrefs.path = Path.GetTempFileName();
        Engine.Reset();
        foreach (var pair in prefs.Select(p => p.Split('=')))
            if (pair[0].StartsWith("tiempo"))
                PlayerPrefs.SetFloat(pair[0], float.Parse(pair[1]));
            else
                PlayerPrefs.SetInt(pair[0], int.Parse(pair[1]));
        Player.Boot(menu);
    }

    public void Do(params string[] commands)
    {
        foreach (var command in commands)
            Assert.True(Player.Command(command), "no button " + command);
    }

    public bool Shows(string text) => GUI.screen.Any(line => line.Contains(text));

    public static GameObject Find(string name) => GameObject.Find(name);

    /// <summary>From the splash to the stage, stepping the map arrow forward.</summary>
    public void Play(int stage)
    {
        Do("wait 6", "Jugar", "wait 6");
        for (int i = 0; i < stage; i++)
            Do("pauseplay");
        Do("Jugar", "wait 0.5");
    }

    /// <summary>Tilts forward and waits for the win message.</summary>
    public void Crush(string tilt = "tilt 0 0.4")
    {
        Do(tilt);
        Assert.True(Until(() => Shows("Lo has aplastado en"), 20));
    }

    /// <summary>Frames until the condition holds, for at most the given seconds.</summary>
    public bool Until(Func<bool> condition, float seconds)
    {
        for (int i = 0; i < seconds / 0.02f; i++, Engine.Frame())
            if (condition())
                return true;
        return condition();
    }
}
