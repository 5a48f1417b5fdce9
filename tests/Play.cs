using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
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
    protected static GameObject Inactive(string name, params Type[] components) { return BootScene.Inactive(name, components); }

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

    /// <summary>A TSV sheet on this machine, its first row as wide as width; cells are (row, column, value) from 1.</summary>
    protected static string Sheet(int width, IEnumerable<(int row, int column, string value)> cells)
    {
        var grid = new List<string[]>();
        foreach (var cell in cells)
        {
            while (grid.Count < cell.row) grid.Add(new string[width]);
            grid[cell.row - 1][cell.column - 1] = cell.value;
        }
        string path = Path.Combine(Application.persistentDataPath, Guid.NewGuid().ToString("N") + ".tsv");
        File.WriteAllText(path, string.Join("\n", grid.Select(row => string.Join("\t", row))));
        return new Uri(path).AbsoluteUri;
    }

    /// <summary>The cells of one column read downward from firstRow.</summary>
    protected static IEnumerable<(int row, int column, string value)> Column(int column, int firstRow, params string[] values)
    {
        return values.Select((value, i) => (firstRow + i, column, value));
    }
}
