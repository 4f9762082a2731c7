// Stand-in for the vendor's UpdatePatcher.exe, which the program runs from its own folder.
// It records its arguments in UpdatePatcher.args.log beside itself and exits 0.
using System;
using System.IO;

namespace UpdatePatcher
{
    static class Program
    {
        static int Main(string[] args)
        {
            // Started as "<folder>\UpdatePatcher.exe"; under Mono the '\' must be read as a separator.
            string folder = Path.GetDirectoryName(typeof(Program).Assembly.Location.Replace('\\', '/'));
            string record = Path.Combine(folder, "UpdatePatcher.args.log");
            File.AppendAllText(record, string.Join(" ", args) + Environment.NewLine);
            return 0;
        }
    }
}
