using System;
using UnityEngine;

namespace Example
{
    /// <summary>The start: loads Scn_Home, then reads typed commands from standard input until quit.</summary>
    public static class Program
    {
        public static int Main(string[] args)
        {
            GameStart.Boot();
            string line;
            while (!EngineHost.QuitRequested && (line = Console.ReadLine()) != null)
            {
                if (!GameStart.Command(line, Console.Out)) break;
            }
            return 0;
        }
    }
}
