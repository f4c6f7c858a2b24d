// The start: `dotnet run --project host [-- --prefs FILE]` reads typed commands, one a line, until
// `quit`, the end of input or Application.Quit.
using System;

namespace GameHost
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            int i = Array.IndexOf(args, "--prefs");
            var shell = new Shell(Console.Out, i >= 0 && i + 1 < args.Length ? args[i + 1] : null);
            string line;
            while (!shell.Ended && (line = Console.ReadLine()) != null) shell.Execute(line);
            return 0;
        }
    }
}
