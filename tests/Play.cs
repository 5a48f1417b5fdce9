using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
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
        // The boot scene's AnalyticsManager outlives it, so every scene has one.
        Make<AnalyticsManager>();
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

    /// <summary>
    /// Like Make, with every widget and panel field the setup leaves empty given a new one, as the
    /// scene holds it: a panel starts inactive, a widget sits under a parent, a button carries an
    /// Image and a child Text, and an Image carries a Button.
    /// </summary>
    protected static T Wired<T>(Action<T> setup = null, params Type[] others) where T : Component
    {
        return Make<T>(component =>
        {
            foreach (FieldInfo field in typeof(T).GetFields(BindingFlags.Public | BindingFlags.Instance))
                if (ReferenceEquals(field.GetValue(component), null)) field.SetValue(component, Part(field.FieldType, field.Name));
            if (setup != null) setup(component);
        }, others);
    }

    protected static List<T> Several<T>(int count) where T : Component { return Enumerable.Range(0, count).Select(i => Wired<T>()).ToList(); }

    static object Part(Type type, string name)
    {
        if (type == typeof(GameObject)) return Inactive(name);
        if (!typeof(Graphic).IsAssignableFrom(type) && !typeof(Selectable).IsAssignableFrom(type)) return null;
        GameObject go = new GameObject(name);
        go.transform.SetParent(new GameObject(name + "Parent").transform);
        Component part = go.AddComponent(type);
        if (part is Button) new GameObject(name + "Label", typeof(Text)).transform.SetParent(go.AddComponent<Image>().transform);
        if (part is Image) go.AddComponent<Button>();
        return part;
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

    protected static void NoErrors() { Assert.Equal(new string[0], EngineHost.log.FindAll(line => line.StartsWith("Error"))); }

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

    protected static string AdmanSheet(int version, string time, string[] banner, string[] rewarded, string[] fullScreen)
    {
        var cells = new List<(int, int, string)> { (1, 10, "full screen"), (2, 1, version.ToString()), (2, 3, time) };
        return Sheet(10, cells.Concat(Column(4, 5, banner.Append("VIH").ToArray()))
            .Concat(Column(7, 5, rewarded.Append("VIH").ToArray())).Concat(Column(10, 5, fullScreen.Append("VIH").ToArray())));
    }

    /// <summary>A cross-promotion sheet with one ad, whose texture is not to be had.</summary>
    protected static string ValroToSheet()
    {
        string link = "https://play.google.com/store/apps/details?id=com.example.puzzle";
        return Sheet(12, new[] { (2, 1, "1") }.Concat(Column(3, 2, "10", "end")).Concat(Column(4, 2, "10", "end"))
            .Concat(Column(8, 2, "file:///nonexistent.png", "end")).Concat(Column(10, 2, link, "end")).Concat(Column(12, 2, link, "end")));
    }

    /// <summary>Registers the boot scene with these sheets and an empty MainMenu, and loads the boot scene.</summary>
    protected static void Boot(string admanSheet, string valroToSheet)
    {
        EngineHost.RegisterScene("Initialize", () => BootScene.Build(admanSheet, valroToSheet));
        EngineHost.RegisterScene("MainMenu", () => { });
        SceneManager.LoadScene("Initialize");
    }

    /// <summary>The boot played through to MainMenu, with these ad lists and cooldown.</summary>
    protected static void Booted(string[] banner, string[] rewarded, string[] fullScreen, string time = "30", string valroToSheet = null)
    {
        Boot(AdmanSheet(1, time, banner, rewarded, fullScreen), valroToSheet ?? ValroToSheet());
        Seconds(1f);
    }
}
