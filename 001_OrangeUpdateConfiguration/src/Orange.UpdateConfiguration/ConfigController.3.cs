using System;
using System.Linq;
using System.Reflection;
using System.Xml.Linq;

using System.IO;

using System.Collections.Generic;

namespace Orange.UpdateConfiguration
{
    public partial class ConfigController
    {
        ///<summary>
        /// Update configuration xml for client service 1.0.9.5
        ///</summary>
        public void UpdateConfigurationFiles_1_0_8_15_to_1_0_9_5()
        {
            try
            {
                Console.WriteLine("UpdateConfigurationFiles_1_0_8_15_to_1_0_9_5()");
                Log.WriteLog("UpdateConfigurationFiles_1_0_8_15_to_1_0_9_5()");

                string path = System.IO.Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location) + "\\";
                Console.SetOut(System.IO.TextWriter.Null);
                Console.SetError(System.IO.TextWriter.Null);

                // **** BEGIN ENGINECONFIGURATION ****
                //AGGIUNTA DEL REGEX SOLO PER CORRISPONDENZA FIDELITO
                string configuration = path;
                string file = "engineConfiguration.config";
                bool SaveConfiguration = false;
                if (File.Exists(configuration + file))
                {
                    Console.WriteLine("");
                    Console.WriteLine(" [+] Aggiorno " + file);
                    BackUpConfiguration(configuration, "1.0.8.15", file);
                    XDocument element = XDocument.Load(configuration + file);
                    XElement mydocument = XElement.Parse(element.ToString());
                    mydocument.GetDefaultNamespace();

                    //UPD 1.0.9.2 "L"FIDELITY
                    XElement Node_Check_Customer_Code_After = new XElement("validation-pattern", new XCData("^(\\d{14}|\\d{0})(\\[customer\\])$"));
                    var Command_Customer_Code = from command in mydocument.Elements().ElementAt(2).Elements()
                                                where (string)command.Attribute("name") == "customer" &
                                                (string)command.Attribute("action-name") == "Customer_Code"
                                                select command;
                    Console.Write("  |- Update Customer_Code validation-pattern ...");
                    if (Command_Customer_Code.Count() == 1)
                    {
                        if (!Command_Customer_Code.ElementAt(0).Element("validation-pattern").Value.Equals(Node_Check_Customer_Code_After.Value))
                        {
                            Command_Customer_Code.ElementAt(0).Element("validation-pattern").Remove();
                            Log.WriteLog("Remove Customer_Code/validation-pattern - OK");
                            Console.Write(" REMOVE,");
                            Command_Customer_Code.ElementAt(0).AddFirst(Node_Check_Customer_Code_After);
                            Log.WriteLog("Add Customer_Code/validation-pattern - OK");
                            Console.Write(" ADD,");
                            Console.Write(" DONE" + Environment.NewLine);
                            SaveConfiguration = true;
                        }
                        else
                        {
                            Console.Write(" NO CHANGE REQUIRED" + Environment.NewLine);
                        }
                    }
                    else
                    {
                        Console.Write(" NO Customer_Code WAS FOUND" + Environment.NewLine);
                    }

                    //UPD 1.0.9.5
                    //Update Item_RefundChange
                    string isql = "\r\n        <property>\r\n          <name>AdvancedCodeRegex</name>\r\n          <value>#{AdvancedCodeRegex}</value>\r\n        </property>\r\n";
                    XElement templatePropertyCardNumber = XElement.Parse(isql);
                    var Item_RefundChange = from admin in mydocument.Elements().ElementAt(1).Elements()
                                            where (string)admin.Attribute("name") == "Item_RefundChange"
                                            select admin;
                    Console.Write("  |- Update Item_RefundChange Action ...");
                    if (Item_RefundChange.Count() == 1)
                    {
                        bool present = false;
                        XElement NodeBefore = null;
                        foreach (XElement property in Item_RefundChange.DescendantsAndSelf("property"))
                        {
                            if (NodeBefore == null)
                            {
                                NodeBefore = property;
                            }
                            if (property.Element("name").Value.Contains("AdvancedCodeRegex"))
                            {
                                present = true;
                            }
                        }
                        if (!present)
                        {
                            if (NodeBefore != null)
                            {
                                NodeBefore.AddBeforeSelf(templatePropertyCardNumber);
                                Log.WriteLog("Update Item_RefundChange Action - OK");
                                Console.Write(" DONE" + Environment.NewLine);
                                SaveConfiguration = true;
                            }
                            else
                            {
                                XElement tmpProp = new XElement("properties");
                                tmpProp.AddFirst(templatePropertyCardNumber);
                                Item_RefundChange.ElementAt(0).AddFirst(tmpProp);
                                Log.WriteLog("Update Item_RefundChange Action - OK");
                                Console.Write(" DONE" + Environment.NewLine);
                                SaveConfiguration = true;
                            }
                        }
                        else
                        {
                            Console.Write(" NO CHANGE REQUIRED" + Environment.NewLine);
                        }
                    }
                    else
                    {
                        Console.Write(" NO Item_RefundChange WAS FOUND" + Environment.NewLine);
                    }

                    //UPD 1.0.9.5 QUERY REST
                    XElement Advance_Node = new XElement("validation-pattern", new XCData("^((Only|Ever|None)\\[preview\\])?(((0[1-9]|[12][0-9]|3[01])([- /.])(0[1-9]|1[012])([- /.])(19|20|21)\\d\\d)\\[begindate\\])?(((0[1-9]|[12][0-9]|3[01])([- /.])(0[1-9]|1[012])([- /.])(19|20|21)\\d\\d)\\[enddate\\])?((Store|Workstation|User)\\[groupby\\])?(\\d*\\[copies\\])?(VAT|VATDep|Departments|Payment|Amount|TimeBands|DepTimeBands|Advance|AdvanceNotRedempted)(\\[documentreport\\])$$"));

                    var Check_Advance_Exist = from command in mydocument.Elements().ElementAt(2).Elements()
                                              where (string)command.Attribute("name") == "documentreport" &
                                              (string)command.Attribute("action-name") == "DocumentReport"
                                              select command;
                    Console.Write("  |- Update DocumentReport validation-pattern ...");
                    if (Check_Advance_Exist.Count() == 1)
                    {
                        if (!Check_Advance_Exist.ElementAt(0).Element("validation-pattern").Value.Equals(Advance_Node.Value))
                        {
                            Check_Advance_Exist.ElementAt(0).Element("validation-pattern").Remove();
                            Log.WriteLog("Remove DocumentReport/validation-pattern - OK");
                            Console.Write(" REMOVE,");
                            Check_Advance_Exist.ElementAt(0).AddFirst(Advance_Node);
                            Log.WriteLog("Add DocumentReport/validation-pattern - OK");
                            Console.Write(" ADD,");
                            Console.Write(" DONE" + Environment.NewLine);
                            SaveConfiguration = true;
                        }
                        else
                        {
                            Console.Write(" NO CHANGE REQUIRED" + Environment.NewLine);
                        }
                    }
                    else
                    {
                        Console.Write(" NO DocumentReport WAS FOUND" + Environment.NewLine);
                    }

                    //UPD 1.0.9.5 QUERY REST
                    //DocumentClosingErrorDispenseRestRetry
                    string Command_DocumentClosingErrorDispenseRestRetry_Node = "\r\n    <command name=\"clear, enter, correction\" action-name=\"DocumentClosingErrorDispenseRestRetry\" action-parameter=\"\" interpreter-state=\"WaitConfirmErrorMessage\">\r\n      <validation-pattern><![CDATA[^\\[(clear|enter|correction)\\]$]]></validation-pattern>\r\n      <preconditions>\r\n        <precondition>\r\n          <state variable=\"StateDocument\" value=\"ClosingErrorMissingDispenseRestRetry\"></state>\r\n        </precondition>\r\n      </preconditions >\r\n    </command>";
                    XElement DocumentClosingErrorDispenseRestRetry_Node = XElement.Parse(Command_DocumentClosingErrorDispenseRestRetry_Node);

                    var Command_DocumentClosingErrorDispenseRestRetry = from command in mydocument.Elements().ElementAt(2).Elements()
                                                                        where (string)command.Attribute("name") == "clear, enter, correction" &
                                                                        (string)command.Attribute("action-name") == "DocumentClosingErrorDispenseRestRetry"
                                                                        select command;

                    Console.Write("  |- Add command [clear, enter, correction] DocumentClosingErrorDispenseRestRetry ...");
                    if (Command_DocumentClosingErrorDispenseRestRetry.Count() == 0)
                    {
                        XElement NodeBefore = null;
                        foreach (XElement bind in mydocument.Elements().ElementAt(2).Elements())
                        {
                            if ((string)bind.Attribute("action-name") == "Generic_AbortChange")
                            {
                                NodeBefore = bind;
                                break;
                            }
                        }
                        if (NodeBefore != null)
                        {
                            NodeBefore.AddBeforeSelf(DocumentClosingErrorDispenseRestRetry_Node);
                        }
                        else
                        {
                            mydocument.Elements().ElementAt(2).Add(DocumentClosingErrorDispenseRestRetry_Node);
                        }
                        Log.WriteLog("Add command [clear, enter, correction] DocumentClosingErrorDispenseRestRetry - OK");
                        Console.Write(" DONE" + Environment.NewLine);
                        SaveConfiguration = true;
                    }
                    else
                    {
                        Console.Write(" NO CHANGE REQUIRED" + Environment.NewLine);
                    }

                    string Action_DocumentClosingErrorDispenseRestRetry_Node = "\r\n    <action name=\"DocumentClosingErrorDispenseRestRetry\" type=\"Orange.Base.Engine.Action.DocumentClosingErrorDispenseRestRetryAction, Orange.Base.Engine, Version=1.0.0.0, Culture=neutral, PublicKeyToken=null\" roles=\"POSOperator\" permissions=\"*\">\r\n      <forward ucname=\"Document\" viewname=\"frmDocument\"/>\r\n      <postforward>\r\n        <state variable=\"StateDocumentType\" value=\"Item\"/>\r\n        <state variable=\"StateItemDocument\" value=\"Detail\"/>\r\n        <state variable=\"StateCustomer\" value=\"Empty\"/>\r\n        <state variable=\"StateFidelityCustomer\" value=\"Empty\"/>\r\n        <state variable=\"StateDeleteDetail\" value=\"None\"/>\r\n        <state variable=\"StateDeletePayment\" value=\"None\"/>\r\n      </postforward>\r\n    </action>\r\n";
                    XElement DocumentClosingErrorDispenseRestRetry_Action = XElement.Parse(Action_DocumentClosingErrorDispenseRestRetry_Node);

                    var Action_DocumentClosingErrorDispenseRestRetry = from command in mydocument.Elements().ElementAt(1).Elements()
                                                                       where (string)command.Attribute("name") == "DocumentClosingErrorDispenseRestRetry"
                                                                       select command;

                    Console.Write("  |- Add action DocumentClosingErrorDispenseRestRetry ...");
                    if (Action_DocumentClosingErrorDispenseRestRetry.Count() == 0)
                    {
                        XElement NodeBefore = null;
                        foreach (XElement bind in mydocument.Elements().ElementAt(1).Elements())
                        {
                            if ((string)bind.Attribute("name") == "DocumentClosingErrorGetData")
                            {
                                NodeBefore = bind;
                                break;
                            }
                        }
                        if (NodeBefore != null)
                        {
                            NodeBefore.AddBeforeSelf(DocumentClosingErrorDispenseRestRetry_Action);
                        }
                        else
                        {
                            mydocument.Elements().ElementAt(1).Add(DocumentClosingErrorDispenseRestRetry_Action);
                        }
                        Log.WriteLog("Add action DocumentClosingErrorDispenseRestRetry - OK");
                        Console.Write(" DONE" + Environment.NewLine);
                        SaveConfiguration = true;
                    }
                    else
                    {
                        Console.Write(" NO CHANGE REQUIRED" + Environment.NewLine);
                    }

                    //UPD 1.0.9.5 QUERY REST
                    //Document_Close/Document_AutoClose
                    string Document_Exceptions_CloseDocument_Node1 = "\r\n        <exception>\r\n          <type>Orange.Core.Engine.Exceptions.CashChargerDispenseRestException, Orange.Core</type>\r\n          <action-name>WaitConfirmHandler</action-name>\r\n          <error-code>00201</error-code>\r\n        </exception>\r\n";
                    XElement Document_Exceptions_CloseDocument_Element1 = XElement.Parse(Document_Exceptions_CloseDocument_Node1);

                    var Check_Document_Close = from Any_Node in mydocument.Elements().ElementAt(1).Elements()
                                               where (string)Any_Node.Attribute("name") == "Document_Close"
                                               select Any_Node;

                    Console.Write("  |- Update Document_Close Action ...");
                    if (Check_Document_Close.Count() == 1)
                    {
                        bool SetPresenTime = false;
                        XElement NodeBefore = null;
                        foreach (XElement Exceptions in Check_Document_Close.DescendantsAndSelf("exception"))
                        {
                            if (NodeBefore == null)
                            {
                                NodeBefore = Exceptions;
                            }
                            if (Exceptions.Element("type").Value.Contains("Orange.Core.Engine.Exceptions.CashChargerDispenseRestException"))
                            {
                                SetPresenTime = true;
                            }
                        }

                        if (!SetPresenTime)
                        {
                            if (NodeBefore != null)
                            {
                                NodeBefore.AddBeforeSelf(Document_Exceptions_CloseDocument_Element1);
                                Log.WriteLog("Update Document_Close Action - OK");
                                Console.Write(" DONE" + Environment.NewLine);
                                SaveConfiguration = true;
                            }
                            else
                            {
                                Console.Write(" NO Exceptions WAS FOUND" + Environment.NewLine);
                            }
                        }
                        else
                        {
                            Console.Write(" NO CHANGE REQUIRED" + Environment.NewLine);
                        }
                    }
                    else
                    {
                        Console.Write(" NO Document_Close WAS FOUND" + Environment.NewLine);

                    }

                    var Check_Document_AutoClose = from Any_Node in mydocument.Elements().ElementAt(1).Elements()
                                                   where (string)Any_Node.Attribute("name") == "Document_AutoClose"
                                                   select Any_Node;

                    Console.Write("  |- Update Document_AutoClose Action ...");
                    if (Check_Document_AutoClose.Count() == 1)
                    {
                        bool SetPresenTime = false;
                        XElement NodeBefore = null;
                        foreach (XElement Exceptions in Check_Document_AutoClose.DescendantsAndSelf("exception"))
                        {
                            if (NodeBefore == null)
                            {
                                NodeBefore = Exceptions;
                            }
                            if (Exceptions.Element("type").Value.Contains("Orange.Core.Engine.Exceptions.CashChargerDispenseRestException"))
                            {
                                SetPresenTime = true;
                            }
                        }

                        if (!SetPresenTime)
                        {
                            if (NodeBefore != null)
                            {
                                NodeBefore.AddBeforeSelf(Document_Exceptions_CloseDocument_Element1);
                                Log.WriteLog("Update Document_AutoClose Action - OK");
                                Console.Write(" DONE" + Environment.NewLine);
                                SaveConfiguration = true;
                            }
                            else
                            {
                                Console.Write(" NO Exceptions WAS FOUND" + Environment.NewLine);
                            }
                        }
                        else
                        {
                            Console.Write(" NO CHANGE REQUIRED" + Environment.NewLine);
                        }
                    }
                    else
                    {
                        Console.Write(" NO Document_AutoClose WAS FOUND" + Environment.NewLine);

                    }

                    //UPD 1.0.9.5
                    //Update SmartBipService
                    string Action_SmartBipService_String = "\r\n    <action name=\"SmartBipService\" type=\"Orange.Base.Engine.Action.SmartBipServiceAction, Orange.Base.Engine, Version=1.0.0.0, Culture=neutral, PublicKeyToken=null\" roles=\"*\" permissions=\"*\"/>\r\n";
                    XElement Action_SmartBipService_XElement = XElement.Parse(Action_SmartBipService_String);

                    var Action_SmartBipService = from command in mydocument.Elements().ElementAt(1).Elements()
                                                 where (string)command.Attribute("name") == "SmartBipService"
                                                 select command;

                    Console.Write("  |- Add SmartBipService Action ...");
                    if (Action_SmartBipService.Count() == 0)
                    {
                        XElement templatePropertyNode = null;

                        foreach (XElement element2 in mydocument.Elements().ElementAt(1).Elements())
                        {
                            if ((string)element2.Attribute("name") == "CardService")
                            {
                                templatePropertyNode = element2;
                                break;
                            }
                        }

                        if (templatePropertyNode != null)
                        {
                            templatePropertyNode.AddAfterSelf(Action_SmartBipService_XElement);
                        }
                        else
                        {
                            mydocument.Elements().ElementAt(1).Add(Action_SmartBipService_XElement);
                        }
                        Log.WriteLog("Add SmartBipService Action - OK");
                        Console.Write(" DONE" + Environment.NewLine);
                        SaveConfiguration = true;
                    }
                    else
                    {
                        Console.Write(" NO CHANGE REQUIRED" + Environment.NewLine);
                    }

                    string Command_SmartBipService_String = "\r\n    <command name=\"smartbipservice\" action-name=\"SmartBipService\" action-parameter=\"\" interpreter-state=\"Normal\">\r\n      <validation-pattern><![CDATA[^(\\[smartbipservice\\])$]]></validation-pattern>\r\n      <preconditions>\r\n        <precondition>\r\n          <state variable=\"StateUser\" value=\"Declared\"></state>\r\n        </precondition>\r\n        <precondition>\r\n          <state variable=\"StateDocumentType\" value=\"Item\"></state>\r\n        </precondition>\r\n        <precondition>\r\n          <state variable=\"StateDocumentDetail\" value=\"Append\"></state>\r\n        </precondition>\r\n        <precondition>\r\n          <state variable=\"StateDocumentPayment\" value=\"Append\"></state>\r\n        </precondition>\r\n      </preconditions>\r\n    </command>\r\n";
                    XElement Command_SmartBipService_Element = XElement.Parse(Command_SmartBipService_String);

                    var Command_SmartBipService = from command in mydocument.Elements().ElementAt(2).Elements()
                                                  where (string)command.Attribute("name") == "smartbipservice"
                                                  && (string)command.Attribute("action-name") == "SmartBipService"
                                                  select command;

                    Console.Write("  |- Add [smartbipservice] SmartBipService Command ...");
                    if (Command_SmartBipService.Count() == 0)
                    {
                        XElement templatePropertyNode = null;

                        foreach (XElement element2 in mydocument.Elements().ElementAt(2).Elements())
                        {
                            if ((string)element2.Attribute("name") == "enter"
                                && (string)element2.Attribute("action-name") == "CardService")
                            {
                                templatePropertyNode = element2;
                                break;
                            }
                        }

                        if (templatePropertyNode != null)
                        {
                            templatePropertyNode.AddAfterSelf(Command_SmartBipService_Element);
                        }
                        else
                        {
                            mydocument.Elements().ElementAt(2).Add(Command_SmartBipService_Element);
                        }
                        Log.WriteLog("Add [smartbipservice] SmartBipService Command - OK");
                        Console.Write(" DONE" + Environment.NewLine);
                        SaveConfiguration = true;
                    }
                    else
                    {
                        Console.Write(" NO CHANGE REQUIRED" + Environment.NewLine);
                    }

                    if (SaveConfiguration)
                    {
                        mydocument.Save(configuration + file);
                    }
                }

                //UPD 1.0.9.5 QUERY REST
                //ApplicationController->ReportTypePrinterMap
                //DocumentController->DocumentTypeEmitterMap
                //ApplicationState->LocalVariablesDictionary->StateDocument

                // **** BEGIN ENGINE.CONFIG ****
                configuration = path;
                file = "engine.config";
                SaveConfiguration = false;
                if (File.Exists(configuration + file))
                {
                    Console.WriteLine("");
                    Console.WriteLine(" [+] Aggiorno " + file);
                    BackUpConfiguration(configuration, "1.0.8.15", file);
                    XDocument element = XDocument.Load(configuration + file);
                    XElement mydocument = XElement.Parse(element.ToString());
                    XNamespace xNamespace = mydocument.GetDefaultNamespace();

                    //UPD 1.0.9.2 "L"FIDELITY
                    XElement templatePropertyNode1384 = new XElement(xNamespace + "entry", new XAttribute("key", "Advance"), new XAttribute("value-ref", "#{ReportPrinter}"));
                    XElement templatePropertyNode1390 = new XElement(xNamespace + "entry", new XAttribute("key", "AdvanceNotRedempted"), new XAttribute("value-ref", "#{ReportPrinter}"));

                    var Check_ApplicationController_ReportPrinter_Exist = from command in mydocument.Elements()
                                                                          where (string)command.Attribute("name") == "ApplicationController"
                                                                          select command;

                    Console.Write("  |- Add entry Advance ...");
                    if (Check_ApplicationController_ReportPrinter_Exist.Count() == 1)
                    {
                        var Check_ReportTypePrinterMap_Exist = from admin in Check_ApplicationController_ReportPrinter_Exist.ElementAt(0).Elements()
                                                               where (string)admin.Attribute("name") == "ReportTypePrinterMap"
                                                               select admin;

                        if (Check_ReportTypePrinterMap_Exist.Count() == 1)
                        {
                            var Check_Advance_Exist = from admin in Check_ReportTypePrinterMap_Exist.ElementAt(0).Elements().ElementAt(0).Elements()
                                                      where (string)admin.Attribute("key") == "Advance"
                                                      select admin;

                            if (Check_Advance_Exist.Count() == 0)
                            {
                                Check_ReportTypePrinterMap_Exist.ElementAt(0).Elements().ElementAt(0).Add(templatePropertyNode1384);
                                Log.WriteLog("Add entry Advance - OK");
                                Console.Write(" DONE" + Environment.NewLine);
                                SaveConfiguration = true;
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

                    Console.Write("  |- Add entry AdvanceNotRedempted ...");
                    if (Check_ApplicationController_ReportPrinter_Exist.Count() == 1)
                    {
                        var Check_ReportTypePrinterMap_Exist = from admin in Check_ApplicationController_ReportPrinter_Exist.ElementAt(0).Elements()
                                                               where (string)admin.Attribute("name") == "ReportTypePrinterMap"
                                                               select admin;

                        if (Check_ReportTypePrinterMap_Exist.Count() == 1)
                        {
                            var Check_Advance_Exist = from admin in Check_ReportTypePrinterMap_Exist.ElementAt(0).Elements().ElementAt(0).Elements()
                                                      where (string)admin.Attribute("key") == "AdvanceNotRedempted"
                                                      select admin;

                            if (Check_Advance_Exist.Count() == 0)
                            {
                                Check_ReportTypePrinterMap_Exist.ElementAt(0).Elements().ElementAt(0).Add(templatePropertyNode1390);
                                Log.WriteLog("Add entry AdvanceNotRedempted - OK");
                                Console.Write(" DONE" + Environment.NewLine);
                                SaveConfiguration = true;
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

                    //UPD 1.0.9.5 QUERY REST
                    //Advance->AdvanceEmitter
                    XElement templateObjectDANode1454 = new XElement(xNamespace + "object", new XAttribute("name", "AdvanceEmitter"), new XAttribute("type", "Orange.Base.Engine.Documents.Emitter.AdvanceEmitter, Orange.Base.Engine"));

                    var Check_AdvanceEmitter_Exist = from command in mydocument.Elements()
                                                     where (string)command.Attribute("name") == "DocumentController"
                                                     select command;

                    Console.Write("  |- Add object AdvanceEmitter ...");
                    if (Check_AdvanceEmitter_Exist.Count() == 1)
                    {
                        var Check_DocumentTypeEmitterMap_Exist = from admin in Check_AdvanceEmitter_Exist.ElementAt(0).Elements()
                                                                 where (string)admin.Attribute("name") == "DocumentTypeEmitterMap"
                                                                 select admin;

                        if (Check_DocumentTypeEmitterMap_Exist.Count() == 1)
                        {
                            var Check_Receipt_Exist = from admin in Check_DocumentTypeEmitterMap_Exist.ElementAt(0).Elements().ElementAt(0).Elements()
                                                      where (string)admin.Attribute("key") == "Receipt"
                                                      select admin;

                            if (Check_Receipt_Exist.Count() == 1)
                            {
                                var Check_AdvanceEmitter_Exist2 = from admin in Check_Receipt_Exist.ElementAt(0).Elements().ElementAt(0).Elements()
                                                                  where (string)admin.Attribute("name") == "AdvanceEmitter"
                                                                  select admin;

                                if (Check_AdvanceEmitter_Exist2.Count() == 0)
                                {
                                    Check_Receipt_Exist.ElementAt(0).Elements().ElementAt(0).Add(templateObjectDANode1454);
                                    Log.WriteLog("Add entry AdvanceEmitter - OK");
                                    Console.Write(" DONE" + Environment.NewLine);
                                    SaveConfiguration = true;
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

                    //UPD 1.0.9.5 QUERY REST
                    //ApplicationState->LocalVariablesDictionary->StateDocument + ClosingErrorMissingDispenseRestRetry
                    //value
                    string XmlStatedocument2 = "\r\n<value>ClosingErrorMissingDispenseRestRetry</value>\r\n";
                    XElement element_state_documenttype_xml2 = XElement.Parse(XmlStatedocument2);
                    foreach (XElement e in element_state_documenttype_xml2.DescendantsAndSelf())
                    {
                        e.Name = xNamespace + e.Name.LocalName;
                    }

                    var Check_ApplicationState_Exist = from command in mydocument.Elements()
                                                       where (string)command.Attribute("name") == "ApplicationState"
                                                       select command;

                    Console.Write("  |- Add value ClosingErrorMissingDispenseRestRetry ...");
                    if (Check_ApplicationState_Exist.Count() == 1)
                    {
                        var Check_LocalVariablesDictionary_Exist = from admin in Check_ApplicationState_Exist.ElementAt(0).Elements()
                                                                   where (string)admin.Attribute("name") == "LocalVariablesDictionary"
                                                                   select admin;

                        if (Check_LocalVariablesDictionary_Exist.Count() == 1)
                        {
                            var Check_StateDocument_Exist = from admin in Check_LocalVariablesDictionary_Exist.ElementAt(0).Elements().ElementAt(0).Elements()
                                                            where (string)admin.Attribute("key") == "StateDocument"
                                                            select admin;

                            if (Check_StateDocument_Exist.Count() == 1)
                            {
                                var Check_ClosingErrorMissingDispenseRestRetry = from admin in Check_StateDocument_Exist.ElementAt(0).Elements().ElementAt(0).Elements()
                                                                                 where admin.Value.Equals("ClosingErrorMissingDispenseRestRetry")
                                                                                 select admin;

                                if (Check_ClosingErrorMissingDispenseRestRetry.Count() == 0)
                                {
                                    Check_StateDocument_Exist.ElementAt(0).Elements().ElementAt(0).Add(element_state_documenttype_xml2);
                                    Log.WriteLog("Add value ClosingErrorMissingDispenseRestRetry - OK");
                                    Console.Write(" DONE" + Environment.NewLine);
                                    SaveConfiguration = true;
                                }
                                else
                                {
                                    Console.Write(" NO CHANGE REQUIRED" + Environment.NewLine);
                                }
                            }
                            else
                            {
                                Console.Write(" NO StateDocument WAS FOUND" + Environment.NewLine);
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

                    //UPD 1.0.9.5 QUERY REST
                    //DocumentController->ServiceRequesterMap
                    string XmlPropertyServiceRequesterMap = "\r\n    <property name=\"ServiceRequesterMap\">\r\n      <dictionary key-type=\"String\" value-type=\"Orange.Core.Engine.IRequester, Orange.Core\">\r\n      </dictionary>\r\n    </property>\r\n";
                    XElement XmlPropertyServiceRequesterMap_Element = XElement.Parse(XmlPropertyServiceRequesterMap);
                    foreach (XElement e in XmlPropertyServiceRequesterMap_Element.DescendantsAndSelf())
                    {
                        e.Name = xNamespace + e.Name.LocalName;
                    }

                    var Check_DocumentController_Exist = from command in mydocument.Elements()
                                                         where (string)command.Attribute("name") == "DocumentController"
                                                         select command;

                    Console.Write("  |- Add property ServiceRequesterMap ...");
                    if (Check_DocumentController_Exist.Count() == 1)
                    {
                        var Check_ServiceRequesterMap = from admin in Check_DocumentController_Exist.ElementAt(0).Elements()
                                                        where (string)admin.Attribute("name") == "ServiceRequesterMap"
                                                        select admin;

                        if (Check_ServiceRequesterMap.Count() == 0)
                        {
                            Check_DocumentController_Exist.ElementAt(0).Add(XmlPropertyServiceRequesterMap_Element);
                            Log.WriteLog("Add entry ServiceRequesterMap - OK");
                            Console.Write(" DONE" + Environment.NewLine);
                            SaveConfiguration = true;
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

                    if (SaveConfiguration)
                    {
                        mydocument.Save(configuration + file);
                    }
                }
                // **** END ENGINE.CONFIG ****

                // **** BEGIN CLIENT CONFIGURATION ****
                configuration = path;
                file = "clientConfiguration.config";
                SaveConfiguration = false;
                if (File.Exists(configuration + file))
                {
                    Console.WriteLine("");
                    Console.WriteLine(" [+] Aggiorno " + file);
                    BackUpConfiguration(configuration, "1.0.8.15", file);
                    XDocument element = XDocument.Load(configuration + file);
                    XElement mydocument = XElement.Parse(element.ToString());
                    mydocument.GetDefaultNamespace();

                    //UPD 1.0.9.5
                    XElement CountryProperty_Node = new XElement("add", new XAttribute("key", "AdvancedCodeRegex"), new XAttribute("value", "^((V)[\\w]{12})"));

                    var DRP2000_AdvancedCodeRegex_Exist = from Any_Node in mydocument.Elements()
                                                          where (string)Any_Node.Attribute("key") == "AdvancedCodeRegex"
                                                          select Any_Node;

                    Console.Write("  |- Add key AdvancedCodeRegex ...");
                    if (DRP2000_AdvancedCodeRegex_Exist.Count() == 0)
                    {
                        XElement NodeBefore = null;
                        foreach (var Node in mydocument.Elements())
                        {
                            if ((string)Node.Attribute("key") == "SelfReciptCodeRegex")
                            {
                                NodeBefore = Node;
                                break;
                            }
                        }

                        if (NodeBefore != null)
                        {
                            NodeBefore.AddAfterSelf(CountryProperty_Node);
                        }
                        else
                        {
                            mydocument.Add(CountryProperty_Node);
                        }

                        Log.WriteLog("Add key AdvancedCodeRegex - OK");
                        Console.Write(" DONE" + Environment.NewLine);
                        SaveConfiguration = true;
                    }
                    else
                    {
                        Console.Write(" NO CHANGE REQUIRED" + Environment.NewLine);
                    }

                    if (SaveConfiguration)
                    {
                        mydocument.Save(configuration + file);
                    }
                }
                // **** END CLIENT CONFIGURATION ****

                // **** BEGIN DEVICES.CONFIG ****
                configuration = path;
                file = "devices.config";
                SaveConfiguration = false;
                if (File.Exists(configuration + file))
                {
                    Console.WriteLine("");
                    Console.WriteLine(" [+] Aggiorno " + file);
                    BackUpConfiguration(configuration, "1.0.8.15", file);
                    XDocument element = XDocument.Load(configuration + file);
                    XElement mydocument = XElement.Parse(element.ToString());
                    XNamespace xNamespace = mydocument.GetDefaultNamespace();

                    //ADD ADVANCE REPORT TEMPLATE NAMES
                    string XmlPropertyReceiptTemplate = "\r\n<entry key=\"Advance\">\r\n    <dictionary key-type=\"string\" value-type=\"string\">\r\n        <entry key=\"TemplateFileName\">\r\n            <value>AdvanceReport.vm</value>\r\n        </entry>\r\n        <entry key=\"TemplateType\">\r\n            <value>xml</value>\r\n        </entry>\r\n        <entry key=\"PreviewTemplateFileName\">\r\n            <value>AdvanceReportPreview.vm</value>\r\n        </entry>\r\n        <entry key=\"StyleSheet\">\r\n            <value>Template\\CSS\\ReportTemplate.css</value>\r\n        </entry>\r\n        <entry key=\"Preview\">\r\n            <value>true</value>\r\n        </entry>\r\n        <entry key=\"NumberOfCopies\">\r\n            <value>1</value>\r\n        </entry>\r\n    </dictionary>\r\n</entry>\r\n    ";
                    string XmlPropertyReceiptTemplateNoPreview = "\r\n<entry key=\"AdvanceNotRedempted\">\r\n    <dictionary key-type=\"string\" value-type=\"string\">\r\n    <entry key=\"TemplateFileName\">\r\n        <value>AdvanceReport.vm</value>\r\n    </entry>\r\n    <entry key=\"TemplateType\">\r\n        <value>xml</value>\r\n    </entry>\r\n    <entry key=\"PreviewTemplateFileName\">\r\n        <value>AdvanceReportPreview.vm</value>\r\n    </entry>\r\n    <entry key=\"StyleSheet\">\r\n        <value>Template\\CSS\\ReportTemplate.css</value>\r\n    </entry>\r\n    <entry key=\"Preview\">\r\n        <value>true</value>\r\n    </entry>\r\n    <entry key=\"NumberOfCopies\">\r\n        <value>1</value>\r\n    </entry>\r\n    </dictionary>\r\n</entry>\r\n    ";
                    XElement element_property_printer_template_xml = XElement.Parse(XmlPropertyReceiptTemplate);
                    XElement element_property_printer_template_xml_no_preview = XElement.Parse(XmlPropertyReceiptTemplateNoPreview);
                    foreach (XElement e in element_property_printer_template_xml.DescendantsAndSelf())
                    {
                        e.Name = xNamespace + e.Name.LocalName;
                    }
                    foreach (XElement e in element_property_printer_template_xml_no_preview.DescendantsAndSelf())
                    {
                        e.Name = xNamespace + e.Name.LocalName;
                    }

                    var Check_TestFiscalPrinterDevice_Exist = from command in mydocument.Elements()
                                                              where (string)command.Attribute("name") == "TestFiscalPrinterDevice"
                                                              select command;

                    Console.WriteLine("  |- Add entries Advance and AdvanceNotRedempted Templates on TestFiscalPrinterDevice:");
                    if (Check_TestFiscalPrinterDevice_Exist.Count() == 1)
                    {
                        var Check_DocumentTypeTemplateMap_Element =
                            from admin in Check_TestFiscalPrinterDevice_Exist.ElementAt(0).Elements()
                            where (string)admin.Attribute("name") == "DocumentTypeTemplateMap"
                            select admin;

                        if (Check_DocumentTypeTemplateMap_Element.Count() == 1)
                        {
                            Console.Write("  |- Add entry Advance Templates on TestFiscalPrinterDevice ...");
                            var Check_Advance_Exist = from admin in Check_DocumentTypeTemplateMap_Element.ElementAt(0).Elements().ElementAt(0).Elements()
                                                      where (string)admin.Attribute("key") == "Advance"
                                                      select admin;

                            if (!Check_Advance_Exist.Any())
                            {
                                Check_DocumentTypeTemplateMap_Element.ElementAt(0).Elements().ElementAt(0).Add(element_property_printer_template_xml);
                                Log.WriteLog("Add entry Advance Template on TestFiscalPrinterDevice - OK");
                                Console.Write(" DONE" + Environment.NewLine);
                                SaveConfiguration = true;
                            }
                            else
                            {
                                Console.Write(" NO CHANGE REQUIRED" + Environment.NewLine);
                            }

                            Console.Write("  |- Add entry AdvanceNotRedempted Templates on TestFiscalPrinterDevice ...");
                            var Check_AdvanceNotRedempted_Exist = from admin in Check_DocumentTypeTemplateMap_Element.ElementAt(0).Elements().ElementAt(0).Elements()
                                                                  where (string)admin.Attribute("key") == "AdvanceNotRedempted"
                                                                  select admin;

                            if (!Check_AdvanceNotRedempted_Exist.Any())
                            {
                                Check_DocumentTypeTemplateMap_Element.ElementAt(0).Elements().ElementAt(0).Add(element_property_printer_template_xml_no_preview);
                                Log.WriteLog("Add entry AdvanceNotRedempted Template on TestFiscalPrinter - OK");
                                Console.Write(" DONE" + Environment.NewLine);
                                SaveConfiguration = true;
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
                        Console.WriteLine(" NO TestFiscalPrinterDevice WAS FOUND" + Environment.NewLine);
                    }

                    var Check_FiscalPrinterDevice_Exist = from command in mydocument.Elements()
                                                          where (string)command.Attribute("name") == "FiscalPrinterDevice"
                                                          select command;

                    Console.WriteLine("  |- Add entries Advance and AdvanceNotRedempted Templates on FiscalPrinterDevice:");
                    if (Check_FiscalPrinterDevice_Exist.Count() == 1)
                    {
                        var Check_DocumentTypeTemplateMap_Element =
                            from admin in Check_FiscalPrinterDevice_Exist.ElementAt(0).Elements()
                            where (string)admin.Attribute("name") == "DocumentTypeTemplateMap"
                            select admin;

                        if (Check_DocumentTypeTemplateMap_Element.Count() == 1)
                        {
                            Console.Write("  |- Add entry Advance Templates on FiscalPrinterDevice ...");
                            var Check_Advance_Exist = from admin in Check_DocumentTypeTemplateMap_Element.ElementAt(0).Elements().ElementAt(0).Elements()
                                                      where (string)admin.Attribute("key") == "Advance"
                                                      select admin;

                            if (!Check_Advance_Exist.Any())
                            {
                                Check_DocumentTypeTemplateMap_Element.ElementAt(0).Elements().ElementAt(0).Add(element_property_printer_template_xml);
                                Log.WriteLog("Add entry Advance Template on FiscalPrinterDevice - OK");
                                Console.Write(" DONE" + Environment.NewLine);
                                SaveConfiguration = true;
                            }
                            else
                            {
                                Console.Write(" NO CHANGE REQUIRED" + Environment.NewLine);
                            }

                            Console.Write("  |- Add entry AdvanceNotRedempted Templates on FiscalPrinterDevice ...");
                            var Check_AdvanceNotRedempted_Exist = from admin in Check_DocumentTypeTemplateMap_Element.ElementAt(0).Elements().ElementAt(0).Elements()
                                                                  where (string)admin.Attribute("key") == "AdvanceNotRedempted"
                                                                  select admin;

                            if (!Check_AdvanceNotRedempted_Exist.Any())
                            {
                                Check_DocumentTypeTemplateMap_Element.ElementAt(0).Elements().ElementAt(0).Add(element_property_printer_template_xml_no_preview);
                                Log.WriteLog("Add entry AdvanceNotRedempted Template on FiscalPrinterDevice - OK");
                                Console.Write(" DONE" + Environment.NewLine);
                                SaveConfiguration = true;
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

                    if (SaveConfiguration)
                    {
                        mydocument.Save(configuration + file);
                    }
                }
                // **** END DEVICES.CONFIG ****

                // **** BEGIN SERVICES.CONFIG ****
                configuration = path;
                file = "services.config";
                SaveConfiguration = false;
                if (File.Exists(configuration + file))
                {
                    Console.WriteLine("");
                    Console.WriteLine(" [+] Aggiorno " + file);
                    BackUpConfiguration(configuration, "1.0.8.15", file);
                    XDocument element = XDocument.Load(configuration + file);
                    XElement mydocument = XElement.Parse(element.ToString());
                    XNamespace xNamespace = mydocument.GetDefaultNamespace();

                    //UPD 1.0.9.4 RETAILER V2
                    XElement templatePropertyNode1384 = new XElement(xNamespace + "entry", new XAttribute("key", "Advance"), new XAttribute("value-ref", "WSDocumentCounterDAO"));

                    var Check_CounterService_Exist = from command in mydocument.Elements()
                                                     where (string)command.Attribute("name") == "CounterService"
                                                     select command;

                    Console.Write("  |- Add entry Advance on CounterService ...");
                    if (Check_CounterService_Exist.Count() > 0)
                    {
                        var Check_CounterService_Dao_Exist = from command in Check_CounterService_Exist.Elements()
                                                             where (string)command.Attribute("name") == "DaoTable"
                                                             select command;

                        if (Check_CounterService_Dao_Exist.Count() > 0)
                        {
                            var Check_DocumentRequestDaoTableCounter_Exist = from admin in Check_CounterService_Dao_Exist.Elements().ElementAt(0).Elements()
                                                                             where (string)admin.Attribute("key") == "Advance"
                                                                             select admin;

                            if (Check_DocumentRequestDaoTableCounter_Exist.Count() == 0)
                            {
                                Check_CounterService_Dao_Exist.Elements().ElementAt(0).Add(templatePropertyNode1384);
                                Log.WriteLog("Add entry Advance on CounterService - OK");
                                Console.Write(" DONE" + Environment.NewLine);
                                SaveConfiguration = true;
                            }
                            else
                            {
                                Console.Write(" NO CHANGE REQUIRED" + Environment.NewLine);
                            }
                        }
                        else
                        {
                            Console.WriteLine(" NO DaoTable WAS FOUND" + Environment.NewLine);
                        }
                    }
                    else
                    {
                        Console.WriteLine(" NO CounterService WAS FOUND" + Environment.NewLine);
                    }

                    if (SaveConfiguration)
                    {
                        mydocument.Save(configuration + file);
                    }
                }
                // **** END SERVICES.CONFIG ****

                // **** BEGIN DISPATCHER.CONFIG ****
                configuration = path;
                file = "dispatcher.config";
                SaveConfiguration = false;
                if (File.Exists(configuration + file))
                {
                    Console.WriteLine("");
                    Console.WriteLine(" [+] Aggiorno " + file);
                    BackUpConfiguration(configuration, "1.0.8.15", file);
                    XDocument element = XDocument.Load(configuration + file);
                    XElement mydocument = XElement.Parse(element.ToString());
                    XNamespace xNamespace = mydocument.GetDefaultNamespace();

                    //UPD 1.0.9.5 QUERY REST
                    XElement templatePropertyNode1465 = XElement.Parse("\r\n  <object name=\"ServiceShipper\" type=\"Orange.Base.Engine.Shipper.ServiceShipper, Orange.Base.Engine.Shipper\">\r\n    <property name=\"ShipperPath\" value =\"C:\\Orange\\Documents\\ServiceDispatch\"/>\r\n    <property name=\"Requesters\">\r\n      <list element-type=\"Orange.Core.Engine.IServiceRequester, Orange.Core\">\r\n      </list>\r\n    </property>\r\n    <property name=\"XmlSerialization\" value=\"true\" />\r\n  </object>\r\n                    ");

                    foreach (XElement e in templatePropertyNode1465.DescendantsAndSelf())
                    {
                        e.Name = xNamespace + e.Name.LocalName;
                    }

                    var Check_ServiceShipper = from command in mydocument.Elements()
                                               where (string)command.Attribute("name") == "ServiceShipper"
                                               select command;

                    Console.Write("  |- Add ServiceShipper ...");
                    if (Check_ServiceShipper.Count() == 0)
                    {
                        mydocument.Add(templatePropertyNode1465);
                        Log.WriteLog("Add ServiceShipper - OK");
                        Console.Write(" DONE" + Environment.NewLine);
                        SaveConfiguration = true;
                    }
                    else
                    {
                        Console.Write(" NO CHANGE REQUIRED" + Environment.NewLine);
                    }

                    if (SaveConfiguration)
                    {
                        mydocument.Save(configuration + file);
                    }
                }
                // **** END DISPATCHER.CONFIG ****

                // **** BEGIN GUI\\skin.config ****
                configuration = path;
                file = @"GUI\skin.config";
                SaveConfiguration = false;
                if (File.Exists(configuration + file))
                {
                    Console.WriteLine("");
                    Console.WriteLine(" [+] Aggiorno " + file);
                    BackUpConfiguration(configuration, "1.0.8.15", file);
                    XDocument element = XDocument.Load(configuration + file);
                    XElement mydocument = XElement.Parse(element.ToString());
                    XNamespace xNamespace = mydocument.GetDefaultNamespace();

                    //UPD 1.0.9.8 PRINT WRAP
                    string MyWrapProp = "\r\n  <property name=\"WrapMe\" value=\"true\"/>\r\n";
                    XElement MyWrapProp_XElement = XElement.Load(new StringReader(MyWrapProp));
                    foreach (XElement e in MyWrapProp_XElement.DescendantsAndSelf())
                    {
                        e.Name = xNamespace + e.Name.LocalName;
                    }

                    Console.WriteLine("  |- Update RowTemplate_LogEntry:");
                    var Check_RowTemplate_LogEntry = from admin in mydocument.Elements()
                                                     where (string)admin.Attribute("name") == "RowTemplate_LogEntry"
                                                     select admin;

                    if (Check_RowTemplate_LogEntry.Count() > 0)
                    {
                        Console.Write("  |- Update ColumnCount ...");
                        var r_Attribute_ColumnCount = from admin in Check_RowTemplate_LogEntry.Elements()
                                                      where (string)admin.Attribute("name") == "ColumnCount"
                                                      select admin;

                        if (r_Attribute_ColumnCount.Count() > 0)
                        {
                            //Checking attribute "value" not be null
                            if (r_Attribute_ColumnCount.ElementAt(0).Attribute("value") != null && r_Attribute_ColumnCount.ElementAt(0).Attribute("value").Value == "4")
                            {
                                r_Attribute_ColumnCount.ElementAt(0).Attribute("value").Value = "3";
                                Log.WriteLog("Update ColumnCount - OK");
                                Console.Write(" DONE" + Environment.NewLine);
                                SaveConfiguration = true;
                            }
                            else
                            {
                                Console.Write(" NO CHANGE REQUIRED" + Environment.NewLine);
                            }
                        }
                        else
                        {
                            Console.Write(" NO ColumnCount WAS FOUND" + Environment.NewLine);
                        }

                        Console.Write("  |- Add property WrapMe on Column (Index=3) ...");
                        var Check_Columns_Exist = from admin in Check_RowTemplate_LogEntry.Elements()
                                                  where (string)admin.Attribute("name") == "Columns"
                                                  select admin;

                        if (Check_Columns_Exist.Count() > 0)
                        {
                            //Check contains 4 items
                            if (Check_Columns_Exist.ElementAt(0).Elements().ElementAt(0).Elements().Count() == 4)
                            {
                                var Check_Columns_Exist4_node = from admin in Check_Columns_Exist.ElementAt(0).Elements().ElementAt(0).Elements().ElementAt(3).Elements()
                                                                where (string)admin.Attribute("name") == "WrapMe"
                                                                select admin;

                                if (Check_Columns_Exist4_node.Count() == 0)
                                {
                                    Check_Columns_Exist.ElementAt(0).Elements().ElementAt(0).Elements().ElementAt(3).Add(MyWrapProp_XElement);
                                    Log.WriteLog("Add property WrapMe - OK");
                                    Console.Write(" DONE" + Environment.NewLine);
                                    SaveConfiguration = true;
                                }
                                else
                                {
                                    Console.Write(" NO CHANGE REQUIRED" + Environment.NewLine);
                                }
                            }
                            else
                            {
                                Console.Write(" NO CHANGE REQUIRED" + Environment.NewLine);
                            }
                        }
                        else
                        {
                            Console.Write(" NO Columns WAS FOUND" + Environment.NewLine);
                        }

                        Console.Write("  |- Remove Column (Index=1) ...");
                        var Check_Columns_Exist_2 = from admin in Check_RowTemplate_LogEntry.Elements()
                                                    where (string)admin.Attribute("name") == "Columns"
                                                    select admin;

                        if (Check_Columns_Exist_2.Count() > 0)
                        {
                            //Check contains 4 items
                            if (Check_Columns_Exist_2.ElementAt(0).Elements().ElementAt(0).Elements().Count() == 4)
                            {
                                Check_Columns_Exist_2.ElementAt(0).Elements().ElementAt(0).Elements().ElementAt(1).Remove();
                                Log.WriteLog("Remove Column - OK");
                                Console.Write(" DONE" + Environment.NewLine);
                                SaveConfiguration = true;
                            }
                            else
                            {
                                Console.Write(" NO CHANGE REQUIRED" + Environment.NewLine);
                            }
                        }
                        else
                        {
                            Console.Write(" NO Columns WAS FOUND" + Environment.NewLine);
                        }
                    }
                    else
                    {
                        Console.WriteLine(" NO RowTemplate_LogEntry WAS FOUND" + Environment.NewLine);
                    }

                    if (SaveConfiguration)
                    {
                        mydocument.Save(configuration + file);
                    }
                }
                // **** END GUI\\skin.config ****

                // **** BEGIN ENGINE.CONFIG ****
                configuration = path;
                file = "engine.config";
                SaveConfiguration = false;
                if (File.Exists(configuration + file))
                {
                    Console.WriteLine("");
                    Console.WriteLine(" [+] Aggiorno " + file);
                    BackUpConfiguration(configuration, "1.0.8.15", file);
                    XDocument element = XDocument.Load(configuration + file);
                    XElement mydocument = XElement.Parse(element.ToString());
                    XNamespace xNamespace = mydocument.GetDefaultNamespace();

                    //UPD 1.0.9.7 TPI BALANCE [7119]
                    XElement templatePropertyNode1364 = new XElement(xNamespace + "entry", new XAttribute("key", "TpiScanBalance"), new XAttribute("value-ref", "#{ReportPrinter}"));

                    var Check_ReportPrinter_Exist = from command in mydocument.Elements()
                                                    where (string)command.Attribute("name") == "ApplicationController"
                                                    select command;

                    Console.Write("  |- Add entry TpiScanBalance ...");
                    if (Check_ReportPrinter_Exist.Count() == 1)
                    {
                        var Check_ReportTypePrinterMap_Exist = from admin in Check_ReportPrinter_Exist.ElementAt(0).Elements()
                                                               where (string)admin.Attribute("name") == "ReportTypePrinterMap"
                                                               select admin;

                        if (Check_ReportTypePrinterMap_Exist.Count() == 1)
                        {
                            var Check_Receipt_Exist = from admin in Check_ReportTypePrinterMap_Exist.ElementAt(0).Elements().ElementAt(0).Elements()
                                                      where (string)admin.Attribute("key") == "TpiScanBalance"
                                                      select admin;

                            if (Check_Receipt_Exist.Count() == 0)
                            {
                                Check_ReportTypePrinterMap_Exist.ElementAt(0).Elements().ElementAt(0).Add(templatePropertyNode1364);
                                Log.WriteLog("Add entry TpiScanBalance - OK");
                                Console.Write(" DONE" + Environment.NewLine);
                                SaveConfiguration = true;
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

                    if (SaveConfiguration)
                    {
                        mydocument.Save(configuration + file);
                    }
                }
                // **** END ENGINE.CONFIG ****

                // **** BEGIN ENGINECONFIGURATION ****
                //UPD 1.0.9.2 REGEX UPDATED
                configuration = path;
                file = "engineConfiguration.config";
                SaveConfiguration = false;
                if (File.Exists(configuration + file))
                {
                    Console.WriteLine("");
                    Console.WriteLine(" [+] Aggiorno " + file);
                    BackUpConfiguration(configuration, "1.0.8.15", file);
                    XDocument element = XDocument.Load(configuration + file);
                    XElement mydocument = XElement.Parse(element.ToString());
                    mydocument.GetDefaultNamespace();

                    //UPD 1.0.9.2 "L"FIDELITY
                    XElement Node_Check_Customer_Code_After = new XElement("validation-pattern", new XCData("^(\\d{1,14}|\\d{0})(\\[customer\\])$"));
                    var Command_Customer_Code = from command in mydocument.Elements().ElementAt(2).Elements()
                                                where (string)command.Attribute("name") == "customer" &
                                                (string)command.Attribute("action-name") == "Customer_Code"
                                                select command;

                    Console.Write("  |- Update Customer_Code validation-pattern ...");
                    if (Command_Customer_Code.Count() == 1)
                    {
                        if (!Command_Customer_Code.ElementAt(0).Element("validation-pattern").Value.Equals(Node_Check_Customer_Code_After.Value))
                        {
                            Command_Customer_Code.ElementAt(0).Element("validation-pattern").Remove();
                            Log.WriteLog("Remove Customer_Code/validation-pattern - OK");
                            Console.Write(" REMOVE,");
                            Command_Customer_Code.ElementAt(0).AddFirst(Node_Check_Customer_Code_After);
                            Log.WriteLog("Add Customer_Code/validation-pattern - OK");
                            Console.Write(" ADD,");
                            Console.Write(" DONE" + Environment.NewLine);
                            SaveConfiguration = true;
                        }
                        else
                        {
                            Console.Write(" NO CHANGE REQUIRED" + Environment.NewLine);
                        }
                    }
                    else
                    {
                        Console.Write(" NO Customer_Code WAS FOUND" + Environment.NewLine);
                    }

                    if (SaveConfiguration)
                    {
                        mydocument.Save(configuration + file);
                    }
                }
                // **** END ENGINECONFIGURATION ****

                // **** BEGIN ENGINECONFIGURATION ****
                configuration = path;
                file = "engineConfiguration.config";
                SaveConfiguration = false;
                if (File.Exists(configuration + file))
                {
                    Console.WriteLine("");
                    Console.WriteLine(" [+] Aggiorno " + file);
                    BackUpConfiguration(configuration, "1.0.8.15", file);
                    XDocument element = XDocument.Load(configuration + file);
                    XElement mydocument = XElement.Parse(element.ToString());
                    mydocument.GetDefaultNamespace();

                    //UPD 1.0.9.7
                    string isql = "\r\n        <property>\r\n          <name>EuronetTID</name>\r\n          <value>#{EuronetTID}</value>\r\n        </property>\r\n";
                    XElement templatePropertyCardNumber = XElement.Parse(isql);
                    var Item_RefundChange = from admin in mydocument.Elements().ElementAt(1).Elements()
                                            where (string)admin.Attribute("name") == "Item_RefundChange"
                                            select admin;

                    Console.Write("  |- Update Item_RefundChange Action ...");
                    if (Item_RefundChange.Count() == 1)
                    {
                        bool presente = false;
                        XElement NodeBefore = null;
                        foreach (XElement property in Item_RefundChange.DescendantsAndSelf("property"))
                        {
                            if (NodeBefore == null)
                            {
                                NodeBefore = property;
                            }
                            if (property.Element("name").Value.Contains("EuronetTID"))
                            {
                                presente = true;
                            }
                        }
                        if (!presente)
                        {
                            if (NodeBefore != null)
                            {
                                NodeBefore.AddBeforeSelf(templatePropertyCardNumber);
                                Log.WriteLog("Update Item_RefundChange Action - OK");
                                Console.Write(" DONE" + Environment.NewLine);
                                SaveConfiguration = true;
                            }
                            else
                            {
                                XElement tmpProp = new XElement("properties");
                                tmpProp.AddFirst(templatePropertyCardNumber);
                                Item_RefundChange.ElementAt(0).AddFirst(tmpProp);
                                Log.WriteLog("Update Item_RefundChange Action - OK");
                                Console.Write(" DONE" + Environment.NewLine);
                                SaveConfiguration = true;
                            }
                        }
                        else
                        {
                            Console.Write(" NO CHANGE REQUIRED" + Environment.NewLine);
                        }
                    }
                    else
                    {
                        Console.Write(" NO Item_RefundChange WAS FOUND" + Environment.NewLine);
                    }

                    if (SaveConfiguration)
                    {
                        mydocument.Save(configuration + file);
                    }
                }
                // **** END ENGINECONFIGURATION ****

                // **** BEGIN CLIENT CONFIGURATION ****
                configuration = path;
                file = "clientConfiguration.config";
                SaveConfiguration = false;
                if (File.Exists(configuration + file))
                {
                    Console.WriteLine("");
                    Console.WriteLine(" [+] Aggiorno " + file);
                    BackUpConfiguration(configuration, "1.0.8.15", file);
                    XDocument element = XDocument.Load(configuration + file);
                    XElement mydocument = XElement.Parse(element.ToString());
                    mydocument.GetDefaultNamespace();

                    XElement CountryProperty_Node = new XElement("add", new XAttribute("key", "EuronetTID"), new XAttribute("value", "^@"));

                    var DRP2000_EuronetTID_Exist = from Any_Node in mydocument.Elements()
                                                   where (string)Any_Node.Attribute("key") == "EuronetTID"
                                                   select Any_Node;

                    Console.Write("  |- Add key EuronetTID ...");
                    if (DRP2000_EuronetTID_Exist.Count() == 0)
                    {
                        XElement NodeBefore = null;
                        foreach (var ok3 in mydocument.Elements())
                        {
                            if ((string)ok3.Attribute("key") == "AdvancedCodeRegex")
                            {
                                NodeBefore = ok3;
                                break;
                            }
                        }

                        if (NodeBefore == null)
                        {
                            foreach (var ok3 in mydocument.Elements())
                            {
                                if ((string)ok3.Attribute("key") == "SelfReciptCodeRegex")
                                {
                                    NodeBefore = ok3;
                                    break;
                                }
                            }
                        }
                        if (NodeBefore != null)
                        {
                            NodeBefore.AddAfterSelf(CountryProperty_Node);
                        }
                        else
                        {
                            mydocument.Add(CountryProperty_Node);
                        }

                        Log.WriteLog("Add key EuronetTID - OK");
                        Console.Write(" DONE" + Environment.NewLine);
                        SaveConfiguration = true;
                    }
                    else
                    {
                        Console.Write(" NO CHANGE REQUIRED" + Environment.NewLine);
                    }

                    if (SaveConfiguration)
                    {
                        mydocument.Save(configuration + file);
                    }
                }
                // **** END CLIENT CONFIGURATION ****

                // **** BEGIN DISPATCHER.CONFIG ****
                //UPD 1.0.9.8
                configuration = path;
                file = "dispatcher.config";
                SaveConfiguration = false;
                if (File.Exists(configuration + file))
                {
                    Console.WriteLine("");
                    Console.WriteLine(" [+] Aggiorno " + file);
                    BackUpConfiguration(configuration, "1.0.8.15", file);
                    XDocument element = XDocument.Load(configuration + file);
                    XElement mydocument = XElement.Parse(element.ToString());
                    mydocument.GetDefaultNamespace();

                    //REMOVE RESTORE TO DB
                    Console.Write("  |- Remove SynchronizerShipper ...");
                    var Check_Synchronizer_Exist = from command in mydocument.Elements()
                                                   where (string)command.Attribute("name") == "SynchronizerShipper"
                                                   select command;

                    if (Check_Synchronizer_Exist.Count() > 0)
                    {
                        Check_Synchronizer_Exist.ElementAt(0).Remove();
                        Log.WriteLog("Remove SynchronizerShipper - OK");
                        Console.Write(" DONE" + Environment.NewLine);
                        SaveConfiguration = true;
                    }
                    else
                    {
                        Console.Write(" NO CHANGE REQUIRED" + Environment.NewLine);
                    }

                    Console.Write("  |- Remove FullDBRestorer ...");
                    var Check_FullDBRestorer_Exist = from command in mydocument.Elements()
                                                     where (string)command.Attribute("name") == "FullDBRestorer"
                                                     select command;
                    if (Check_FullDBRestorer_Exist.Count() > 0)
                    {
                        Check_FullDBRestorer_Exist.ElementAt(0).Remove();
                        Log.WriteLog("Remove FullDBRestorer - OK");
                        Console.Write(" DONE" + Environment.NewLine);
                        SaveConfiguration = true;
                    }
                    else
                    {
                        Console.Write(" NO CHANGE REQUIRED" + Environment.NewLine);
                    }

                    Console.Write("  |- Remove LogDBRestorer ...");
                    var Check_LogDBRestorer_Exist = from command in mydocument.Elements()
                                                    where (string)command.Attribute("name") == "LogDBRestorer"
                                                    select command;
                    if (Check_LogDBRestorer_Exist.Count() > 0)
                    {
                        Check_LogDBRestorer_Exist.ElementAt(0).Remove();
                        Log.WriteLog("Remove LogDBRestorer - OK");
                        Console.Write(" DONE" + Environment.NewLine);
                        SaveConfiguration = true;
                    }
                    else
                    {
                        Console.Write(" NO CHANGE REQUIRED" + Environment.NewLine);
                    }

                    if (SaveConfiguration)
                    {
                        mydocument.Save(configuration + file);
                    }
                }
                // **** END DISPATCHER.CONFIG ****

                // **** BEGIN ENGINE.CONFIG ****
                //UPD 1.0.9.8
                configuration = path;
                file = "engine.config";
                SaveConfiguration = false;
                if (File.Exists(configuration + file))
                {
                    Console.WriteLine("");
                    Console.WriteLine(" [+] Aggiorno " + file);
                    BackUpConfiguration(configuration, "1.0.8.15", file);
                    XDocument element = XDocument.Load(configuration + file);
                    XElement mydocument = XElement.Parse(element.ToString());
                    XNamespace xNamespace = mydocument.GetDefaultNamespace();

                    //UPD 1.0.9.4 RETAILERV2
                    XElement templatePropertyNode1279 = new XElement(xNamespace + "entry", new XAttribute("key", "RestForAdvance"), new XAttribute("value-ref", "#{ReportPrinter}"));

                    var Check_ReportPrinter_Exist = from command in mydocument.Elements()
                                                    where (string)command.Attribute("name") == "ApplicationController"
                                                    select command;

                    Console.Write("  |- Add entry RestForAdvance ...");
                    if (Check_ReportPrinter_Exist.Count() == 1)
                    {
                        var Check_ReportTypePrinterMap_Exist = from admin in Check_ReportPrinter_Exist.ElementAt(0).Elements()
                                                               where (string)admin.Attribute("name") == "ReportTypePrinterMap"
                                                               select admin;

                        if (Check_ReportTypePrinterMap_Exist.Count() == 1)
                        {
                            var Check_Receipt_Exist = from admin in Check_ReportTypePrinterMap_Exist.ElementAt(0).Elements().ElementAt(0).Elements()
                                                      where (string)admin.Attribute("key") == "RestForAdvance"
                                                      select admin;

                            if (Check_Receipt_Exist.Count() == 0)
                            {
                                Check_ReportTypePrinterMap_Exist.ElementAt(0).Elements().ElementAt(0).Add(templatePropertyNode1279);
                                Log.WriteLog("Add entry RestForAdvance - OK");
                                Console.Write(" DONE" + Environment.NewLine);
                                SaveConfiguration = true;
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

                    if (SaveConfiguration)
                    {
                        mydocument.Save(configuration + file);
                    }
                }
                // **** END ENGINE.CONFIG ****

                // **** BEGIN SERVICES.CONFIG ****
                configuration = path;
                file = "services.config";
                SaveConfiguration = false;
                if (File.Exists(configuration + file))
                {
                    Console.WriteLine("");
                    Console.WriteLine(" [+] Aggiorno " + file);
                    BackUpConfiguration(configuration, "1.0.8.15", file);
                    XDocument element = XDocument.Load(configuration + file);
                    XElement mydocument = XElement.Parse(element.ToString());
                    XNamespace xNamespace = mydocument.GetDefaultNamespace();

                    //UPD 1.0.9.4 RETAILER BACKEND V2
                    XElement templatePropertyNode1279 = new XElement(xNamespace + "entry", new XAttribute("key", "RestForAdvance"), new XAttribute("value-ref", "FSCounterDAO"));

                    var Check_CounterService_Exist = from command in mydocument.Elements()
                                                     where (string)command.Attribute("name") == "CounterService"
                                                     select command;

                    Console.Write("  |- Add entry RestForAdvance ...");
                    if (Check_CounterService_Exist.Count() == 1)
                    {
                        var Check_CounterService_Dao_Exist =
                            from admin in Check_CounterService_Exist.ElementAt(0).Elements()
                            where (string)admin.Attribute("name") == "DaoTable"
                            select admin;

                        if (Check_CounterService_Dao_Exist.Count() == 1)
                        {
                            var Check_Receipt_Exist = from admin in Check_CounterService_Dao_Exist.ElementAt(0).Elements().ElementAt(0).Elements()
                                                      where (string)admin.Attribute("key") == "RestForAdvance"
                                                      select admin;

                            if (Check_Receipt_Exist.Count() == 0)
                            {
                                Check_CounterService_Dao_Exist.ElementAt(0).Elements().ElementAt(0).Add(templatePropertyNode1279);
                                Log.WriteLog("Add entry RestForAdvance - OK");
                                Console.Write(" DONE" + Environment.NewLine);
                                SaveConfiguration = true;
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

                    if (SaveConfiguration)
                    {
                        mydocument.Save(configuration + file);
                    }
                }
                // **** END SERVICES.CONFIG ****

                // **** BEGIN DISPATCHER.CONFIG ****
                configuration = path;
                file = "dispatcher.config";
                SaveConfiguration = false;
                if (File.Exists(configuration + file))
                {
                    Console.WriteLine("");
                    Console.WriteLine(" [+] Aggiorno " + file);
                    BackUpConfiguration(configuration, "1.0.8.15", file);
                    XDocument element = XDocument.Load(configuration + file);
                    XElement mydocument = XElement.Parse(element.ToString());
                    XNamespace xNamespace = mydocument.GetDefaultNamespace();

                    //UPD 1.0.9.4 RETAILERV2
                    string XmlStatedocument2 = "<value>RestForAdvance</value>";
                    XElement element_state_documenttype_xml2 = XElement.Parse(XmlStatedocument2);
                    foreach (XElement e in element_state_documenttype_xml2.DescendantsAndSelf())
                    {
                        e.Name = xNamespace + e.Name.LocalName;
                    }

                    var Check_DocumentShipper_Exist = from command in mydocument.Elements()
                                                      where (string)command.Attribute("name") == "DocumentShipper"
                                                      select command;

                    Console.Write("  |- Add value RestForAdvance ...");
                    if (Check_DocumentShipper_Exist.Count() == 1)
                    {
                        var Check_DocumentNotToDispatch_Exist = from admin in Check_DocumentShipper_Exist.ElementAt(0).Elements()
                                                                where (string)admin.Attribute("name") == "DocumentNotToDispatch"
                                                                select admin;

                        if (Check_DocumentNotToDispatch_Exist.Count() == 1)
                        {
                            var Check_RestForAdvance = from admin in Check_DocumentNotToDispatch_Exist.ElementAt(0).Elements().ElementAt(0).Elements()
                                                       where admin.Value.Equals("RestForAdvance")
                                                       select admin;

                            if (Check_RestForAdvance.Count() == 0)
                            {
                                Check_DocumentNotToDispatch_Exist.ElementAt(0).Elements().ElementAt(0).Add(element_state_documenttype_xml2);
                                Log.WriteLog("Add value RestForAdvance - OK");
                                Console.Write(" DONE" + Environment.NewLine);
                                SaveConfiguration = true;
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

                    if (SaveConfiguration)
                    {
                        mydocument.Save(configuration + file);
                    }
                }
                // **** END DISPATCHER.CONFIG ****

                // **** BEGIN DEVICES.CONFIG ****
                configuration = path;
                file = "devices.config";
                SaveConfiguration = false;
                if (File.Exists(configuration + file))
                {
                    Console.WriteLine("");
                    Console.WriteLine(" [+] Aggiorno " + file);
                    BackUpConfiguration(configuration, "1.0.8.15", file);
                    XDocument element = XDocument.Load(configuration + file);
                    XElement mydocument = XElement.Parse(element.ToString());
                    XNamespace xNamespace = mydocument.GetDefaultNamespace();

                    //UPD 1.0.9.3 RETAILER V2
                    string XmlPropertyReceiptTemplateNoPreview = "\r\n                            <entry key=\"RestForAdvance\">\r\n                                <dictionary key-type=\"string\" value-type=\"string\">\r\n                                <entry key=\"TemplateFileName\">\r\n                                    <value>RestForAdvance.vm</value>\r\n                                </entry>\r\n                                <entry key=\"TemplateType\">\r\n                                    <value>xml</value>\r\n                                </entry>\r\n                                <entry key=\"Preview\">\r\n                                    <value>false</value>\r\n                                </entry>\r\n                                <entry key=\"NumberOfCopies\">\r\n                                    <value>1</value>\r\n                                </entry>\r\n                                <entry key=\"AddContext\">\r\n                                    <value>HighContext</value>\r\n                                </entry>\r\n                                </dictionary>\r\n                            </entry>";
                    XElement element_property_printer_template_xml_no_preview = XElement.Parse(XmlPropertyReceiptTemplateNoPreview);
                    foreach (XElement e in element_property_printer_template_xml_no_preview.DescendantsAndSelf())
                    {
                        e.Name = xNamespace + e.Name.LocalName;
                    }

                    var Check_FiscalPrinterDevice_Exist = from command in mydocument.Elements()
                                                          where (string)command.Attribute("name") == "FiscalPrinterDevice"
                                                          select command;

                    Console.Write("  |- Add entry RestForAdvance Template on FiscalPrinterDevice ...");
                    if (Check_FiscalPrinterDevice_Exist.Count() == 1)
                    {
                        var Check_DocumentTypeTemplateMap_Element =
                            from admin in Check_FiscalPrinterDevice_Exist.ElementAt(0).Elements()
                            where (string)admin.Attribute("name") == "DocumentTypeTemplateMap"
                            select admin;

                        if (Check_DocumentTypeTemplateMap_Element.Count() == 1)
                        {
                            var Check_RestForAdvance_Exist = from admin in Check_DocumentTypeTemplateMap_Element.ElementAt(0).Elements().ElementAt(0).Elements()
                                                             where (string)admin.Attribute("key") == "RestForAdvance"
                                                             select admin;

                            if (!Check_RestForAdvance_Exist.Any())
                            {
                                Check_DocumentTypeTemplateMap_Element.ElementAt(0).Elements().ElementAt(0).Add(element_property_printer_template_xml_no_preview);
                                Log.WriteLog("Add entry RestForAdvance Template on FiscalPrinterDevice - OK");
                                Console.Write(" DONE" + Environment.NewLine);
                                SaveConfiguration = true;
                            }
                            else
                            {
                                Console.Write(" NO CHANGE REQUIRED" + Environment.NewLine);
                            }
                        }
                        else
                        {
                            Console.Write(" NO DocumentTypeTemplateMap WAS FOUND" + Environment.NewLine);
                        }
                    }
                    else
                    {
                        Console.Write(" NO FiscalPrinterDevice WAS FOUND" + Environment.NewLine);
                    }

                    if (SaveConfiguration)
                    {
                        mydocument.Save(configuration + file);
                    }
                }
                // **** END DEVICES.CONFIG ****

                // **** BEGIN ENGINECONFIGURATION ****
                //UPD 1.0.9.7 SMART BIP SERVICE [7261]
                configuration = path;
                file = "engineConfiguration.config";
                SaveConfiguration = false;
                if (File.Exists(configuration + file))
                {
                    Console.WriteLine("");
                    Console.WriteLine(" [+] Aggiorno " + file);
                    BackUpConfiguration(configuration, "1.0.8.15", file);
                    XDocument element = XDocument.Load(configuration + file);
                    XElement mydocument = XElement.Parse(element.ToString());
                    mydocument.GetDefaultNamespace();

                    XElement Node_Check_SmartBip_Validation_Pattern = new XElement("validation-pattern", new XCData("^(\\[control\\]|())(\\[smartbipservice\\])$"));
                    var SmartBipservice_Command_Pattern = from command in mydocument.Elements().ElementAt(2).Elements()
                                                          where (string)command.Attribute("name") == "smartbipservice" &
                                                          (string)command.Attribute("action-name") == "SmartBipService"
                                                          select command;

                    Console.Write("  |- Update SmartBipService validation-pattern ...");
                    if (SmartBipservice_Command_Pattern.Count() == 1)
                    {
                        if (!SmartBipservice_Command_Pattern.ElementAt(0).Element("validation-pattern").Value.Equals(Node_Check_SmartBip_Validation_Pattern.Value))
                        {
                            SmartBipservice_Command_Pattern.ElementAt(0).Element("validation-pattern").Remove();
                            Log.WriteLog("Remove SmartBipService/validation-pattern - OK");
                            Console.Write(" REMOVE,");
                            SmartBipservice_Command_Pattern.ElementAt(0).AddFirst(Node_Check_SmartBip_Validation_Pattern);
                            Log.WriteLog("Add SmartBipService/validation-pattern - OK");
                            Console.Write(" ADD,");
                            Console.Write(" DONE" + Environment.NewLine);
                            SaveConfiguration = true;
                        }
                        else
                        {
                            Console.Write(" NO CHANGE REQUIRED" + Environment.NewLine);
                        }
                    }
                    else
                    {
                        Console.Write(" NO SmartBipService WAS FOUND" + Environment.NewLine);
                    }

                    XElement Node_Check_Euronet_Command_Validation_Pattern = new XElement("validation-pattern", new XCData("^(\\[giftcardservice\\]|(\\d*\\[price\\])|())(01\\d{14}21\\d{20}(\\[enter\\]))$"));
                    var Euronet_Command_Pattern = from command in mydocument.Elements().ElementAt(2).Elements()
                                                  where (string)command.Attribute("name") == "enter" &
                                                  (string)command.Attribute("action-name") == "CardService"
                                                  select command;

                    Console.Write("  |- Update CardService validation-pattern ...");
                    if (Euronet_Command_Pattern.Count() == 1)
                    {
                        if (!Euronet_Command_Pattern.ElementAt(0).Element("validation-pattern").Value.Equals(Node_Check_Euronet_Command_Validation_Pattern.Value))
                        {
                            Euronet_Command_Pattern.ElementAt(0).Element("validation-pattern").Remove();
                            Log.WriteLog("Remove CardService/validation-pattern - OK");
                            Console.Write(" REMOVE,");
                            Euronet_Command_Pattern.ElementAt(0).AddFirst(Node_Check_Euronet_Command_Validation_Pattern);
                            Log.WriteLog("Add CardService/validation-pattern - OK");
                            Console.Write(" ADD,");
                            Console.Write(" DONE" + Environment.NewLine);
                            SaveConfiguration = true;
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

                    if (SaveConfiguration)
                    {
                        mydocument.Save(configuration + file);
                    }
                }
                // **** END ENGINECONFIGURATION ****

                // **** BEGIN GUI\\frmItemFullText.config ****
                //UPD 1.0.9.9 FULLIMAGE [7413] [7434]
                configuration = path;
                file = @"GUI\frmItemFullText.config";
                SaveConfiguration = false;
                if (File.Exists(configuration + file))
                {
                    Console.WriteLine("");
                    Console.WriteLine(" [+] Aggiorno " + file);
                    BackUpConfiguration(configuration, "1.0.8.15", file);
                    XDocument element = XDocument.Load(configuration + file);
                    XElement mydocument = XElement.Parse(element.ToString());
                    XNamespace xNamespace = mydocument.GetDefaultNamespace();

                    //UPD 1.0.9.9 FULLIMAGE [7413]
                    string Newtemplate = "\r\n            <entry key=\"Orange.Core.Data.Store.Item.PLULine\">\r\n              <value>RowTemplate_ItemFullText_PLULine</value>\r\n            </entry>\r\n";
                    XElement Newtemplate_node = XElement.Parse(Newtemplate);
                    foreach (XElement e in Newtemplate_node.DescendantsAndSelf())
                    {
                        e.Name = xNamespace + e.Name.LocalName;
                    }

                    Console.Write("  |- Add entry template PLULine ...");
                    var Check_ItemFullTextContainer_Exist = from admin in mydocument.Elements()
                                                            where (string)admin.Attribute("name") == "ItemFullTextContainer"
                                                            select admin;

                    if (Check_ItemFullTextContainer_Exist.Count() == 1)
                    {
                        var Check_Grid_Exist = from admin in Check_ItemFullTextContainer_Exist.ElementAt(0).Elements()
                                               where (string)admin.Attribute("name") == "Grid"
                                               select admin;

                        if (Check_Grid_Exist.Count() == 1)
                        {
                            var Check_ResultGrid_Exist = from admin in Check_Grid_Exist.ElementAt(0).Elements()
                                                         where (string)admin.Attribute("name") == "ResultGrid"
                                                         select admin;

                            if (Check_ResultGrid_Exist.Count() == 1)
                            {
                                var Check_RowTemplates_Exist = from admin in Check_ResultGrid_Exist.ElementAt(0).Elements()
                                                               where (string)admin.Attribute("name") == "RowTemplates"
                                                               select admin;

                                if (Check_RowTemplates_Exist.Count() == 1)
                                {
                                    var Check_Newtemplate_Exist = from admin in Check_RowTemplates_Exist.ElementAt(0).Elements().ElementAt(0).Elements()
                                                                  where (string)admin.Attribute("key") == "Orange.Core.Data.Store.Item.PLULine"
                                                                  select admin;

                                    if (Check_Newtemplate_Exist.Count() == 0)
                                    {
                                        Check_RowTemplates_Exist.ElementAt(0).Elements().ElementAt(0).RemoveAll();
                                        Check_RowTemplates_Exist.ElementAt(0).Elements().ElementAt(0).Add(Newtemplate_node);
                                        Log.WriteLog("Add entry PLULine - OK");
                                        Console.Write(" DONE" + Environment.NewLine);
                                        SaveConfiguration = true;
                                    }
                                    else
                                    {
                                        Console.Write(" NO CHANGE REQUIRED" + Environment.NewLine);
                                    }
                                }
                                else
                                {
                                    Console.Write(" NO RowTemplates WAS FOUND" + Environment.NewLine);
                                }
                            }
                            else
                            {
                                Console.Write(" NO ResultGrid WAS FOUND" + Environment.NewLine);
                            }
                        }
                        else
                        {
                            Console.Write(" NO Grid WAS FOUND" + Environment.NewLine);
                        }
                    }
                    else
                    {
                        Console.Write(" NO ItemFullTextContainer WAS FOUND" + Environment.NewLine);
                    }

                    if (SaveConfiguration)
                    {
                        mydocument.Save(configuration + file);
                    }
                }
                // **** END GUI\\frmItemFullText.config ****

                // **** BEGIN GUI\\skin.config ****
                //UPD 1.0.9.9 FULLIMAGE [7413]
                configuration = path;
                file = @"GUI\skin.config";
                SaveConfiguration = false;
                if (File.Exists(configuration + file))
                {
                    Console.WriteLine("");
                    Console.WriteLine(" [+] Aggiorno " + file);
                    BackUpConfiguration(configuration, "1.0.8.15", file);
                    XDocument element = XDocument.Load(configuration + file);
                    XElement mydocument = XElement.Parse(element.ToString());
                    XNamespace xNamespace = mydocument.GetDefaultNamespace();

                    //UPD 1.0.9.9 FULLIMAGE [7413]
                    string Newtemplate = "\r\n  <!-- ItemFullText -->\r\n  <object name=\"RowTemplate_ItemFullText_PLULine\" type=\"Orange.Base.Engine.GUI.Grids.Row, Orange.Base.Engine\" singleton=\"false\">\r\n    <property name=\"Dock\" value=\"Bottom\"/>\r\n    <property name=\"BackColor\" value=\"Transparent\"/>\r\n    <property name=\"Height\" value=\"36\"/>\r\n    <property name=\"Width\" value=\"633\"/>\r\n    <property name=\"Padding\">\r\n      <object type=\"System.Windows.Forms.Padding, System.Windows.Forms\" singleton=\"false\">\r\n        <constructor-arg name=\"all\" value=\"0\"/>\r\n      </object>\r\n    </property>\r\n    <property name=\"Margin\">\r\n      <object type=\"System.Windows.Forms.Padding, System.Windows.Forms\" singleton=\"false\">\r\n        <constructor-arg name=\"all\" value=\"0\"/>\r\n      </object>\r\n    </property>\r\n    <property name=\"ColumnCount\" value=\"3\"/>\r\n    <property name=\"RowCount\" value=\"1\"/>\r\n    <property name=\"ColumnStyles\">\r\n      <list>\r\n        <object type=\"System.Windows.Forms.ColumnStyle, System.Windows.Forms\" singleton=\"false\">\r\n          <constructor-arg name=\"sizeType\" value=\"Percent\"/>\r\n          <constructor-arg name=\"width\" type=\"float\" value=\"50\"/>\r\n        </object>\r\n        <object type=\"System.Windows.Forms.ColumnStyle, System.Windows.Forms\" singleton=\"false\">\r\n          <constructor-arg name=\"sizeType\" value=\"Percent\"/>\r\n          <constructor-arg name=\"width\" type=\"float\" value=\"35\"/>\r\n        </object>\r\n        <object type=\"System.Windows.Forms.ColumnStyle, System.Windows.Forms\" singleton=\"false\">\r\n          <constructor-arg name=\"sizeType\" value=\"Percent\"/>\r\n          <constructor-arg name=\"width\" type=\"float\" value=\"15\"/>\r\n        </object>\r\n      </list>\r\n    </property>\r\n    <property name=\"RowStyles\">\r\n      <list>\r\n        <object type=\"System.Windows.Forms.RowStyle, System.Windows.Forms\" singleton=\"false\">\r\n        </object>\r\n      </list>\r\n    </property>\r\n    <property name=\"Columns\">\r\n      <list>\r\n        <object type=\"Orange.Base.Engine.GUI.Grids.Column, Orange.Base.Engine\" singleton=\"false\">\r\n          <property name=\"Padding\">\r\n            <object type=\"System.Windows.Forms.Padding, System.Windows.Forms\" singleton=\"false\">\r\n              <constructor-arg name=\"all\" value=\"0\"/>\r\n            </object>\r\n          </property>\r\n          <property name=\"Margin\">\r\n            <object type=\"System.Windows.Forms.Padding, System.Windows.Forms\" singleton=\"false\">\r\n              <constructor-arg name=\"all\" value=\"0\"/>\r\n            </object>\r\n          </property>\r\n          <property name=\"BackColor\" value=\"Transparent\"/>\r\n          <property name=\"Height\" value=\"36\"/>\r\n          <property name=\"Dock\" value=\"Fill\"/>\r\n          <property name=\"TextAlign\" value=\"MiddleLeft\"/>\r\n          <property name=\"TemplateText\">\r\n            <value>${Description}</value>\r\n          </property>\r\n          <property name=\"Font\" ref=\"DefaultFont12\"/>\r\n          <property name=\"ForeColor\" value=\"DarkBlue\"/>\r\n        </object>\r\n        <object type=\"Orange.Base.Engine.GUI.Grids.Column, Orange.Base.Engine\" singleton=\"false\">\r\n          <property name=\"Padding\">\r\n            <object type=\"System.Windows.Forms.Padding, System.Windows.Forms\" singleton=\"false\">\r\n              <constructor-arg name=\"all\" value=\"0\"/>\r\n            </object>\r\n          </property>\r\n          <property name=\"Margin\">\r\n            <object type=\"System.Windows.Forms.Padding, System.Windows.Forms\" singleton=\"false\">\r\n              <constructor-arg name=\"all\" value=\"0\"/>\r\n            </object>\r\n          </property>\r\n          <property name=\"BackColor\" value=\"Transparent\"/>\r\n          <property name=\"Height\" value=\"36\"/>\r\n          <property name=\"Dock\" value=\"Fill\"/>\r\n          <property name=\"TextAlign\" value=\"MiddleLeft\"/>\r\n          <property name=\"TemplateText\">\r\n            <value>Cod. ${CodeItem} ${CodePlu != null ? ' - PLU ' + CodePlu : ''}</value>\r\n          </property>\r\n          <property name=\"Font\" ref=\"DefaultFont12\"/>\r\n          <property name=\"ForeColor\" value=\"DarkBlue\"/>\r\n        </object>\r\n        <object type=\"Orange.Base.Engine.GUI.Grids.Column, Orange.Base.Engine\" singleton=\"false\">\r\n          <property name=\"Padding\">\r\n            <object type=\"System.Windows.Forms.Padding, System.Windows.Forms\" singleton=\"false\">\r\n              <constructor-arg name=\"all\" value=\"0\"/>\r\n            </object>\r\n          </property>\r\n          <property name=\"Margin\">\r\n            <object type=\"System.Windows.Forms.Padding, System.Windows.Forms\" singleton=\"false\">\r\n              <constructor-arg name=\"all\" value=\"0\"/>\r\n            </object>\r\n          </property>\r\n          <property name=\"BackColor\" value=\"Transparent\"/>\r\n          <property name=\"Height\" value=\"36\"/>\r\n          <property name=\"Dock\" value=\"Fill\"/>\r\n          <property name=\"TextAlign\" value=\"MiddleRight\"/>\r\n          <property name=\"TemplateText\">\r\n            <value>${Price[[{0:€ 0.00}]]}</value>\r\n          </property>\r\n          <property name=\"Font\" ref=\"DefaultFont12\"/>\r\n          <property name=\"ForeColor\" value=\"DarkBlue\"/>\r\n        </object>\r\n      </list>\r\n    </property>\r\n  </object>\r\n";
                    XElement Newtemplate_node = XElement.Load(new StringReader(Newtemplate));
                    foreach (XElement e in Newtemplate_node.DescendantsAndSelf())
                    {
                        e.Name = xNamespace + e.Name.LocalName;
                    }

                    //Check add node.
                    Console.Write("  |- Add template RowTemplate_ItemFullText_PLULine ...");
                    var Newtemplate_check_node = from admin in mydocument.Elements()
                                                 where (string)admin.Attribute("name") == "RowTemplate_ItemFullText_PLULine"
                                                 select admin;

                    if (Newtemplate_check_node.Count() == 0)
                    {
                        mydocument.Add(Newtemplate_node);
                        Log.WriteLog("Add template RowTemplate_ItemFullText_PLULine - OK");
                        Console.Write(" DONE" + Environment.NewLine);
                        SaveConfiguration = true;
                    }
                    else
                    {
                        Console.Write(" NO CHANGE REQUIRED" + Environment.NewLine);
                    }

                    if (SaveConfiguration)
                    {
                        mydocument.Save(configuration + file);
                    }
                }
                // **** END GUI\\skin.config ****
            }
            catch (System.Exception ex)
            {
                Log.WriteLog(ex);
                throw ex;
            }
        }
    }
}
