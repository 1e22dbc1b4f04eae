using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using Xunit;

namespace telleVik.Tests
{
    /// <summary>
    /// Copies of the program started as a user starts them, in processes of their own with a new
    /// home; their windows are clicked with xdotool. Run after the test process's Main has closed,
    /// so that each window name is theirs.
    /// </summary>
    public class ProgramCopies : IDisposable
    {
        public string home = Path.Combine(Path.GetTempPath(), "telleVik-start-" + Guid.NewGuid().ToString("N"));
        private string log;

        public ProgramCopies()
        {
            log = Path.Combine(home, "config", "fenreNo", "order_monitor_log.txt");
            Directory.CreateDirectory(home);
        }

        public Process StartCopy(string runtime)
        {
            string output = Path.GetDirectoryName(typeof(AppFixture).Assembly.Location);
            ProcessStartInfo start = new ProcessStartInfo(runtime, "\"" + Path.Combine(output, "telleVik.exe") + "\"") { UseShellExecute = false };
            start.EnvironmentVariables["HOME"] = home;
            start.EnvironmentVariables["XDG_CONFIG_HOME"] = Path.Combine(home, "config");
            start.EnvironmentVariables["MONO_IOMAP"] = "all";
            start.EnvironmentVariables["ProgramFiles(x86)"] = output;
            return Process.Start(start);
        }

        private static string Xdotool(string arguments)
        {
            Process xdotool = Process.Start(new ProcessStartInfo("xdotool", arguments) { UseShellExecute = false, RedirectStandardOutput = true });
            string answer = xdotool.StandardOutput.ReadToEnd();
            xdotool.WaitForExit();
            return answer.Trim();
        }

        private static string FindWindow(string name)
        {
            return Xdotool("search --onlyvisible --name \"^" + name + "$\"");
        }

        public static bool HasWindow(string name)
        {
            return FindWindow(name) != "";
        }

        /// <summary>Waits for a window with that name, and clicks it at x, y.</summary>
        public static void ClickWindow(string name, int x, int y)
        {
            string window = "";
            Assert.True(SpinWait.SpinUntil(() => (window = FindWindow(name)) != "", 20000), "no window " + name);
            Xdotool("mousemove --window " + window.Split('\n')[0] + " " + x + " " + y + " click 1");
        }

        public int LogCount(string text)
        {
            return File.Exists(log) ? File.ReadAllLines(log).Count(l => l.Contains(text)) : 0;
        }

        public void Dispose()
        {
            /* every copy, also the one that Restart started, has this home */
            foreach (string environ in Directory.GetDirectories("/proc").Select(p => Path.Combine(p, "environ")))
            {
                try
                {
                    if (File.ReadAllText(environ).Contains("HOME=" + home + "\0"))
                    {
                        Process.GetProcessById(int.Parse(Path.GetFileName(Path.GetDirectoryName(environ)))).Kill();
                    }
                }
                catch (Exception)
                {
                }
            }
        }
    }
}
