using System;
using System.IO;
using Example;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
    /// <summary>
    /// Starts the game the way a player does (the start's Boot and typed commands), with saved data in a
    /// temporary folder and standard output captured.
    /// </summary>
    public abstract class GameTest : IDisposable
    {
        readonly string dataDir = Path.Combine(Path.GetTempPath(), "zombie-test-" + Guid.NewGuid().ToString("N"));
        readonly TextWriter console = Console.Out, errors = Console.Error;
        protected readonly StringWriter Output = new StringWriter();
        readonly StringWriter Errors = new StringWriter();

        protected GameTest()
        {
            Environment.SetEnvironmentVariable(Application.DataDirVariable, dataDir);
            Console.SetOut(Output);
            Console.SetError(Errors);
            GameStart.Boot();
        }

        /// <summary>Carries out typed commands, one a line.</summary>
        protected void Run(params string[] commands)
        {
            foreach (string command in commands) GameStart.Command(command, Output);
        }

        /// <summary>What the `screen` command prints now.</summary>
        protected static string Screen() => EngineHost.ScreenText();

        /// <summary>Starts the game again over the same saved data, as a second run would.</summary>
        protected static void Restart() => GameStart.Boot();

        public void Dispose()
        {
            Console.SetOut(console);
            Console.SetError(errors);
            EngineHost.Reset();
            Environment.SetEnvironmentVariable(Application.DataDirVariable, null);
            if (Directory.Exists(dataDir)) Directory.Delete(dataDir, true);
            Assert.DoesNotContain("Exception:", Errors.ToString());
        }
    }
}
