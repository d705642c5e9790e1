using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using System.IO;
using System.Reflection;

namespace Orange.UpdateConfiguration
{
    public partial class ConfigController
    {

        public void UpdateConfigurationFiles_1_2_0_19_to_1_2_0_20()
        {
            String path;
            String filename;
            Boolean changes;

            try
            {
                Console.WriteLine("UpdateConfigurationFiles_1_2_0_19_to_1_2_0_20()");
                Log.WriteLog("UpdateConfigurationFiles_1_2_0_19_to_1_2_0_20()");


                /* Folder che contiene l'eseguibile */
                path = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location) + @"\";

                path = path;
                filename = "engine.config";
                changes = false;
                if (File.Exists(path + filename))
                {
                    /* Engine Configuration */
                    Console.WriteLine("");
                    Console.WriteLine(" [+] Aggiorno BuonoChiaro in engine.config");

                    BackUpConfiguration(path, "1.2.0.19", filename);

                    XDocument Doc = XDocument.Load(path + filename);
                    XElement root = XElement.Parse(Doc.ToString());
                    XNamespace ns = root.GetDefaultNamespace();

                    string XmlAggiunta = @"<property name=""PaymentMap"">
	                        <dictionary key-type=""string"" value-type=""string"">
	                                <entry key=""001"" value=""TBPDTicketRestaurant""/>
	                                <entry key=""002"" value=""TBPDDay""/>
	                                <entry key=""003"" value=""TBPDSodexhoPass""/>
	                                <entry key=""004"" value=""TBPDPellegriniCard""/>
	                                <entry key=""007"" value=""TBPDBluticket""/>
	                                <entry key=""008"" value=""TBPDJakala""/>
	                                <entry key=""009"" value=""TBPDMIGLunch""/>
	                        </dictionary>
                        </property>
                        ";

                    XElement newelem = XElement.Parse(XmlAggiunta);
                    foreach (var el in newelem.DescendantsAndSelf())
                    {
                        // se il prefisso del nodo è ''
                        // aggiungi namespace al nome del nodo
                        el.Name = ns + el.Name.LocalName;
                    }

                    var test = root.Elements().Where(obj => (string)obj.Attribute("name") == "TM.BuonoChiaro");
                    /* il nodo ha valore uno*/
                    if (test.Count() == 1)
                    {
                        var action_props = test.ElementAt(0).Elements().Where(obj => (string)obj.Attribute("name") == "PaymentMap");
                        /* verifico ci sia il nodo PaymentMap */
                        Console.Write("  |- verify action PaymentMap ...");
                        if (action_props.Count() == 0)
                        {
                            /* aggiungo il nodo XmlAggiunta all'action */
                            // mancavano le properties nell'action
                            test.ElementAt(0).Add(newelem);

                            Log.WriteLog("verify action PaymentMap - OK");

                            Console.Write(" DONE" + Environment.NewLine);

                            changes = true;
                        }
                        else
                        {

                            action_props.ElementAt(0).Remove();
                            Log.WriteLog("Remove PaymentMap - OK");
                            Console.Write(" REMOVE,");
                            test.ElementAt(0).Add(newelem);
                            Log.WriteLog("re Add PaymentMap - OK");
                            Console.Write(" ADD,");
                            Console.Write(" DONE" + Environment.NewLine);

                            changes = true;
                            Log.WriteLog(" replacing action PaymentMap - OK");
                            Console.Write(" replacing action PaymentMap " + Environment.NewLine);
                        }
                    }

                    XmlAggiunta = @"
                        <property name=""PaymentTypeCode"" value=""71""/>
                        ";

                    XElement newelem1 = XElement.Parse(XmlAggiunta);

                    foreach (var el in newelem1.DescendantsAndSelf())
                    {
                        // se il prefisso del nodo è ''
                        // aggiungi namespace al nome del nodo
                        el.Name = ns + el.Name.LocalName;
                    }
                    test = root.Elements().Where(obj => (string)obj.Attribute("name") == "TM.BuonoChiaro");
                    /* il nodo ha valore uno*/
                    if (test.Count() == 1)
                    {
                        var action_props = test.ElementAt(0).Elements().Where(obj => (string)obj.Attribute("name") == "PaymentTypeCode");
                        /* verifico ci sia il nodo PaymentTypeCode */
                        Console.Write("  |- verify PaymentTypeCode ...");
                        if (action_props.Count() == 0)
                        {
                            /* aggiungo il nodo XmlAggiunta all'action */
                            // mancavano le properties nell'action
                            test.ElementAt(0).Add(newelem1);

                            Log.WriteLog("verify PaymentTypeCode - OK");

                            Console.Write(" DONE" + Environment.NewLine);

                            changes = true;
                        }
                        else
                        {

                            action_props.ElementAt(0).Remove();
                            Log.WriteLog("Remove PaymentTypeCode - OK");
                            Console.Write(" REMOVE,");
                            test.ElementAt(0).Add(newelem1);
                            Log.WriteLog("re Add PaymentTypeCode - OK");
                            Console.Write(" ADD,");
                            Console.Write(" DONE" + Environment.NewLine);

                            changes = true;
                            Log.WriteLog(" replacing action PaymentTypeCode - OK");
                            Console.Write(" replacing action PaymentTypeCode " + Environment.NewLine);
                        }
                    }

                    XmlAggiunta = @"
                        <property name=""PaymentDefault"" value=""71""/>
                        ";

                    XElement newelem2 = XElement.Parse(XmlAggiunta);

                    foreach (var el in newelem2.DescendantsAndSelf())
                    {
                        // se il prefisso del nodo è ''
                        // aggiungi namespace al nome del nodo
                        el.Name = ns + el.Name.LocalName;
                    }
                    test = root.Elements().Where(obj => (string)obj.Attribute("name") == "TM.BuonoChiaro");
                    /* il nodo ha valore uno*/
                    if (test.Count() == 1)
                    {
                        var action_props = test.ElementAt(0).Elements().Where(obj => (string)obj.Attribute("name") == "PaymentDefault");
                        /* verifico ci sia il nodo PaymentDefault */
                        Console.Write("  |- verify PaymentDefault ...");
                        if (action_props.Count() == 0)
                        {
                            /* aggiungo il nodo XmlAggiunta all'action */
                            // mancavano le properties nell'action
                            test.ElementAt(0).Add(newelem2);

                            Log.WriteLog("verify PaymentDefault - OK");

                            Console.Write(" DONE" + Environment.NewLine);

                            changes = true;
                        }
                        else
                        {

                            action_props.ElementAt(0).Remove();
                            Log.WriteLog("Remove PaymentDefault - OK");
                            Console.Write(" REMOVE,");
                            test.ElementAt(0).Add(newelem2);
                            Log.WriteLog("re Add PaymentDefault - OK");
                            Console.Write(" ADD,");
                            Console.Write(" DONE" + Environment.NewLine);

                            changes = true;
                            Log.WriteLog(" replacing action PaymentDefault - OK");
                            Console.Write(" replacing action PaymentDefault " + Environment.NewLine);
                        }
                    }

                    XmlAggiunta = @"
                         <property name=""PaymentMap"">
	                        <dictionary key-type=""string"" value-type=""string"">
	                                <entry key=""001"" value=""TBPETicketRestaurant""/>
	                                <entry key=""002"" value=""TBPEDay""/>
	                                <entry key=""003"" value=""TBPESodexhoPass""/>
	                                <entry key=""004"" value=""TBPEPellegriniCard""/>
	                                <entry key=""007"" value=""TBPEBluticket""/>
	                                <entry key=""008"" value=""TBPEJakala""/>
	                                <entry key=""009"" value=""TBPEMIGLunch""/>
	                        </dictionary>
                        </property>
                        ";

                    newelem = XElement.Parse(XmlAggiunta);
                    foreach (var el in newelem.DescendantsAndSelf())
                    {
                        // se il prefisso del nodo è ''
                        // aggiungi namespace al nome del nodo
                        el.Name = ns + el.Name.LocalName;
                    }

                    var test1 = root.Elements().Where(obj => (string)obj.Attribute("name") == "BuonoPastoElettronico");
                    /* il nodo ha valore uno*/
                    if (test1.Count() == 1)
                    {
                        var action_props = test1.ElementAt(0).Elements().Where(obj => (string)obj.Attribute("name") == "PaymentMap");
                        /* verifico ci sia il nodo PaymentMap */
                        Console.Write("  |- verify action PaymentMap ...");
                        if (action_props.Count() == 0)
                        {
                            /* aggiungo il nodo XmlAggiunta all'action */
                            // mancavano le properties nell'action
                            test1.ElementAt(0).Add(newelem);

                            Log.WriteLog("verify action PaymentMap - OK");

                            Console.Write(" DONE" + Environment.NewLine);

                            changes = true;
                        }
                        else
                        {

                            action_props.ElementAt(0).Remove();
                            Log.WriteLog("Remove PaymentMap - OK");
                            Console.Write(" REMOVE,");
                            test1.ElementAt(0).Add(newelem);
                            Log.WriteLog("re Add PaymentMap - OK");
                            Console.Write(" ADD,");
                            Console.Write(" DONE" + Environment.NewLine);

                            changes = true;
                            Log.WriteLog(" replacing action PaymentMap - OK");
                            Console.Write(" replacing action PaymentMap " + Environment.NewLine);
                        }
                    }

                    XmlAggiunta = @"
                        <property name=""PaymentTypeCode"" value=""72""/>
                        ";

                    XElement newelem3 = XElement.Parse(XmlAggiunta);

                    foreach (var el in newelem3.DescendantsAndSelf())
                    {
                        // se il prefisso del nodo è ''
                        // aggiungi namespace al nome del nodo
                        el.Name = ns + el.Name.LocalName;
                    }
                    test = root.Elements().Where(obj => (string)obj.Attribute("name") == "BuonoPastoElettronico");
                    /* il nodo ha valore uno*/
                    if (test.Count() == 1)
                    {
                        var action_props = test.ElementAt(0).Elements().Where(obj => (string)obj.Attribute("name") == "PaymentTypeCode");
                        /* verifico ci sia il nodo PaymentTypeCode */
                        Console.Write("  |- verify PaymentTypeCode ...");
                        if (action_props.Count() == 0)
                        {
                            /* aggiungo il nodo XmlAggiunta all'action */
                            // mancavano le properties nell'action
                            test.ElementAt(0).Add(newelem3);

                            Log.WriteLog("verify PaymentTypeCode - OK");

                            Console.Write(" DONE" + Environment.NewLine);

                            changes = true;
                        }
                        else
                        {

                            action_props.ElementAt(0).Remove();
                            Log.WriteLog("Remove PaymentTypeCode - OK");
                            Console.Write(" REMOVE,");
                            test.ElementAt(0).Add(newelem3);
                            Log.WriteLog("re Add PaymentTypeCode - OK");
                            Console.Write(" ADD,");
                            Console.Write(" DONE" + Environment.NewLine);

                            changes = true;
                            Log.WriteLog(" replacing action PaymentTypeCode - OK");
                            Console.Write(" replacing action PaymentTypeCode " + Environment.NewLine);
                        }
                    }

                    XmlAggiunta = @"
                        <property name=""PaymentDefault"" value=""72""/>
                        ";

                    XElement newelem4 = XElement.Parse(XmlAggiunta);

                    foreach (var el in newelem4.DescendantsAndSelf())
                    {
                        // se il prefisso del nodo è ''
                        // aggiungi namespace al nome del nodo
                        el.Name = ns + el.Name.LocalName;
                    }
                    test = root.Elements().Where(obj => (string)obj.Attribute("name") == "BuonoPastoElettronico");
                    /* il nodo ha valore uno*/
                    if (test.Count() == 1)
                    {
                        var action_props = test.ElementAt(0).Elements().Where(obj => (string)obj.Attribute("name") == "PaymentDefault");
                        /* verifico ci sia il nodo PaymentDefault */
                        Console.Write("  |- verify PaymentDefault ...");
                        if (action_props.Count() == 0)
                        {
                            /* aggiungo il nodo XmlAggiunta all'action */
                            // mancavano le properties nell'action
                            test.ElementAt(0).Add(newelem4);

                            Log.WriteLog("verify PaymentDefault - OK");

                            Console.Write(" DONE" + Environment.NewLine);

                            changes = true;
                        }
                        else
                        {

                            action_props.ElementAt(0).Remove();
                            Log.WriteLog("Remove PaymentDefault - OK");
                            Console.Write(" REMOVE,");
                            test.ElementAt(0).Add(newelem4);
                            Log.WriteLog("re Add PaymentDefault - OK");
                            Console.Write(" ADD,");
                            Console.Write(" DONE" + Environment.NewLine);

                            changes = true;
                            Log.WriteLog(" replacing action PaymentDefault - OK");
                            Console.Write(" replacing action PaymentDefault " + Environment.NewLine);
                        }
                    }

                    XmlAggiunta = @"
                      <property name=""PaymentMap"">
                        <dictionary key-type=""string"" value-type=""string"">
                          <entry key=""101"" value=""TBPETicketRestaurant"" />
                          <entry key=""102"" value=""TBPEBluticket"" />
                          <entry key=""103"" value=""TBPESodexhoPass"" />
                          <entry key=""104"" value=""TBPEPellegriniCard"" />
                          <entry key=""105"" value=""TBPEDay"" />
                        </dictionary>
                      </property>
                        ";

                    newelem = XElement.Parse(XmlAggiunta);
                    foreach (var el in newelem.DescendantsAndSelf())
                    {
                        // se il prefisso del nodo è ''
                        // aggiungi namespace al nome del nodo
                        el.Name = ns + el.Name.LocalName;
                    }

                    test1 = root.Elements().Where(obj => (string)obj.Attribute("name") == "AMoneyBPE");
                    /* il nodo ha valore uno*/
                    if (test1.Count() == 1)
                    {
                        var action_props = test1.ElementAt(0).Elements().Where(obj => (string)obj.Attribute("name") == "PaymentMap");
                        /* verifico ci sia il nodo PaymentMap */
                        Console.Write("  |- verify action PaymentMap AMoneyBPE...");
                        if (action_props.Count() == 0)
                        {
                            /* aggiungo il nodo XmlAggiunta all'action */
                            // mancavano le properties nell'action
                            test1.ElementAt(0).Add(newelem);

                            Log.WriteLog("verify action PaymentMap AMoneyBPE- OK");

                            Console.Write(" DONE" + Environment.NewLine);

                            changes = true;
                        }
                        else
                        {

                            action_props.ElementAt(0).Remove();
                            Log.WriteLog("Remove PaymentMap AMoneyBPE- OK");
                            Console.Write(" REMOVE,");
                            test1.ElementAt(0).Add(newelem);
                            Log.WriteLog("re Add PaymentMap - OK");
                            Console.Write(" ADD,");
                            Console.Write(" DONE" + Environment.NewLine);

                            changes = true;
                            Log.WriteLog(" replacing action PaymentMap - OK");
                            Console.Write(" replacing action PaymentMap " + Environment.NewLine);
                        }
                    }

                    XmlAggiunta = @"
                        <property name=""PaymentTypeCode"" value=""72""/>
                        ";

                    XElement newelem5 = XElement.Parse(XmlAggiunta);

                    foreach (var el in newelem5.DescendantsAndSelf())
                    {
                        // se il prefisso del nodo è ''
                        // aggiungi namespace al nome del nodo
                        el.Name = ns + el.Name.LocalName;
                    }
                    test = root.Elements().Where(obj => (string)obj.Attribute("name") == "AMoneyBPE");
                    /* il nodo ha valore uno*/
                    if (test.Count() == 1)
                    {
                        var action_props = test.ElementAt(0).Elements().Where(obj => (string)obj.Attribute("name") == "PaymentTypeCode");
                        /* verifico ci sia il nodo PaymentTypeCode */
                        Console.Write("  |- verify PaymentTypeCode ...");
                        if (action_props.Count() == 0)
                        {
                            /* aggiungo il nodo XmlAggiunta all'action */
                            // mancavano le properties nell'action
                            test.ElementAt(0).Add(newelem5);

                            Log.WriteLog("verify PaymentTypeCode - OK");

                            Console.Write(" DONE" + Environment.NewLine);

                            changes = true;
                        }
                        else
                        {

                            action_props.ElementAt(0).Remove();
                            Log.WriteLog("Remove PaymentTypeCode - OK");
                            Console.Write(" REMOVE,");
                            test.ElementAt(0).Add(newelem5);
                            Log.WriteLog("re Add PaymentTypeCode - OK");
                            Console.Write(" ADD,");
                            Console.Write(" DONE" + Environment.NewLine);

                            changes = true;
                            Log.WriteLog(" replacing action PaymentTypeCode - OK");
                            Console.Write(" replacing action PaymentTypeCode " + Environment.NewLine);
                        }
                    }

                    XmlAggiunta = @"
                        <property name=""PaymentDefault"" value=""72""/>
                        ";

                    XElement newelem6 = XElement.Parse(XmlAggiunta);

                    foreach (var el in newelem6.DescendantsAndSelf())
                    {
                        // se il prefisso del nodo è ''
                        // aggiungi namespace al nome del nodo
                        el.Name = ns + el.Name.LocalName;
                    }
                    test = root.Elements().Where(obj => (string)obj.Attribute("name") == "AMoneyBPE");
                    /* il nodo ha valore uno*/
                    if (test.Count() == 1)
                    {
                        var action_props = test.ElementAt(0).Elements().Where(obj => (string)obj.Attribute("name") == "PaymentDefault");
                        /* verifico ci sia il nodo PaymentDefault */
                        Console.Write("  |- verify PaymentDefault ...");
                        if (action_props.Count() == 0)
                        {
                            /* aggiungo il nodo XmlAggiunta all'action */
                            // mancavano le properties nell'action
                            test.ElementAt(0).Add(newelem6);

                            Log.WriteLog("verify PaymentDefault - OK");

                            Console.Write(" DONE" + Environment.NewLine);

                            changes = true;
                        }
                        else
                        {

                            action_props.ElementAt(0).Remove();
                            Log.WriteLog("Remove PaymentDefault - OK");
                            Console.Write(" REMOVE,");
                            test.ElementAt(0).Add(newelem6);
                            Log.WriteLog("re Add PaymentDefault - OK");
                            Console.Write(" ADD,");
                            Console.Write(" DONE" + Environment.NewLine);

                            changes = true;
                            Log.WriteLog(" replacing action PaymentDefault - OK");
                            Console.Write(" replacing action PaymentDefault " + Environment.NewLine);
                        }
                    }

                    /* Salvo... */
                    if (changes)
                    {
                        root.Save(path + filename);
                    }
                } /* File exists */

                path = path;
                filename = "engineConfiguration.config";
                changes = false;
                if (File.Exists(path + filename))
                {

                    ////////////////////////////////////////////////////
                    /// Engine Configuration
                    ////////////////////////////////////////////////////
                    Console.WriteLine("");
                    Console.WriteLine(" [+] Aggiorno engineConfiguration.config");

                    /* Backup engineConfiguration */
                    BackUpConfiguration(path, "1.2.0.19", filename);

                    XDocument Doc = XDocument.Load(path + filename);
                    XElement root = XElement.Parse(Doc.ToString());
                    XNamespace ns = root.GetDefaultNamespace();

                    XElement validation_p_CC = new XElement("validation-pattern", new XCData(@"^((Only|Ever|None)\[preview\])?(\d*\[copies\])?((X|Z)\[reporttype\])?(\w+\[eftpos\])*(((EFTPos|UserReport|WorkstationReport|FiscalTotals|(\w*)CashLogyReport|(\w*)CashLogyCharged|(\w*)GloryReport|(\w*)?GloryCharged|GunneboReport|UserSimplyReport|WorkstationSimplyReport)?\[codereport\])*|(\w*))(\[clientreport\])$"));
                    /* Esiste item */
                    var item = (root.Elements().ElementAt(2).Elements().Where(obj => (string)obj.Attribute("name") == "clientreport"
                        & (string)obj.Attribute("action-name") == "ClientReport"));

                    Console.Write("  |- Update ClientReport validation-pattern ...");
                    if (item.Count() == 1)
                    {
                        if (!item.ElementAt(0).Element("validation-pattern").Value.Equals(validation_p_CC.Value))
                        {
                            item.ElementAt(0).Element("validation-pattern").Remove();
                            Log.WriteLog("Remove ClientReport/validation-pattern - OK");
                            Console.Write(" REMOVE,");

                            item.ElementAt(0).AddFirst(validation_p_CC);
                            Log.WriteLog("Add ClientReport/validation-pattern - OK");
                            Console.Write(" ADD,");

                            Console.Write(" DONE" + Environment.NewLine);
                            changes = true;
                        }
                        else
                        {
                            Console.Write(" NO CHANGE REQUIRED" + Environment.NewLine);
                        }
                    } else
                    {
                        Console.Write(" NO ClientReport WAS FOUND" + Environment.NewLine);
                    }



                    validation_p_CC = new XElement("validation-pattern", new XCData(@"^([0-9]{1}\[notetransfer\]|\[amountdue\]\w*|\[amountduedeposit\]\w*|\[amountduedrawing\]\w*|\[change\]\w*|\[regret\]\w*|\[regretall\]\w*|\[reset\]\w*|\d*\[payment\]\w*|[0-9]{1}\[unlock\]\w*|\[status\]\w*|\[reboot\]\w*|\[opencover\]\w*|\[cashin\]\w*|\[resetcoins\]\w*)(\[cashcharger\])$"));
                    /* Esiste item */
                    item = (root.Elements().ElementAt(2).Elements().Where(obj => (string)obj.Attribute("name") == "cashcharger"
                        & (string)obj.Attribute("action-name") == "CashCharger"
                        & obj.Descendants("state").Count() == 2));

                    Console.Write("  |- Update CashCharger validation-pattern ...");
                    if (item.Count() == 1)
                    {
                        if (!item.ElementAt(0).Element("validation-pattern").Value.Equals(validation_p_CC.Value))
                        {
                            item.ElementAt(0).Element("validation-pattern").Remove();
                            Log.WriteLog("Remove CashCharger/validation-pattern - OK");
                            Console.Write(" REMOVE,");

                            item.ElementAt(0).AddFirst(validation_p_CC);
                            Log.WriteLog("Add CashCharger/validation-pattern - OK");
                            Console.Write(" ADD,");

                            Console.Write(" DONE" + Environment.NewLine);
                            changes = true;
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

                    validation_p_CC = new XElement("validation-pattern", new XCData(@"^([0-9]{1}\[notetransfer\]|\[amountdue\]\w*|\[amountduedeposit\]\w*|\[amountduedrawing\]\w*|\[change\]\w*|\[regret\]\w*|\[regretall\]\w*|\[reset\]\w*|((\d*\[X\])|(\d*\[payment\]))\w*|[0-9]{1}\[unlock\]\w*|\[status\]\w*|\[reboot\]\w*|\[startreplenishment\]\w*|\[endreplenishment\]\w*|\[opencover\]\w*|\[cashin\]\w*|\[resetcoins\]\w*)(\[cashcharger\])$"));
                    /* Esiste item */
                    item = (root.Elements().ElementAt(2).Elements().Where(obj => (string)obj.Attribute("name") == "cashcharger"
                        & (string)obj.Attribute("action-name") == "CashCharger"
                        & obj.Descendants("state").Count() == 3));
                    Console.Write("  |- Update CashCharger validation-pattern ...");
                    if (item.Count() == 1)
                    {
                        if (!item.ElementAt(0).Element("validation-pattern").Value.Equals(validation_p_CC.Value))
                        {
                            item.ElementAt(0).Element("validation-pattern").Remove();
                            Log.WriteLog("Remove CashCharger/validation-pattern - OK");
                            Console.Write(" REMOVE,");

                            item.ElementAt(0).AddFirst(validation_p_CC);
                            Log.WriteLog("Add CashCharger/validation-pattern - OK");
                            Console.Write(" ADD,");

                            Console.Write(" DONE" + Environment.NewLine);
                            changes = true;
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

                    string XmlAggiunta = @"
        <property>
          <name>PrintPaymentReport</name>
          <value>#{Fiscal_Clear.PrintPaymentReport}</value>
        </property>
";

                    XElement newelem = XElement.Parse(XmlAggiunta);
                    var test = (root.Elements().ElementAt(1).Elements().Where(obj => (string)obj.Attribute("name") == "Fiscal_Clear"));

                    Console.Write("  |- Update Fiscal_Clear Action ...");
                    if (test.Count() == 1)
                    {
                        /* verifico ci sia il nodo <properties> */
                        var action_props = test.Elements().Where(obj => obj.Name == "properties");
                        if (action_props.Count() == 0)
                        {
                            /* aggiungo il nodo <properties>XmlAggiunta</properties> all'action */
                            // mancavano le properties nell'action
                            XElement pp = XElement.Parse("<properties></properties>");
                            pp.Add(newelem);
                            test.Elements().ElementAt(0).AddBeforeSelf(pp);

                            Log.WriteLog("Update FC_PrintPaymentReport Action - OK");

                            Console.Write(" DONE" + Environment.NewLine);

                            changes = true;
                        }
                        else
                        {
                            Boolean insert = false;
                            XElement lastInserted = null;
                            /* cerco se il nodo è presente*/
                            foreach (XElement el in action_props.DescendantsAndSelf("property"))
                            {
                                lastInserted = el;
                                if (el.Element("name").Value.Contains("PrintPaymentReport"))
                                {
                                    insert = true;
                                }
                            }

                            /* non lo trovo aggiungo */
                            if (insert == false)
                            {
                                if (lastInserted != null)
                                {
                                    lastInserted.AddAfterSelf(newelem);
                                }
                                else
                                {
                                    action_props.Single().Add(newelem);
                                }

                                Log.WriteLog("Update FC_PrintPaymentReport Action - OK");

                                Console.Write(" DONE" + Environment.NewLine);
                                changes = true;
                            }
                            else
                            {
                                Console.Write(" NO CHANGE REQUIRED" + Environment.NewLine);
                            }
                        }

                    }
                    else
                    {
                        Console.Write(" NO FC_PrintPaymentReport WAS FOUND" + Environment.NewLine);
                    }


                    XmlAggiunta = @"
                        <property>
                            <name>CashPaymentCode</name>
                            <value>1</value>
                        </property>
                    ";

                    newelem = XElement.Parse(XmlAggiunta);
                    test = (root.Elements().ElementAt(1).Elements().Where(obj => (string)obj.Attribute("name") == "Payment_Code"));

                    Console.Write("  |- Update Payment_Code Action ...");
                    if (test.Count() == 1)
                    {
                        /* verifico ci sia il nodo <properties> */
                        var action_props = test.Elements().Where(obj => obj.Name == "properties");
                        if (action_props.Count() == 0)
                        {
                            /* aggiungo il nodo <properties>XmlAggiunta</properties> all'action */
                            // mancavano le properties nell'action
                            XElement pp = XElement.Parse("<properties></properties>");
                            pp.Add(newelem);
                            test.Elements().ElementAt(0).AddBeforeSelf(pp);

                            Log.WriteLog("Update PaymentCodeAction Action - OK");

                            Console.Write(" DONE" + Environment.NewLine);

                            changes = true;
                        }
                        else
                        {
                            Boolean insert = false;
                            XElement lastInserted = null;
                            /* cerco se il nodo è presente*/
                            foreach (XElement el in action_props.DescendantsAndSelf("property"))
                            {
                                lastInserted = el;
                                if (el.Element("name").Value.Contains("CashPaymentCode"))
                                {
                                    insert = true;
                                }
                            }

                            /* non lo trovo aggiungo */
                            if (insert == false)
                            {
                                if (lastInserted != null)
                                {
                                    lastInserted.AddAfterSelf(newelem);
                                }
                                else
                                {
                                    action_props.Single().Add(newelem);
                                }

                                Log.WriteLog("Update Payment_Code Action - OK");

                                Console.Write(" DONE" + Environment.NewLine);
                                changes = true;
                            }
                            else
                            {
                                Console.Write(" NO CHANGE REQUIRED" + Environment.NewLine);
                            }
                        }

                    }
                    else
                    {
                        Console.Write(" NO Payment_Code WAS FOUND" + Environment.NewLine);
                    }

                    /* Salvo... */
                    if (changes)
                    {
                        root.Save(path + filename);
                    }
                } /* File exists */

                ////////////////////////////////////////////////////
                ///    Dispatcher
                ////////////////////////////////////////////////////
                path = path;
                filename = "dispatcher.config";
                changes = false;

                if (File.Exists(path + filename))
                {

                    Console.WriteLine("");
                    Console.WriteLine(" [+] Aggiorno dispatcher.config");

                    BackUpConfiguration(path, "1.2.0.19", filename);

                    XDocument Doc = XDocument.Load(path + filename);
                    XElement root = XElement.Parse(Doc.ToString());
                    XNamespace ns = root.GetDefaultNamespace();


                    /* Modifica */
                    var testNode = root.Elements().Where(obj => (string)obj.Attribute("name") == "DocumentShipper");

                    Console.Write("  |- Add value Aborted ...");
                    if (testNode.Count() == 1)
                    {
                        var dd = testNode.ElementAt(0).Elements().Where(obj => (string)obj.Attribute("name") == "DocumentNotToDispatch");
                        if (dd.Count() == 1)
                        {
                            var ww = dd.ElementAt(0).Elements().ElementAt(0).Elements().Where(obj => obj.Value.Equals("Aborted"));

                            if (ww.Count() == 1)
                            {
                                ww.ElementAt(0).Remove();

                                Log.WriteLog("Remove value Aborted - OK");
                                Console.Write(" DONE" + Environment.NewLine);
                                changes = true;
                            }
                            else
                            {
                                Console.Write(" NO CHANGE REQUIRED" + Environment.NewLine);
                            }

                        }
                        else
                        {
                            Console.Write(" NO DocumentNotToDispatch WAS FOUND" + Environment.NewLine);
                        }
                    }
                    else
                    {
                        Console.Write(" NO DocumentShipper WAS FOUND" + Environment.NewLine);
                    }

                    if (changes)
                    {
                        root.Save(path + filename);
                    }

                } /* dispatcher.config */




                path = path;
                filename = "clientConfiguration.config";
                changes = false;
                if (File.Exists(path + filename))
                {
                    /* Client Configuration */
                    Console.WriteLine("");
                    Console.WriteLine(" [+] Aggiorno clientConfiguration.config");

                    BackUpConfiguration(path, "1.2.0.19", filename);

                    XDocument Doc = XDocument.Load(path + filename);
                    XElement root = XElement.Parse(Doc.ToString());
                    XNamespace ns = root.GetDefaultNamespace();
                    XElement newelem = new XElement("add", new object[]
                        {
                            new XAttribute("key", "Fiscal_Clear.PrintPaymentReport"),
                            new XAttribute("value", "None")
                        });
                    var test = (root.Elements().Where(obj => (string)obj.Attribute("key") == "Fiscal_Clear.PrintPaymentReport"));

                    Console.Write("  |- Add key Fiscal_Clear.PrintPaymentReport ...");
                    if (test.Count() == 0)
                    {
                        XElement last = null;
                        foreach (XElement el in root.Elements())
                        {
                            if ((String)el.Attribute("key") == "Fiscal_Clear.PrintDepartmentReport")
                            {
                                last = el;
                                break;
                            }
                        }
                        if (last != null)
                        {
                            last.AddAfterSelf(newelem);
                        }
                        else
                        {
                            root.Add(newelem);
                        }

                        Log.WriteLog("Add key Fiscal_Clear.PrintPaymentReport - OK");
                        Console.Write(" DONE" + Environment.NewLine);
                        changes = true;
                    }


                    /* FidelityPointsCastle  "add" value="true"*/
                    newelem = new XElement("add", new object[]
                        {
                            new XAttribute("key", "FidelityPointsCastle"),
                            new XAttribute("value", "true")
                        });
                    test = (root.Elements().Where(obj => (string)obj.Attribute("key") == "FidelityPointsCastle"));
                    Console.Write("  |- repalce value FidelityPointsCastle...");
                    if (test.Count() == 0)
                    {
                        XElement last = null;
                        foreach (XElement el in root.Elements())
                        {
                            if ((String)el.Attribute("key") == "ServerAddress")
                            {
                                last = el;
                                break;
                            }
                        }
                        if (last != null)
                        {
                            last.AddAfterSelf(newelem);
                        }
                        else
                        {
                            root.Add(newelem);
                        }

                        Log.WriteLog("modify key FidelityPointsCastle - OK");
                        Console.Write(" DONE" + Environment.NewLine);
                        changes = true;
                    }
                    else
                    {
                        Boolean value = false;
                        foreach (XAttribute att in test.Attributes())
                        {
                            // altrimenti devo modificare il nodo
                            if (att.Name == "value")
                            {
                                value = true;
                                att.Value = "true";
                                Log.WriteLog("Modify key FidelityPointsCastle - OK");
                                Console.Write(" DONE" + Environment.NewLine);
                                changes = true;
                                break;
                            } // if (att.Name == "value")
                        } //foreach (XAttribute att in test.Attributes())


                        if (value == false)
                        {
                            Console.Write(" NO CHANGE REQUIRED" + Environment.NewLine);
                        }

                    } // else if (test.Count() == 0)

                    /* Salvo... */
                    if (changes)
                    {
                        root.Save(path + filename);
                    }
                } /* Client Configuration config */

                path = path;
                filename = "services.config";
                changes = false;

                if (File.Exists(path + filename))
                {

                    Console.WriteLine("");
                    Console.WriteLine(" [+] Aggiorno services.config");

                    BackUpConfiguration(path, "1.2.0.19", filename);

                    XDocument Doc = XDocument.Load(path + filename);
                    XElement root = XElement.Parse(Doc.ToString());
                    XNamespace ns = root.GetDefaultNamespace();
                    XElement newelem = new XElement(ns + "entry", new object[]
                        {
                            new XAttribute("key", "PromoShopProgressiveNumber"),
                            new XAttribute("value-ref", "FSCounterDAO")
                        });
                    /* Modifica */
                    var testNode = root.Elements().Where(obj => (string)obj.Attribute("name") == "CounterService");
                    Console.Write("  |- Add entry PromoShopProgressiveNumber ...");
                    if (testNode.Count() == 1)
                    {
                        var dao = testNode.ElementAt(0).Elements().Where(obj => (string)obj.Attribute("name") == "DaoTable");
                        if (dao.Count() == 1)
                        {
                            /* esiste la tavola */
                            var test = dao.ElementAt(0).Elements().ElementAt(0).Elements().Where(obj => (string)obj.Attribute("key") == "PromoShopProgressiveNumber");
                            if (test.Count() == 0)
                            {
                                ((XContainer)dao.ElementAt(0).Elements().ElementAt(0)).Add(newelem);
                                Log.WriteLog("Add entry PromoShopProgressiveNumber - OK");
                                Console.Write(" DONE" + Environment.NewLine);
                                changes = true;
                            }
                            else
                            {
                                Console.Write(" NO CHANGE REQUIRED" + Environment.NewLine);
                            }
                        }
                        else
                        {
                            Console.Write(" NO DaoTable WAS FOUND" + Environment.NewLine);
                        }

                    }
                    else
                    {
                        Console.Write(" NO CounterService WAS FOUND" + Environment.NewLine);
                    }

                    if (changes)
                    {
                        root.Save(path + filename);
                    }

                } /* Services.config */

                path = path;
                filename = @"GUI\frmCustomerFullText.config";
                changes = false;
                if (File.Exists(path + filename))
                {
                    /* GUI Configuration */
                    Console.WriteLine("");
                    Console.WriteLine(" [+] Aggiorno GUI\\frmCustomerFullText.config");

                    BackUpConfiguration(path, "1.2.0.19", filename);

                    XDocument Doc = XDocument.Load(path + filename);
                    XElement root = XElement.Parse(Doc.ToString());
                    XNamespace ns = root.GetDefaultNamespace();

                    Console.Write("  |- Update checked inverted radiobuttoncollection ...");

                    /* Modifica */
                    var results_node = from r in root.Descendants(ns + "object")
                                       where (string)r.Attribute("type") == "Orange.Base.Engine.GUI.Buttons.RadioButton, Orange.Base.Engine"
                                       select r;

                    foreach (XElement el in results_node.Elements())
                    {
                        if ((el.Name.LocalName.Equals("property") && (el.Attribute("name") != null) && (el.Attribute("name").Value.Equals("Checked"))))
                        {
                            if (el.Attribute("value").Value.ToLower() == "false") {
                                el.Attribute("value").Value = "True";
                            } else {
                                el.Attribute("value").Value = "False";
                            }
                            changes = true;
                        }
                    }

                    if (changes)
                    {
                        root.Save(path + filename);
                    }

                } /* GUI\frmCustomerFullText.config */

            }
            catch (Exception ex)
            {
                Log.WriteLog(ex);
                throw ex;
            }

        }
    }
}
