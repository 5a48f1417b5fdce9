using System;
using System.IO;
using UnityEngine;
using Xunit;

// The game keeps static state, so test classes must not run side by side.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Plays the engine for a test: each test starts with an empty engine and a fresh save store, and
/// builds its objects as a scene would: created inactive, fields set, then activated.
/// </summary>
public abstract class Play
{
    protected Play()
    {
        EngineHost.persistentDataPath = Path.Combine(Path.GetTempPath(), "boxing-tests", Guid.NewGuid().ToString("N"));
        EngineHost.Reset();
    }

    /// <summary>An inactive object with these components, for the test to set up and activate.</summary>
    protected static GameObject Inactive(string name, params Type[] components)
    {
        var go = new GameObject(name);
        go.SetActive(false);
        foreach (Type type in components) go.AddComponent(type);
        return go;
    }

    /// <summary>A component on a new object, set up while inactive and then activated.</summary>
    protected static T Make<T>(Action<T> setup = null, params Type[] others) where T : Component
    {
        GameObject go = Inactive(typeof(T).Name, others);
        T component = go.AddComponent<T>();
        if (setup != null) setup(component);
        go.SetActive(true);
        return component;
    }

    protected static void Frames(int count = 1, float step = 1f / 60f)
    {
        for (int i = 0; i < count; i++) EngineHost.Frame(step);
    }

    protected static void Seconds(float seconds, float step = 0.1f)
    {
        for (float t = 0f; t < seconds - 1e-4f; t += step) EngineHost.Frame(step);
    }

    protected static bool Logged(string text) { return EngineHost.log.Exists(line => line.Contains(text)); }
}
