using System;
using System.Collections.Generic;
using System.Configuration;
using System.Data.SqlClient;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Xml.Linq;
using System.Xml.XPath;

namespace Orange.UpdateConfiguration
{
    public partial class ConfigController
    {
        public ConfigController(string orangeConnectionString, KeyValueConfigurationCollection orangeAppSettings)
        {
            this.OrangeConnectionString = orangeConnectionString;
            this.OrangeAppSettings = orangeAppSettings;
        }

        public string OrangeConnectionString { get; private set; }

        public KeyValueConfigurationCollection OrangeAppSettings { get; private set; }        

        private enum storeStyleEnum
        {
            AMACRAI
        }

        private string getStoreStyle()
        {
            string storeStyle = null;
                        
            try
            {
                string orangeConnectionString = this.OrangeConnectionString;                                

                string sql = "select valuecode from storeparameter where keycode = 'store.style'";

                using (SqlConnection connection = new SqlConnection(orangeConnectionString))
                {
                    SqlCommand command = new SqlCommand(sql, connection);
                    connection.Open();

                    SqlDataReader reader = command.ExecuteReader();
                    while (reader.Read())
                    {
                        storeStyle = (string)reader[0];
                    }
                    reader.Close();
                }
            }
            catch (Exception ex)
            {
                Log.WriteLog(ex);
            }

            return storeStyle;
        }        

        public void UpdateConfigurationFiles_1_2_0_2_to_1_2_0_3()
        {
            try
            {
                Console.WriteLine("UpdateConfigurationFiles_1_2_0_2_to_1_2_0_3()");
                Log.WriteLog("UpdateConfigurationFiles_1_2_0_2_to_1_2_0_3()");

                string appPath = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location) + "\\";
                string path = appPath;
                string fileName = "engineConfiguration.config";
                bool update = false;

                if (File.Exists(path + fileName))
                {
                    Console.WriteLine("");
                    Console.WriteLine(" [+] Aggiorno " + fileName);

                    this.BackUpConfiguration(path, "1.2.0.2", fileName);

                    XDocument configXml = XDocument.Load(path + fileName);

                    XElement xml = XElement.Parse(configXml.ToString());
                    XNamespace configNamespace = xml.GetDefaultNamespace();

                    XElement cashchargerActionValidatorNew = new XElement("validation-pattern", new XCData(@"^([0-9]{1}\[notetransfer\]|\[amountdue\]\w*|\[amountduedeposit\]\w*|\[amountduedrawing\]\w*|\[change\]\w*|\[regret\]\w*|\[regretall\]\w*|\[reset\]\w*|((\d*\[X\])|(\d*\[payment\]))\w*|[0-9]{1}\[unlock\]\w*|\[status\]\w*|\[reboot\]\w*|\[startreplenishment\]\w*|\[endreplenishment\]\w*)(\[cashcharger\])$"));
                    var tmpCashchargerActionCommands = xml.Elements().ElementAt(2).Elements().Where(obj => (string)obj.Attribute("name") == "cashcharger" & (string)obj.Attribute("action-name") == "CashCharger" & obj.Descendants("state").Count() == 3);

                    Console.Write("  |- Update CashCharger validation-pattern ...");

                    if (tmpCashchargerActionCommands.Count() == 1)
                    {
                        if (tmpCashchargerActionCommands.ElementAt(0).Element("validation-pattern").Value.Equals(cashchargerActionValidatorNew.Value) == false)
                        {
                            // Rimuovo validator esistente
                            tmpCashchargerActionCommands.ElementAt(0).Element("validation-pattern").Remove();
                            Log.WriteLog("Remove CashCharger/validation-pattern - OK");
                            Console.Write(" REMOVE,");

                            // Inserisco nuovo validator
                            tmpCashchargerActionCommands.ElementAt(0).AddFirst(cashchargerActionValidatorNew);
                            Log.WriteLog("Add CashCharger/validation-pattern - OK");
                            Console.Write(" ADD,");

                            Console.Write(" DONE" + Environment.NewLine);

                            update = true;
                        }
                        else
                        {
                            Console.Write(" NO CHANGE REQUIRED" + Environment.NewLine);
                        }
                    }
                    else
                    {
                        Console.Write(" NO CashCharger WAS FOUND" + Environment.NewLine);
                    }

                    XElement clientreportActionValidatorNew = new XElement("validation-pattern", new XCData(@"^((Only|Ever|None)\[preview\])?(\d*\[copies\])?((X|Z)\[reporttype\])?(\w+\[eftpos\])*(((EFTPos|UserReport|WorkstationReport|(\w*)GloryReport|GloryCharged|GunneboReport|UserSimplyReport|WorkstationSimplyReport)?\[codereport\])*|(\w*))(\[clientreport\])$"));
                    var tmpClientreportActionCommands = xml.Elements().ElementAt(2).Elements().Where(obj => (string)obj.Attribute("name") == "clientreport" & (string)obj.Attribute("action-name") == "ClientReport");

                    Console.Write("  |- Update ClientReport validation-pattern ...");

                    if (tmpClientreportActionCommands.Count() == 1)
                    {
                        if (tmpClientreportActionCommands.ElementAt(0).Element("validation-pattern").Value.Equals(clientreportActionValidatorNew.Value) == false)
                        {
                            // Rimuovo validator esistente
                            tmpClientreportActionCommands.ElementAt(0).Element("validation-pattern").Remove();
                            Log.WriteLog("Remove ClientReport/validation-pattern - OK");
                            Console.Write(" REMOVE,");

                            // Inserisco nuovo validator
                            tmpClientreportActionCommands.ElementAt(0).AddFirst(clientreportActionValidatorNew);
                            Log.WriteLog("Add ClientReport/validation-pattern - OK");
                            Console.Write(" ADD,");

                            Console.Write(" DONE" + Environment.NewLine);

                            update = true;
                        }
                        else
                        {
                            Console.Write(" NO CHANGE REQUIRED" + Environment.NewLine);
                        }
                    }
                    else
                    {
                        Console.Write(" NO ClientReport WAS FOUND" + Environment.NewLine);
                    }

                    if (update == true)
                    {
                        // Salvataggio file aggiornato
                        xml.Save(path + fileName);
                    }
                }
            }
            catch (Exception ex)
            {
                Log.WriteLog(ex);
                throw ex;
            }
        }
    }
}
