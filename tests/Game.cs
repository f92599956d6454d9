using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// A new run of the game for each test, as a fresh start of the app: the engine, the saved values
/// and every static of the game and the stand-ins go back to how they were at first.
/// </summary>
public static class Game
{
    static List<KeyValuePair<FieldInfo, object>> firstValues;

    public static void Start()
    {
        if (firstValues == null)
            firstValues = Statics().Select(f => new KeyValuePair<FieldInfo, object>(f, f.GetValue(null))).ToList();
        foreach (KeyValuePair<FieldInfo, object> field in firstValues)
        {
            if (!field.Key.IsInitOnly) field.Key.SetValue(null, field.Value);
            else if (field.Value != null && field.Value.GetType().GetMethod("Clear", Type.EmptyTypes) != null)
                field.Value.GetType().GetMethod("Clear", Type.EmptyTypes).Invoke(field.Value, null);
        }
        Program.Boot();
        Engine.Run(1f);
    }

    static IEnumerable<FieldInfo> Statics()
    {
        Assembly[] assemblies = { typeof(Movement).Assembly, typeof(GameObject).Assembly };
        return assemblies.SelectMany(a => a.GetTypes()).Where(t => !t.IsGenericTypeDefinition)
            .SelectMany(t => t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
            .Where(f => !f.IsLiteral);
    }

    /// <summary>Runs a host command, as typed.</summary>
    public static void Do(params string[] commands)
    {
        foreach (string command in commands) Program.Execute(command);
        Assert.Empty(Engine.errors);
    }

    public static T Find<T>(string name) { return Program.Find(name).GetComponent<T>(); }

    public static string Screen() { return Program.ScreenText(); }
}
