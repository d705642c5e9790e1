using System.Diagnostics;
using System.IO;
using System.IO.Compression;
using System.Net;
using System.Net.Sockets;
using Xunit;

namespace Orange.Tests
{
    public class AutoUpdaterTests
    {
        private const string Updater = "Orange.AutoUpdater.exe";

        private const string Log = "Orange.AutoUpdater.exe.log";

        /// <summary>
        /// Written with backslashes like the other paths here; the ClientFolder indexer turns them
        /// into '/'.
        /// </summary>
        private const string Package = "_update\\1.2.0.2_1.2.0.3";

        // A client folder at 1.2.0.2 (its config points UpdateDir, DispatchDir, BackupDir to .\_update, .\_dispatch, .\_backup)
        private static ClientFolder NewClient()
        {
            // Copies these files from the test build output into a fresh folder. File.Copy throws
            // if any of them was not built, so the test fails before the updater runs.
            var client = new ClientFolder(Updater, Updater + ".config", "Newtonsoft.Json.dll", "ICSharpCode.SharpZipLib.dll",
                "System.Resources.Extensions.dll", "System.Memory.dll", "System.Buffers.dll", "System.Numerics.Vectors.dll",
                "System.Runtime.CompilerServices.Unsafe.dll", "System.Threading.Tasks.Extensions.dll",
                "Orange.exe", "Orange.exe.config", "log4net.dll", "Orange.UpdateConfiguration.exe", "Orange.UpdateConfiguration.exe.config");
            File.Copy(Path.Combine(ClientFolder.BuildDir, "Fixture", "engineConfiguration.config"), client["engineConfiguration.config"]);
            // Marker file: after the update it must read "new", and its old text must sit in
            // _backup under the installed version.
            File.WriteAllText(client["readme.txt"], "old");
            return client;
        }

        // A localhost port that nothing listens on
        private static int FreePort()
        {
            // Binding to port 0 makes the system choose an unused port, which is read back from
            // LocalEndpoint and released by Stop.
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            var port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            return port;
        }

        // Starts the OrangeBox stand-in in the client folder, on a free localhost port; returns its url
        private static Process StartBox(ClientFolder client, string key, out string url)
        {
            client.CopyBuilt(client.Dir, "OrangeBox.exe", "OrangeBox.exe.config");
            var port = FreePort();
            url = "http://localhost:" + port + "/";
            var box = client.Start("OrangeBox.exe", url + " " + key);
            // Tries a TCP connection every 250 ms for up to 20 s, so the updater does not post
            // before the box listens. A SocketException means the port is not open yet.
            Assert.True(ClientFolder.WaitFor(() => { try { using (new TcpClient("localhost", port)) { return true; } } catch (SocketException) { return false; } }, 20));
            return box;
        }

        /// <summary>
        /// With withClientZip false the package folder is left empty, which the third test uses as
        /// a broken package.
        /// </summary>
        private static void AddUpdate(ClientFolder client, string boxUrl, string key, bool withClientZip)
        {
            Directory.CreateDirectory(client[Package]);
            File.WriteAllText(client["_update\\updateinfo.xml"], "{\"OrangeBoxUrl\":\"" + boxUrl + "\",\"ClintKey\":\"" + key +
                "\",\"StoreCode\":\"1000\",\"WorkstationCode\":\"001\",\"Updates\":{\"1\":{\"From\":\"1.2.0.2\",\"To\":\"1.2.0.3\"}}}");
            if (withClientZip)
            {
                // The zip is built in a scratch "package" folder holding readme.txt "new" and the
                // configuration tool. The folder is deleted afterwards, so only Client.zip in the
                // package folder carries the new files.
                var content = client["package"];
                Directory.CreateDirectory(content);
                File.WriteAllText(Path.Combine(content, "readme.txt"), "new");
                client.CopyBuilt(content, "Orange.UpdateConfiguration.exe", "Orange.UpdateConfiguration.exe.config");
                // CreateFromDirectory puts the folder's content at the zip root, without the
                // "package" folder itself.
                ZipFile.CreateFromDirectory(content, client[Package + "\\Client.zip"]);
                Directory.Delete(content, true);
            }
        }

