using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using System.Configuration;
using System.Xml.XPath;

namespace Orange.UpdateConfiguration
{
    public partial class ConfigController
    {
        private void UpdateConfigurationFiles_1_0_4_8_or_1_0_4_9_to_1_0_5_0(String currentVersion)
        {
            try
            {
                Console.WriteLine("UpdateConfigurationFiles_1_0_4_8_or_1_0_4_9_to_1_0_5_0(" + currentVersion + ")");
                Log.WriteLog("UpdateConfigurationFiles_1_0_4_8_or_1_0_4_9_to_1_0_5_0(" + currentVersion + ")");

                #region engineConfiguration.config
                string engineConfigurationPath = System.IO.Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().Location) + "\\";
                string engineConfigurationFile = "engineConfiguration.config";
                bool engineConfigurationModified = false;
                if (System.IO.File.Exists(engineConfigurationPath + engineConfigurationFile))
                {
                    Console.WriteLine("");
                    Console.WriteLine(" [+] Aggiorno " + engineConfigurationFile);
                    BackUpConfiguration(engineConfigurationPath, currentVersion, engineConfigurationFile);
                    #region DATA
                    XDocument engineConfigurationDocument = XDocument.Load(engineConfigurationPath + engineConfigurationFile);
                    XElement root = XElement.Parse(engineConfigurationDocument.ToString());
                    var defaultNamespace = root.GetDefaultNamespace();
                    //PRINTER EXCPTION
                    string exception = @"
        <exception>
<type>Orange.Core.Device.Output.PrinterErrorGetDataException, Orange.Core</type>
<action-name>WaitYesNoHandler</action-name>
<error-code>00101</error-code>
</exception>
";
                    XElement printerExceptionElement = XElement.Parse(exception);
                    //Elements 1 : Action List, Elements 2 : Command list => Configuration First Level List
                    var documentClosingActionElements = root.Elements().ElementAt(1).Elements().Where(obj => (string)obj.Attribute("name") == "Document_Close");
                    Console.Write("  |- Update Document_Close Action ...");
                    if (documentClosingActionElements.Count() == 1)
                    {
                        bool printErrorGetDataExceptionExists = false;
                        XElement exceptions = null;
                        foreach (XElement element in documentClosingActionElements.DescendantsAndSelf("exception"))
                        {
                            if (exceptions == null)
                            {
                                exceptions = element;
                            }
                            if (element.Element("type").Value.Contains("Orange.Core.Device.Output.PrinterErrorGetDataException"))
                            {
                                printErrorGetDataExceptionExists = true;
                            }
                        }
                        if (printErrorGetDataExceptionExists == false)
                        {
                            if (exceptions != null)
                            {
                                exceptions.AddBeforeSelf(printerExceptionElement);
                                Log.WriteLog("Update Document_Close Action - OK");
                                Console.Write(" DONE" + Environment.NewLine);
                                engineConfigurationModified = true;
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

                    var autoCloseDocumentActionElements = root.Elements().ElementAt(1).Elements().Where(obj => (string)obj.Attribute("name") == "Document_AutoClose");
                    Console.Write("  |- Update Document_AutoClose Action ...");
                    if (autoCloseDocumentActionElements.Count() == 1)
                    {
                        bool printErrorGetDataExceptionExists = false;
                        XElement exceptions = null;
                        foreach (XElement element in autoCloseDocumentActionElements.DescendantsAndSelf("exception"))
                        {
                            if (exceptions == null)
                            {
                                exceptions = element;
                            }
                            if (element.Element("type").Value.Contains("Orange.Core.Device.Output.PrinterErrorGetDataException"))
                            {
                                printErrorGetDataExceptionExists = true;
                            }
                        }
                        if (printErrorGetDataExceptionExists == false)
                        {
                            if (exceptions != null)
                            {
                                exceptions.AddBeforeSelf(printerExceptionElement);
                                Log.WriteLog("Update Document_AutoClose Action - OK");
                                Console.Write(" DONE" + Environment.NewLine);
                                engineConfigurationModified = true;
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


                    string action = @"
    <action name=""DocumentClosingErrorGetData"" type=""Orange.Base.Engine.Action.DocumentClosingErrorGetDataAction, Orange.Base.Engine, Version=1.0.0.0, Culture=neutral, PublicKeyToken=null"" roles=""POSOperator"" permissions=""*"">
      <properties>
        <property>
          <name>RetryMsg</name>
          <value>#{RetryMsg}</value>
        </property>
        <property>
          <name>SuspendMsg</name>
          <value>#{SuspendMsg}</value>
        </property>
      </properties>
      <exceptions xmlns="""">
        <exception>
          <type>Orange.Core.Device.Output.PrinterErrorGetDataException, Orange.Core</type>
          <action-name>WaitYesNoHandler</action-name>
          <error-code>00101</error-code>
        </exception>
        <exception>
          <type>Orange.Core.Device.Output.PrinterException, Orange.Core</type>
          <action-name>WaitYesNoHandler</action-name>
          <error-code>00001</error-code>
        </exception>
      </exceptions>
      <forward ucname=""Document"" viewname=""frmDocument""/>
      <postforward>
        <state variable=""StateDocumentType"" value=""Item""/>
        <state variable=""StateItemDocument"" value=""Detail""/>
        <state variable=""StateCustomer"" value=""Empty""/>
        <state variable=""StateFidelityCustomer"" value=""Empty""/>
        <state variable=""StateDeleteDetail"" value=""None""/>
        <state variable=""StateDeletePayment"" value=""None""/>
      </postforward>
    </action>
";
                    XElement actionElement = XElement.Parse(action);
                    //Elements 1 : Action List, Elements 2 : Command list => Configuration First Level
                    var actionExists = root.Elements().ElementAt(1).Elements().Where(obj => (string)obj.Attribute("name") == "DocumentClosingErrorGetData");
                    Console.Write("  |- Add action DocumentClosingErrorGetData ...");
                    if (actionExists.Count() == 0)
                    {
                        XElement errorClosingElement = null;
                        foreach (XElement element in root.Elements().ElementAt(1).Elements())
                        {
                            if ((string)element.Attribute("name") == "DocumentClosingError")
                            {
                                errorClosingElement = element;
                                break;
                            }
                        }
                        if (errorClosingElement != null)
                        {
                            errorClosingElement.AddBeforeSelf(actionElement);
                        }
                        else
                        {
                            root.Elements().ElementAt(1).Add(actionElement);
                        }
                        Log.WriteLog("Add action DocumentClosingErrorGetData - OK");
                        Console.Write(" DONE" + Environment.NewLine);
                        engineConfigurationModified = true;
                    }
                    else
                    {
                        Console.Write(" NO CHANGE REQUIRED" + Environment.NewLine);
                    }

                    action = @"
<action name=""TicketMeal"" type=""Orange.Base.Engine.Action.TicketMealAction, Orange.Base.Engine, Version=1.0.0.0, Culture=neutral, PublicKeyToken=null"" roles=""*"" permissions=""*""/>
";
                    actionElement = XElement.Parse(action);
                    //Elements 1 : Action List, Elements 2 : Command list => Configuration First Level
                    actionExists = root.Elements().ElementAt(1).Elements().Where(obj => (string)obj.Attribute("name") == "TicketMeal");
                    Console.Write("  |- Add action TicketMeal ...");
                    if (actionExists.Count() == 0)
                    {
                        XElement StatusAllocate = null;
                        foreach (XElement element in root.Elements().ElementAt(1).Elements())
                        {
                            if ((string)element.Attribute("name") == "EFT")
                            {
                                StatusAllocate = element;
                                break;
                            }
                        }
                        if (StatusAllocate != null)
                        {
                            StatusAllocate.AddBeforeSelf(actionElement);
                        }
                        else
                        {
                            root.Elements().ElementAt(1).Add(actionElement);
                        }
                        Log.WriteLog("Add action TicketMeal - OK");
                        Console.Write(" DONE" + Environment.NewLine);
                        engineConfigurationModified = true;
                    }
                    else
                    {
                        Console.Write(" NO CHANGE REQUIRED" + Environment.NewLine);
                    }

                    action = @"
<action name=""GenericConfirm"" type=""Orange.Base.Engine.Action.GenericConfirmAction, Orange.Base.Engine, Version=1.0.0.0, Culture=neutral, PublicKeyToken=null"" roles=""*"" permissions=""*""/>
";
                    actionElement = XElement.Parse(action);
                    //Elements 1 : Action List, Elements 2 : Command list => Configuration First Level
                    actionExists = root.Elements().ElementAt(1).Elements().Where(obj => (string)obj.Attribute("name") == "GenericConfirm");
                    Console.Write("  |- Add action GenericConfirm ...");
                    if (actionExists.Count() == 0)
                    {
                        XElement EFTAbortElement = null;
                        foreach (XElement element in root.Elements().ElementAt(1).Elements())
                        {
                            if ((string)element.Attribute("name") == "EFTAbort")
                            {
                                EFTAbortElement = element;
                                break;
                            }
                        }
                        if (EFTAbortElement != null)
                        {
                            EFTAbortElement.AddBeforeSelf(actionElement);
                        }
                        else
                        {
                            root.Elements().ElementAt(1).Add(actionElement);
                        }
                        Log.WriteLog("Add action GenericConfirm - OK");
                        Console.Write(" DONE" + Environment.NewLine);
                        engineConfigurationModified = true;
                    }
                    else
                    {
                        Console.Write(" NO CHANGE REQUIRED" + Environment.NewLine);
                    }

                    action = @"
    <command name=""ticketmeal, enter"" action-name=""TicketMeal"" action-parameter="""" interpreter-state=""Normal"">
      <validation-pattern><![CDATA[^\w{17,}(\[ticketmeal\]|\[enter\])$]]></validation-pattern>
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
";
                    actionElement = XElement.Parse(action);
                    //Elements 1 : Action List, Elements 2 : Command list => Configuration First Level
                    actionExists = root.Elements().ElementAt(2).Elements().Where(obj => (string)obj.Attribute("name") == "ticketmeal, enter" & (string)obj.Attribute("action-name") == "TicketMeal");
                    Console.Write("  |- Add command [ticketmeal, enter] TicketMeal ...");
                    if (actionExists.Count() == 0)
                    {
                        XElement loginForm = null;
                        foreach (XElement element in root.Elements().ElementAt(2).Elements())
                        {
                            if ((string)element.Attribute("name") == "frmlogin" && (string)element.Attribute("action-name") == "frmLoginAction")
                            {
                                loginForm = element;
                                break;
                            }
                        }
                        if (loginForm != null)
                        {
                            loginForm.AddBeforeSelf(actionElement);
                        }
                        else
                        {
                            root.Elements().ElementAt(2).Add(actionElement);
                        }
                        Log.WriteLog("Add command [ticketmeal, enter] TicketMeal - OK");
                        Console.Write(" DONE" + Environment.NewLine);
                        engineConfigurationModified = true;
                    }
                    else
                    {
                        Console.Write(" NO CHANGE REQUIRED" + Environment.NewLine);
                    }


                    action = @"
    <command name=""genericconfirm"" action-name=""GenericConfirm"" action-parameter="""" interpreter-state=""Normal"">
      <validation-pattern><![CDATA[^(\d*\[copies\])?((true|false)\[offAutoCloseDocument\])?\w*(\[document\])(\[genericconfirm\])$]]></validation-pattern>
      <preconditions>
        <precondition>
          <state variable=""StateUser"" value=""Declared""></state>
        </precondition>
        <precondition>
          <state variable=""StateDocument"" value=""InProgress""></state>
        </precondition>
      </preconditions>
    </command>
";
                    actionElement = XElement.Parse(action);
                    //Elements 1 : Action List, Elements 2 : Command list => Configuration First Level
                    actionExists = root.Elements().ElementAt(2).Elements().Where(obj => (string)obj.Attribute("name") == "genericconfirm" & (string)obj.Attribute("action-name") == "GenericConfirm");
                    Console.Write("  |- Add command [genericconfirm] GenericConfirm ...");
                    if (actionExists.Count() == 0)
                    {
                        XElement documentForm = null;
                        foreach (XElement element in root.Elements().ElementAt(2).Elements())
                        {
                            if ((string)element.Attribute("name") == "document" && (string)element.Attribute("action-name") == "Document_AutoClose")
                            {
                                documentForm = element;
                                break;
                            }
                        }
                        if (documentForm != null)
                        {
                            documentForm.AddBeforeSelf(actionElement);
                        }
                        else
                        {
                            root.Elements().ElementAt(2).Add(actionElement);
                        }
                        Log.WriteLog("Add command [genericconfirm] GenericConfirm - OK");
                        Console.Write(" DONE" + Environment.NewLine);
                        engineConfigurationModified = true;
                    }
                    else
                    {
                        Console.Write(" NO CHANGE REQUIRED" + Environment.NewLine);
                    }

                    action = @"
    <command name=""enter, correction"" action-name=""DocumentClosingErrorGetData"" action-parameter="""" interpreter-state=""WaitYesNo"">
      <validation-pattern><![CDATA[^\[(enter|correction)\]$]]></validation-pattern>
      <preconditions>
        <precondition>
          <state variable=""StateDocument"" value=""ClosingErrorGetData""></state>
        </precondition>
      </preconditions >
    </command>
";
                    actionElement = XElement.Parse(action);
                    //Elements 1 : Action List, Elements 2 : Command list => Configuration First Level
                    actionExists = root.Elements().ElementAt(2).Elements().Where(obj => (string)obj.Attribute("name") == "enter, correction" & (string)obj.Attribute("action-name") == "DocumentClosingErrorGetData");
                    Console.Write("  |- Add command [enter, correction] DocumentClosingErrorGetData ...");
                    if (actionExists.Count() == 0)
                    {
                        XElement documentClosingErrorForm = null;
                        foreach (XElement element in root.Elements().ElementAt(2).Elements())
                        {
                            if ((string)element.Attribute("name") == "enter, correction" && (string)element.Attribute("action-name") == "DocumentClosingError")
                            {
                                documentClosingErrorForm = element;
                                break;
                            }
                        }
                        if (documentClosingErrorForm != null)
                        {
                            documentClosingErrorForm.AddBeforeSelf(actionElement);
                        }
                        else
                        {
                            root.Elements().ElementAt(2).Add(actionElement);
                        }
                        Log.WriteLog("Add command [enter, correction] DocumentClosingErrorGetData - OK");
                        Console.Write(" DONE" + Environment.NewLine);
                        engineConfigurationModified = true;
                    }
                    else
                    {
                        Console.Write(" NO CHANGE REQUIRED" + Environment.NewLine);
                    }

                    action = @"
    <command name=""clear"" action-name=""DocumentClosingErrorAbort"" action-parameter="""" interpreter-state=""WaitYesNo"">
      <validation-pattern><![CDATA[^(\[clear\])$]]></validation-pattern>
      <preconditions>
        <precondition>
          <state variable=""StateDocument"" value=""ClosingErrorGetData""></state>
        </precondition>
      </preconditions >
    </command>
";
                    actionElement = XElement.Parse(action);
                    //Elements 1 : Action List, Elements 2 : Command list => Configuration First Level
                    bool actionClearExists = false;
                    XElement actionClearAfter = null;
                    var actionExistsElements = root.Elements().ElementAt(2).Elements().Where(obj => (string)obj.Attribute("name") == "clear" & (string)obj.Attribute("action-name") == "DocumentClosingErrorAbort");
                    if (actionExistsElements.Count() > 0)
                    {
                        foreach (XElement commandElement in actionExistsElements)
                        {
                            foreach (XElement preconditionElement in commandElement.Descendants("state"))
                            {
                                if ((string)preconditionElement.Attribute("variable") == "StateDocument" && (string)preconditionElement.Attribute("value") == "ClosingErrorGetData")
                                {
                                    actionClearExists = true;
                                    break;
                                }
                                if ((string)preconditionElement.Attribute("variable") == "StateDocument" && (string)preconditionElement.Attribute("value") == "Closing")
                                {
                                    actionClearAfter = commandElement;
                                    break;
                                }
                            }
                        }
                    }
                    Console.Write("  |- Add command [clear] DocumentClosingErrorAbort ...");
                    if (actionClearExists == false)
                    {
                        if (actionClearAfter != null)
                        {
                            actionClearAfter.AddBeforeSelf(actionElement);
                        }
                        else
                        {
                            root.Elements().ElementAt(2).Add(actionElement);
                        }
                        Log.WriteLog("Add command [clear] DocumentClosingErrorAbort - OK");
                        Console.Write(" DONE" + Environment.NewLine);
                        engineConfigurationModified = true;
                    }
                    else
                    {
                        Console.Write(" NO CHANGE REQUIRED" + Environment.NewLine);
                    }

                    action = @"
    <command name=""suspend"" action-name=""DocumentClosingErrorAbort"" action-parameter="""" interpreter-state=""WaitYesNo"">
      <validation-pattern><![CDATA[^(\[suspend\])$]]></validation-pattern>
      <preconditions>
        <precondition>
          <state variable=""StateDocument"" value=""ClosingErrorGetData""></state>
        </precondition>
      </preconditions >
    </command>
";
                    actionElement = XElement.Parse(action);
                    //Elements 1 : Action List, Elements 2 : Command list => Configuration First Level
                    bool actionSuspendExists = false;
                    XElement actionSuspendAfter = null;
                    actionExistsElements = root.Elements().ElementAt(2).Elements().Where(obj => (string)obj.Attribute("name") == "suspend" & (string)obj.Attribute("action-name") == "DocumentClosingErrorAbort");
                    if (actionExistsElements.Count() > 0)
                    {
                        foreach (XElement commandElement in actionExistsElements)
                        {
                            foreach (XElement preconditionElement in commandElement.Descendants("state"))
                            {
                                if ((string)preconditionElement.Attribute("variable") == "StateDocument" && (string)preconditionElement.Attribute("value") == "ClosingErrorGetData")
                                {
                                    actionSuspendExists = true;
                                    break;
                                }
                                if ((string)preconditionElement.Attribute("variable") == "StateDocument" && (string)preconditionElement.Attribute("value") == "Closing")
                                {
                                    actionSuspendAfter = commandElement;
                                    break;
                                }
                            }
                        }
                    }
                    Console.Write("  |- Add command [suspend] DocumentClosingErrorAbort ...");
                    if (actionSuspendExists == false)
                    {
                        if (actionSuspendAfter != null)
                        {
                            actionSuspendAfter.AddBeforeSelf(actionElement);
                        }
                        else
                        {
                            root.Elements().ElementAt(2).Add(actionElement);
                        }

                        Log.WriteLog("Add command [suspend] DocumentClosingErrorAbort - OK");
                        Console.Write(" DONE" + Environment.NewLine);
                        engineConfigurationModified = true;
                    }
                    else
                    {
                        Console.Write(" NO CHANGE REQUIRED" + Environment.NewLine);
                    }

                    #endregion
                    if (engineConfigurationModified)
                    {
                        root.Save(engineConfigurationPath + engineConfigurationFile);
                    }
                }
                #endregion
                #region engine.config
                string engineFile = "engine.config";
                bool engineModified = false;
                if (System.IO.File.Exists(engineConfigurationPath + engineFile))
                {
                    Console.WriteLine("");
                    Console.WriteLine(" [+] Aggiorno " + engineFile);
                    BackUpConfiguration(engineConfigurationPath, currentVersion, engineFile);
                    #region DATA
                    XDocument engineDocument = XDocument.Load(engineConfigurationPath + engineFile);
                    XElement root = XElement.Parse(engineDocument.ToString());
                    var defaultNamespace = root.GetDefaultNamespace();
                    string propertyvalidator = @"
    <property name=""TicketMealValidatorMap"">
      <dictionary key-type=""String"" value-type=""Orange.Core.Engine.IValidatorRequester, Orange.Core"">        
        <!--<entry key=""BuonoChiaro"" value-ref=""TM.BuonoChiaro""/>-->        
      </dictionary>
    </property>
";
                    XElement propertyvalidatorElement = XElement.Parse(propertyvalidator);
                    foreach (XElement element in propertyvalidatorElement.DescendantsAndSelf())
                    {
                        element.Name = defaultNamespace + element.Name.LocalName;
                    }
                    var documentControllerElement = root.Elements().Where(obj => (string)obj.Attribute("name") == "DocumentController");
                    Console.Write("  |- Add property TicketMealValidatorMap ...");
                    if (documentControllerElement.Count() == 1)
                    {
                        var docconelement = documentControllerElement.ElementAt(0).Elements().Where(obj => (string)obj.Attribute("name") == "TicketMealValidatorMap");
                        if (docconelement.Count() == 0)
                        {
                            documentControllerElement.ElementAt(0).Add(propertyvalidatorElement);
                            Log.WriteLog("Add entry TicketMealValidatorMap - OK");
                            Console.Write(" DONE" + Environment.NewLine);
                            engineModified = true;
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

                    string value = @"
<value>ClosingErrorGetData</value>
";
                    XElement valueElement = XElement.Parse(value);
                    foreach (XElement element in valueElement.DescendantsAndSelf())
                    {
                        element.Name = defaultNamespace + element.Name.LocalName;
                    }

                    var applicationStateValueDictionaryElement = root.Elements().Where(obj => (string)obj.Attribute("name") == "ApplicationState");
                    Console.Write("  |- Add value ClosingErrorGetData ...");
                    if (applicationStateValueDictionaryElement.Count() == 1)
                    {
                        var localVariablesDictionaryElement = applicationStateValueDictionaryElement.ElementAt(0).Elements().Where(obj => (string)obj.Attribute("name") == "LocalVariablesDictionary");
                        if (localVariablesDictionaryElement.Count() == 1)
                        {
                            var stateDocumentElement = localVariablesDictionaryElement.ElementAt(0).Elements().ElementAt(0).Elements().Where(obj => (string)obj.Attribute("key") == "StateDocument");
                            if (stateDocumentElement.Count() == 1)
                            {
                                var stateDocumentValue = stateDocumentElement.ElementAt(0).Elements().ElementAt(0).Elements().Where(obj => obj.Value.Equals("ClosingErrorGetData"));
                                if (stateDocumentValue.Count() == 0)
                                {
                                    stateDocumentElement.ElementAt(0).Elements().ElementAt(0).Add(valueElement);
                                    Log.WriteLog("Add value ClosingErrorGetData - OK");
                                    Console.Write(" DONE" + Environment.NewLine);
                                    engineModified = true;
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


                    #endregion
                    if (engineModified)
                    {
                        root.Save(engineConfigurationPath + engineFile);
                    }
                }
                #endregion
            }
            catch (Exception ex)
            {
                Log.WriteLog(ex);
                throw ex;
            }

        }
    }
}
