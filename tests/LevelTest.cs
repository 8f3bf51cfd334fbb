// Each test builds the example level through Level, as the program does, and plays it by frames.
using System.Collections.Generic;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Base of the test classes: it gives each test a fresh level and its own list of printed lines.
/// </summary>
public abstract class LevelTest
{
    /// <summary>
    /// Field initializers run before the constructor body, so the level exists when Engine.Load
    /// runs.
    /// </summary>
    protected readonly Level level = Level.Build();
    protected readonly List<string> lines = new List<string>();

    protected LevelTest()
    {
        // Every printed engine line lands in lines, which Count and NoExceptions search.
        Engine.Output = lines.Add;
        Engine.Load();
    }

    /// <summary>
    /// Holds the key for one frame or for the given seconds, then calls Hold with no keys.
    /// </summary>
    protected static void Press(KeyCode key, float seconds = 0)
    {
        Engine.Hold(key);
        if (seconds == 0)
        {
            Engine.Step();
        }
        else
        {
            Engine.Run(seconds);
        }
        Engine.Hold();
    }

    protected int Count(string text)
    {
        // This is a substring match, so any line containing the text counts.
        return lines.FindAll(l => l.Contains(text)).Count;
    }

    protected void NoExceptions()
    {
        Assert.Equal(0, Count("Exception"));
    }

    /// <summary>
    /// Walks up the base types until the field is found. An unknown name reaches a null type and
    /// throws NullReferenceException.
    /// </summary>
    protected static T Field<T>(object target, string name)
    {
        for (System.Type type = target.GetType(); ; type = type.BaseType)
        {
            var field = type.GetField(name, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic);
            if (field != null)
            {
                return (T)field.GetValue(target);
            }
        }
    }

    /// <summary>An extra one-unit box in the level.</summary>
    protected static GameObject Box(string name, float x, float y, float z, string tag = "Untagged")
    {
        var box = new GameObject(name) { tag = tag };
        box.transform.position = new Vector3(x, y, z);
        box.AddComponent<BoxCollider>();
        return box;
    }
}
