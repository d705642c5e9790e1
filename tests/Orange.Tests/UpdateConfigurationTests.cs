/*
 * Tests Orange.UpdateConfiguration.exe, which takes a from and a to version and rewrites the
 * client's configuration files for that step. NewClient builds a temporary folder with the tool,
 * its configuration and the whole Fixture tree. The theory runs one step per row. It checks that
 * the expected change is absent before and present after, comparing with whitespace collapsed, and
 * that the original file was saved under _backup\<from>. The other tests cover a configuration
 * that keeps the default trace listener and calls that must fail with a printed and logged
 * message.
 */
using System.IO;
using System.Text.RegularExpressions;
using Xunit;

namespace Orange.Tests
{
    public class UpdateConfigurationTests
    {
        /// <summary>
        /// The tool is run from the client folder, so the tool and its .config are always copied
        /// together.
        /// </summary>
        private const string Tool = "Orange.UpdateConfiguration.exe";

        private static readonly string[] ToolFiles = { Tool, Tool + ".config" };

        private static ClientFolder NewClient()
        {
            var client = new ClientFolder(ToolFiles);
            // The Fixture tree is copied to the folder root, so relative paths such as
            // GUI\skin.config point at the same file in both places.
            client.CopyTree(Path.Combine(ClientFolder.BuildDir, "Fixture"), client.Dir);
            return client;
        }

