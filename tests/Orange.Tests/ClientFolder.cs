using System;
using System.Diagnostics;
using System.IO;

namespace Orange.Tests
{
    // A client folder in a fresh temporary directory, holding copies of the built programs
    public sealed class ClientFolder : IDisposable
    {
        public static readonly string BuildDir = AppDomain.CurrentDomain.BaseDirectory;

        public ClientFolder(params string[] builtFiles)
        {
            this.Dir = Path.Combine(Path.GetTempPath(), "orange-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(this.Dir);
            this.CopyBuilt(this.Dir, builtFiles);
        }

        public string Dir { get; private set; }

        public string this[string relativePath]
        {
            get { return Path.Combine(this.Dir, relativePath.Replace('\\', '/')); }
        }

        public void CopyBuilt(string toDir, params string[] builtFiles)
        {
            foreach (var file in builtFiles)
            {
                File.Copy(Path.Combine(BuildDir, file), Path.Combine(toDir, file), true);
            }
        }

        public void CopyTree(string fromDir, string toDir)
        {
            Directory.CreateDirectory(toDir);
            foreach (var file in Directory.GetFiles(fromDir))
            {
                File.Copy(file, Path.Combine(toDir, Path.GetFileName(file)), true);
            }

            foreach (var dir in Directory.GetDirectories(fromDir))
            {
                this.CopyTree(dir, Path.Combine(toDir, Path.GetFileName(dir)));
            }
        }

        public string Read(string relativePath)
        {
            return File.Exists(this[relativePath]) ? File.ReadAllText(this[relativePath]) : "";
        }

        public Process Start(string program, string arguments)
        {
            var info = new ProcessStartInfo("mono", "\"" + this[program] + "\" " + arguments)
            {
                WorkingDirectory = this.Dir,
                UseShellExecute = false,
                RedirectStandardOutput = true,
            };
            info.EnvironmentVariables["MONO_IOMAP"] = "all";
            return Process.Start(info);
        }

        public int Run(string program, string arguments, out string output)
        {
            using (var process = this.Start(program, arguments))
            {
                output = process.StandardOutput.ReadToEnd();
                if (!process.WaitForExit(120000))
                {
                    process.Kill();
                }

                return process.ExitCode;
            }
        }

        public void Dispose()
        {
            try
            {
                Directory.Delete(this.Dir, true);
            }
            catch (IOException)
            {
            }
        }
    }
}
