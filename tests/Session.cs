using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// One run of the game, as a fresh process would start it: every static of the game, its
/// stand-ins and the host back to its first value, the console captured, then the host's start.
/// </summary>
public class Session
{
    readonly StringWriter output = new StringWriter();

    static List<(FieldInfo field, object value)> firstValues;

    public Session(Action beforeStart = null)
    {
        firstValues ??= typeof(Engine).Assembly.GetTypes().Concat(typeof(Host).Assembly.GetTypes())
            .Where(t => !t.Name.Contains('<') && !t.IsGenericTypeDefinition)
            .SelectMany(t => t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
            .Where(f => !f.IsLiteral && !f.IsInitOnly)
            .Select(f => (f, f.GetValue(null))).ToList();
        // A value, a string or nothing is put back as it was; any other object is made anew.
        foreach (var (field, value) in firstValues)
        {
            bool keep = value == null || value is string || value is Delegate || value.GetType().IsValueType;
            field.SetValue(null, keep ? value : Activator.CreateInstance(value.GetType(), true));
        }
        Console.SetOut(output);
        beforeStart?.Invoke();
        Host.Start();
    }

    /// <summary>Plays the commands and returns what they printed.</summary>
    public string Do(params string[] commands)
    {
        int start = output.GetStringBuilder().Length;
        foreach (var command in commands) Host.Do(command);
        return output.ToString().Substring(start);
    }

    public string Output => output.ToString();

    public static GameObject Get(string name) => Host.Named(name);

    public static bool Shown(string name) => Get(name).activeSelf;
}
