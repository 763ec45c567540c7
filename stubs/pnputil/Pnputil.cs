// Stand-in for pnputil.exe, Windows' driver store tool, for machines without Windows. It takes
// only "/add-driver <inf> /install", and stands for the driver store with the DriverStore folder
// beside itself.
using System;
using System.IO;
using System.Linq;

namespace Pnputil
{
    internal static class Program
    {
        /// <summary>
        /// Only args[1] is read; the command and /install arguments are never checked, unlike
        /// pnputil.exe, which rejects a command it does not know.
        /// </summary>
        private static int Main(string[] args)
        {
            byte[] package;
            try
            {
                package = File.ReadAllBytes(args[1]);
            }
            catch (Exception ex)
            {
                Console.WriteLine("Failed to read the driver package: " + ex.Message);
                return 1;
            }
            if (!File.ReadAllLines(args[1]).Any(line => line.Trim().Equals("[Version]", StringComparison.OrdinalIgnoreCase)))
            {
                Console.WriteLine("Invalid driver package: " + args[1] + " has no [Version] section.");
                return 1;
            }

            string store = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "DriverStore");
            Directory.CreateDirectory(store);
            string[] published = Directory.GetFiles(store);
            string same = published.FirstOrDefault(file => File.ReadAllBytes(file).SequenceEqual(package));
            if (same != null)
            {
                Console.WriteLine("Driver package " + args[1] + " is already in the driver store as " + Path.GetFileName(same) + ".");
                Console.WriteLine("No device was updated.");
                return 259;
            }
            string name = "oem" + published.Length + ".inf";
            File.Copy(args[1], Path.Combine(store, name));
            Console.WriteLine("Driver package " + args[1] + " was added to the driver store as " + name + " and installed.");
            return 0;
        }
    }
}
