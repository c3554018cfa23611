using System;
using System.Diagnostics;
using System.IO;
using System.Threading;
using Xunit;

// The tests share the settings, the serial ports and the display, so they run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
    /// <summary>
    /// Paths of the repository, and the scanner stand-in on a pseudo-terminal.
    /// </summary>
    internal static class TestSetup
    {
        public static readonly string Root = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "..", "..", "..", ".."));

        /// <summary>A new empty folder, ending with a separator as the dialog expects.</summary>
        public static string NewFolder()
        {
            var dir = Path.Combine(Path.GetTempPath(), "scantest-" + Guid.NewGuid().ToString("N")) + Path.DirectorySeparatorChar;
            Directory.CreateDirectory(dir);
            return dir;
        }

        /// <summary>
        /// Starts the scanner stand-in for the scanner type with the given scans and waits for its port link.
        /// </summary>
        public static Process StartScanner(string type, string port, float[][] scans, int autoSeconds = 0)
        {
            var file = Path.GetTempFileName();
            File.WriteAllLines(file, Array.ConvertAll(scans, s => string.Join(",", s)));
            var args = $"\"{Path.Combine(Root, "stubs", "scanner", "scanner.py")}\" {type} \"{file}\" --link {port}";
            if (autoSeconds > 0) args += $" --auto {autoSeconds}";
            // A link left by a killed stand-in would count as ready before the new one is up.
            File.Delete(port);
            var p = Process.Start(new ProcessStartInfo("python3", args) { UseShellExecute = false, RedirectStandardInput = true });
            for (var i = 0; i < 50 && !File.Exists(port); i++) Thread.Sleep(100);
            return p;
        }

        public static void Stop(Process scanner)
        {
            // SIGTERM lets the stand-in remove its port link; a killed one leaves it behind, and a
            // port search opens every listed link (a dead one stops it with a message box).
            if (!scanner.HasExited) Process.Start("kill", scanner.Id.ToString()).WaitForExit();
            scanner.WaitForExit();
        }
    }
}
