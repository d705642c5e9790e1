/*
 * Checks that OrangeInstaller, given setup parameters the way Windows Installer passes them,
 * writes them into the client configuration. The installer's context is built from name=value
 * strings, including targetDir pointing at a temporary folder that holds
 * clientConfiguration.config. Install and then Commit run with one shared state table, and each
 * parameter must appear as an appSettings add entry with its value.
 */
using System.Collections;
using System.Configuration.Install;
using Xunit;

namespace Orange.Tests
{
    public class OrangeInstallerTests
    {
        [Fact]
        public void Commit_fills_the_client_configuration_with_the_setup_parameters()
        {
            using (var client = new ClientFolder("clientConfiguration.config"))
            {
                // the Windows Installer's part (Mono's InstallContext reads name=value, lower-cased)
                var installer = new OrangeInstaller();
                // InstallContext parses each "name=value" string into its Parameters. Mono stores
                // the names lower-cased.
                installer.Context = new InstallContext(null, new[] { "chainCode=05", "storeCode=1000", "workstationCode=001",
                    "workstationName=cassa01", "serverAddress=localhost", "targetDir=" + client.Dir });
                var state = new Hashtable();
                // Install runs before Commit with the same Hashtable, in the order the installer
                // framework uses.
                installer.Install(state);
                installer.Commit(state);

                var config = client.Read("clientConfiguration.config");
                Assert.Contains("<add key=\"ChainCode\" value=\"05\" />", config);
                Assert.Contains("<add key=\"StoreCode\" value=\"1000\" />", config);
                Assert.Contains("<add key=\"WorkstationCode\" value=\"001\" />", config);
                Assert.Contains("<add key=\"WorkstationName\" value=\"cassa01\" />", config);
                Assert.Contains("<add key=\"ServerAddress\" value=\"localhost\" />", config);
            }
        }
    }
}
