/*
 * Boots the game into Scn_Home and turns each typed line into one action on the host: a tap, a
 * drag, a key press, a timed wait, an answer to a native dialog, or a dump of the screen text. The
 * game loads Scn_Home before it reads any command.
 */
using System;
using System.Globalization;
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace Example
{
    /// <summary>Does the engine's part: registers the three scenes, loads Scn_Home and carries out typed commands.</summary>
    public static class GameStart
    {
        /// <summary>Clears the world, registers the scenes and loads Scn_Home.</summary>
        public static void Boot()
        {
            // Reset comes first, so registration and loading start from an empty host. The three
            // registrations come before LoadScene, which names one of them.
            EngineHost.Reset();
            EngineHost.RegisterScene("Scn_Home", HomeScene.Build);
            EngineHost.RegisterScene("Scn_Shop", ShopScene.Build);
            EngineHost.RegisterScene("Scn_Gameplay", GameplayScene.Build);
            EngineHost.LoadScene("Scn_Home");
        }

        /// <summary>Carries out one typed command; false when the run should end.</summary>
        public static bool Command(string line, TextWriter output)
        {
            // Trim and RemoveEmptyEntries remove extra spaces, so "  wait   1.5 " becomes ["wait",
            // "1.5"].
            string[] parts = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
            // A blank line, or a line whose first word starts with #, does nothing and keeps the
            // run going.
            if (parts.Length == 0 || parts[0].StartsWith("#")) return true;
            string arg = parts.Length > 1 ? parts[1] : "";
            switch (parts[0])
            {
                case "tap":
                    EngineHost.Tap(arg);
                    EngineHost.Step();
                    break;
                case "drag":
                    // InvariantCulture makes "0.5" parse as one half whatever the machine's locale
                    // is.
                    EngineHost.Drag(arg, float.Parse(parts[2], CultureInfo.InvariantCulture));
                    break;
                case "key":
                    // The case of the key name is ignored, so "space" gives KeyCode.Space.
                    EngineHost.Key(Enum.Parse<KeyCode>(arg, true));
                    break;
                case "wait":
                    EngineHost.Run(float.Parse(arg, CultureInfo.InvariantCulture));
                    break;
                case "dialog":
                    // Any word other than "yes", or no word at all, answers no.
                    if (!MobileNativeDialog.Answer(arg == "yes")) output.WriteLine("No dialog is open");
                    EngineHost.Step();
                    break;
                case "screen":
                    output.WriteLine(EngineHost.ScreenText());
                    break;
                case "quit":
                    return false;
                default:
                    output.WriteLine("Unknown command: " + line);
                    break;
            }
            // Besides quit, any command that leads the host to request a quit also ends the run.
            return !EngineHost.QuitRequested;
        }
    }
}
