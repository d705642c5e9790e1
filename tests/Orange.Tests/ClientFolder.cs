/*
 * Gives each test its own client folder: a fresh temporary directory holding copies of files from
 * the test build output. Paths are addressed relative to the folder with backslashes, as Windows
 * would write them. Start launches a program of the folder under mono with the folder as working
 * directory. Run waits for it, either capturing its standard output or bounded by a timeout.
 * EndStarted kills processes that another program started from here. Dispose deletes the whole
 * directory.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Threading;

namespace Orange.Tests
{
    // A client folder in a fresh temporary directory, holding copies of the built programs
    public sealed class ClientFolder : IDisposable
    {
        /// <summary>
        /// The test assembly's own directory, where the built programs and the Fixture tree are
        /// found.
        /// </summary>
        public static readonly string BuildDir = AppDomain.CurrentDomain.BaseDirectory;

        public ClientFolder(params string[] builtFiles)
        {
            // Guid "N" gives 32 hex digits without dashes, so each instance gets a directory no
            // other test uses.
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
                // Overwriting lets a file be copied in again, for instance into a scratch folder
                // or over an earlier copy.
                File.Copy(Path.Combine(BuildDir, file), Path.Combine(toDir, file), true);
            }
        }

        /// <summary>
        /// Recursive: it creates the target, copies the files at this level, then repeats for each
        /// subfolder, overwriting files that already exist.
        /// </summary>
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
            // A missing file reads as "", so Contains checks fail with a message instead of an
            // exception, and WaitFor conditions keep polling.
            return File.Exists(this[relativePath]) ? File.ReadAllText(this[relativePath]) : "";
        }

        public Process Start(string program, string arguments, bool redirectOutput = false)
        {
            var info = new ProcessStartInfo("mono", "\"" + this[program] + "\" " + arguments)
            {
                WorkingDirectory = this.Dir,
                UseShellExecute = false,
                RedirectStandardOutput = redirectOutput,
            };
            // MONO_IOMAP=all makes mono map backslashes and letter case in file paths, so
            // Windows-style paths used inside the programs resolve on Linux.
            info.EnvironmentVariables["MONO_IOMAP"] = "all";
            return Process.Start(info);
        }

        public int Run(string program, string arguments, out string output)
        {
            // Reads standard output to the end before WaitForExit, so a full pipe cannot block the
            // child while the test waits.
            using (var process = this.Start(program, arguments, true))
            {
                // read to the end: no grandchild is started here that could keep the pipe open
                output = process.StandardOutput.ReadToEnd();
                process.WaitForExit();
                return process.ExitCode;
            }
        }

        public int Run(string program)
        {
            using (var process = this.Start(program, ""))
            {
                // Waits at most 180000 ms (3 minutes), then kills the program so a hung run cannot
                // stall the tests.
                if (!process.WaitForExit(180000))
                {
                    process.Kill();
                }

                return process.ExitCode;
            }
        }

        // Ends the processes started from a program of this folder (found by their command line), by their own id
        public void EndStarted(string program)
        {
            // Every numeric directory under /proc is a process id, and its cmdline file holds that
            // process's arguments. A process whose arguments contain this folder's full path to
            // the program is killed; the test process itself is skipped.
            foreach (var dir in Directory.GetDirectories("/proc"))
            {
                int id;
                if (int.TryParse(Path.GetFileName(dir), out id) && id != Process.GetCurrentProcess().Id)
                {
                    try
                    {
                        if (File.ReadAllText(Path.Combine(dir, "cmdline")).Contains(this[program]))
                        {
                            Process.GetProcessById(id).Kill();
                        }
                    }
                    catch (Exception)
                    {
                    }
                }
            }
        }

        public static bool WaitFor(Func<bool> condition, int seconds)
        {
            // Checks the condition every 250 ms, up to seconds * 4 times, then once more for the
            // result. With 20, that is at most 80 sleeps, about 20 s.
            for (var i = 0; i < seconds * 4 && !condition(); i++)
            {
                Thread.Sleep(250);
            }

            return condition();
        }

        public void Dispose()
        {
            try
            {
                // A failed delete only leaves the folder behind; it does not fail the test.
                Directory.Delete(this.Dir, true);
            }
            catch (IOException)
            {
            }
        }
    }
}
