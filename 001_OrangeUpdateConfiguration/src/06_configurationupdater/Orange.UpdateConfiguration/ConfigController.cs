using System;
using System.Data;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Xml.Linq;

namespace Orange.UpdateConfiguration
{
    public partial class ConfigController
    {

        public void UpdateConfigurationFiles_1_2_0_18_to_1_2_0_20()
        {
            /*
             * CONFIGURAZIONI AGGIORNATE
             * - \Cash_Register\conf\engine\engineConfiguration.config
             * - \Config\Config\dispatcher.config
             * - \Cash_Register\conf\client\clientConfiguration.config
             * - \Config\Config\services.config

            */
            try
            {
                Console.WriteLine("UpdateConfigurationFiles_1_2_0_18_to_1_2_0_20()");
                Log.WriteLog("UpdateConfigurationFiles_1_2_0_18_to_1_2_0_20()");


                String pathFile = System.IO.Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().Location) + @"\";

                // proviamo a vedere se esiste il file di configurazione di engine
                String fileName = pathFile;
                String fileCopy = "clientConfiguration.config";
                Boolean hasChanged = false;


                // ENGINE
                fileName = pathFile;
                fileCopy = "engine.config";
                hasChanged = false;

                if (File.Exists(fileName + fileCopy))
                {
                    Console.WriteLine("");
                    Console.WriteLine(" [+] Aggiorno BuonoChiaro in engine.config");
                    // eseguo il backup del file prima di apportare cambiamenti
                    BackUpConfiguration(fileName, "1.2.0.18", fileCopy);

                    XDocument doc = XDocument.Load(fileName + fileCopy);
                    XElement target = XElement.Parse(doc.ToString());

                    // cerco il default namespace per utilizzarlo nell'inserimento di un nuovo metodo
                    // se non faccio questo non è possibile inserire report contenenti quel tag
                    XNamespace aw = target.GetDefaultNamespace();



                    // precaricato > aggiungo l'action PaymentMap di buonochiaro - nuovo formato
                    string xml_2 = @"
                         <property name=""PaymentMap"">
	                        <dictionary key-type=""string"" value-type=""string"">
	                        <entry key=""001"" value=""TTicketRestaurant""/>
	                        <entry key=""002"" value=""TDay""/>
	                        <entry key=""003"" value=""TSodexhoPass""/>
	                        <entry key=""004"" value=""TPellegriniCard""/>
	                        <entry key=""007"" value=""TBluticket""/>
	                        <entry key=""008"" value=""TJakala""/>
	                        <entry key=""009"" value=""TMIGLunch""/>
	                        </dictionary>
                        </property>
                        ";
                    XElement newElement = XElement.Parse(xml_2);

                    foreach (var el in newElement.DescendantsAndSelf())
                        el.Name = aw + el.Name.LocalName;


                    // AGGIORNO SOLO IL TAG - NEW FORMAT
                    var actYmap1 = target.Elements().Where(obj => (string)obj.Attribute("name") == "TM.BuonoChiaro");
                    if (actYmap1.Count() == 1)
                    {
                        var test1 = actYmap1.ElementAt(0)
                                .Elements().Where(obj => (string)obj.Attribute("name") == "PaymentMap");

                        Console.Write("  |- verify action PaymentMap ...");
                        if (test1.Count() == 0)
                        {
                            actYmap1.ElementAt(0).Add(newElement);
                            Log.WriteLog("verify action PaymentMap - OK");
                            Console.Write(" DONE" + Environment.NewLine);
                            hasChanged = true;
                        }
                        else
                        {
                            test1.ElementAt(0).Remove();
                            Log.WriteLog("Remove PaymentMap - OK");
                            Console.Write(" REMOVE,");

                            actYmap1.ElementAt(0)
                                .Add(newElement);
                            Log.WriteLog("re Add PaymentMap - OK");
                            Console.Write(" ADD,");

                            Console.Write(" DONE" + Environment.NewLine);

                            hasChanged = true;
                            Log.WriteLog(" replacing action PaymentMap - OK");
                            Console.Write(" replacing action PaymentMap " + Environment.NewLine);
                        }
                    }

                    var actYmap2 = target.Elements().Where(obj => (string)obj.Attribute("name") == "BuonoPastoElettronico");
                    if (actYmap2.Count() == 1)
                    {
                        var test2 = actYmap2.ElementAt(0)
                                .Elements().Where(obj => (string)obj.Attribute("name") == "PaymentMap");

                        Console.Write("  |- verify action PaymentMap ...");
                        if (test2.Count() == 0)
                        {
                            actYmap2.ElementAt(0).Add(newElement);
                            Log.WriteLog("verify action PaymentMap - OK");
                            Console.Write(" DONE" + Environment.NewLine);
                            hasChanged = true;
                        }
                        else
                        {
                            test2.ElementAt(0).Remove();
                            Log.WriteLog("Remove PaymentMap - OK");
                            Console.Write(" REMOVE,");

                            actYmap2.ElementAt(0)
                                .Add(newElement);
                            Log.WriteLog("re Add PaymentMap - OK");
                            Console.Write(" ADD,");

                            Console.Write(" DONE" + Environment.NewLine);

                            hasChanged = true;
                            Log.WriteLog(" replacing action PaymentMap - OK");
                            Console.Write(" replacing action PaymentMap " + Environment.NewLine);
                        }
                    }

                    // SET MEAL 
                    xml_2 = @"
                      <property name=""PaymentMap"">
                        <dictionary key-type=""string"" value-type=""string"">
                          <entry key=""101"" value=""TTicketRestaurant"" />
                          <entry key=""102"" value=""TBluticket"" />
                          <entry key=""103"" value=""TSodexhoPass"" />
                          <entry key=""104"" value=""TPellegriniCard"" />
                          <entry key=""105"" value=""TDay"" />
                        </dictionary>
                      </property>
                        ";
                    newElement = XElement.Parse(xml_2);

                    foreach (var el in newElement.DescendantsAndSelf())
                        el.Name = aw + el.Name.LocalName;


                    var ymap3 = target.Elements().Where(obj => (string)obj.Attribute("name") == "AMoneyBPE");
                    if (ymap3.Count() == 1)
                    {
                        var test3 = ymap3.ElementAt(0)
                                .Elements().Where(obj => (string)obj.Attribute("name") == "PaymentMap");

                        Console.Write("  |- verify action PaymentMap AMoneyBPE...");
                        if (test3.Count() == 0)
                        {
                            ymap3.ElementAt(0).Add(newElement);
                            Log.WriteLog("verify action PaymentMap AMoneyBPE- OK");
                            Console.Write(" DONE" + Environment.NewLine);
                            hasChanged = true;
                        }
                        else
                        {
                            test3.ElementAt(0).Remove();
                            Log.WriteLog("Remove PaymentMap AMoneyBPE- OK");
                            Console.Write(" REMOVE,");

                            ymap3.ElementAt(0)
                                .Add(newElement);
                            Log.WriteLog("re Add PaymentMap - OK");
                            Console.Write(" ADD,");

                            Console.Write(" DONE" + Environment.NewLine);

                            hasChanged = true;
                            Log.WriteLog(" replacing action PaymentMap - OK");
                            Console.Write(" replacing action PaymentMap " + Environment.NewLine);
                        }
                    }


                    if (hasChanged) target.Save(fileName + fileCopy);
                }



                // ENGINE CONFIGURATION
                fileName = pathFile;
                fileCopy = "engineConfiguration.config";
                hasChanged = false;

                if (File.Exists(fileName + fileCopy))
                {
                    Console.WriteLine("");
                    Console.WriteLine(" [+] Aggiorno engineConfiguration.config");
                    // eseguo il backup del file prima di apportare cambiamenti
                    BackUpConfiguration(fileName, "1.2.0.18", fileCopy);

                    XDocument doc = XDocument.Load(fileName + fileCopy);
                    XElement target = XElement.Parse(doc.ToString());

                    // cerco il default namespace per utilizzarlo nell'inserimento di un nuovo metodo
                    // se non faccio questo non è possibile inserire report contenenti quel tag
                    XNamespace aw = target.GetDefaultNamespace();


                    // ClientReport 
                    XElement newElement = new XElement("validation-pattern", new XCData(@"^((Only|Ever|None)\[preview\])?(\d*\[copies\])?((X|Z)\[reporttype\])?(\w+\[eftpos\])*(((EFTPos|UserReport|WorkstationReport|FiscalTotals|(\w*)CashLogyReport|(\w*)CashLogyCharged|(\w*)GloryReport|(\w*)?GloryCharged|GunneboReport|UserSimplyReport|WorkstationSimplyReport)?\[codereport\])*|(\w*))(\[clientreport\])$"));

                    var ymap3 = target.Elements().ElementAt(2).Elements()
                        .Where(obj => (string)obj.Attribute("name") == "clientreport" & (string)obj.Attribute("action-name") == "ClientReport");

                    Console.Write("  |- Update ClientReport validation-pattern ...");

                    if (ymap3.Count() == 1)
                    {

                        if (!ymap3.ElementAt(0).Element("validation-pattern").Value.Equals(newElement.Value))
                        {
                            ymap3.ElementAt(0).Element("validation-pattern").Remove();
                            Log.WriteLog("Remove ClientReport/validation-pattern - OK");
                            Console.Write(" REMOVE,");

                            ymap3.ElementAt(0).AddFirst(newElement);
                            Log.WriteLog("Add ClientReport/validation-pattern - OK");
                            Console.Write(" ADD,");

                            Console.Write(" DONE" + Environment.NewLine);

                            hasChanged = true;
                        }
                        else
                            Console.Write(" NO CHANGE REQUIRED" + Environment.NewLine);

                    }
                    else
                        Console.Write(" NO ClientReport WAS FOUND" + Environment.NewLine);



                    // CashCharger VERSIONE 01
                    newElement = new XElement("validation-pattern", new XCData(@"^([0-9]{1}\[notetransfer\]|\[amountdue\]\w*|\[amountduedeposit\]\w*|\[amountduedrawing\]\w*|\[change\]\w*|\[regret\]\w*|\[regretall\]\w*|\[reset\]\w*|\d*\[payment\]\w*|[0-9]{1}\[unlock\]\w*|\[status\]\w*|\[reboot\]\w*|\[opencover\]\w*|\[cashin\]\w*|\[resetcoins\]\w*)(\[cashcharger\])$"));

                    var ymap4 = target.Elements().ElementAt(2).Elements()
                        .Where(obj => (string)obj.Attribute("name") == "cashcharger" & (string)obj.Attribute("action-name") == "CashCharger" & obj.Descendants("state").Count() == 2);
                    Console.Write("  |- Update CashCharger validation-pattern ...");


                    if (ymap4.Count() == 1)
                    {
                        if (!ymap4.ElementAt(0).Element("validation-pattern").Value.Equals(newElement.Value))
                        {
                            ymap4.ElementAt(0).Element("validation-pattern").Remove();
                            Log.WriteLog("Remove CashCharger/validation-pattern - OK");
                            Console.Write(" REMOVE,");

                            ymap4.ElementAt(0).AddFirst(newElement);
                            Log.WriteLog("Add CashCharger/validation-pattern - OK");
                            Console.Write(" ADD,");

                            Console.Write(" DONE" + Environment.NewLine);

                            hasChanged = true;
                        }
                        else
                            Console.Write(" NO CHANGE REQUIRED" + Environment.NewLine);
                    }
                    else
                        Console.Write(" NO CashCharger WAS FOUND" + Environment.NewLine);

                    // CashCharger VERSIONE 02
                    newElement = new XElement("validation-pattern", new XCData(@"^([0-9]{1}\[notetransfer\]|\[amountdue\]\w*|\[amountduedeposit\]\w*|\[amountduedrawing\]\w*|\[change\]\w*|\[regret\]\w*|\[regretall\]\w*|\[reset\]\w*|((\d*\[X\])|(\d*\[payment\]))\w*|[0-9]{1}\[unlock\]\w*|\[status\]\w*|\[reboot\]\w*|\[startreplenishment\]\w*|\[endreplenishment\]\w*|\[opencover\]\w*|\[cashin\]\w*|\[resetcoins\]\w*)(\[cashcharger\])$"));

                    ymap4 = target.Elements().ElementAt(2).Elements()
                        .Where(obj => (string)obj.Attribute("name") == "cashcharger" & (string)obj.Attribute("action-name") == "CashCharger" & obj.Descendants("state").Count() == 3);
                    Console.Write("  |- Update CashCharger validation-pattern ...");


                    if (ymap4.Count() == 1)
                    {
                        if (!ymap4.ElementAt(0).Element("validation-pattern").Value.Equals(newElement.Value))
                        {
                            ymap4.ElementAt(0).Element("validation-pattern").Remove();
                            Log.WriteLog("Remove CashCharger/validation-pattern - OK");
                            Console.Write(" REMOVE,");

                            ymap4.ElementAt(0).AddFirst(newElement);
                            Log.WriteLog("Add CashCharger/validation-pattern - OK");
                            Console.Write(" ADD,");

                            Console.Write(" DONE" + Environment.NewLine);

                            hasChanged = true;
                        }
                        else
                            Console.Write(" NO CHANGE REQUIRED" + Environment.NewLine);
                    }
                    else
                        Console.Write(" NO CashCharger WAS FOUND" + Environment.NewLine);


                    // PROCEDURA CONTROLLO PARAMETRIZZAZIONE ENGINE FISCAL CLEAR - CESPITE
                    // PRINT PAYMENT REPORT

                    // add to Fiscal clear - Print Payment Report

                    var ss1 = @"
        <property>
          <name>PrintPaymentReport</name>
          <value>#{Fiscal_Clear.PrintPaymentReport}</value>
        </property>
";
                    XElement newElement1 = XElement.Parse(ss1);

                    var test11 =
                        target.Elements().ElementAt(1).Elements().Where(obj => (string)obj.Attribute("name") == "Fiscal_Clear");
                    Console.Write("  |- Update Fiscal_Clear Action ...");

                    if (test11.Count() == 1)
                    {
                        var test22 = test11.Elements().Where(obj => obj.Name == "properties");
                        if (test22.Count() == 0)
                        {
                            XElement copperNodes = XElement.Parse("<properties></properties>");
                            copperNodes.Add(newElement1);

                            test11.Elements().ElementAt(0).AddBeforeSelf(copperNodes);
                            Log.WriteLog("Update FC_PrintPaymentReport Action - OK");
                            Console.Write(" DONE" + Environment.NewLine);
                            hasChanged = true;
                        }
                        else
                        {
                            bool flagControl = false;
                            XElement lastElement = null;
                            foreach (XElement el in test22.DescendantsAndSelf("property"))
                            {
                                lastElement = el;
                                if (el.Element("name").Value.Contains("PrintPaymentReport")) { flagControl = true; }
                            }
                            if (!flagControl)
                            {
                                if (lastElement != null)
                                {
                                    lastElement.AddAfterSelf(newElement1);
                                }
                                else
                                {
                                    test22.Single().Add(newElement1);
                                }
                                Log.WriteLog("Update FC_PrintPaymentReport Action - OK");
                                Console.Write(" DONE" + Environment.NewLine);
                                hasChanged = true;
                            }
                            else
                                Console.Write(" NO CHANGE REQUIRED" + Environment.NewLine);


                        }

                    }
                    else
                        Console.Write(" NO FC_PrintPaymentReport WAS FOUND" + Environment.NewLine);


                    // CASH PAYMENT CODE

                    var ssx = @"
                        <property>
                            <name>CashPaymentCode</name>
                            <value>1</value>
                        </property>
                    ";
                    newElement1 = XElement.Parse(ssx);

                    var test44 =
                        target.Elements().ElementAt(1).Elements().Where(obj => (string)obj.Attribute("name") == "Payment_Code");
                    Console.Write("  |- Update Payment_Code Action ...");

                    if (test44.Count() == 1)
                    {

                        var test55 = test44.Elements().Where(obj => obj.Name == "properties");
                        if (test55.Count() == 0)
                        {
                            XElement copperNodes = XElement.Parse("<properties></properties>");
                            copperNodes.Add(newElement1);

                            test44.Elements().ElementAt(0).AddBeforeSelf(copperNodes);
                            Log.WriteLog("Update PaymentCodeAction Action - OK");
                            Console.Write(" DONE" + Environment.NewLine);
                            hasChanged = true;
                        }
                        else
                        {

                            bool flagControl = false;
                            XElement lastElement = null;
                            foreach (XElement el in test55.DescendantsAndSelf("property"))
                            {
                                lastElement = el;
                                if (el.Element("name").Value.Contains("CashPaymentCode")) { flagControl = true; }
                            }
                            if (!flagControl)
                            {
                                if (lastElement != null)
                                {
                                    lastElement.AddAfterSelf(newElement1);
                                }
                                else
                                {
                                    test55.Single().Add(newElement1);
                                }
                                Log.WriteLog("Update Payment_Code Action - OK");
                                Console.Write(" DONE" + Environment.NewLine);
                                hasChanged = true;
                            }
                            else
                                Console.Write(" NO CHANGE REQUIRED" + Environment.NewLine);
                        }

                    }
                    else
                        Console.Write(" NO Payment_Code WAS FOUND" + Environment.NewLine);




                    if (hasChanged) target.Save(fileName + fileCopy);
                }

                // PROCEDURA CONTROLLO PARAMETRIZZAZIONE DISPATCHER


                // dispatcher.config
                fileName = pathFile;
                fileCopy = "dispatcher.config";
                hasChanged = false;

                if (File.Exists(fileName + fileCopy))
                {
                    Console.WriteLine("");
                    Console.WriteLine(" [+] Aggiorno dispatcher.config");
                    // eseguo il backup del file prima di apportare cambiamenti
                    BackUpConfiguration(fileName, "1.2.0.18", fileCopy);

                    XDocument doc = XDocument.Load(fileName + fileCopy);
                    XElement target = XElement.Parse(doc.ToString());

                    // cerco il default namespace per utilizzarlo nell'inserimento di un nuovo metodo
                    // se non faccio questo non è possibile inserire report contenenti quel tag
                    XNamespace aw = target.GetDefaultNamespace();

                    var document1 = target.Elements()
                            .Where(obj => (string)obj.Attribute("name") == "DocumentShipper");


                    Console.Write("  |- Add value Aborted ...");

                    if (document1.Count() == 1)
                    {
                        var document2 = document1.ElementAt(0).Elements()
                                .Where(obj => (string)obj.Attribute("name") == "DocumentNotToDispatch");

                        if (document2.Count() == 1)
                        {
                            var document3 = document2.ElementAt(0).Elements().ElementAt(0).Elements().Where(obj => obj.Value.Equals("Aborted"));
                            if (document3.Count() == 1)
                            {

                                document3.ElementAt(0).Remove();

                                Log.WriteLog("Remove value Aborted - OK");
                                Console.Write(" DONE" + Environment.NewLine);
                                hasChanged = true;
                            }
                            else
                                Console.Write(" NO CHANGE REQUIRED" + Environment.NewLine);

                        }
                        else
                            Console.Write(" NO DocumentNotToDispatch WAS FOUND" + Environment.NewLine);

                    }
                    else
                        Console.Write(" NO DocumentShipper WAS FOUND" + Environment.NewLine);


                    if (hasChanged) target.Save(fileName + fileCopy);


                }


                // PROCEDURA CONTROLLO PARAMETRIZZAZIONE CLIENT CONFIGURATION
                fileName = pathFile;
                fileCopy = "clientConfiguration.config";
                hasChanged = false;

                if (File.Exists(fileName + fileCopy))
                {
                    Console.WriteLine("");
                    Console.WriteLine(" [+] Aggiorno clientConfiguration.config");
                    // eseguo il backup del file prima di apportare cambiamenti
                    BackUpConfiguration(fileName, "1.2.0.18", fileCopy);

                    XDocument doc = XDocument.Load(fileName + fileCopy);
                    XElement target = XElement.Parse(doc.ToString());

                    // cerco il default namespace per utilizzarlo nell'inserimento di un nuovo metodo
                    // se non faccio questo non è possibile inserire report contenenti quel tag
                    XNamespace aw = target.GetDefaultNamespace();

                    XElement newElement1 = new XElement("add"
                        , new XAttribute("key", "Fiscal_Clear.PrintPaymentReport")
                        , new XAttribute("value", "None")
                        );

                    var test11 = target.Elements().Where(obj => (string)obj.Attribute("key") == "Fiscal_Clear.PrintPaymentReport");
                    Console.Write("  |- Add key Fiscal_Clear.PrintPaymentReport ...");

                    if (test11.Count() == 0)
                    {

                        XElement lastElement = null;
                        foreach (XElement el in target.Elements())
                        {
                            if ((string)el.Attribute("key") == "Fiscal_Clear.PrintDepartmentReport")
                            {
                                lastElement = el;
                                break;
                            }
                        }

                        if (lastElement != null)
                        {
                            lastElement.AddAfterSelf(newElement1);
                        }
                        else
                        {
                            target.Add(newElement1);
                        }
                        Log.WriteLog("Add key Fiscal_Clear.PrintPaymentReport - OK");
                        Console.Write(" DONE" + Environment.NewLine);
                        hasChanged = true;
                    }

                    if (hasChanged) target.Save(fileName + fileCopy);


                }


                // PROCEDURA CONTROLLO PARAMETRIZZAZIONE SERVICES
                fileName = pathFile;
                fileCopy = "services.config";
                hasChanged = false;

                if (File.Exists(fileName + fileCopy))
                {
                    Console.WriteLine("");
                    Console.WriteLine(" [+] Aggiorno services.config");
                    // eseguo il backup del file prima di apportare cambiamenti
                    BackUpConfiguration(fileName, "1.2.0.18", fileCopy);

                    XDocument doc = XDocument.Load(fileName + fileCopy);
                    XElement target = XElement.Parse(doc.ToString());

                    // cerco il default namespace per utilizzarlo nell'inserimento di un nuovo metodo
                    // se non faccio questo non è possibile inserire report contenenti quel tag
                    XNamespace aw = target.GetDefaultNamespace();

                    XElement newElement1 = new XElement(aw + "entry"
                        , new XAttribute("key", "PromoShopProgressiveNumber")
                        , new XAttribute("value-ref", "FSCounterDAO")
                        );

                    var document1 = target.Elements().Where(obj => (string)obj.Attribute("name") == "CounterService");


                    Console.Write("  |- Add entry PromoShopProgressiveNumber ...");

                    if (document1.Count() == 1)
                    {
                        var document2 = document1.ElementAt(0).Elements().Where(obj => (string)obj.Attribute("name") == "DaoTable");
                        if (document2.Count() == 1)
                        {
                            var document3 = document2.ElementAt(0).Elements().ElementAt(0).Elements().Where(obj => (string)obj.Attribute("key") == "PromoShopProgressiveNumber");

                            if (document3.Count() == 0)
                            {


                                document2.ElementAt(0).Elements().ElementAt(0).Add(newElement1);
                                Log.WriteLog("Add entry PromoShopProgressiveNumber - OK");
                                Console.Write(" DONE" + Environment.NewLine);
                                hasChanged = true;
                            }
                            else
                                Console.Write(" NO CHANGE REQUIRED" + Environment.NewLine);
                        }
                        else
                            Console.Write(" NO DaoTable WAS FOUND" + Environment.NewLine);

                    }
                    else
                        Console.Write(" NO CounterService WAS FOUND" + Environment.NewLine);


                    if (hasChanged) target.Save(fileName + fileCopy);


                }



            }
            catch (Exception exc)
            {
                Log.WriteLog(exc);
                throw exc;
            }

        }


    }

}
