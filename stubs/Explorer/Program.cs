// Stand-in for Windows Explorer (explorer.exe): prints the path it was asked to show instead of opening a window.
using System;

namespace Explorer
{
    internal static class Program
    {
        /// <summary>
        /// Takes Explorer's command line, e.g. <c>/select, "C:\dir\file.xml"</c> (select the file in its folder)
        /// or a bare path (open it), and prints one line <c>explorer: PATH</c>.
        /// </summary>
        private static int Main(string[] args)
        {
            string line = string.Join(" ", args).Trim();
            if (line.StartsWith("/select,", StringComparison.OrdinalIgnoreCase))
                line = line.Substring("/select,".Length).Trim();
            Console.WriteLine("explorer: " + line.Trim('"'));
            return 0;
        }
    }
}
