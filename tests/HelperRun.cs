using System;
using System.Diagnostics;
using System.IO;
using System.Threading;

namespace BridaVio.Tests
{
    // Starts the built helpers under Mono the README's way, beside a stand-in process named BridaVio.
    sealed class HelperRun : IDisposable
    {
        public static readonly string Root = FindRoot();
        public readonly string DataFolder = Path.Combine(Path.GetTempPath(), "bv data " + Guid.NewGuid().ToString("N"));
        readonly Process mainProgram;

        public HelperRun()
        {
            Directory.CreateDirectory(Path.Combine(DataFolder, "temp"));
            // The main program is WPF; a native program named BridaVio stands in for its process.
            string fake = Path.Combine(DataFolder + " main", "BridaVio");
            Directory.CreateDirectory(Path.GetDirectoryName(fake));
            File.Copy("/bin/sleep", fake);
            File.SetUnixFileMode(fake, File.GetUnixFileMode("/bin/sleep"));
            mainProgram = Process.Start(fake, "120");
        }

        public string PathOf(string relative) => Path.Combine(DataFolder, relative.Replace('\\', '/'));

        public void Touch(string relative)
        {
            Directory.CreateDirectory(Path.GetDirectoryName(PathOf(relative)));
            File.WriteAllText(PathOf(relative), "");
        }

        public static Process Start(string exe, string arguments)
        {
            var info = new ProcessStartInfo("mono", "bin\\" + exe + " " + arguments)
            {
                WorkingDirectory = Root,
                UseShellExecute = false,
                RedirectStandardOutput = true,
            };
            info.Environment["MONO_IOMAP"] = "all";
            Process p = Process.Start(info);
            p.OutputDataReceived += (s, e) => { };
            p.BeginOutputReadLine();
            return p;
        }

        public static bool WaitFor(Func<bool> condition, int seconds)
        {
            DateTime end = DateTime.Now.AddSeconds(seconds);
            while (DateTime.Now < end)
            {
                try { if (condition()) return true; } catch (IOException) { }
                Thread.Sleep(200);
            }
            return condition();
        }

        public string Read(string relative) => File.Exists(PathOf(relative)) ? File.ReadAllText(PathOf(relative)).Trim('\uFEFF', '\r', '\n') : null;

        public void Dispose()
        {
            if (!mainProgram.HasExited) mainProgram.Kill();
            Directory.Delete(DataFolder, true);
            Directory.Delete(DataFolder + " main", true);
        }

        static string FindRoot()
        {
            string dir = AppContext.BaseDirectory;
            while (!File.Exists(Path.Combine(dir, "bin", "BridaVioHelper.exe"))) dir = Path.GetDirectoryName(dir);
            return dir;
        }
    }
}
