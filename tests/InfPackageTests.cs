/*
 * Checks that .inf entries are handed to pnputil.exe in the program's folder, and that pnputil's
 * exit status decides between the installed and failed messages.
 */
using Xunit;

namespace SelvoRia.Tests
{
    public class InfPackageTests
    {
        [Fact]
        public void PackagesGoThroughPnputil()
        {
            using (Installer installer = new Installer())
            {
                installer.Write("Drivers.ini", "[List]\n1=[1][net.inf][][]\n");
                installer.Write("net.inf", "[Version]\nSignature=\"$WINDOWS NT$\"\n");

                (string output, int status) = installer.Run();
                Assert.Contains("Driver has been installed", output);
                Assert.Equal(0, status);

                // Without a [Version] section the pnputil stub exits with 1.
                installer.Write("net.inf", "[Strings]\n");
                (output, status) = installer.Run();
                Assert.Contains("Driver can't be installed", output);
                Assert.Equal(1, status);

                // The script takes pnputil.exe's place and exits with 0, so the same invalid
                // package now counts as installed.
                installer.WriteScript("pnputil.exe", 0);
                (output, status) = installer.Run();
                Assert.Contains("Driver has been installed", output);
                Assert.Equal(0, status);
            }
        }
    }
}
