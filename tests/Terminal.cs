using System;
using System.Collections.Generic;
using System.IO;

namespace MIRETOR.Tests
{
    static class Terminal
    {
        /// <summary>
        /// Runs act with the terminal stand-in answering from a fresh folder holding the given
        /// screen files (name without ".txt" -> lines); returns the entries it received.
        /// </summary>
        public static string[] WithScreens(Dictionary<string, string[]> screens, Action act)
        {
            string folder = Path.Combine(Path.GetTempPath(), "screens_" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            foreach (var screen in screens)
                File.WriteAllLines(Path.Combine(folder, screen.Key + ".txt"), screen.Value);
            string before = Environment.GetEnvironmentVariable("TerminalScreens");
            Environment.SetEnvironmentVariable("TerminalScreens", folder);
            try
            {
                act();
                string log = Path.Combine(folder, "_entries.log");
                return File.Exists(log) ? File.ReadAllLines(log) : new string[0];
            }
            finally
            {
                Environment.SetEnvironmentVariable("TerminalScreens", before);
                Directory.Delete(folder, true);
            }
        }
    }
}
