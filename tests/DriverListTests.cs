/*
 * Runs the program with a device list and a Drivers.ini and checks which driver entries it picks.
 * Each entry reads id=[group][file][parameters][hardware id]. Within a group, an entry whose
 * hardware id appears in a device id is expected to beat one with an empty id. A group with
 * neither gives nothing. No picked file exists, so each shows up as a not-found message, and
 * status 231 is 999 modulo 256.
 */
using System.IO;
using System.Linq;
using Xunit;

namespace SelvoRia.Tests
{
    public class DriverListTests
    {
        /// <summary>
        /// Two device instance ids in the form the WMI stub reads from devices.txt. VID_2222 in
        /// group 2 matches only part of the USB id. Each filler line in Groups is 43 bytes, so its
        /// 60 lines make 2580 bytes.
        /// </summary>
        private const string Devices = "PCI\\VEN_1111&DEV_0001\\3&11583659&0&FB\nUSB\\VID_2222&PID_0002\\5&1E0B2B0C&0&10\n";

        // Entries that match no device come first, enough to carry the list past 2048 bytes.
        private static readonly string Groups = "[List]\n"
            + string.Concat(Enumerable.Range(10, 60).Select(i => i + "=[" + i + "][unused.inf][][PCI\\VEN_9999&DEV_" + i + "]\n"))
            + "1=[1][fallback1.inf][][]\n"
            + "2=[1][match1.inf][][PCI\\VEN_1111&DEV_0001]\n"
            + "3=[2][match2.inf][][VID_2222]\n"
            + "4=[2][fallback2.inf][][]\n"
            + "5=[3][nomatch.inf][][PCI\\VEN_9999]\n"
            + "6=[4][/nonexistent/absolute.inf][][]\n";

        [Fact]
        public void StartDrawsTheLogoThenTheTitle()
        {
            using (Installer installer = new Installer())
            {
                installer.Write("Drivers.ini", "[List]\n1=[1][driver.inf][][]\n");

                string[] lines = installer.Run().Output.Split('\n');

                int title = System.Array.IndexOf(lines, "ZENTRIX DRIVER INSTALLER");
                // 39 rows of 78 shade characters come before the title, and the installing line
                // follows it.
                Assert.Equal(39, title);
                Assert.All(lines.Take(title), row => Assert.Matches("^[░▒▓█]{78}$", row));
                Assert.Equal("Driver Installing...", lines[title + 1]);
            }
        }

        [Fact]
        public void OneDriverIsChosenForEachGroupByHardwareId()
        {
            using (Installer installer = new Installer())
            {
                installer.Write("devices.txt", Devices);
                installer.Write("Drivers.ini", Groups);

                (string output, int status) = installer.Run();

                // Relative names are expected to be joined to the program's folder, while group
                // 4's absolute path is printed unchanged.
                Assert.Contains("Driver file not found\n\r" + installer.Folder + "match1.inf\n", output);
                Assert.Contains("Driver file not found\n\r" + installer.Folder + "match2.inf\n", output);
                Assert.Contains("Driver file not found\n\r/nonexistent/absolute.inf\n", output);
                // fallback1 stands before match1 and fallback2 after match2, so list order alone
                // does not decide.
                Assert.DoesNotContain("fallback", output);
                Assert.DoesNotContain("nomatch", output);
                Assert.Equal(231, status);
            }
        }

        [Fact]
        public void WithoutWmiOnlyFallbacksAreChosen()
        {
            using (Installer installer = new Installer())
            {
                // With no devices.txt the WMI stub throws ManagementException, and the run is
                // expected to go on with only the empty-id entries.
                File.Delete(installer.Folder + "devices.txt");
                installer.Write("Drivers.ini", Groups);

                string output = installer.Run().Output;

                Assert.Contains(installer.Folder + "fallback1.inf\n", output);
                Assert.Contains(installer.Folder + "fallback2.inf\n", output);
                // This also rules out nomatch.inf.
                Assert.DoesNotContain("match", output);
            }
        }

        [Fact]
        public void NothingApplies()
        {
            using (Installer installer = new Installer())
            {
                installer.Write("devices.txt", Devices);
                installer.Write("Drivers.ini", "[List]\n1=[1][driver.inf][][PCI\\VEN_9999]\n");

                (string output, int status) = installer.Run();

                Assert.Contains("No compatible driver found", output);
                Assert.Equal(231, status);

                // A missing Drivers.ini is expected to give the same message and status as a list
                // where nothing applies.
                File.Delete(installer.Folder + "Drivers.ini");
                (output, status) = installer.Run();
                Assert.Contains("No compatible driver found", output);
                Assert.Equal(231, status);
            }
        }
    }
}
