using System;
using System.IO;

namespace Tests
{
    /// <summary>
    /// One private folder for the whole test run. Mono reads XDG_CONFIG_HOME and XDG_DATA_HOME each
    /// time the application-data folders are asked for, so the settings store and the user.config
    /// files written by the code under test land here.
    /// </summary>
    internal static class TestEnv
    {
        public static readonly string Root = Path.Combine(Path.GetTempPath(), "zenrevio-tests-" + Guid.NewGuid().ToString("N"));

        static TestEnv()
        {
            Directory.CreateDirectory(Path.Combine(Root, "config"));
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", Path.Combine(Root, "config"));
            Environment.SetEnvironmentVariable("XDG_DATA_HOME", Path.Combine(Root, "data"));
        }

        public static void Init() { }

        /// <summary>A new empty folder under the run's root.</summary>
        public static string NewFolder(string name)
        {
            var dir = Path.Combine(Root, name + "-" + Guid.NewGuid().ToString("N").Substring(0, 8));
            Directory.CreateDirectory(dir);
            return dir;
        }
    }
}
