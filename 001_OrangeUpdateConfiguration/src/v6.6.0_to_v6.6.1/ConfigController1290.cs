using System;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using System.Reflection;
using System.Collections.Generic;

namespace Orange.UpdateConfiguration
{
    public partial class ConfigController
    {
        public void UpdateConfigurationFiles_1_2_0_33_to_1_2_0_34()
        {
            try
            {
                Console.WriteLine("UpdateConfigurationFiles_1_2_0_33_to_1_2_0_34()");
                Log.WriteLog("UpdateConfigurationFiles_1_2_0_33_to_1_2_0_34()");

#region Aggiornamento skin.config

                string currentPath = Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().Location) + "\\";

                string subCurrentPath = currentPath;
                string fileName = "";
                bool changed = false;

                subCurrentPath = currentPath;
                fileName = "GUI\\skin.config";
                changed = false;

                // File: GUI\skin.config
                if (File.Exists(subCurrentPath + fileName))
                {
                    //---
                    Console.WriteLine("");
                    Console.WriteLine(" [+] Aggiorno GUI\\skin.config");
                    BackUpConfiguration(subCurrentPath, "1.2.0.33", fileName);

                    XDocument xdSkin = XDocument.Load(subCurrentPath + fileName);
                    XElement xdSkinNS = XElement.Parse(xdSkin.ToString());
                    XNamespace ns = xdSkinNS.GetDefaultNamespace();

                    // Aggiungo un nuovo LED per il refund
                    #region Aggiunta Led DocumentInProgressRefund

                    string newLed = string.Format(@"
              <object type=""Orange.Base.Engine.GUI.Controls.LedState, Orange.Base.Engine"" singleton=""false"">
                <constructor-arg name=""activeImgPath"" value=""GUIRes\DisplayLight\MesDocumentInProgressRefund.png""/>
                <constructor-arg name=""exp"" value=""#StateDocument=='InProgress' and #StateDocumentHeaderType=='RTRefundReceipt'""/>
              </object>
");

                    XElement newledElement = XElement.Load(new StringReader(newLed));

                    foreach (var element in newledElement.DescendantsAndSelf())
                    {
                        element.Name = ns + element.Name.LocalName;
                    }

                    Console.Write("  |- Add DocumentInProgressRefund LED ...");

                    var FormDocumentDisplayDevice = from FormDisplayDevice in xdSkinNS.Elements()
                                                   where (string)FormDisplayDevice.Attribute("name") == "FormDisplayDevice"
                                                   select FormDisplayDevice;

                    if (FormDocumentDisplayDevice.Count() == 1)
                    {
                        var Leds = from leds in FormDocumentDisplayDevice.ElementAt(0).Elements()
                                   where (string)leds.Attribute("name") == "Leds"
                                   select leds;

                        if (Leds.Count() == 1)
                        {
                            XElement LedDocument = null;
                            foreach (var Document in Leds.ElementAt(0).Elements().ElementAt(0).Elements())
                            {
                                var DocumentDefault = from value in Document.Elements()
                                                      where (string)value.Attribute("name") == "OffImagePath"
                                                      && (string)value.Attribute("value") == @"GUIRes\DisplayLight\MesDocumentInProgressOFF.png"
                                                      select value;

                                if (DocumentDefault.Count() == 1)
                                {
                                    LedDocument = Document;
                                    break;
                                }
                            }

                            if (LedDocument != null)
                            {
                                var stateList = from StateList in LedDocument.Elements()
                                                where (string)StateList.Attribute("name") == "StateList"
                                                select StateList;

                                if (stateList.Count() == 1)
                                {
                                    XElement ledDocumentRefund = null;
                                    foreach (var led in stateList.ElementAt(0).Elements().ElementAt(0).Elements())
                                    {
                                        var documentRefund = from value in led.Elements()
                                                             where (string)value.Attribute("name") == "activeImgPath"
                                                             && (string)value.Attribute("value") == @"GUIRes\DisplayLight\MesDocumentInProgressRefund.png"
                                                             select value;

                                        if (documentRefund.Count() == 1)
                                        {
                                            ledDocumentRefund = led;
                                            break;
                                        }
                                    }

                                    if (ledDocumentRefund == null)
                                    {
                                        stateList.ElementAt(0).Elements().ElementAt(0).Add(newledElement);

                                        Log.WriteLog("Add DocumentInProgressRefund LED - OK");
                                        Console.Write(" DONE" + Environment.NewLine);
                                        changed = true;
                                    }
                                    else { Console.Write(" NO CHANGE REQUIRED" + Environment.NewLine); }
                                }
                                else { Console.Write(" NO StateList WAS FOUND" + Environment.NewLine); }
                            }
                            else { Console.Write(" NO Led Document WAS FOUND" + Environment.NewLine); }
                        }
                        else { Console.Write(" NO Leds WAS FOUND" + Environment.NewLine); }
                    }
                    else { Console.Write(" NO FormDisplayDevice WAS FOUND" + Environment.NewLine); }

                    //---
                    if (changed) { xdSkinNS.Save(subCurrentPath + fileName); }
                    #endregion
                }

#endregion

#region Aggiornamento di engine.config

                subCurrentPath = currentPath;
                fileName = "engine.config";
                changed = false;

                // File: engine.config
                if (File.Exists(subCurrentPath + fileName))
                {
                    //---
                    Console.WriteLine("");
                    Console.WriteLine(" [+] Aggiorno engine.config");
                    BackUpConfiguration(subCurrentPath, "1.2.0.33", fileName);

                    XDocument xdEngine = XDocument.Load(subCurrentPath + fileName);
                    XElement xdEngineNS = XElement.Parse(xdEngine.ToString());
                    XNamespace ns = xdEngineNS.GetDefaultNamespace();


                    // Aggiungo il valore <value>RTRefundReceipt</value> nel ApplicationState/LocalVariablesDictionary/StateDocumentHeaderType
                    #region Add RTRefundReceipt

                    string newValueRTRefundReceipt = string.Format(@"
<value>RTRefundReceipt</value>
");

                    XElement nodeRTRefundReceipt = XElement.Parse(newValueRTRefundReceipt);

                    foreach (var element in nodeRTRefundReceipt.DescendantsAndSelf())
                    {
                        element.Name = ns + element.Name.LocalName;
                    }

                    var ApplicationState = from applicationState in xdEngineNS.Elements()
                                           where (string)applicationState.Attribute("name") == "ApplicationState"
                                           select applicationState;

                    Console.Write("  |- Add value RTRefundReceipt ...");

                    if (ApplicationState.Count() == 1)
                    {
                        var LocalVariablesDictionary = from localVariablesDictionary in ApplicationState.ElementAt(0).Elements()
                                                       where (string)localVariablesDictionary.Attribute("name") == "LocalVariablesDictionary"
                                                       select localVariablesDictionary;

                        if (LocalVariablesDictionary.Count() == 1)
                        {
                            var StateDocumentHeaderType = from stateDocumentHeaderType in LocalVariablesDictionary.ElementAt(0).Elements().ElementAt(0).Elements()
                                                          where (string)stateDocumentHeaderType.Attribute("key") == "StateDocumentHeaderType"
                                                          select stateDocumentHeaderType;

                            if (StateDocumentHeaderType.Count() == 1)
                            {
                                var RTFiscalReceipt = from value in StateDocumentHeaderType.ElementAt(0).Elements().ElementAt(0).Elements()
                                                      where value.Value.Equals("RTRefundReceipt")
                                                      select value;

                                if (RTFiscalReceipt.Count() == 0)
                                {
                                    StateDocumentHeaderType.ElementAt(0).Elements().ElementAt(0).Add(nodeRTRefundReceipt);
                                    Log.WriteLog("Add value RTRefundReceipt - OK");
                                    Console.Write(" DONE" + Environment.NewLine);
                                    changed = true;
                                }
                                else { Console.Write(" NO CHANGE REQUIRED" + Environment.NewLine); }
                            }
                            else { Console.Write(" NO StateDocumentHeaderType WAS FOUND" + Environment.NewLine); }
                        }
                        else { Console.Write(" NO LocalVariablesDictionary WAS FOUND" + Environment.NewLine); }
                    }
                    else { Console.Write(" NO ApplicationState WAS FOUND" + Environment.NewLine); }

                    //---
                    if (changed) { xdEngineNS.Save(subCurrentPath + fileName); }
                    #endregion
                }

#endregion                

#region Aggiornamento di engineConfiguration.config

                subCurrentPath = currentPath;
                fileName = "engineConfiguration.config";
                changed = false;

                // File: engineConfiguration.config
                if (File.Exists(subCurrentPath + fileName))
                {
                    //---
                    Console.WriteLine("");
                    Console.WriteLine(" [+] Aggiorno engineConfiguration.config");
                    BackUpConfiguration(subCurrentPath, "1.2.0.33", fileName);

                    XDocument xdEngineConfiguration = XDocument.Load(subCurrentPath + fileName);
                    XElement xdEngineConfigurationNS = XElement.Parse(xdEngineConfiguration.ToString());
                    xdEngineConfigurationNS.GetDefaultNamespace();

                    //---
                    // Aggiungo un'action per la gestione dei resi
                    #region Aggiunta action DocumentRTRefund

                    string newAction = string.Format(@"
    <action name=""DocumentRTRefund"" type=""Orange.Base.Engine.Action.DocumentRTRefundAction, Orange.Base.Engine, Version=1.0.0.0, Culture=neutral, PublicKeyToken=null"" roles=""*"" permissions=""*"" />
    ");

                    XElement nodeAction = XElement.Parse(newAction);

                    var ActionDocumentRTRefound = from actions in xdEngineConfigurationNS.Elements().ElementAt(1).Elements()
                                                  where (string)actions.Attribute("name") == "DocumentRTRefund"
                                                  select actions;

                    Console.Write("  |- Add action DocumentRTRefund ...");

                    if (ActionDocumentRTRefound.Count() == 0)
                    {
                        xdEngineConfigurationNS.Elements().ElementAt(1).Add(nodeAction);
                        Log.WriteLog("Add action DocumentRTRefund - OK");
                        Console.Write(" DONE" + Environment.NewLine);
                        changed = true;
                    }
                    else { Console.Write(" NO CHANGE REQUIRED" + Environment.NewLine); }

#endregion

                    //---
                    // Aggiungo il comando per il reso su Document 
                    #region Aggiunta comando DocumentRTRefund

                    string newCommand = string.Format(@"
    <command name=""enter"" action-name=""DocumentRTRefund"" action-parameter="""" interpreter-state=""Normal"">
        <validation-pattern><![CDATA[^(\[rtfiscalnumber\])((\w+)\s(\w+)\s(\w+)\s(\w+))?(\[enter\])$]]></validation-pattern>
        <!--<validation-pattern><![CDATA[^((\w+)?(\[number\]))?(\d{{0,3}})(\[subtype\])?(\[doctype\])$]]></validation-pattern>-->
        <!--<validation-pattern><![CDATA[^((\w+)?(\[number\]))?(\d{{0,3}})(\[doctype\])$]]></validation-pattern>-->
        <preconditions>
            <precondition>
                <state variable=""StateUser"" value=""Declared""></state>
            </precondition>
            <precondition>
                <state variable=""StateDocument"" value=""Empty""></state>
                <state variable=""StateDocumentType"" value=""Item""></state>
            </precondition>
        </preconditions>
    </command>
");

                    XElement nodeCommand = XElement.Parse(newCommand);

                    var CommandsDocumentRTRefound = from actions in xdEngineConfigurationNS.Elements().ElementAt(2).Elements()
                                                    where (string)actions.Attribute("action-name") == "DocumentRTRefund"
                                                    select actions;

                    Console.Write("  |- Add DocumentRTRefund Command ...");

                    if (CommandsDocumentRTRefound.Count() == 0)
                    {
                        xdEngineConfigurationNS.Elements().ElementAt(2).Add(nodeCommand);
                        Log.WriteLog("Add DocumentRTRefund Command - OK");
                        Console.Write(" DONE" + Environment.NewLine);
                        changed = true;
                    }
                    else { Console.Write(" NO CHANGE REQUIRED" + Environment.NewLine); }

                    #endregion

                    //---
                    // Aggiorno il pattern per le chiamate del carta buoni elettronici
                    #region Aggiornamento pattern per chiamate di carta buoni elettronici

                    XElement new_validationPattern = new XElement("validation-pattern", new XCData(@"^(([A-Z][ \w]{13}.?)|((\d{4})\s(\d{4})\s(\d{8})\s(\w+)))(\[plu\]|\[enter\])$"));

                    var Document_Search = from actions in xdEngineConfigurationNS.Elements().ElementAt(2).Elements()
                                          where (string)actions.Attribute("name") == "plu, enter"
                                          && (string)actions.Attribute("action-name") == "Document_Search"
                                          && (string)actions.Attribute("action-parameter") == ""
                                          select actions;

                    Console.Write("  |- Update Document_Search validation-pattern ...");

                    if (Document_Search.Count() == 1)
                    {
                        if (!Document_Search.ElementAt(0).Element("validation-pattern").Value.Equals(new_validationPattern.Value))
                        {
                            Document_Search.ElementAt(0).Element("validation-pattern").Remove();
                            Log.WriteLog("Remove BuonoPastoElettronico/validation-pattern - OK");
                            Console.Write(" REMOVE,");

                            Document_Search.ElementAt(0).AddFirst(new_validationPattern);
                            Log.WriteLog("Add BuonoPastoElettronico/validation-pattern - OK");
                            Console.Write(" ADD,");

                            Console.Write(" DONE" + Environment.NewLine);
                            changed = true;
                        }
                        else { Console.Write(" NO CHANGE REQUIRED" + Environment.NewLine); }
                    }
                    else { Console.Write(" NO Document_Search WAS FOUND" + Environment.NewLine); }

                    //---
                    if (changed) { xdEngineConfigurationNS.Save(subCurrentPath + fileName); }

                    #endregion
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
