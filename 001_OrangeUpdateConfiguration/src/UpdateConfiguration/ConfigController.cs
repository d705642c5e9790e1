using System;
using System.Collections.Generic;
using System.Xml.Linq;
using System.IO;
using System.Reflection;
using System.Linq;

namespace Orange.UpdateConfiguration
{
    public partial class ConfigController
    {
        public void UpdateConfigurationFiles_1_0_8_4_to_1_0_8_5()
        {
            try
            {
                Console.WriteLine("UpdateConfigurationFiles_1_0_8_4_to_1_0_8_5");
                string pathDir = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location) + "\\";
                Log.WriteLog("UpdateConfigurationFiles_1_0_8_4_to_1_0_8_5");

                #region File engineConfiguration.config

                string pathFile = pathDir;
                string fileConfiguration = "engineConfiguration.config";

                bool changeConf = false;

                if (File.Exists(pathFile + fileConfiguration))
                {
                    Console.WriteLine("");
                    Console.WriteLine(" [+] Aggiorno engineConfiguration.config");
                    BackUpConfiguration(pathFile, "1.0.8.4", fileConfiguration);

                    XDocument loadedData = XDocument.Load(pathFile + fileConfiguration);
                    XElement document = XElement.Parse(loadedData.ToString());
                    XNamespace xsd = document.GetDefaultNamespace();

                    #region COMMAND

                    string xmlCommand = @"
    <command name=""clear, enter, correction"" action-name=""DocumentClosingErrorDispenseRestRetry"" action-parameter="""" interpreter-state=""WaitConfirmErrorMessage"">
      <validation-pattern><![CDATA[^\[(clear|enter|correction)\]$]]></validation-pattern>
      <preconditions>
        <precondition>
          <state variable=""StateDocument"" value=""ClosingErrorMissingDispenseRestRetry""></state>
        </precondition>
      </preconditions >
    </command>";
                    XElement newCommand = XElement.Parse(xmlCommand);

                    IEnumerable<XElement> commandsFiltered = document.Elements().ElementAt(2).Elements().Where(obj => (string)obj.Attribute("name") == "clear, enter, correction" & (string)obj.Attribute("action-name") == "DocumentClosingErrorDispenseRestRetry");
                    
                    Console.Write("  |- Add command [clear, enter, correction] DocumentClosingErrorDispenseRestRetry ...");

                    if (commandsFiltered.Count() == 0)
                    {
                        XElement xmlBefore = null;
                        foreach (XElement xmlEl in document.Elements().ElementAt(2).Elements())
                        {
                            if ((string)xmlEl.Attribute("action-name") == "Generic_AbortChange")
                            {
                                xmlBefore = xmlEl;
                                break;
                            }
                        }

                        if (xmlBefore != null) { xmlBefore.AddBeforeSelf(newCommand); }
                        else { document.Elements().ElementAt(2).Add(newCommand); }

                        Log.WriteLog("Add command [clear, enter, correction] DocumentClosingErrorDispenseRestRetry - OK");
                        Console.Write(" DONE" + Environment.NewLine);
                        changeConf = true;
                    }
                    else
                    {
                        Console.Write(" NO CHANGE REQUIRED" + Environment.NewLine);
                    }
                    #endregion COMMAND

                    #region ACTION

                    string xmlAction = @"
    <action name=""DocumentClosingErrorDispenseRestRetry"" type=""Orange.Base.Engine.Action.DocumentClosingErrorDispenseRestRetryAction, Orange.Base.Engine, Version=1.0.0.0, Culture=neutral, PublicKeyToken=null"" roles=""POSOperator"" permissions=""*"">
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
                    XElement newAction = XElement.Parse(xmlAction);

                    IEnumerable<XElement> actionsFiltered = document.Elements().ElementAt(1).Elements().Where(obj => (string)obj.Attribute("name") == "DocumentClosingErrorDispenseRestRetry");

                    Console.Write("  |- Add action DocumentClosingErrorDispenseRestRetry ...");

                    if (actionsFiltered.Count() == 0)
                    {
                        XElement xmlBefore = null;
                        foreach (XElement xmlEl in document.Elements().ElementAt(1).Elements())
                        {
                            if ((string)xmlEl.Attribute("name") == "DocumentClosingErrorGetData")
                            {
                                xmlBefore = xmlEl;
                                break;
                            }
                        }

                        if (xmlBefore != null) { xmlBefore.AddBeforeSelf(newAction); }
                        else { document.Elements().ElementAt(1).Add(newAction); }

                        Log.WriteLog("Add action DocumentClosingErrorDispenseRestRetry - OK");
                        Console.Write(" DONE" + Environment.NewLine);
                        changeConf = true;
                    }
                    else
                    {
                        Console.Write(" NO CHANGE REQUIRED" + Environment.NewLine);
                    }

                    #endregion ACTION

                    #region Document_Close

                    string xmlNewException = @"
        <exception>
          <type>Orange.Core.Engine.Exceptions.CashChargerDispenseRestException, Orange.Core</type>
          <action-name>WaitConfirmHandler</action-name>
          <error-code>00201</error-code>
        </exception>
";
                    XElement newException = XElement.Parse(xmlNewException);

                    var documentCloseActionEL = document.Elements().ElementAt(1).Elements().Where(obj => (string)obj.Attribute("name") == "Document_Close");

                    Console.Write("  |- Update Document_Close Action ...");

                    if (documentCloseActionEL.Count() == 1)
                    {
                        bool bMatchException = false;
                        XElement lastException = null;
                        foreach (XElement exType in documentCloseActionEL.DescendantsAndSelf("exception"))
                        {
                            if (lastException == null) { lastException = exType; }

                            if (exType.Element("type").Value.Contains("Orange.Core.Engine.Exceptions.CashChargerDispenseRestException"))
                            { bMatchException = true; }
                        }

                        if (!bMatchException)
                        {
                            if (lastException != null) 
                            {
                                lastException.AddBeforeSelf(newException);
                                Log.WriteLog("Update Document_Close Action - OK");
                                Console.Write(" DONE" + Environment.NewLine);
                                changeConf = true;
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

                    #endregion Document_Close

                    #region Document_AutoClose

                    var documentAutoCloseActionEL = document.Elements().ElementAt(1).Elements().Where(obj => (string)obj.Attribute("name") == "Document_AutoClose");

                    Console.Write("  |- Update Document_AutoClose Action ...");

                    if (documentAutoCloseActionEL.Count() == 1)
                    {
                        bool bMatchException = false;
                        XElement lastException = null;
                        foreach (XElement exType in documentAutoCloseActionEL.DescendantsAndSelf("exception"))
                        {
                            if (lastException == null) { lastException = exType; }

                            if (exType.Element("type").Value.Contains("Orange.Core.Engine.Exceptions.CashChargerDispenseRestException"))
                            { bMatchException = true; }
                        }

                        if (!bMatchException)
                        {
                            if (lastException != null)
                            {
                                lastException.AddBeforeSelf(newException);
                                Log.WriteLog("Update Document_AutoClose Action - OK");
                                Console.Write(" DONE" + Environment.NewLine);
                                changeConf = true;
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

                    #endregion Document_AutoClose

                    #region SAVE

                    if (changeConf) { document.Save(pathFile + fileConfiguration); }

                    #endregion SAVE
                }
                #endregion File engineConfiguration.config

                #region File engine.config

                pathFile = pathDir;
                fileConfiguration = "engine.config";

                changeConf = false;

                if (File.Exists(pathFile + fileConfiguration))
                {
                    Console.WriteLine("");
                    Console.WriteLine(" [+] Aggiorno engine.config");
                    BackUpConfiguration(pathFile, "1.0.8.4", fileConfiguration);

                    XDocument loadedData = XDocument.Load(pathFile + fileConfiguration);
                    XElement document = XElement.Parse(loadedData.ToString());
                    XNamespace xsd = document.GetDefaultNamespace();

                    #region APPLICATION STATE

                    string xmlApplicationState =
                        @"
<value>ClosingErrorMissingDispenseRestRetry</value>
";
                    XElement newAppState = XElement.Parse(xmlApplicationState);

                    foreach (XElement el in newAppState.DescendantsAndSelf())
                    {
                        el.Name = xsd + el.Name.LocalName;
                    }

                    var appStateProps = document.Elements().Where(obj => (string)obj.Attribute("name") == "ApplicationState");

                    Console.Write("  |- Add value ClosingErrorMissingDispenseRestRetry ...");

                    if (appStateProps.Count() == 1)
                    {
                        var dictVarEl = appStateProps.ElementAt(0).Elements().Where(obj => (string)obj.Attribute("name") == "LocalVariablesDictionary");
                        if (dictVarEl.Count() == 1)
                        {
                            var dictFiltered = dictVarEl.ElementAt(0).Elements().ElementAt(0).Elements().Where(obj => (string)obj.Attribute("key") == "StateDocument");
                            if (dictFiltered.Count() == 1)
                            {
                                var elementFiltered = dictFiltered.ElementAt(0).Elements().ElementAt(0).Elements().Where(obj => obj.Value.Equals("ClosingErrorMissingDispenseRestRetry"));
                                if (elementFiltered.Count() == 0)
                                {
                                    dictFiltered.ElementAt(0).Elements().ElementAt(0).Add(newAppState);

                                    Log.WriteLog("Add value ClosingErrorMissingDispenseRestRetry - OK");
                                    Console.Write(" DONE" + Environment.NewLine);
                                    changeConf = true;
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

                    #endregion APPLICATION STATE

                    #region SAVE

                    if (changeConf) { document.Save(pathFile + fileConfiguration); }

                    #endregion SAVE
                }
                #endregion File engine.config

            }
            catch (Exception ex)
            {
                Log.WriteLog(ex);
                throw ex;
            }
        }

        public void UpdateConfigurationFiles_1_0_8_3_to_1_0_8_4()
        {
            try
            {
                Console.WriteLine("UpdateConfigurationFiles_1_0_8_3_to_1_0_8_4");
                string pathDir = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location) + "\\";
                Log.WriteLog("UpdateConfigurationFiles_1_0_8_3_to_1_0_8_4");

                #region File engineConfiguration.config

                string pathFile = pathDir;
                string fileConfiguration = "engineConfiguration.config";

                bool changeConf = false;

                if (File.Exists(pathFile + fileConfiguration))
                {
                    Console.WriteLine("");
                    Console.WriteLine(" [+] Aggiorno engineConfiguration.config");
                    BackUpConfiguration(pathFile, "1.0.8.3", fileConfiguration);

                    XDocument loadedData = XDocument.Load(pathFile + fileConfiguration);
                    XElement document = XElement.Parse(loadedData.ToString());
                    XNamespace xsd = document.GetDefaultNamespace();

                    #region COMMAND

                    string xmlCommand = @"
<command name=""plu, enter"" action-name=""DatabarItem"" action-parameter="""" interpreter-state=""Normal"">
      <validation-pattern><![CDATA[^(((\d+[,.]?\d*)?\[tare\])|(\w+\[vat\])|(\d+[,.]?\d*\[X\])|(\d+[,.]?\d*\[price\])|(.*\[description\])|(.*\[serialbatch\]))*((RX|R4)\d{16})+((\w)*|(\w*\<GS\>))*(\[plu\]|\[enter\])$]]></validation-pattern>
      <preconditions>
        <precondition>
          <state variable=""StateUser"" value=""Declared""></state>
        </precondition>
        <!--<precondition>
          <state variable=""StateSalesman"" value=""Declared""></state>
        </precondition>-->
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
    </command>";
                    XElement newCommand = XElement.Parse(xmlCommand);

                    IEnumerable<XElement> commandsFiltered = document.Elements().ElementAt(2).Elements().Where(obj => (string)obj.Attribute("name") == "plu, enter" & (string)obj.Attribute("action-name") == "DatabarItem");

                    Console.Write("  |- Add command [plu, enter] DatabarItem ...");

                    if (commandsFiltered.Any()) { commandsFiltered.First().Remove(); }

                    document.Elements().ElementAt(2).AddFirst(newCommand);

                    Log.WriteLog("Add command [plu, enter] DatabarItem - OK");
                    Console.Write(" DONE" + Environment.NewLine);
                    changeConf = true;
                    #endregion COMMAND

                    #region ACTION

                    string xmlAction = @"
<action name=""DatabarItem"" description=""Aggiungi dettaglio"" type=""Orange.Base.Engine.Action.DatabarItemAction, Orange.Base.Engine, Version=1.0.0.0, Culture=neutral, PublicKeyToken=null"" roles=""POSOperator"" permissions=""*"">
      <properties>
        <property>
          <name>DefaultScaleTare</name>
          <value>#{DefaultScaleTare}</value>
        </property>
      </properties>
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
                    XElement newAction = XElement.Parse(xmlAction);

                    IEnumerable<XElement> actionsFiltered = document.Elements().ElementAt(1).Elements().Where(obj => (string)obj.Attribute("name") == "DatabarItem");

                    Console.Write("  |- Add action DatabarItem ...");

                    if (actionsFiltered.Count() == 0)
                    {
                        XElement xmlBefore = null;
                        foreach (XElement xmlEl in document.Elements().ElementAt(1).Elements())
                        {
                            if ((string)xmlEl.Attribute("name") == "Item_Code")
                            {
                                xmlBefore = xmlEl;
                                break;
                            }
                        }

                        if (xmlBefore != null) { xmlBefore.AddBeforeSelf(newAction); }
                        else { document.Elements().ElementAt(1).Add(newAction); }

                        Log.WriteLog("Add action DatabarItem - OK");
                        Console.Write(" DONE" + Environment.NewLine);
                        changeConf = true;
                    }
                    else
                    {
                        Console.Write(" NO CHANGE REQUIRED" + Environment.NewLine);
                    }

                    #endregion ACTION

                    #region SAVE

                    if (changeConf) { document.Save(pathFile + fileConfiguration); }

                    #endregion SAVE
                }
                #endregion File engineConfiguration.config

            }
            catch (Exception ex)
            {
                Log.WriteLog(ex);
                throw ex;
            }
        }
    }
}