        [Fact]
        public void Update_installs_the_package_runs_the_tool_writes_the_version_and_restarts_Orange()
        {
            using (var client = NewClient())
            {
                var engineConfiguration = client.Read("engineConfiguration.config");
                string url;
                var box = StartBox(client, "KEY", out url);
                AddUpdate(client, url, "KEY", true);
                try
                {
                    Assert.Equal(0, client.Run(Updater));

                    // The box's log holds one line per accepted message: the operation type, then
                    // the JSON body. A missing _dispatch folder shows that no message was left
                    // undelivered.
                    var messages = client.Read("OrangeBox.messages.log");
                    Assert.Contains("INSTALL_UPDATE {", messages);
                    Assert.Contains("INSTALL_UPDATE_END {", messages);
                    Assert.Contains("Installazione finita", messages);
                    Assert.False(Directory.Exists(client["_dispatch"]));

                    Assert.Equal("new", client.Read("readme.txt"));
                    // The installed Orange.exe's FileVersion names the backup folder and must
                    // equal the text of OrangeClient.version.dll.
                    var version = FileVersionInfo.GetVersionInfo(client["Orange.exe"]).FileVersion;
                    Assert.Equal("old", client.Read("_backup\\" + version + "\\readme.txt"));
                    // A changed engineConfiguration.config shows that the configuration tool from
                    // the zip ran for this step.
                    Assert.NotEqual(engineConfiguration, client.Read("engineConfiguration.config"));
                    Assert.Equal(version, client.Read("OrangeClient.version.dll").Trim());
                    Assert.False(File.Exists(client["_update\\updateinfo.xml"]));
                    Assert.False(Directory.Exists(client[Package]));
                    Assert.Contains("Aggiornamento completato.", client.Read(Log));
                    // Orange is started by the updater, not by the test, so its restart is seen
                    // only through its log, waited on for up to 30 s.
                    Assert.True(ClientFolder.WaitFor(() => client.Read("Orange.log").Contains("Orange POS System Starting"), 30));
                }
                finally
                {
                    // No Process object exists for the Orange that the updater started, so it is
                    // found by its path in this folder and killed.
                    client.EndStarted("Orange.exe");
                    box.Kill();
                }
            }
        }

        // No OrangeBox listens at its url: the update goes on and every message is kept in DispatchDir
        [Fact]
        public void Update_with_the_OrangeBox_down_installs_and_keeps_its_messages()
        {
            using (var client = NewClient())
            {
                // Nothing listens on this port, so every post to the box fails.
                AddUpdate(client, "http://localhost:" + FreePort() + "/", "KEY", true);
                try
                {
                    Assert.Equal(0, client.Run(Updater));

                    Assert.Equal("new", client.Read("readme.txt"));
                    Assert.Contains("Aggiornamento completato.", client.Read(Log));
                    // The undelivered messages stay in _dispatch as OBX_*.json files, and one of
                    // them holds the end message.
                    Assert.Contains(Directory.GetFiles(client["_dispatch"], "OBX_*.json"), file => File.ReadAllText(file).Contains("Installazione finita"));
                }
                finally
                {
                    client.EndStarted("Orange.exe");
                }
            }
        }

        [Fact]
        public void Without_update_or_with_a_broken_package_nothing_changes()
        {
            using (var client = NewClient())
            {
                // A fresh folder has no _update folder, so the updater only logs that nothing is
                // to be installed and still exits 0.
                Assert.Equal(0, client.Run(Updater));

                Assert.Contains("Nessun aggiornamento da installare.", client.Read(Log));
                Assert.False(Directory.Exists(client["_backup"]));
                Assert.False(File.Exists(client["OrangeClient.version.dll"]));
            }

            using (var client = NewClient())
            {
                var engineConfiguration = client.Read("engineConfiguration.config");
                string url;
                using (var box = StartBox(client, "KEY", out url))
                {
                    // The box accepts only KEY, so every message signed OTHER is refused with
                    // "ClientKey non riconosciuta: OTHER". The package also has no Client.zip.
                    AddUpdate(client, url, "OTHER", false);
                    Assert.Equal(0, client.Run(Updater));
                    // Process.Dispose does not end the process, so the box is killed explicitly
                    // before the using block closes.
                    box.Kill();
                }

                Assert.NotEmpty(Directory.GetFiles(client["_dispatch"], "OBX_*.json"));
                Assert.Contains("ClientKey non riconosciuta: OTHER", client.Read(Log));

                // On the failed install, updateinfo.xml is kept, and the files, the configuration
                // and the absent version file are all as they were before.
                Assert.Contains(" - ERROR - ", client.Read(Log));
                Assert.Contains("Errore durante l'aggiornamento.", client.Read(Log));
                Assert.True(File.Exists(client["_update\\updateinfo.xml"]));
                Assert.Equal("old", client.Read("readme.txt"));
                Assert.Equal(engineConfiguration, client.Read("engineConfiguration.config"));
                Assert.False(File.Exists(client["OrangeClient.version.dll"]));
            }
        }
    }
}
