/*
 * Tests the installer hooks by having Main launch a generated shell script that logs how many
 * arguments it received and the first one. Install is checked by polling for the script's finish
 * marker, and uninstall by reading the log as soon as Main returns.
 */
using System;
using System.Diagnostics;
using System.IO;
using Xunit;

namespace Tests
{
    public class InstallerTests
    {
        /// <summary>
        /// The space in the directory name checks that paths with spaces reach the script intact.
        /// </summary>
        private readonly string dir = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + " app") + "/";

        private string Record()
        {
            return File.ReadAllText(dir + "log");
        }

        private string[] Args(string job, string sleep, string arg)
        {
            Directory.CreateDirectory(dir);
            // The script writes "done" only after writing log, so seeing "done" means the log is
            // complete.
            File.WriteAllText(dir + "app", "#!/bin/sh\ncd \"" + dir + "\"\nsleep " + sleep + "\necho \"$# $1\" > log\n> done\n");
            Process.Start("chmod", "+x \"" + dir + "app\"").WaitForExit();
            return new string[] { job, "TargetDir=" + dir + "/", "ExeName=app", arg };
        }

        [Fact]
        public void InstallStartsProgramWithAppGuid()
        {
            Example.Program.Main(Args("install", "0", "AppGUID={A B}"));
            // Polls up to 100 × 50 ms, about 5 seconds.
            for (int i = 0; i < 100 && !File.Exists(dir + "done"); i++)
            {
                System.Threading.Thread.Sleep(50);
            }
            Assert.Equal("1 {A B}\n", Record());
        }

        [Fact]
        public void UninstallWaitsForProgramWithArg()
        {
            Example.Program.Main(Args("uninstall", "1", "Arg=/x y"));
            // There is no polling here, so this only passes if uninstall waits out the script's
            // 1-second sleep.
            Assert.Equal("1 /x y\n", Record());
        }

        [Fact]
        public void InstallWithoutTargetDirThrows()
        {
            Assert.ThrowsAny<Exception>(() => Example.Program.Main(new string[] { "install", "ExeName=app", "AppGUID=x" }));
        }
    }
}
