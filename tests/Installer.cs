using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;

namespace SelvoRia.Tests
{
    // A temporary copy of the program's output folder, run as its users run it: mono Program.exe.
    internal sealed class Installer : IDisposable
    {
        public string Folder { get; } = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName()) + "/";

        public Installer()
        {
            string programFolder = typeof(Installer).Assembly.GetCustomAttributes<AssemblyMetadataAttribute>()
                .Single(a => a.Key == "ProgramFolder").Value;
            Directory.CreateDirectory(Folder);
            foreach (string file in Directory.GetFiles(programFolder))
            {
                File.Copy(file, Folder + Path.GetFileName(file));
            }
        }

        public void Write(string name, string text)
        {
            File.WriteAllText(Folder + name, text);
        }

        // A shell script that records the arguments it got in args.txt, writes more than a pipe
        // holds to both its outputs, and exits with the code.
        public void WriteScript(string name, int exitCode)
        {
            Write(name, "#!/bin/sh\necho \"$@\" > args.txt\nhead -c 100000 /dev/zero\nhead -c 100000 /dev/zero >&2\nexit " + exitCode + "\n");
            Start("chmod", "+x " + name).WaitForExit();
        }

        // The program's output and its exit status (modulo 256, so 999 arrives as 231). A run that
        // hangs is ended after a minute.
        public (string Output, int Status) Run()
        {
            using (Process process = Start("mono", "Program.exe ACME"))
            {
                Task<string> output = process.StandardOutput.ReadToEndAsync();
                if (!process.WaitForExit(60000))
                {
                    process.Kill();
                }
                return (output.Result, process.ExitCode);
            }
        }

        private Process Start(string program, string arguments)
        {
            return Process.Start(new ProcessStartInfo(program, arguments)
            {
                WorkingDirectory = Folder,
                UseShellExecute = false,
                RedirectStandardOutput = true
            });
        }

        public void Dispose()
        {
            Directory.Delete(Folder, true);
        }
    }
}
