/*
 * Starts Orange.exe under mono with two command-line switches and checks its log and its main
 * window. The window is looked up on the tests' X display through xwininfo. The assembly attribute
 * turns off parallel runs, so the tests of every class in this assembly run one at a time.
 */
using System.Diagnostics;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Orange.Tests
{
    public class OrangeStartTests
    {
        // Finestre aperte sul display X (Xvfb) dei test
        internal static string Windows()
        {
            // "-root -tree" lists every window under the root, each with its title in double
            // quotes.
            var info = new ProcessStartInfo("xwininfo", "-root -tree") { UseShellExecute = false, RedirectStandardOutput = true };
            using (var xwininfo = Process.Start(info))
            {
                var output = xwininfo.StandardOutput.ReadToEnd();
                xwininfo.WaitForExit();
                return output;
            }
        }

        [Fact]
        public void Orange_starts_logs_its_arguments_and_shows_its_main_window()
        {
            // Splash.png is not copied: SplashImagePath points to no file
            using (var client = new ClientFolder("Orange.exe", "Orange.exe.config", "log4net.dll"))
            using (var orange = client.Start("Orange.exe", "/cmd:commands.txt /DBInit"))
            {
                try
                {
                    // The log line waited for is the last one the test needs. If it never appears,
                    // the assertion message shows the whole log.
                    Assert.True(ClientFolder.WaitFor(() => client.Read("Orange.log").Contains("exception star remoting"), 30), client.Read("Orange.log"));
                    var log = client.Read("Orange.log");
                    Assert.Contains("Orange POS System Starting.....", log);
                    Assert.Contains("Command Argoment: /cmd:commands.txt", log);
                    Assert.Contains("Command Argoment: /DBInit", log);
                    Assert.Contains("Splash BackGround Image not found in: Splash.png", log);

                    // Loader.Start titles the main form with the product name and version, so the
                    // quoted title "Orange 1.0.0" marks that form. The program must still be
                    // running.
                    Assert.True(ClientFolder.WaitFor(() => Windows().Contains("\"Orange 1.0.0\""), 10));
                    Assert.False(orange.HasExited);
                }
                finally
                {
                    // WaitForExit after Kill makes sure the process is gone before the client
                    // folder is deleted.
                    orange.Kill();
                    orange.WaitForExit();
                }
            }
        }
    }
}
