/*
 * Runs the installer's Install step with a fresh temp folder as its folder= argument, then checks
 * the shared install.log in the temp folder: the folder comes first, followed by an error line.
 */
using System;
using System.Collections;
using System.Configuration.Install;
using System.IO;
using Xunit;

namespace CanApp.Tests
{
    public class FixAclTests
    {
        [Fact]
        public void InstallLogsTheFolderToTheTempInstallLog()
        {
            string dir = Path.Combine(Path.GetTempPath(), "fixacl-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            string log = Path.Combine(Path.GetTempPath(), "install.log");
            // Removing any earlier log means StartsWith only sees this run's output.
            File.Delete(log);

            FixAcl.Installer1 installer = new FixAcl.Installer1();
            installer.Context = new InstallContext(null, new[] { "folder=" + dir });
            installer.Install(new Hashtable());

            Assert.StartsWith("folder=" + dir, File.ReadAllText(log));
            // Mono has no ACLs: the failure is logged, not dropped.
            Assert.Contains("Error: ", File.ReadAllText(log));
        }
    }
}