        // A row per case of Program.cs's switch: the file that the step changes and one change that it makes
        // (whitespace-insensitive), null where the step only logs; for 1.2.0.26 the failed store-style query is logged.
        // A second row for a step checks another file that it changes. The fixture's spring files hold elements
        // without the attribute that a scan looks for (an object declared by id or by parent, a ref in a list).
        [Theory]
        [InlineData("1.0.1.0", "1.0.1.1", null, null)]
        [InlineData("1.0.3.21", "1.0.4.0", @"engineConfiguration.config", @"<name>DeleteSuspendDocumentOnRecover</name>")]
        [InlineData("1.0.4.1", "1.0.4.2", @"services.config", @"<property name=""ConnectionObject"" ref=""DayTurnDrawer"" />")]
        [InlineData("1.0.4.5", "1.0.4.6", @"engineConfiguration.config", @"<validation-pattern><![CDATA[^\w+(\[selfReceipt\])$]]></validation-pattern>")]
        [InlineData("1.0.4.8", "1.0.4.9", @"clientConfiguration.config", @"<add key=""UpdateDate"" value=""true"" />")]
        [InlineData("1.0.4.8", "1.0.4.9", @"GUI\frmDocument.config", @"<property name=""Text"" value=""Fatt\r\nSctr."" />")]
        [InlineData("1.0.4.8", "1.0.5.0", @"engineConfiguration.config", @"<name>RetryMsg</name>")]
        [InlineData("1.0.4.9", "1.0.5.0", @"engineConfiguration.config", @"<name>RetryMsg</name>")]
        [InlineData("1.0.5.4", "1.0.6.0", @"engine.config", @"<property name=""ADGValidatorMap"">")]
        [InlineData("1.0.5.4", "1.0.6.0", @"GUI\frmCashDrawerCentral.config", @"<value>[fondo][genericconfirm]</value>")]
        [InlineData("1.0.6.3", "1.0.7.0", @"engineConfiguration.config", @"<navigate ucname=""Document"" viewname=""frmDocumentJournal"" />")]
        [InlineData("1.0.7.1", "1.0.7.2", @"engineConfiguration.config", @"<validation-pattern><![CDATA[^(([A-Z][ \w]{13}))(\[plu\]|\[enter\])$]]></validation-pattern>")]
        [InlineData("1.0.7.2", "1.0.8.0", @"clientConfiguration.config", @"<add key=""IsForeignDepartment"" value=""false"" />")]
        [InlineData("1.0.8.3", "1.0.8.4", @"engineConfiguration.config", @"<command name=""plu, enter"" action-name=""DatabarItem"" action-parameter="""" interpreter-state=""Normal"">")]
        [InlineData("1.0.8.4", "1.0.8.5", @"engineConfiguration.config", @"<error-code>00201</error-code>")]
        [InlineData("1.0.8.5", "1.0.8.7", @"engineConfiguration.config", @"<validation-pattern><![CDATA[^((\w+)?(\[number\]))?(\d{0,3})(\[doctype\])$]]></validation-pattern>")]
        [InlineData("1.0.8.7", "1.0.8.9", @"GUI\skin.config", @"<value>${(PromotionType=='ContextualPremiumPickUpPromotion' or PromotionType=='BookingOrContextualPremiumPickUpPromotion')}</value>")]
        [InlineData("1.0.8.8", "1.0.8.9", @"GUI\skin.config", @"<value>${(PromotionType=='ContextualPremiumPickUpPromotion' or PromotionType=='BookingOrContextualPremiumPickUpPromotion')}</value>")]
        [InlineData("1.0.8.9", "1.0.8.10", @"engineConfiguration.config", @"<validation-pattern><![CDATA[^(\d{14}|\d{0})(\[customer\])$]]></validation-pattern>")]
        [InlineData("1.0.8.11", "1.0.8.12", @"devices.config", @"<entry key=""RestForAdvance"">")]
        [InlineData("1.0.8.10", "1.0.9.0", @"devices.config", @"<entry key=""Advance"">")]
        [InlineData("1.0.9.0", "1.0.9.1", @"engine.config", @"<entry key=""TpiScanBalance"" value-ref=""#{ReportPrinter}"" />")]
        [InlineData("1.0.9.1", "1.0.9.2", @"engineConfiguration.config", @"<validation-pattern><![CDATA[^(\d{1,14}|\d{0})(\[customer\])$]]></validation-pattern>")]
        [InlineData("1.0.9.2", "1.0.9.3", @"engineConfiguration.config", @"<name>EuronetTID</name>")]
        [InlineData("1.0.9.2", "1.0.9.4", @"engineConfiguration.config", @"<name>EuronetTID</name>")]
        [InlineData("1.0.9.4", "1.0.9.5", @"engineConfiguration.config", @"<validation-pattern><![CDATA[^(\[control\]|())(\[smartbipservice\])$]]></validation-pattern>")]
        [InlineData("1.0.8.15", "1.0.9.5", @"devices.config", @"<entry key=""Advance"">")]
        [InlineData("1.0.9.5", "1.0.9.6", @"engineConfiguration.config", @"<action name=""BuonoPastoElettronico"" type=""Orange.Base.Engine.Action.BPEAction, Orange.Base.Engine, Version=1.0.0.0, Culture=neutral, PublicKeyToken=null"" roles=""*"" permissions=""*"">")]
        [InlineData("1.0.9.6", "1.1.0.1", @"engineConfiguration.config", @"<validation-pattern><![CDATA[^((\w{17,}(\[ticketmeal\]|\[enter\]))|(\[connectd\]\w{14,}\[enter\]))$]]></validation-pattern>")]
        [InlineData("1.1.0.1", "1.1.0.2", @"engineConfiguration.config", @"<validation-pattern><![CDATA[^(.*(\[img\]))?.*(\[msg\])$]]></validation-pattern>")]
        [InlineData("1.1.0.2", "1.1.0.3", @"engineConfiguration.config", @"<name>BufDocSess</name>")]
        [InlineData("1.0.9.7", "1.1.0.1", @"engineConfiguration.config", @"<validation-pattern><![CDATA[^((\w{17,}(\[ticketmeal\]|\[enter\]))|(\[connectd\]\w{14,}\[enter\]))$]]></validation-pattern>")]
        [InlineData("1.1.0.3", "1.1.0.4", @"engine.config", @"<property name=""ServerAddress"" value=""#{ServerAddress}"" />")]
        [InlineData("1.1.0.4", "1.1.0.5", @"engineConfiguration.config", @"<name>ParkRange</name>")]
        [InlineData("1.1.0.5", "1.1.0.6", @"engineConfiguration.config", @"<validation-pattern><![CDATA[^(?:(99{1}((6|7|8)(\d{10}|\d{15})|(90|91|92)(\d{9}|\d{14})))|(9780201379617)|(9780201379624)|(9780201379631))(\[plu\]|\[enter\])$]]></validation-pattern>")]
        [InlineData("1.1.0.6", "1.1.0.7", @"engineConfiguration.config", @"<validation-pattern><![CDATA[^(99{1}((6|7|8)(\d{10}|\d{15})|(90|91|92)(\d{9}|\d{14})))(\[plu\]|\[enter\])$]]></validation-pattern>")]
        [InlineData("1.1.0.7", "1.2.0.1", @"engineConfiguration.config", @"<name>SaveItemAborted</name>")]
        [InlineData("1.2.0.2", "1.2.0.3", @"engineConfiguration.config", @"<validation-pattern><![CDATA[^((Only|Ever|None)\[preview\])?(\d*\[copies\])?((X|Z)\[reporttype\])?(\w+\[eftpos\])*(((EFTPos|UserReport|WorkstationReport|(\w*)GloryReport|GloryCharged|GunneboReport|UserSimplyReport|WorkstationSimplyReport)?\[codereport\])*|(\w*))(\[clientreport\])$]]></validation-pattern>")]
        [InlineData("1.2.0.3", "1.2.0.4", @"engineConfiguration.config", @"<validation-pattern><![CDATA[^((Only|Ever|None)\[preview\])?(\d*\[copies\])?((X|Z)\[reporttype\])?(\w+\[eftpos\])*(((EFTPos|UserReport|WorkstationReport|(\w*)GloryReport|(\w*)?GloryCharged|GunneboReport|UserSimplyReport|WorkstationSimplyReport)?\[codereport\])*|(\w*))(\[clientreport\])$]]></validation-pattern>")]
        [InlineData("1.2.0.4", "1.2.0.5", @"engineConfiguration.config", @"<validation-pattern><![CDATA[^\[(clear|enter|correction)\]$]]></validation-pattern>")]
        [InlineData("1.2.0.5", "1.2.0.6", @"engine.config", @"<property name=""PatternTable"">")]
        [InlineData("1.2.0.6", "1.2.0.7", @"engineConfiguration.config", @"<validation-pattern><![CDATA[^(\d*\[packet\])?(\[reinitialize\])$]]></validation-pattern>")]
        [InlineData("1.2.0.7", "1.2.0.8", @"engineConfiguration.config", @"<action name=""Pipe"" type=""Orange.Base.Engine.Action.PipeAction, Orange.Base.Engine, Version = 1.0.0.0, Culture = neutral, PublicKeyToken = null"" roles=""*"" permissions=""*"" />")]
        [InlineData("1.2.0.8", "1.2.0.9", @"engineConfiguration.config", @"<validation-pattern><![CDATA[^(\[AIC\])\d{9}(\[enter\])$]]></validation-pattern>")]
        [InlineData("1.2.0.9", "1.2.0.10", @"services.config", @"<property name=""FarmacodeTranslate"" value=""false"" />")]
        [InlineData("1.2.0.10", "1.2.0.11", @"engineConfiguration.config", @"<validation-pattern><![CDATA[^*\w+(\[enter\])$]]></validation-pattern>")]
        [InlineData("1.2.0.11", "1.2.0.12", @"engineConfiguration.config", @"<validation-pattern><![CDATA[^(([A-Z][ \w]{13}.?))(\[plu\]|\[enter\])$]]></validation-pattern>")]
        [InlineData("1.2.0.12", "1.2.0.14", @"engine.config", @"<property name=""MaskPAN"" value=""true"" />")]
        [InlineData("1.2.0.12", "1.2.0.15", @"services.config", @"<entry key=""PremiumDetails"" value-ref=""FSCounterDAO"" />")]
        [InlineData("1.2.0.14", "1.2.0.16", @"sql2008.config", @"<property name=""InitOnError"" value=""true"" />")]
        [InlineData("1.2.0.15", "1.2.0.16", @"devices.config", @"<entry key=""DeliverySaleOrder"">")]
        [InlineData("1.2.0.16", "1.2.0.18", @"GUI\skin.config", @"name=""RowTemplate_DocumentLog_SelfDocumentDetail""")]
        [InlineData("1.2.0.18", "1.2.0.19", @"clientConfiguration.config", @"<add key=""SelfReciptCodeRegex"" value=""^129\d{10}"" />")]
        [InlineData("1.2.0.19", "1.2.0.20", @"engine.config", @"<entry key=""002"" value=""TBPDDay"" />")]
        [InlineData("1.2.0.18", "1.2.0.20", @"engine.config", @"<object name=""TM.BuonoChiaro"" type=""Orange.Base.Engine.TicketMeal, Orange.Base.Engine""> <property name=""PaymentMap"">")]
        [InlineData("1.2.0.20", "1.2.0.21", @"devices.config", @"<entry key=""EftPosReceipt"">")]
        [InlineData("1.2.0.20", "1.2.0.22", @"GUI\frmDocumentPayments.config", @"<property name=""InitialMessage"">")]
        [InlineData("1.2.0.21", "1.2.0.22", null, null)]
        [InlineData("1.2.0.21", "1.2.0.23", @"engine.config", @"<entry key=""BuonoChiaro"" value-ref=""TM.BuonoChiaro"" />")]
        [InlineData("1.2.0.22", "1.2.0.23", null, null)]
        [InlineData("1.2.0.24", "1.2.0.25", @"devices.config", @"<entry key=""PaymentDocType"">")]
        [InlineData("1.2.0.25", "1.2.0.26", null, null)]
        [InlineData("1.2.0.26", "1.2.0.27", @"engineConfiguration.config", @"<validation-pattern><![CDATA[^(?:(\d*\[payment\]\[amoney\]\[bpe])|(\d*\[payment\]\[bpe\]))$]]></validation-pattern>")]
        [InlineData("1.2.0.27", "1.2.0.28", null, null)]
        [InlineData("1.2.0.28", "1.2.0.29", @"devices.config", @"<property name=""VatTable"">")]
        [InlineData("1.2.0.32", "1.2.0.33", @"services.config", @"name=""StockServiceUrl""")]
        [InlineData("1.2.0.33", "1.2.0.34", @"engineConfiguration.config", @"<command name=""enter"" action-name=""DocumentRTRefund"" action-parameter="""" interpreter-state=""Normal"">")]
        [InlineData("1.2.0.34", "1.2.0.35", @"engine.config", @"<property name=""RefundValidatorMap"">")]
        public void Step_changes_its_file_and_backs_it_up(string from, string to, string file, string change)
        {
            using (var client = NewClient())
            {
                // Rows with a null file expect the step only to log, so nothing is read or
                // compared for them.
                var before = file == null ? null : client.Read(file);
                if (file != null)
                {
                    // The fixture must not already hold the change; otherwise the check after the
                    // run would pass even if the step did nothing.
                    Assert.DoesNotContain(Flat(change), Flat(before));
                }

                string output;
                // From and to reach the tool as two arguments. The captured output is not checked
                // here, and exit code 0 is required.
                Assert.Equal(0, client.Run(Tool, from + " " + to, out output));

                var log = client.Read("Log\\Orange.UpdateConfiguration.log");
                // The log names the step's method: the versions with dots turned into underscores,
                // after UpdateConfigurationFiles_, as in
                // UpdateConfigurationFiles_1_0_1_0_to_1_0_1_1.
                Assert.Contains("UpdateConfigurationFiles_", log);
                if (file != null)
                {
                    // Both sides are flattened, so indentation and line breaks in the written file
                    // do not matter.
                    Assert.Contains(Flat(change), Flat(client.Read(file)));
                    Assert.Equal(before, client.Read("_backup\\" + from + "\\" + file));
                }

                if (from == "1.2.0.26")
                {
                    Assert.Contains("System.Data.SqlClient.SqlException", log);
                    Assert.Equal(File.ReadAllText(Path.Combine(ClientFolder.BuildDir, "Fixture", "GUI", "frmDocumentPayments.config")), client.Read("GUI\\frmDocumentPayments.config"));
                }
            }
        }

        private static string Flat(string text)
        {
            // \s+ matches any run of spaces, tabs and line breaks. For example, "<a>\n    <b>"
            // becomes "<a> <b>".
            return Regex.Replace(text, @"\s+", " ");
        }

        [Fact]
        public void Tool_runs_when_its_configuration_keeps_the_default_trace_listener()
        {
            using (var client = NewClient())
            {
                // Removing "<clear />" from the tool's configuration leaves the default trace
                // listener in place. The tool must still exit 0 and log the step's method name.
                File.WriteAllText(client[Tool + ".config"], client.Read(Tool + ".config").Replace("<clear />", ""));

                string output;
                Assert.Equal(0, client.Run(Tool, "1.0.1.0 1.0.1.1", out output));
                Assert.Contains("UpdateConfigurationFiles_1_0_1_0_to_1_0_1_1", client.Read("Log\\Orange.UpdateConfiguration.log"));
            }
        }

        [Theory]
        [InlineData("", "Parametri mancanti!")]
        [InlineData("a b", "Parametri non validi!")]
        [InlineData("1.2.0.2 1.2.0.9", "Nessun aggiornamento gestito per 1.2.0.2_1.2.0.9")]
        [InlineData("1.2.0.2 1.2.0.3", "Errore durante il caricamento della configurazione di Orange.exe")]
        public void Wrong_call_prints_its_message_logs_it_and_exits_minus_one(string arguments, string message)
        {
            // Only the tool is copied, without the Fixture tree, so each row fails at a check
            // before any file is changed.
            using (var client = new ClientFolder(ToolFiles))
            {
                // Every row except the Orange.exe one gets an empty Orange.exe. Only that row
                // lacks the file, and it reaches the error about loading Orange.exe's
                // configuration.
                if (!message.Contains("Orange.exe"))
                {
                    File.WriteAllText(client["Orange.exe"], "");
                }

                string output;
                // The tool's -1 is read as 255, because the exit status seen on Linux keeps only
                // the low byte.
                Assert.Equal(255, client.Run(Tool, arguments, out output));

                // The message must appear both in the captured standard output and in the tool's
                // log.
                Assert.Contains(message, output);
                Assert.Contains(message, client.Read("Log\\Orange.UpdateConfiguration.log"));
            }
        }
    }
}
