using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Xml.Linq;

namespace Orange.UpdateConfiguration
{
    public partial class ConfigController
    {
        public void UpdateConfigurationFiles_1_2_0_15_to_1_2_0_16()
        {
            try
            {
                Console.WriteLine("UpdateConfigurationFiles_1_2_0_15_to_1_2_0_16()");
                Log.WriteLog("UpdateConfigurationFiles_1_2_0_15_to_1_2_0_16()");

                String thisExeFolder = (Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location)) + "\\";

                String configurationFolder = thisExeFolder;
                String configurationFileName = "";
                Boolean hasBeenAppliedNewConfiguration = false;

                #region CLIENT CONFIGURATION
                //UPDATE CLIENT CONFIGURATION
                configurationFolder = thisExeFolder;
                configurationFileName = "engine.config";
                hasBeenAppliedNewConfiguration = false;

                configurationFolder = thisExeFolder;
                configurationFileName = "clientConfiguration.config";
                hasBeenAppliedNewConfiguration = false;

                if (File.Exists(configurationFolder + configurationFileName))
                {
                    Console.WriteLine();
                    Console.WriteLine(" [+] Aggiorno " + configurationFileName);

                    BackUpConfiguration(configurationFolder, "1.2.0.15", configurationFileName);

                    XDocument readConfiguration = XDocument.Load(configurationFolder + configurationFileName);
                    XElement xTicket = XElement.Parse(readConfiguration.ToString());
                    XNamespace ns = xTicket.GetDefaultNamespace();


                    XElement xElementToBeAdded = new XElement("add",
                               new XAttribute("key", "TicketMealServiceType"),
                               new XAttribute("value", ""));

                    // Query the entry tags in the document:
                    IEnumerable<XElement> entryElements = xTicket.Elements().Where(obj => (String)obj.Attribute("key") == "TicketMealServiceType");
                    Console.Write("  |- Add key TicketMealServiceType ...");
                    if (entryElements.Count() == 0)
                    {
                        xTicket.Add(xElementToBeAdded);
                        Log.WriteLog("Add key TicketMealServiceType - OK");
                        Console.Write(" DONE" + Environment.NewLine);
                        hasBeenAppliedNewConfiguration = true;
                    }
                    else
                    {
                        Console.Write(" NO CHANGE REQUIRED" + Environment.NewLine);
                    }



                    XElement xElementToBeAdded2 = new XElement("add",
                               new XAttribute("key", "BufDocSess"),
                               new XAttribute("value", "60"));

                    // Query the entry tags in the document:
                    IEnumerable<XElement> matchingElements2 = xTicket.Elements().Where(obj => (String)obj.Attribute("key") == "BufDocSess");
                    Console.Write("  |- Add key BufDocSess ...");
                    if (matchingElements2.Count() == 0)
                    {
                        xTicket.Add(xElementToBeAdded2);
                        Log.WriteLog("Add key BufDocSess - OK");

                        Console.Write(" DONE" + Environment.NewLine);
                        hasBeenAppliedNewConfiguration = true;
                    }
                    else
                    {
                        matchingElements2.ElementAt(0).SetAttributeValue("value", "60");
                        hasBeenAppliedNewConfiguration = true;
                        Console.Write(" NO CHANGE REQUIRED" + Environment.NewLine);
                    }


                    if (hasBeenAppliedNewConfiguration)
                    {
                        xTicket.Save(configurationFolder + configurationFileName);
                    }
                }
                #endregion




                #region DEVICES CONFIGURATION
                configurationFolder = thisExeFolder;
                configurationFileName = "devices.config";
                hasBeenAppliedNewConfiguration = false;

                if (File.Exists(configurationFolder + configurationFileName))
                {
                    Console.WriteLine();
                    Console.WriteLine(" [+] Aggiorno " + configurationFileName);

                    BackUpConfiguration(configurationFolder, "1.2.0.15", configurationFileName);

                    XDocument readConfiguration = XDocument.Load(configurationFolder + configurationFileName);
                    XElement xDevice = XElement.Parse(readConfiguration.ToString());
                    XNamespace ns = xDevice.GetDefaultNamespace();
                    String xmlEntry = @"
        <entry key=""DeliverySaleOrder"">
          <dictionary key-type=""string"" value-type=""string"">
            <entry key=""TemplateFileName"">
              <value>SaleOrder.html.vm</value>
            </entry>
            <entry key=""TemplateType"">
              <value>html</value>
            </entry>
            <entry key=""StyleSheet"">
              <value>Template\CSS\ReportTemplate.css</value>
            </entry>
            <entry key=""Preview"">
              <value>false</value>
            </entry>
            <entry key=""NumberOfCopies"">
              <value>1</value>
            </entry>
          </dictionary>
        </entry>
    ";

                    XElement xElementToBeAdded = XElement.Parse(xmlEntry);


                    // Modifico il NAMESPACE della/e tag aggiunta/e in modo da renderla/e compatibile/i con la tag originale 
                    foreach (XElement elem in xElementToBeAdded.DescendantsAndSelf())
                    {
                        elem.Name = ns + elem.Name.LocalName;
                    }


                    // Query the entry tags in the document:
                    IEnumerable<XElement> entryElements = xDevice.Elements().Where(obj => (String)obj.Attribute("name") == "FiscalPrinterDevice");
                    Console.Write("  |- Add entry FiscalTotals on FiscalPrinterDevice ...");
                    IList<XElement> matchingList = entryElements as IList<XElement> ?? entryElements.ToList();
                    if (matchingList.Count() == 1)
                    {
                        IEnumerable<XElement> entryElements1 = matchingList.ElementAt(0).Elements().Where(obj => (String)obj.Attribute("name") == "DocumentTypeTemplateMap");
                        IList<XElement> matchingList1 = entryElements1 as IList<XElement> ?? entryElements1.ToList();
                        if (matchingList1.Count() == 1)
                        {
                            IEnumerable<XElement> matchingElements1 = matchingList1.ElementAt(0).Elements().ElementAt(0).Elements().Where(obj => (String)obj.Attribute("key") == "DeliverySaleOrder");

                            // Check is NotExist key DeliverySaleOrder in entry element, the case add entry
                            if (!matchingElements1.Any())
                            {
                                matchingList1.ElementAt(0).Elements().ElementAt(0).Add(xElementToBeAdded);
                                Log.WriteLog("Add entry DeliverySaleOrder on FiscalPrinterDevice - OK");
                                Console.Write(" DONE" + Environment.NewLine);
                                hasBeenAppliedNewConfiguration = true;
                            }
                            else
                            {
                                Console.Write(" NO CHANGE REQUIRED" + Environment.NewLine);
                            }
                        }
                        else
                        {
                            Console.WriteLine(" NO DocumentTypeTemplateMap WAS FOUND" + Environment.NewLine);
                        }

                    }
                    else
                    {
                        Console.WriteLine(" NO FiscalPrinterDevice WAS FOUND" + Environment.NewLine);
                    }

                    if (hasBeenAppliedNewConfiguration)
                    {
                        xDevice.Save(configurationFolder + configurationFileName);
                    }
                }
                #endregion



                #region XML CONFIGURATION
                configurationFolder = thisExeFolder;
                configurationFileName = "engineConfiguration.config";
                hasBeenAppliedNewConfiguration = false;

                if (File.Exists(configurationFolder + configurationFileName))
                {
                    Console.WriteLine();
                    Console.WriteLine(" [+] Aggiorno " + configurationFileName);

                    BackUpConfiguration(configurationFolder, "1.2.0.15", configurationFileName);

                    //UPDATE ENGINE CONFIGURATION
                    XDocument readConfiguration = XDocument.Load(configurationFolder + configurationFileName);
                    XElement xEngineConfiguration = XElement.Parse(readConfiguration.ToString());
                    XNamespace ns = xEngineConfiguration.GetDefaultNamespace();



                    #region Action

                    String xmlEntryActionDelivery = @"
    <action name=""Delivery"" type=""Orange.Base.Engine.Action.DeliveryOrderAction, Orange.Base.Engine, Version=1.0.0.0, Culture=neutral, PublicKeyToken=null"" roles=""*"" permissions=""*"">
      <navigate ucname=""Document"" viewname=""frmDocument""/>
      <postnavigate>
        <state variable=""StateDocumentType"" value=""Item""/>
        <state variable=""StateItemDocument"" value=""Detail""/>
      </postnavigate>
      <postforward>
        <state variable=""StateDeleteDetail"" value=""None""/>
      </postforward>
    </action>
    ";


                    XElement xElementActionDelivery = XElement.Parse(xmlEntryActionDelivery);

                    IEnumerable<XElement> matchingActionDeliveryElement = xEngineConfiguration.Elements().ElementAt(1).Elements().Where(obj => (String)obj.Attribute("name") == "Delivery");

                    Console.Write("  |- Add action Delivery Action ...");

                    if (matchingActionDeliveryElement.Count() == 0)
                    {
                        xEngineConfiguration.Elements().ElementAt(1).Add(xElementActionDelivery);
                        Log.WriteLog("Add action Delivery - OK");

                        Console.Write(" DONE" + Environment.NewLine);
                        hasBeenAppliedNewConfiguration = true;
                    }
                    else
                    {
                        Console.Write(" NO CHANGE REQUIRED" + Environment.NewLine);
                    }

                    #endregion




                    #region DELIVERY COMMAND
                    String xmlEntryCommandDelivery = @"
<command name=""enter"" action-name=""Delivery"" action-parameter="""" interpreter-state=""Normal"">
      <validation-pattern><![CDATA[^(\[delivery\])\d*(\[enter\])$]]></validation-pattern>
      <preconditions>
        <precondition>
          <state variable=""StateUser"" value=""Declared""></state>
        </precondition>
        <precondition>
          <state variable=""StateDocumentType"" value=""Item""></state>
        </precondition>
        <precondition>
          <state variable=""StateDocumentDetail"" value=""Append""></state>
        </precondition>
        <precondition>
          <state variable=""StateDocumentPayment"" value=""Append""></state>
        </precondition>
      </preconditions>
    </command>
";
                    XElement xElementCommandEnter = XElement.Parse(xmlEntryCommandDelivery);

                    // Query Commands tags of interest in the document:
                    IEnumerable<XElement> commandsDeliveryElement = xEngineConfiguration.Elements().ElementAt(2).Elements().Where(obj => (String)obj.Attribute("action-name") == "Delivery");

                    Console.Write("  |- Add 'Delivery' Command ...");

                    if (commandsDeliveryElement.Count() == 0) //add command (element) safe
                    {
                        xEngineConfiguration.Elements().ElementAt(2).Add(xElementCommandEnter);
                        Log.WriteLog("Add 'Delivery' Command - OK");
                        Console.Write(" DONE" + Environment.NewLine);
                        hasBeenAppliedNewConfiguration = true;
                    }
                    else
                    {
                        Console.Write(" NO CHANGE REQUIRED" + Environment.NewLine);
                    }
                    #endregion




                    #region TICKET MEAL ACTION
                    String xmlEntryActionTicketMeal = @"
<action name=""TicketMeal"" type=""Orange.Base.Engine.Action.TicketMealAction, Orange.Base.Engine, Version=1.0.0.0, Culture=neutral, PublicKeyToken=null"" roles=""*"" permissions=""*"">
      <properties>
        <property>
          <name>TicketMealServiceType</name>
          <value>#{TicketMealServiceType}</value>
        </property>
      </properties>
    </action>   
";


                    XElement xElementActionTicketMeal = XElement.Parse(xmlEntryActionTicketMeal);

                    IEnumerable<XElement> matchingActionTicketMealElement = xEngineConfiguration.Elements().ElementAt(1).Elements().Where(obj => (String)obj.Attribute("name") == "TicketMeal");

                    Console.Write("  |- verify action TicketMeal ...");

                    if (matchingActionTicketMealElement.Count() == 0)
                    {
                        xEngineConfiguration.Elements().ElementAt(1).Add(xElementActionTicketMeal);
                        Log.WriteLog("verify action TicketMeal - OK");

                        Console.Write(" DONE" + Environment.NewLine);
                        hasBeenAppliedNewConfiguration = true;
                    }
                    else
                    {
                        matchingActionTicketMealElement.ElementAt(0).Remove();
                        Log.WriteLog("Remove TicketMeal - OK");
                        Console.Write(" REMOVE,");

                        xEngineConfiguration.Elements().ElementAt(1).Add(xElementActionTicketMeal);
                        Log.WriteLog("re Add TicketMeal - OK");
                        Console.Write(" ADD,");
                        Console.Write(" DONE" + Environment.NewLine);
                        hasBeenAppliedNewConfiguration = true;

                        Log.WriteLog(" replacing action TicketMeal - OK");
                        Console.Write(" replacing action TicketMeal " + Environment.NewLine);
                    }
                    #endregion




                    #region TICKET MEAL COMMAND
                    String xmlEntryTicketMealCommand = @"
                            <command name=""ticketmeal_emv, enter"" action-name=""TicketMeal"" action-parameter="""" interpreter-state=""Normal"">
                              <validation-pattern><![CDATA[^(\[ticketmealemv\]\w{14,}\[enter\])$]]></validation-pattern>
                              <preconditions>
                                <precondition>
                                  <state variable=""StateUser"" value=""Declared""></state>
                                </precondition>
                                <precondition>
                                  <state variable=""StateDocument"" value=""InProgress""></state>
                                </precondition>
                                <precondition>
                                  <state variable=""StateDocumentType"" value=""Item""></state>
                                </precondition>
                                <precondition>
                                  <state variable=""StateDocumentDetail"" value=""Append""></state>
                                </precondition>
                                <precondition>
                                  <state variable=""StateDocumentPayment"" value=""Append""></state>
                                </precondition>
                              </preconditions>
                            </command>
                    " ;
                    XElement xElementTicketMealCommand = XElement.Parse(xmlEntryTicketMealCommand);


                    // Query Commands tags of interest in the document:
                    IEnumerable<XElement> commandsSSNToBeSelled1Element = xEngineConfiguration.Elements().ElementAt(2).Elements().Where(obj => (String)obj.Attribute("name") == "ticketmeal_emv, enter" && (String)obj.Attribute("action-name") == "TicketMeal");



                    Console.Write("  |- Add 'TicketMealEmv' Command ...");

                    if (commandsSSNToBeSelled1Element.Count() == 0)
                    {

                        // ADD COMMAND TICKET MEAL EMV BEFORE TICKET MEAL
                        XElement lastcommandActionSaleOrder = null;
                        foreach (XElement item in xEngineConfiguration.Elements().ElementAt(2).Elements())
                        {
                            if ((String)item.Attribute("name") == "ticketmeal, enter" && (String)item.Attribute("action-name") == "TicketMeal")
                            {
                                lastcommandActionSaleOrder = item;
                                break;
                            }
                        }

                        if (lastcommandActionSaleOrder != null)
                            lastcommandActionSaleOrder.AddBeforeSelf(xElementTicketMealCommand);
                        else
                            xEngineConfiguration.Elements().ElementAt(2).Add(xElementTicketMealCommand);

                        Log.WriteLog("Add command [ticketmeal, enter] TicketMealemv - OK");
                        Console.Write(" DONE" + Environment.NewLine);
                        hasBeenAppliedNewConfiguration = true;
                    }
                    else
                    {
                        Console.Write(" NO CHANGE REQUIRED" + Environment.NewLine);
                    }


                    #endregion



                    XElement xElementValidationPattern = new XElement("validation-pattern", new XCData(@"^(\[giftcardemvquery\]|(\d*\[giftcardemvservice\])|\[giftcardservice\]|(\d*\[price\])|())(01\d{14}21\w{19,}(\[enter\]))$"));

                    #region CARD SERVICE


                    // Query Commands tags of interest in the document:
                    IEnumerable<XElement> commandsCardServices1Element = xEngineConfiguration.Elements().ElementAt(2).Elements().Where(obj => (String)obj.Attribute("name") == "enter" & (String)obj.Attribute("action-name") == "CardService");


                    Console.Write("  |- Update CardService validation-pattern ...");

                    if (commandsCardServices1Element.Count() == 1)
                    {
                        if (!commandsCardServices1Element.ElementAt(0).Element("validation-pattern").Value.Equals(xElementValidationPattern.Value))
                        {
                            commandsCardServices1Element.ElementAt(0).Element("validation-pattern").Remove();
                            Log.WriteLog("Remove CardService/validation-pattern - OK");
                            Console.Write(" REMOVE,");

                            commandsCardServices1Element.ElementAt(0).AddFirst(xElementValidationPattern);
                            Log.WriteLog("Add CardService/validation-pattern - OK");
                            Console.Write(" ADD,");
                            Console.Write(" DONE" + Environment.NewLine);
                            hasBeenAppliedNewConfiguration = true;
                        }
                        else
                        {
                            Console.Write(" NO CHANGE REQUIRED" + Environment.NewLine);
                        }
                    }
                    else
                    {
                        Console.Write(" NO CardService WAS FOUND" + Environment.NewLine);
                    }
                    #endregion

                    xElementValidationPattern = new XElement("validation-pattern", new XCData(@"^(\d*\[giftcardpayamount\])(\d*\[giftcardemvcancel\])(01\d{14}21\w{19,}(\[enter\]))$"));

                    #region CANCEL CARD SERVICE


                    // Query Commands tags of interest in the document:
                    IEnumerable<XElement> commandsCardCancelServices1Element = xEngineConfiguration.Elements().ElementAt(2).Elements().Where(obj => (String)obj.Attribute("name") == "enter" & (String)obj.Attribute("action-name") == "CancelCardService");


                    Console.Write("  |- Update CancelCardService validation-pattern ...");

                    if (commandsCardCancelServices1Element.Count() == 1)
                    {
                        if (!commandsCardCancelServices1Element.ElementAt(0).Element("validation-pattern").Value.Equals(xElementValidationPattern.Value))
                        {
                            commandsCardCancelServices1Element.ElementAt(0).Element("validation-pattern").Remove();
                            Log.WriteLog("Remove CardService/validation-pattern - OK");
                            Console.Write(" REMOVE,");

                            commandsCardCancelServices1Element.ElementAt(0).AddFirst(xElementValidationPattern);
                            Log.WriteLog("Add CardService/validation-pattern - OK");
                            Console.Write(" ADD,");
                            Console.Write(" DONE" + Environment.NewLine);
                            hasBeenAppliedNewConfiguration = true;
                        }
                        else
                        {
                            Console.Write(" NO CHANGE REQUIRED" + Environment.NewLine);
                        }
                    }
                    else
                    {
                        Console.Write(" NO CardService WAS FOUND" + Environment.NewLine);
                    }
                    #endregion

                    if (hasBeenAppliedNewConfiguration)
                    {
                        xEngineConfiguration.Save(configurationFolder + configurationFileName);
                    }
                }
                #endregion


                #region SERVICE CONFIGURATION
                configurationFolder = thisExeFolder;
                configurationFileName = "services.config";
                hasBeenAppliedNewConfiguration = false;

                if (File.Exists(configurationFolder + configurationFileName))
                {
                    Console.WriteLine();
                    Console.WriteLine(" [+] Aggiorno " + configurationFileName);

                    BackUpConfiguration(configurationFolder, "1.2.0.15", configurationFileName);

                    //UPDATE SERVICE CONFIGURATION
                    XDocument readConfiguration = XDocument.Load(configurationFolder + configurationFileName);
                    XElement xEngineConfiguration = XElement.Parse(readConfiguration.ToString());
                    XNamespace ns = xEngineConfiguration.GetDefaultNamespace();



                    #region counter Service
                    XElement xServiceCounterToBeAdded = new XElement(ns + "entry",
                        new XAttribute("key", "DeliverySaleOrder"),
                        new XAttribute("value-ref", "WSDocumentCounterDAO"));


                    // Query the entry tags in the document:
                    IEnumerable<XElement> entryCounterServiceElements = xEngineConfiguration.Elements().Where(obj => (String)obj.Attribute("name") == "CounterService");
                    Console.Write("  |- Add entry DeliverySaleOrder ...");
                    if (entryCounterServiceElements.Count() == 1)
                    {
                        IEnumerable<XElement> dao_table = entryCounterServiceElements.ElementAt(0).Elements().Where(obj => (String)obj.Attribute("name") == "DaoTable");

                        if (dao_table.Count() == 1)
                        {
                            // I need to verify that it not exist key DeliverySaleOrder
                            IEnumerable<XElement> matchingElements1 = dao_table.ElementAt(0).Elements().ElementAt(0).Elements().Where(obj => (String)obj.Attribute("key") == "DeliverySaleOrder");

                            // Check is NotExist key DeliverySaleOrder in entry element, the case add entry
                            if (matchingElements1.Count() == 0)
                            {
                                dao_table.ElementAt(0).Elements().ElementAt(0).Add(xServiceCounterToBeAdded);

                                Log.WriteLog("Add entry DeliverySaleOrder - OK");
                                Console.Write(" DONE" + Environment.NewLine);
                                hasBeenAppliedNewConfiguration = true;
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
                    #endregion

                    #region amoney progressive number service
                    XElement xServiceCounterProgressiveNumberToBeAdded = new XElement(ns + "entry",
                        new XAttribute("key", "AMoneyProgressiveNumber"),
                        new XAttribute("value-ref", "FSCounterDAO"));


                    // Query the entry tags in the document:
                    IEnumerable<XElement> entryCounterServiceElements2 = xEngineConfiguration.Elements().Where(obj => (String)obj.Attribute("name") == "CounterService");
                    Console.Write("  |- Add entry AMoneyProgressiveNumber ...");
                    if (entryCounterServiceElements2.Count() == 1)
                    {
                        IEnumerable<XElement> dao_table = entryCounterServiceElements2.ElementAt(0).Elements().Where(obj => (String)obj.Attribute("name") == "DaoTable");

                        if (dao_table.Count() == 1)
                        {
                            // I need to verify that it not exist key AMoneyProgressiveNumber
                            IEnumerable<XElement> matchingElements1 = dao_table.ElementAt(0).Elements().ElementAt(0).Elements().Where(obj => (String)obj.Attribute("key") == "AMoneyProgressiveNumber");

                            // Check is NotExist key AMoneyProgressiveNumber in entry element, the case add entry
                            if (matchingElements1.Count() == 0)
                            {
                                dao_table.ElementAt(0).Elements().ElementAt(0).Add(xServiceCounterProgressiveNumberToBeAdded);

                                Log.WriteLog("Add entry AMoneyProgressiveNumber - OK");
                                Console.Write(" DONE" + Environment.NewLine);
                                hasBeenAppliedNewConfiguration = true;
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
                    #endregion

                    #region amoney receipt number service
                    XElement xServiceCounterReceiptNumberToBeAdded = new XElement(ns + "entry",
                        new XAttribute("key", "AMoneyReceiptNumber"),
                        new XAttribute("value-ref", "FSCounterDAO"));


                    // Query the entry tags in the document:
                    IEnumerable<XElement> entryCounterServiceElements3 = xEngineConfiguration.Elements().Where(obj => (String)obj.Attribute("name") == "CounterService");
                    Console.Write("  |- Add entry AMoneyReceiptNumber ...");
                    if (entryCounterServiceElements3.Count() == 1)
                    {
                        IEnumerable<XElement> dao_table = entryCounterServiceElements3.ElementAt(0).Elements().Where(obj => (String)obj.Attribute("name") == "DaoTable");

                        if (dao_table.Count() == 1)
                        {
                            // I need to verify that it not exist key AMoneyReceiptNumber
                            IEnumerable<XElement> matchingElements1 = dao_table.ElementAt(0).Elements().ElementAt(0).Elements().Where(obj => (String)obj.Attribute("key") == "AMoneyReceiptNumber");

                            // Check is NotExist key AMoneyReceiptNumber in entry element, the case add entry
                            if (matchingElements1.Count() == 0)
                            {
                                dao_table.ElementAt(0).Elements().ElementAt(0).Add(xServiceCounterReceiptNumberToBeAdded);

                                Log.WriteLog("Add entry AMoneyReceiptNumber - OK");
                                Console.Write(" DONE" + Environment.NewLine);
                                hasBeenAppliedNewConfiguration = true;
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
                    #endregion

                    if (hasBeenAppliedNewConfiguration)
                    {
                        xEngineConfiguration.Save(configurationFolder + configurationFileName);
                    }
                }
                #endregion




                #region XML CONFIGURATION
                configurationFolder = thisExeFolder;
                configurationFileName = "engine.config";
                hasBeenAppliedNewConfiguration = false;

                if (File.Exists(configurationFolder + configurationFileName))
                {
                    Console.WriteLine();
                    Console.WriteLine(" [+] Aggiorno " + configurationFileName);

                    BackUpConfiguration(configurationFolder, "1.2.0.15", configurationFileName);

                    //UPDATE ENGINE CONFIGURATION
                    XDocument readConfiguration = XDocument.Load(configurationFolder + configurationFileName);
                    XElement xEngineConfiguration = XElement.Parse(readConfiguration.ToString());
                    XNamespace ns = xEngineConfiguration.GetDefaultNamespace();


                    #region ADD ApplicationController entries
                    XElement xApplicationControllerEntryKeyToBeAdded = new XElement(ns + "entry",
                        new XAttribute("key", "DeliverySaleOrder"),
                        new XAttribute("value-ref", "#{ReportPrinter}"));//REPORT PRINTER

                    // Query the ReportTypePrinterMap in the document:
                    IEnumerable<XElement> applicationControllerElement = xEngineConfiguration.Elements().Where(obj => (String)obj.Attribute("name") == "ApplicationController");
                    Console.Write("  |- Add entry DeliverySaleOrder ...");
                    if (applicationControllerElement.Count() == 1)
                    {
                        // I need to verify that it exist key ReportTypePrinterMap
                        IEnumerable<XElement> reportTypePrinterMap = applicationControllerElement.ElementAt(0).Elements().Where(obj => (String)obj.Attribute("name") == "ReportTypePrinterMap");

                        if (reportTypePrinterMap.Count() == 1)
                        {

                            // I need to verify that it not exist key DeliverySaleOrder
                            IEnumerable<XElement> matchingElements1 = reportTypePrinterMap.ElementAt(0).Elements().ElementAt(0).Elements().Where(obj => (String)obj.Attribute("key") == "DeliverySaleOrder");

                            // Check is NotExist key DeliverySaleOrder in entry element, the case add entry
                            if (matchingElements1.Count() == 0)
                            {
                                reportTypePrinterMap.ElementAt(0).Elements().ElementAt(0).Add(xApplicationControllerEntryKeyToBeAdded);

                                Log.WriteLog("Add entry xml_entry_DeliverySaleOrder - OK");
                                Console.Write(" DONE" + Environment.NewLine);
                                hasBeenAppliedNewConfiguration = true;
                            }
                            else
                            {
                                Console.Write(" NO CHANGE REQUIRED" + Environment.NewLine);
                            }
                        }
                        else
                        {
                            Console.Write(" NO ReportTypePrinterMap WAS FOUND" + Environment.NewLine);
                        }
                    }
                    else
                    {
                        Console.Write(" NO ApplicationController WAS FOUND" + Environment.NewLine);
                    }
                    #endregion





                    #region DELIVERY EMITTER
                    XElement xObjectEmitterDeliveryToBeAdded = new XElement(ns + "object",
                               new XAttribute("name", "DeliveryEmitter"),
                               new XAttribute("type", "Orange.Base.Engine.Documents.Emitter.DeliveryEmitter, Orange.Base.Engine"));

                    // Query the DocumentController in the document:
                    IEnumerable<XElement> documentControllerElement = xEngineConfiguration.Elements().Where(obj => (String)obj.Attribute("name") == "DocumentController");

                    Console.Write("  |- Add object DeliveryEmitter ...");

                    if (documentControllerElement.Count() == 1)
                    {
                        // I need to verify that it exist key DocumentTypeEmitterMap
                        IEnumerable<XElement> documentTypeEmitterMap = documentControllerElement.ElementAt(0).Elements().Where(obj => (String)obj.Attribute("name") == "DocumentTypeEmitterMap");

                        if (documentTypeEmitterMap.Count() == 1)
                        {
                            // I need to verify that it exist key Receipt
                            IEnumerable<XElement> receipt = documentTypeEmitterMap.ElementAt(0).Elements().ElementAt(0).Elements().Where(obj => (String)obj.Attribute("key") == "Receipt");

                            if (receipt.Count() == 1)
                            {
                                IEnumerable<XElement> matchingElement = receipt.ElementAt(0).Elements().ElementAt(0).Elements().Where(obj => (String)obj.Attribute("name") == "DeliveryEmitter");

                                if (matchingElement.Count() == 0)
                                {
                                    receipt.ElementAt(0).Elements().ElementAt(0).Add(xObjectEmitterDeliveryToBeAdded);
                                    Log.WriteLog("Add entry DeliveryEmitter - OK");

                                    Console.Write(" DONE" + Environment.NewLine);
                                    hasBeenAppliedNewConfiguration = true;
                                }
                                else
                                {
                                    Console.Write(" NO CHANGE REQUIRED" + Environment.NewLine);
                                }
                            }
                            else
                            {
                                Console.Write(" NO Receipt WAS FOUND" + Environment.NewLine);
                            }
                        }
                        else
                        {
                            Console.Write(" NO DocumentTypeEmitterMap WAS FOUND" + Environment.NewLine);
                        }
                    }
                    else
                    {
                        Console.Write(" NO DocumentController WAS FOUND" + Environment.NewLine);
                    }
                    #endregion










                    #region DELIVERY SPLITTER
                    String xmlEntryObjectDelivery = @"
        <entry key=""DeliverySaleOrder"">
          <object type=""Orange.Base.Engine.Documents.Splitter.DeliverySaleOrderSplitter, Orange.Base.Engine"" />
        </entry>
    ";

                    XElement xElementObjectSplitterDelivery = XElement.Parse(xmlEntryObjectDelivery);

                    // Modifico il NAMESPACE della/e tag aggiunta/e in modo da renderla/e compatibile/i con la tag originale 
                    foreach (XElement elem in xElementObjectSplitterDelivery.DescendantsAndSelf())
                    {
                        elem.Name = ns + elem.Name.LocalName;
                    }





                    Console.Write("  |- Add object DeliverySaleOrderSplitter ...");

                    if (documentControllerElement.Count() == 1)
                    {
                        // I need to verify that it exist key DocumentTypeSplitterMap
                        IEnumerable<XElement> documentTypeSplitterMap = documentControllerElement.ElementAt(0).Elements().Where(obj => (String)obj.Attribute("name") == "DocumentTypeSplitterMap");

                        if (documentTypeSplitterMap.Count() == 1)
                        {
                            // I need to verify that it not exist key DeliverySaleOrder
                            IEnumerable<XElement> matchingElement = documentTypeSplitterMap.ElementAt(0).Elements().ElementAt(0).Elements().Where(obj => (String)obj.Attribute("key") == "DeliverySaleOrder");

                            // Check is NotExist key DeliverySaleOrder in entry element, the case add entry
                            if (matchingElement.Count() == 0)
                            {
                                documentTypeSplitterMap.ElementAt(0).Elements().ElementAt(0).Add(xElementObjectSplitterDelivery);
                                Log.WriteLog("Add entry DeliverySaleOrder - OK");
                                Console.Write(" DONE" + Environment.NewLine);
                                hasBeenAppliedNewConfiguration = true;
                            }
                            else
                            {
                                Console.Write(" NO CHANGE REQUIRED" + Environment.NewLine);
                            }
                        }
                        else
                        {
                            Console.Write(" NO DocumentTypeEmitterMap WAS FOUND" + Environment.NewLine);
                        }
                    }
                    else
                    {
                        Console.Write(" NO DocumentController WAS FOUND" + Environment.NewLine);
                    }


                    #endregion





                    #region BAR CODE GENERATOR




                    String xmlEntryPropertyBarCodeGenerator = @"
         <property name=""BarCodeGenerator"">
            <ref object= ""#{BarCodeGenerator}"" />
         </property >
    ";

                    XElement xElementPropertyBarCodeGenerator = XElement.Parse(xmlEntryPropertyBarCodeGenerator);

                    // Modifico il NAMESPACE della/e tag aggiunta/e in modo da renderla/e compatibile/i con la tag originale 
                    foreach (XElement elem in xElementPropertyBarCodeGenerator.DescendantsAndSelf())
                    {
                        elem.Name = ns + elem.Name.LocalName;
                    }


                    Console.Write("  |- Add property BarCodeGenerator ...");

                    if (documentControllerElement.Count() == 1)
                    {
                        // I need to verify that it not exist property BarCodeGenerator
                        IEnumerable<XElement> matchingElements = documentControllerElement.ElementAt(0).Elements().Where(obj => (String)obj.Attribute("name") == "BarCodeGenerator");

                        if (matchingElements.Count() == 0)
                        {
                            documentControllerElement.ElementAt(0).Add(xElementPropertyBarCodeGenerator);
                            Log.WriteLog("Add entry BarCodeGenerator - OK");
                            Console.Write(" DONE" + Environment.NewLine);
                            hasBeenAppliedNewConfiguration = true;

                        }
                        else
                        {
                            Console.Write(" NO CHANGE REQUIRED" + Environment.NewLine);
                        }
                    }
                    else
                    {
                        Console.Write(" NO DocumentController WAS FOUND" + Environment.NewLine);
                    }


                    #endregion



                    #region STATE DOCUMENT HEADER
                    String xmlEntryStateDocumentHeaderType = @"
<value>DeliverySaleOrder</value>
";
                    XElement xElementEntryStateDocumentHeaderType = XElement.Parse(xmlEntryStateDocumentHeaderType);

                    // Modifico il NAMESPACE della/e tag aggiunta/e in modo da renderla/e compatibile/i con la tag originale 
                    foreach (XElement elem in xElementEntryStateDocumentHeaderType.DescendantsAndSelf())
                    {
                        elem.Name = ns + elem.Name.LocalName;
                    }



                    // Query the applicationStateElement in the document:
                    IEnumerable<XElement> applicationStateElement = xEngineConfiguration.Elements().Where(obj => (String)obj.Attribute("name") == "ApplicationState");

                    Console.Write("  |- Add value DeliverySaleOrder ...");
                    if (applicationStateElement.Count() == 1)
                    {
                        // I need to verify that it exist key LocalVariablesDictionary
                        IEnumerable<XElement> localVariablesDictionaryElement = applicationStateElement.ElementAt(0).Elements().Where(obj => (String)obj.Attribute("name") == "LocalVariablesDictionary");

                        if (localVariablesDictionaryElement.Count() == 1)
                        {
                            // I need to verify that it exist key StateDocumentHeaderType
                            IEnumerable<XElement> stateDocumentHeaderTypeElements = localVariablesDictionaryElement.ElementAt(0).Elements().ElementAt(0).Elements().Where(obj => (String)obj.Attribute("key") == "StateDocumentHeaderType");

                            if (stateDocumentHeaderTypeElements.Count() == 1)
                            {
                                IEnumerable<XElement> matchingElement = stateDocumentHeaderTypeElements.ElementAt(0).Elements().ElementAt(0).Elements().Where(obj => obj.Value.Equals("DeliverySaleOrder"));

                                if (matchingElement.Count() == 0)
                                {
                                    stateDocumentHeaderTypeElements.ElementAt(0).Elements().ElementAt(0).Add(xElementEntryStateDocumentHeaderType);
                                    Log.WriteLog("Add value DeliverySaleOrder - OK");

                                    Console.Write(" DONE" + Environment.NewLine);
                                    hasBeenAppliedNewConfiguration = true;
                                }
                                else
                                {
                                    Console.Write(" NO CHANGE REQUIRED" + Environment.NewLine);
                                }
                            }
                            else
                            {
                                Console.Write(" NO StateDocumentHeaderType WAS FOUND" + Environment.NewLine);
                            }
                        }
                        else
                        {
                            Console.Write(" NO LocalVariablesDictionary WAS FOUND" + Environment.NewLine);
                        }
                    }
                    else
                    {
                        Console.Write(" NO ApplicationState WAS FOUND" + Environment.NewLine);
                    }
                    #endregion

                    if (hasBeenAppliedNewConfiguration)
                    {
                        xEngineConfiguration.Save(configurationFolder + configurationFileName);
                    }
                }

                #endregion







            }
            catch (Exception e)
            {
                Log.WriteLog(e);
                throw e;
            }
        }

    }
}
