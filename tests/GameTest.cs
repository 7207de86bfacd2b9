using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test starts on an empty world: the stand-in's statics cleared, and the game's statics
// back to their initial values, as a fresh start of the player would have them.
public abstract class GameTest : IDisposable
{
    readonly TextWriter console = Console.Out;
    readonly StringWriter output = new StringWriter();

    static readonly List<(FieldInfo, object)> initial = typeof(Control).Assembly.GetTypes()
        .Where(t => !t.ContainsGenericParameters)
        .SelectMany(t => t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
        .Where(f => !f.IsLiteral && !f.IsInitOnly).Select(f => (f, f.GetValue(null))).ToList();

    protected GameTest()
    {
        Engine.Reset();
        UnityEngine.Random.InitState(1);
        foreach ((FieldInfo f, object v) in initial)
            f.SetValue(null, v is IDictionary ? Activator.CreateInstance(v.GetType()) : v);
        Console.SetOut(output);
    }

    public void Dispose()
    {
        Console.SetOut(console);
    }

    // What the output devices printed since the last call.
    protected string Printed()
    {
        string s = output.ToString();
        output.GetStringBuilder().Clear();
        return s;
    }

    protected static void Frames(int count, float seconds = 0.02f)
    {
        for (int i = 0; i < count; i++) Engine.Frame(seconds);
    }

    protected static void Click(Level level, string button)
    {
        Input.mousePosition = level.ScreenPoint(button);
        Input.SetMouseButton(0, true);
        Engine.Frame(0.02f);
        Input.SetMouseButton(0, false);
        Engine.Frame(0.02f);
    }
}
