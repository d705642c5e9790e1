using System.IO;
using Xunit;

namespace Orange.Tests
{
    public class UpdateConfigurationTests
    {
        private const string Tool = "Orange.UpdateConfiguration.exe";

        private static readonly string[] ToolFiles = { Tool, Tool + ".config" };

        private static ClientFolder NewClient()
        {
            var client = new ClientFolder(ToolFiles);
            client.CopyTree(Path.Combine(ClientFolder.BuildDir, "Fixture"), client.Dir);
            return client;
        }

        [Theory]
        [InlineData("1.2.0.2", "1.2.0.3", "engineConfiguration.config", "(\\[clientreport\\])$")]
        public void Step_changes_its_file_and_backs_it_up(string from, string to, string file, string change)
        {
            using (var client = NewClient())
            {
                var before = client.Read(file);
                Assert.DoesNotContain(change, before);

                string output;
                Assert.Equal(0, client.Run(Tool, from + " " + to, out output));

                Assert.Contains(change, client.Read(file));
                Assert.Equal(before, client.Read("_backup\\" + from + "\\" + file));
                Assert.Contains("UpdateConfigurationFiles_" + from.Replace('.', '_') + "_to_" + to.Replace('.', '_'), client.Read("Log\\Orange.UpdateConfiguration.log"));
            }
        }

        [Theory]
        [InlineData("", "Parametri mancanti!")]
        [InlineData("a b", "Parametri non validi!")]
        [InlineData("1.2.0.2 1.2.0.9", "Nessun aggiornamento gestito per 1.2.0.2_1.2.0.9")]
        [InlineData("1.2.0.2 1.2.0.3", "Errore durante il caricamento della configurazione di Orange.exe")]
        public void Wrong_call_prints_its_message_logs_it_and_exits_minus_one(string arguments, string message)
        {
            using (var client = new ClientFolder(ToolFiles))
            {
                if (!message.Contains("Orange.exe"))
                {
                    File.WriteAllText(client["Orange.exe"], "");
                }

                string output;
                Assert.Equal(255, client.Run(Tool, arguments, out output));

                Assert.Contains(message, output);
                Assert.Contains(message, client.Read("Log\\Orange.UpdateConfiguration.log"));
            }
        }
    }
}
