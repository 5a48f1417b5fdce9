using System;
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Does the engine's part in starting the game and no more: builds the boot scene "Initialize" as
/// the scene holds it, runs frames, prints each status line and the log, and stops once the game
/// has loaded MainMenu, or after 30 seconds of game time.
/// </summary>
static class Program
{
    static int Main()
    {
        string sheets = Path.Combine(AppContext.BaseDirectory, "Sheets");
        string adman = new Uri(Path.Combine(sheets, "adman.tsv")).AbsoluteUri, valroTo = new Uri(Path.Combine(sheets, "valroto.tsv")).AbsoluteUri;
        EngineHost.RegisterScene("Initialize", () => BootScene.Build(adman, valroTo));
        EngineHost.RegisterScene("MainMenu", () => { });
        SceneManager.LoadScene("Initialize");
        // Each line that AdmanMsgSetter puts on the boot scene's Text, even one replaced within a frame.
        Adman.OnSendMsg += line => Console.WriteLine("status: " + line);

        int printed = 0;
        while (Time.time < 30f)
        {
            EngineHost.Frame(1f / 30f);
            for (; printed < EngineHost.log.Count; printed++) Console.WriteLine("log: " + EngineHost.log[printed]);
            if (SceneManager.GetActiveScene().name == "MainMenu")
            {
                Console.WriteLine("MainMenu loaded after " + Time.time.ToString("F1") + " s");
                return 0;
            }
        }
        Console.WriteLine("MainMenu was not loaded within 30 s");
        return 1;
    }
}
