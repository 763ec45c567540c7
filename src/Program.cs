/*
 * Installs drivers listed in a Drivers.ini file next to the program, but only those whose hardware
 * ID matches a device present on the machine, or that name no hardware ID. Main first fills a
 * shared list with device IDs from WMI. It then calls IniyiOku, which draws an embedded image to
 * the console, reads the "List" section, keeps one entry per group number and runs each kept
 * entry. Installers and scripts are started directly (msi packages through msiexec), and any other
 * file is passed to pnputil. The outcome of each entry overwrites a shared static exit code, which
 * the process finally exits with.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Runtime.InteropServices;
using System.Diagnostics;
using System.Threading;
using System.Management;
using System.Drawing;

namespace SelvoRia
{
    class Program
    {
        /// <summary>
        /// Encoded image bytes, turned into a bitmap by ByteToImage and drawn once at start by
        /// ConsoleWriteImage.
        /// </summary>
        public static byte[] goz = Convert.FromBase64String("R0lGODlhyADIALMAAAAAAP///0AAQIBAgADAAACAAABAAEDAQIDAgICAgEBAQD8/P////wAAAAAAAAAAACH5BAEAAAwALAAAAADIAMgAAAT/EMhJq7046827/2AojmRpnmiqrmzrvnAsz3Rt33iu73zv/8CgcEgsGo/IpHLJbDqf0Kh0Sq1ar9isdsvter/gsHhMLpvP6LR6zW673/C4fE6v2+94X2KfyK/5fX5pgIKDfIU4CooKgI2Oj5CRkoeIMouMk5mam4GVMJecoaKEnp+Lo6iccqepra6voW6ssLS1tbKKtrq7qLiYvMDBkGqXG5fHyMnKy8zNzsmpZsUaz9XW19igvWXTGdnf4OG/otKLxuLo6cvR3Mwo6vDO7GDN7/H30Nv07if4/tqjyi27IaCggH/YYoWpZ8PgQYTWFO4b2NAgxIiqFvKr4fBiNYlf/74dQZixi0gjJDeFzDbyX0kuJ4uk1CQm3ZJ7k7zYVIJTkk50N+PlNAmUp1CfROEFhTcUy72l6ppeeWqUKVKn8aCmk6oF3FSrjrrGpHI0bBavVso2EssyLdi1SZ+tDAdpgd0FbqvNBVf3bl65P+k+uou3yrW93/ratQLI2Rl0w6I0ZthOsFkokzeSgfxISmaKlfl2lsxH2QsDqA0UWF2AgGsCCGLLjv1D9OUln7uxSK2a9WvYs2XXTjyaSW5zLnizbv06uHAftuEaL53sdOrlv53Thk78thJIukfwHn99ue/frw+oPzB7PfvnOa5RSgIeeQny5M2fR0/Affv1s+0g3/8euD0Sngj4jaffavy55p9sD24XH0adIFGfIickqNyCDfYHIIQfSpgIhQVeBYKG5S24X4foRRice6RMeEyMRGQiHoq9qcggi/y5+J96NN6QD4FG2IggjjquyKODIb64XpA2DFnhEEaGgGOOOi7ZYpM/HgBlDVIeUeWJSCZpnpZadskBbyMc6I19QIz5wZVmnokmj2puwKYIbmLQ5w5yekBnnUreiV6eGuwZwp8WMJpDoB0MSihzhjaIaAaKguAoBZsCylWi+E2qX6VausfBcjhqCqcTkGKQoKh2ksqiqRugiqKqGJJmop6hwlqorL/RqoGtGuKqgGefYtqrr5QC2+P/eqeyluoHnRbR6gWvMhursx6q52qKxF5ZbBXXWpCttr+SKmwFG5on7rRUlMvusug26+y6FLQb7rvkMZbst/nVuyO33R4AMJbS8pugvyqBihq6BOMJXwWiKrywBF/W+BK24MIaMYsBXlCxxf1iPJ+FG5vbsagfdxiyBSOTrGjGVKY878PatmzpxBTELDNqE9AsxGeRKYtzkr/V+TG+E2j7c9Ani0ldLsUdrPRrVxPMtAROyww1kfRNPY7QAOirYtJmLg2tyMw+bTLYKO8BkHRWp4213VqvDXPbXr89ZZFi6xZ10yzfPTAB2EW8rsAFuA0A2XEGDufgXBfuWuKXp1vp/+ICOw75D8fl+jYGHhveLObccl6v55RrLHd1X5NuOeIron6v3gAwzjrcUr8O2N5Im472qDoT0HPnfWMmOWgU40374WcXf/zqyT8RumlsB5859BxKTzj1JCPru2PZZym86bZHPD26jk8xluwCF/88+z+n9pc10cZfvO71A21YW8NinPz417/76aVWAtwf8gr4P3XAr14fM9uk2mfAcDwQYhGTIKEo2MCdAA+CGVzZBqtXQbR8EIME02CdOEgWf9RtUhHkV8IYiBV8vJBQMXzXDOvHFqqo7Gg4DKEOV9M//9XQhzdDmPOcpbAdsvArNkQgDA21ryLCqwKrksI/8hfEO/9V0YrjapToWhjFAE7Ri04EYxixOEb3uVCKXUTTF9VYMjEeywvLs2D5ssYiOl7MA1nMQh5N2Lwz9tGPdexAILEwyPd9L44dQmQiObBILRDmeoeBY/r4Q0djVesKl2zkAc24rUiq0ZOV5EIox0fIC2ruNZ2kFuzGsMoEeDAD0eNRLAE5SzVcSI8nTJfCZKmZOPyylY/cJAGGyctiwuGYjqwc8TjJL2Iyz5gGKkowD/cbZiqSMnaAJgDZqAgV/ZGS+CuEOLHhp0WYEz/WJJ8g1plJOyrgnZOkRjrnmU1xtLOcCzrnOUZZCr8hMV/2G6g8C9oBTEazbAnV5+8YygGHjhO7oUZ800QpqgGLspNjGf3nQjna0H4CU6N3JGkM6LlPlKpUBiwlqEhfulKTItOeNMWBR0eaUz2IcqM97cFOwRlUof6Up0X1KSsfmtQbDNWZTdXpUYkaVaku9aJVHY5MsyqEenJ1CF79qkyoKtaukrWsQEAqWrV6zbUSgTBuZQJc46qEudIVCXa9q173yte++vWvgA2sYAdL2MIa9rCITaxiF8vYxjr2sZCNrGQnS9nKWvaymM2sZjfL2SZEAAA7");
        /// <summary>
        /// Sixteen RGB values in the same order as the ConsoleColor members 0 to 15, so
        /// ConsoleWritePixel can cast an index into this table straight to ConsoleColor.
        /// </summary>
        static int[] cColors = { 0x000000, 0x000080, 0x008000, 0x008080, 0x800000, 0x800080, 0x808000, 0xC0C0C0, 0x808080, 0x0000FF, 0x00FF00, 0x00FFFF, 0xFF0000, 0xFF00FF, 0xFFFF00, 0xFFFFFF };

        /// <summary>
        /// Filled once by Main before IniyiOku runs, and only read afterwards by KontrolEt.
        /// </summary>
        static List<chkFiltre> HwIDlistesi = new List<chkFiltre>();

        static void Main(string[] args)
        {
            // The optional first argument only changes the console title; it has no effect on
            // which drivers are installed.
            if (args.Length != 0)
            {
                Console.Title = "ZENTRIX  " + args[0] + " DRIVER INSTALLER";
            }
            else
            {
                Console.Title="ZENTRIX DRIVER INSTALLER";
            }  
           
            try
            {
                // Each PartComponent is an object path whose key value follows the first '='. Only
                // the text up to a second '=' is kept, quotes are removed and doubled backslashes
                // are halved, so "…DeviceID=\"PCI\\\\VEN_1\"" yields PCI\VEN_1.
                ManagementObjectSearcher searcher = new ManagementObjectSearcher("root\\CIMV2", "SELECT * FROM Win32_SystemDevices");
                foreach (ManagementObject device in searcher.Get())
                {
                    string[] arrSource = device["PartComponent"].ToString().Split('=');
                    string clList = arrSource[1].Replace("\"", "");
                    string HwID = clList.Replace("\\\\", "\\");
                    HwIDlistesi.Add(new chkFiltre
                    {
                        HWID = HwID
                    });
                }
            }
            catch (ManagementException)
            {

            }
            // Runs even when the WMI query failed; with an empty device list, only entries without
            // a hardware ID can be chosen.
            IniyiOku();
        }

        /// <summary>
        /// Decodes image bytes into a bitmap that no longer depends on the buffer. IniyiOku makes
        /// one more copy of the result.
        /// </summary>
        public static System.Drawing.Bitmap ByteToImage(byte[] blob)
        {
            System.IO.MemoryStream mStream = new System.IO.MemoryStream();
            mStream.Write(blob, 0, blob.Length);
            // GDI+ reads a bitmap's stream for as long as the bitmap lives, so a copy that no
            // longer needs the stream is returned before the stream is disposed.
            System.Drawing.Bitmap bm = new System.Drawing.Bitmap(new System.Drawing.Bitmap(mStream, false));
            mStream.Dispose();
            return bm;
        }
        /// <summary>
        /// Returns "OK" when any collected device ID contains the trimmed argument as a
        /// case-sensitive substring. A short ID therefore matches every device that starts with it,
        /// for example PCI\VEN_1 matches PCI\VEN_1&amp;DEV_2. A null argument throws.
        /// </summary>
        public static string KontrolEt(string gelenHwID)
        {
            string sonuc = "";
            chkFiltre FRbulunan = HwIDlistesi.FirstOrDefault(a => (a.HWID).Contains(gelenHwID.Trim()));
            if (FRbulunan != null)
                sonuc = "OK";
            else
                sonuc = "NO";
            return sonuc;
        }

        /// <summary>
        /// Hands a driver file to pnputil and sets cikisKodu from its exit code: 0 on success, 1 on
        /// failure or when the process can't be started. Code 259 also counts as success, and
        /// pnputil's own output is printed instead of the success message.
        /// </summary>
        private static void KomutCalistir(String command)
        {
            try
            {
                int exitCode;

                ProcessStartInfo processInfo;
                Process process;

                // The path is quoted so that folders with spaces reach pnputil as one argument.
                processInfo = new ProcessStartInfo("pnputil.exe", "/add-driver \"" + command + "\" /install");
                processInfo.CreateNoWindow = false;
                processInfo.UseShellExecute = false;

                processInfo.RedirectStandardError = true;
                processInfo.RedirectStandardOutput = true;

                process = Process.Start(processInfo);
                // The error pipe is read alongside and the output pipe to its end before the wait,
                // so that a child with much output can't block on a full pipe.
                System.Threading.Tasks.Task<string> errorTask = process.StandardError.ReadToEndAsync();
                string outputStr = process.StandardOutput.ReadToEnd();
                string errorStr = errorTask.Result;
                process.WaitForExit();

              
                exitCode = process.ExitCode;
                // The exit status is overwritten by each driver in turn, so the last one processed
                // decides what the tool returns. One that can't be started counts as not installed.
                cikisKodu = exitCode;
                if (process.ExitCode == 0)
                {
                    Console.WriteLine("Driver has been installed");
                    cikisKodu = 0;
                }
                else if (process.ExitCode == 259)
                {
                    Console.WriteLine(outputStr);
                    cikisKodu = 0;
                }
                else
                {
                    Console.WriteLine("Driver can't be installed");
                    cikisKodu = 1;
                }
                process.Close();
              
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
                cikisKodu = 1;
            }
        }

        internal class chkFiltre
        {
            public string HWID { get; set; }

        }
        internal class Filtre
        {
            public string No { get; set; }
            public string HwID { get; set; }
            public string SurucuAD { get; set; }
            public string parametre { get; set; }
        }

        private static List<Filtre> SurucuGrupListe = new List<Filtre>();
        [DllImport("kernel32.dll")]
        static extern int GetPrivateProfileSection(string lpAppName, byte[] lpszReturnBuffer, int nSize, string lpFileName);

        [DllImport("Kernel32.dll", SetLastError = true)]
        [return: MarshalAs(UnmanagedType.Bool)]
        static extern bool IsWow64Process(
            IntPtr hProcess,
            out bool Wow64Process);

        [DllImport("Kernel32.dll", SetLastError = true)]
        [return: MarshalAs(UnmanagedType.Bool)]
        static extern bool Wow64DisableWow64FsRedirection(out IntPtr OldValue);
        public static int cikisKodu= 0;
        /// <summary>
        /// Builds the install list from Drivers.ini, runs each entry in list order and then ends
        /// the process with cikisKodu. It relies on Main having filled HwIDlistesi first.
        /// </summary>
        public static void IniyiOku()
        {
            Bitmap goz1 = new System.Drawing.Bitmap(ByteToImage(goz));
            ConsoleWriteImage(goz1);
            Console.WriteLine("ZENTRIX DRIVER INSTALLER");
            Thread.Sleep(1000);
            Console.WriteLine("Driver Installing...");
            Console.WriteLine("");
            
            // Each value is split on both brackets, so "[2][Drivers\a.inf][][PCI\VEN_1]" gives "",
            // "2", "", "Drivers\a.inf", "", "", "", "PCI\VEN_1", "". Indexes 1, 3, 5 and 7 are the
            // group number, path, parameter and hardware ID. A value with fewer groups throws
            // here, uncaught, before any install.
            foreach (string entry in GetValues(AppDomain.CurrentDomain.BaseDirectory + "Drivers.ini", "List"))
            {
                string _path;
                string _HwID;
                string Sayy="";
                string _paramtre="";
                Sayy = entry.Split('[', ']')[1];
                _path = entry.Split('[', ']')[3];
                _paramtre = entry.Split('[', ']')[5];

                _HwID = entry.Split('[', ']')[7];
                // An entry with a hardware ID is used only when that device is present. A match
                // replaces whatever its group number already held and moves the group to the end
                // of the install order.
                if (_HwID.Trim() != "")
                {
                    if (KontrolEt(_HwID.Trim()) == "OK")
                    {
                        string tamYol = "";
                        // BaseDirectory ends with a separator, so plain concatenation gives a
                        // valid full path.
                        if (System.IO.Path.IsPathRooted(_path))
                        {
                            //Mutlak yol ise değişiklik yok.
                            tamYol = _path;
                        }
                        else
                        {
                            //Bağıl yol ise tam yolu oluşturalım.
                            tamYol = AppDomain.CurrentDomain.BaseDirectory + _path;
                        }
                        Filtre eskiData = SurucuGrupListe.SingleOrDefault(r => r.No == Sayy);
                        if (eskiData != null)
                            SurucuGrupListe.Remove(eskiData);

                        SurucuGrupListe.Add(new Filtre
                        {
                            HwID = _HwID,
                            No = Sayy,
                            SurucuAD = tamYol,
                            parametre= _paramtre
                        });
                    }
                }
                else
                {
                    // An entry without a hardware ID only fills an empty group. In a group listed
                    // as generic A and then matched B, B wins; if B comes first, a later generic A
                    // is ignored.
                    Filtre eskiData = SurucuGrupListe.FirstOrDefault(a => a.No.Trim()==Sayy.Trim());
                    if (eskiData == null)
                    {
                        string tamYol = "";
                        if (System.IO.Path.IsPathRooted(_path))
                        {
                            //Mutlak yol ise değişiklik yok.
                            tamYol = _path;
                        }
                        else
                        {
                            //Bağıl yol ise tam yolu oluşturalım.
                            tamYol = AppDomain.CurrentDomain.BaseDirectory + _path;
                        }
                        SurucuGrupListe.Add(new Filtre
                        {
                            HwID = _HwID,
                            No = Sayy,
                            SurucuAD = tamYol,
                            parametre= _paramtre
                        });
                    }
                }
            }
            // Entries run one after another, in the order they were added to the list.
            if (SurucuGrupListe.Count() > 0)
            {
                foreach (Filtre value in SurucuGrupListe)
                {
                    if (System.IO.File.Exists(value.SurucuAD))
                    {
                        // The extension test is case-sensitive, so a file ending in ".EXE" is sent
                        // to pnputil and not started directly.
                        if (System.IO.Path.GetExtension(value.SurucuAD) == ".exe" || System.IO.Path.GetExtension(value.SurucuAD) == ".msi" || System.IO.Path.GetExtension(value.SurucuAD) == ".bat" || System.IO.Path.GetExtension(value.SurucuAD) == ".cmd")
                        {
                            KomutCalistirEXE(value.SurucuAD, value.parametre);
                            System.Threading.Thread.Sleep(1000);
                        }
                        else
                        {
                            // A 32-bit process on 64-bit Windows has its system folder redirected.
                            // Turning redirection off lets pnputil.exe be found in the native
                            // system folder. Redirection is not restored, so it stays off on this
                            // thread for every later entry.
                            bool isWow64 = false;
                            IsWow64Process(Process.GetCurrentProcess().Handle, out isWow64);
                            if (isWow64)
                            {
                                IntPtr pOldValue = IntPtr.Zero;
                                Wow64DisableWow64FsRedirection(out pOldValue);
                            }
                            KomutCalistir(value.SurucuAD);
                            System.Threading.Thread.Sleep(1000);
                        }

                        
                    }
                    else
                    {
                        Console.WriteLine("Driver file not found\n\r" + value.SurucuAD);
                        // 999 marks a missing file, and at the line below, an empty install list.
                        // Any entry run later overwrites it.
                        cikisKodu = 999;
                    }
                }
            }
            else
            {
                Console.WriteLine("No compatible driver found");
                cikisKodu = 999;
            }


            // The pause leaves the output on screen before the process exits with the last
            // recorded code.
            Thread.Sleep(2000);
            System.Environment.Exit(cikisKodu);
        }

        /// <summary>
        /// Starts an installer or script with the INI parameter and records success as 0 and any
        /// failure as 1. Both output pipes are captured, so nothing from the child appears in the
        /// console.
        /// </summary>
        private static void KomutCalistirEXE(String yol, string parametre)
        {
            try
            {
                int exitCode;

                ProcessStartInfo processInfo;
                Process process;

                processInfo = new ProcessStartInfo(yol);
                processInfo.CreateNoWindow = false;
                processInfo.UseShellExecute = false;


                // The parameter follows a leading space. An empty parameter leaves only that space
                // as the argument text.
                processInfo.Arguments = " " + parametre;
                if (System.IO.Path.GetExtension(yol) == ".msi")
                {
                    // A package is no program: Windows Installer installs it, with the parameters.
                    processInfo.FileName = "msiexec.exe";
                    processInfo.Arguments = "/i \"" + yol + "\" " + parametre;
                }

                processInfo.RedirectStandardError = true;
                processInfo.RedirectStandardOutput = true;

                process = Process.Start(processInfo);
                // The error pipe is read alongside and the output pipe to its end before the wait,
                // so that a child with much output can't block on a full pipe.
                System.Threading.Tasks.Task<string> errorTask = process.StandardError.ReadToEndAsync();
                string outputStr = process.StandardOutput.ReadToEnd();
                string errorStr = errorTask.Result;
                process.WaitForExit();

              
                exitCode = process.ExitCode;
                cikisKodu = exitCode;
                if (process.ExitCode == 0)
                {
                    Console.WriteLine("Driver has been installed");
                    cikisKodu = exitCode;
                }
                else
                {
                    Console.WriteLine("Driver can't be installed");
                    // A failing installer ends the tool with 1, whatever its own code.
                    cikisKodu = 1;
                }
                process.Close();
               
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
                cikisKodu = 1;
            }
        }


        public static List<string> GetValues(string iniFile, string category)
        {
            // The section is read into 32767 bytes, the largest section the API returns. Pairs come
            // back separated by NUL. Trimming the trailing NULs and splitting without empty
            // strings gives one string per pair, and an empty or missing section gives none.
            byte[] buffer = new byte[32767];

            GetPrivateProfileSection(category, buffer, buffer.Length, iniFile);
            // The bytes are decoded as ASCII, so any non-ASCII character in a path or ID becomes
            // '?' and no longer matches a real file or device.
            String[] tmp = Encoding.ASCII.GetString(buffer).Trim('\0').Split(new[] { '\0' }, StringSplitOptions.RemoveEmptyEntries);
            List<String> result = new List<String>();

            foreach (String entry in tmp)
            {
                // Keeps the text after the first '='. A line without '=' gives index -1, so the
                // whole line is returned unchanged.
                int index = entry.IndexOf("=");
                result.Add(entry.Substring(index + 1, entry.Length - index - 1));
            }

            return result;

        }

        /// <summary>
        /// Returns the text before the first '=' of each line in the section. A line without '='
        /// makes Substring throw.
        /// </summary>
        public static List<string> GetKeys(string iniFile, string category)
        {

            byte[] buffer = new byte[32767];

            GetPrivateProfileSection(category, buffer, buffer.Length, iniFile);
            String[] tmp = Encoding.ASCII.GetString(buffer).Trim('\0').Split(new[] { '\0' }, StringSplitOptions.RemoveEmptyEntries);
            List<String> result = new List<String>();
            foreach (String entry in tmp)
                result.Add(entry.Substring(0, entry.IndexOf("=")));
            return result;
        }

        /// <summary>
        /// Tries all 4 × 16 × 16 combinations of shade character, foreground and background, then
        /// writes the character whose blended color lies nearest to cValue. Distance is the sum of
        /// squared RGB differences. A mid gray (128,128,128), for example, is matched exactly by a
        /// full block in dark gray (score 0).
        /// </summary>
        public static void ConsoleWritePixel(Color cValue)
        {
            //Get the closest color, foreground and background, block and blackness.

            Color[] cTable = cColors.Select(x => Color.FromArgb(x)).ToArray();
            // Index k holds the shade that shows the foreground on (k+1)/4 of the cell. bestHit[2]
            // stores k+1, so writing uses bestHit[2] - 1.
            char[] rList = new char[] { '░', '▒', '▓', '█' };// 1/4, 2/4, 3/4, 4/4
            int[] bestHit = new int[] { 0, 0, 4, int.MaxValue };//ForeColor, BackColor, Symbol, Score
                                                                //Initial values is Black Background with Full Block, the worst case

            for (int rCounter = rList.Length; rCounter > 0; rCounter--)
                for (int fCounter = 0; fCounter < cTable.Length; fCounter++)
                    for (int bCounter = 0; bCounter < cTable.Length; bCounter++)
                    {

                        // The foreground is weighted by rCounter/4 and the background by the rest,
                        // with integer division. White over black with rCounter 2 gives (255*2 +
                        // 0*2)/4 = 127.
                        int r = (cTable[fCounter].R * rCounter + cTable[bCounter].R * (rList.Length - rCounter)) / rList.Length;
                        int g = (cTable[fCounter].G * rCounter + cTable[bCounter].G * (rList.Length - rCounter)) / rList.Length;
                        int b = (cTable[fCounter].B * rCounter + cTable[bCounter].B * (rList.Length - rCounter)) / rList.Length;

                        int iScore = ((cValue.R - r) * (cValue.R - r)) + ((cValue.G - g) * (cValue.G - g)) + ((cValue.B - b) * (cValue.B - b));


                        if (((rCounter > 1 && rCounter < 4)) && (iScore > (50 * 1000)))
                            //Rule to prevent gray selection if better color is available (1/4 < x < 4/4 && Score>50000)
                            continue;

                        // The strict comparison keeps the first of equal scores. Since the outer
                        // loop starts at the full block, a full block wins ties against lighter
                        // shades.
                        if (iScore < bestHit[3])//Hit has been changed if Score is Better
                        {
                            bestHit[3] = iScore;
                            bestHit[0] = fCounter;
                            bestHit[1] = bCounter;
                            bestHit[2] = rCounter;
                        }
                    }
            Console.ForegroundColor = (ConsoleColor)bestHit[0];
            Console.BackgroundColor = (ConsoleColor)bestHit[1];
            Console.Write(rList[bestHit[2] - 1]);
        }

        /// <summary>
        /// Scales the image to fit 39 × 39 cells while keeping its aspect ratio, and writes two
        /// characters per pixel column. A 200 × 200 source gives rate 0.195, a 39 × 39 size and a
        /// 78 × 39 bitmap, so each row prints 78 characters.
        /// </summary>
        public static void ConsoleWriteImage(System.Drawing.Bitmap source)
        {
            int max_width = 39;

            decimal rate = Math.Min(max_width / (decimal)source.Width, (max_width) / (decimal)source.Height);

            System.Drawing.Size size = new System.Drawing.Size((int)(source.Width * rate), (int)(source.Height * rate));
            // The bitmap is resampled at twice the width, because a console cell is about twice as
            // tall as it is wide. The two horizontal samples for each column are each drawn as one
            // character.
            System.Drawing.Bitmap bmpMax = new System.Drawing.Bitmap(source, size.Width * 2, size.Height);//Compensate Wide Chars

            for (int Hcounter = 0; Hcounter < size.Height; Hcounter++)
            {
                for (int Wcounter = 0; Wcounter < size.Width; Wcounter++)
                {
                    ConsoleWritePixel(bmpMax.GetPixel(Wcounter * 2, Hcounter));
                    ConsoleWritePixel(bmpMax.GetPixel(Wcounter * 2 + 1, Hcounter));
                }
                Console.WriteLine();
            }
            // Restores the console colors that ConsoleWritePixel changed, so later text prints
            // normally.
            Console.ResetColor();
        }
    }
}
