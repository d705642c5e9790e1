using System;
using System.Collections.Generic;
using System.Linq;

namespace Orange.UpdateConfiguration
{
    using System;
    using System.Collections.Generic;
    using System.Configuration;
    using System.IO;
    using System.Linq;
    using System.Reflection;
    using System.Xml.Linq;

    public partial class ConfigController
    {
        public void UpdateConfigurationFiles_1_2_0_26_to_1_2_0_27()
        {
            try
            {
                Console.WriteLine(nameof(UpdateConfigurationFiles_1_2_0_26_to_1_2_0_27) + "()");
                Log.WriteLog(nameof(UpdateConfigurationFiles_1_2_0_26_to_1_2_0_27) + "()");

                #region Setting di Variabili

                string executionPath = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location) + "\\";

                #endregion
                // CONFIGURAZIONE DEVICE
                string filePath = executionPath;
                string fileName = "clientConfiguration.config";
                bool Changes = false;
                string xmlDefaultNamespace = string.Empty;
                string xmlDefaultExecutionName = string.Empty;

                // CONFIGURAZIONE MOVIMENTI
                filePath = executionPath;
                fileName = "engineConfiguration.config";
                Changes = false;
                if (File.Exists(filePath + fileName))
                {
                    Console.WriteLine();
                    Console.WriteLine(" [+] Aggiorno engineConfiguration.config");

                    BackUpConfiguration(filePath, "1.2.0.26", fileName);
                    XDocument xmlDoc = XDocument.Load(filePath + fileName);
                    XElement xmlConfig = XElement.Parse(xmlDoc.ToString());
                    xmlDefaultNamespace = xmlConfig.GetDefaultNamespace().NamespaceName;

                    XElement newBPEValidationPattern = new XElement("validation-pattern", new XCData(@"^(?:(\d*\[payment\]\[amoney\]\[bpe])|(\d*\[payment\]\[bpe\]))$"));
                    IEnumerable<XElement> BPE = xmlConfig.Elements().ElementAt(2).Elements().Where(obj => (string)obj.Attribute("name") == "bpe" && (string)obj.Attribute("action-name") == "BuonoPastoElettronico" && (string)obj.Attribute("action-parameter") == "");
                    Console.Write("  |- Update BuonoPastoElettronico validation-pattern ...");
                    if (BPE.Count() == 1)
                    {
                        if (!(BPE.ElementAt(0).Element("validation-pattern").Value.Equals(newBPEValidationPattern.Value)))
                        {
                            BPE.ElementAt(0).Element("validation-pattern").Remove();
                            Log.WriteLog("Remove BuonoPastoElettronico/validation-pattern - OK");
                            Console.Write(" REMOVE,");
                            BPE.ElementAt(0).AddFirst(newBPEValidationPattern);
                            Log.WriteLog("Add BuonoPastoElettronico/validation-pattern - OK");
                            Console.Write(" ADD,");
                            Console.Write(" DONE" + Environment.NewLine);
                            Changes = true;
                        }
                        else
                        {
                            Console.Write(" NO CHANGE REQUIRED" + Environment.NewLine);
                        }
                    }
                    else
                    {
                        Console.Write(" NO BuonoPastoElettronico WAS FOUND" + Environment.NewLine);
                    }

                    XElement newValidationPattern = new XElement("validation-pattern", new XCData(@"^([0-9]{1}\[opencashcassette\]|[0-9]{1}\[notetransfer\]|\[amountdue\]\w*|\[amountduedeposit\]\w*|\[amountduedrawing\]\w*|\[change\]\w*|\[regret\]\w*|\[regretall\]\w*|\[reset\]\w*|\d*\[payment\]\w*|[0-9]{1}\[unlock\]\w*|\[status\]\w*|\[reboot\]\w*|\[opencover\]\w*|\[cashin\]\w*|\[resetcoins\]\w*)(\[cashcharger\])$"));
                    IEnumerable<XElement> CashCharger = xmlConfig.Elements().ElementAt(2).Elements().Where(obj => (string)obj.Attribute("name") == "cashcharger" & (string)obj.Attribute("action-name") == "CashCharger" & obj.Descendants("state").Count() == 2);
                    Console.Write("  |- Update CashCharger validation-pattern ...");
                    if (CashCharger.Count() == 1)
                    {
                        if (!(CashCharger.ElementAt(0).Element("validation-pattern").Value.Equals(newValidationPattern.Value)))
                        {
                            CashCharger.ElementAt(0).Element("validation-pattern").Remove();
                            Log.WriteLog("Remove CashCharger/validation-pattern - OK");
                            Console.Write(" REMOVE,");
                            CashCharger.ElementAt(0).AddFirst(newValidationPattern);
                            Log.WriteLog("Add CashCharger/validation-pattern - OK");
                            Console.Write(" ADD,");
                            Console.Write(" DONE" + Environment.NewLine);
                            Changes = true;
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



                    // Recalcolo ValidationPattern
                    newValidationPattern = new XElement("validation-pattern", new XCData(@"^([0-9]{1}\[opencashcassette\]|[0-9]{1}\[notetransfer\]|\[amountdue\]\w*|\[amountduedeposit\]\w*|\[amountduedrawing\]\w*|\[change\]\w*|\[regret\]\w*|\[regretall\]\w*|\[reset\]\w*|((\d*\[X\])|(\d*\[payment\]))\w*|[0-9]{1}\[unlock\]\w*|\[status\]\w*|\[reboot\]\w*|\[startreplenishment\]\w*|\[endreplenishment\]\w*|\[opencover\]\w*|\[cashin\]\w*|\[resetcoins\]\w*)(\[cashcharger\])$"));
                    CashCharger = xmlConfig.Elements().ElementAt(2).Elements().Where(obj => (string)obj.Attribute("name") == "cashcharger" & (string)obj.Attribute("action-name") == "CashCharger" & obj.Descendants("state").Count() == 3);
                    Console.Write("  |- Update CashCharger validation-pattern ...");
                    if (CashCharger.Count() == 1)
                    {
                        if (!(CashCharger.ElementAt(0).Element("validation-pattern").Value.Equals(newValidationPattern.Value)))
                        {
                            CashCharger.ElementAt(0).Element("validation-pattern").Remove();
                            Log.WriteLog("Remove CashCharger/validation-pattern - OK");
                            Console.Write(" REMOVE,");
                            CashCharger.ElementAt(0).AddFirst(newValidationPattern);
                            Log.WriteLog("Add CashCharger/validation-pattern - OK");
                            Console.Write(" ADD,");
                            Console.Write(" DONE" + Environment.NewLine);
                            Changes = true;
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


                    // Recalcolo ValidationPattern
                    XElement fiscalClearValidationPattern = new XElement("validation-pattern", new XCData(@"^(\w*\[username\])?(\w*\[password\])?((Ever|Only|None)\[preview\])?(\d*\[copies\])?((X|Z)\[reporttype\])?(((EFTPos|UserReport|WorkstationReport|GloryReport|GunneboReport)?\[codereport\])*|(\w*))(\[fiscalclear\])$"));
                    IEnumerable<XElement> fiscalClear = xmlConfig.Elements().ElementAt(2).Elements().Where(obj => (string)obj.Attribute("name") == "fiscalclear" && (string)obj.Attribute("action-name") == "Fiscal_Clear" && (string)obj.Attribute("action-parameter") == "");
                    Console.Write("  |- Update fiscalclear validation-pattern ...");
                    if (fiscalClear.Count() == 1)
                    {
                        if (!(fiscalClear.ElementAt(0).Element("validation-pattern").Value.Equals(fiscalClearValidationPattern.Value)))
                        {
                            fiscalClear.ElementAt(0).Element("validation-pattern").Remove();
                            Log.WriteLog("Remove fiscalclear/validation-pattern - OK");
                            Console.Write(" REMOVE,");
                            fiscalClear.ElementAt(0).AddFirst(fiscalClearValidationPattern);
                            Log.WriteLog("Add fiscalclear/validation-pattern - OK");
                            Console.Write(" ADD,");
                            Console.Write(" DONE" + Environment.NewLine);
                            Changes = true;
                        }
                        else
                        {
                            Console.Write(" NO CHANGE REQUIRED" + Environment.NewLine);
                        }
                    }
                    else
                    {
                        Console.Write(" NO fiscalclear WAS FOUND" + Environment.NewLine);
                    }

                    if (Changes)
                    {
                        xmlConfig.Save(filePath + fileName);
                    }
                }

                //frmDocumentPayments
                filePath = executionPath;
                fileName = @"GUI\frmDocumentPayments.config";
                Changes = false;
                if (getStoreStyle() == storeStyleEnum.AMACRAI.ToString() && File.Exists(filePath + fileName))
                {
                    Console.WriteLine();
                    Console.WriteLine(" [+] Aggiorno GUI\\frmDocumentPayments.config");

                    BackUpConfiguration(filePath, "1.2.0.26", fileName);
                    string[] lines = File.ReadAllLines(filePath + fileName);

                    #region Update "Payment left (with BPE)"

                    for (int i = 0; i < lines.Length; i++)
                    {
                        string row = lines[i];

                        if (row.Contains("TotalNetAmountByHierarchy") && !row.Contains("<!--"))
                        {
                            row = "            <value>${TotalNetAmountByHierarchy('PAGBP')-GetPaymentAmountByPaymentType('4')-GetPaymentAmountByPaymentType('1')-GetPaymentAmountByPaymentType('11')-GetPaymentAmountByPaymentType('71')-GetPaymentAmountByPaymentType('72')[[Res.B.P.\\r\\n{0:€ 0.00}]]}</value>";
                            lines[i] = row;
                        }
                    } // for (int i = 0; i < lines.Length; i++)

                    File.WriteAllLines(filePath + fileName, lines);
                    #endregion

                } // if (File.Exists(filePath + fileName))


            }
            catch (Exception ex)
            {
                Log.WriteLog(ex);
                throw ex;
            }
        }

        public void UpdateConfigurationFiles_1_2_0_25_to_1_2_0_26()
        {
            try
            {
                Console.WriteLine(nameof(UpdateConfigurationFiles_1_2_0_25_to_1_2_0_26) + "()");
                Log.WriteLog(nameof(UpdateConfigurationFiles_1_2_0_25_to_1_2_0_26) + "()");

                #region Setting di Variabili

                string executionPath = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location) + "\\";

                #endregion
                string xmlDefaultNamespace = string.Empty;
                string xmlDefaultExecutionName = string.Empty;
            }
            catch (Exception ex)
            {
                Log.WriteLog(ex);
                throw ex;
            }
        }
    }
}
