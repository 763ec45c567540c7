/*
 * Checks that entries naming programs are run with the list's parameters, and that .msi packages
 * go through msiexec.exe. Shell scripts stand in for these programs and record their arguments in
 * args.txt. The program is expected to exit with 0 on success and with 1 when a driver fails or
 * cannot be started.
 */
using System.IO;
using Xunit;

namespace SelvoRia.Tests
{
    public class InstallerProgramTests
    {
        [Fact]
        public void InstallerRunsWithItsParametersAndTheLastDriverDecides()
        {
            using (Installer installer = new Installer())
            {
                // Both entries have empty hardware ids, so both are picked. The missing file comes
                // first, and the final 0 shows that the later success decides the status.
                installer.Write("Drivers.ini", "[List]\n1=[1][missing.inf][][]\n2=[2][setup.cmd][/s /v][]\n");
                installer.WriteScript("setup.cmd", 0);

                (string output, int status) = installer.Run();

                Assert.Equal("/s /v", File.ReadAllText(installer.Folder + "args.txt").Trim());
                Assert.Contains("Driver file not found", output);
                Assert.Contains("Driver has been installed", output);
                Assert.Equal(0, status);
            }
        }

        [Fact]
        public void FailingInstallerEndsWithOne()
        {
            using (Installer installer = new Installer())
            {
                installer.Write("Drivers.ini", "[List]\n1=[1][setup.exe][][]\n");
                installer.WriteScript("setup.exe", 5);

                (string output, int status) = installer.Run();

                Assert.Contains("Driver can't be installed", output);
                // The script's exit code 5 is not passed through.
                Assert.Equal(1, status);

                installer.Write("Drivers.ini", "[List]\n1=[1][unstartable.exe][][]\n");
                // This file is empty and never made executable, so it cannot be started.
                installer.Write("unstartable.exe", "");
                Assert.Equal(1, installer.Run().Status);
            }
        }

        [Fact]
        public void MsiPackagesGoThroughWindowsInstaller()
        {
            using (Installer installer = new Installer())
            {
                installer.Write("Drivers.ini", "[List]\n1=[1][driver.msi][/qn][]\n");
                installer.Write("driver.msi", "");
                installer.WriteScript("msiexec.exe", 0);

                (string output, int status) = installer.Run();

                // msiexec.exe is expected to get /i, then the package's full path, then the
                // parameters.
                Assert.Equal("/i " + installer.Folder + "driver.msi /qn", File.ReadAllText(installer.Folder + "args.txt").Trim());
                Assert.Contains("Driver has been installed", output);
                Assert.Equal(0, status);
            }
        }
    }
}
