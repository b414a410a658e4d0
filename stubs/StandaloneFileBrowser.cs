// Stand-in for the StandaloneFileBrowser plugin (namespace SFB) used by the Unity game scripts in src/.
// The native file dialog becomes a console prompt: it prints the title and directory to stdout and
// reads one path from standard input.

using System;

namespace SFB
{
    public static class StandaloneFileBrowser
    {
        /// <summary>
        /// Prints the title and directory, then reads one line. An empty (or blank) line or end of input cancels
        /// and returns an empty array; otherwise the one path typed is returned. The extension filter
        /// is shown but not checked; multiselect is ignored (one path at most).
        /// </summary>
        public static string[] OpenFilePanel(string title, string directory, string extension, bool multiselect)
        {
            Console.WriteLine(title);
            Console.WriteLine("Directory: " + directory);
            if (!string.IsNullOrEmpty(extension)) Console.WriteLine("Extension: " + extension);
            Console.Write("Path (empty to cancel): ");
            string line = Console.ReadLine();
            if (string.IsNullOrWhiteSpace(line)) return new string[0];
            return new[] { line };
        }
    }
}
