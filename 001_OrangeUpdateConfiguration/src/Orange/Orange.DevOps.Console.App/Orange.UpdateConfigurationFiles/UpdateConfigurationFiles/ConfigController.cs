using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Reflection;
using System.Xml.Linq;

namespace Orange.UpdateConfiguration
{
    public partial class ConfigController
    {
        
        public void UpdateConfigurationFiles_1_2_0_24_to_1_2_0_25()
        {
            try
            {
                Console.WriteLine("UpdateConfigurationFiles_1_2_0_24_to_1_2_0_25()");
                Log.WriteLog("UpdateConfigurationFiles_1_2_0_24_to_1_2_0_25()");

                string _applicationConfigurationPath = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location) + "\\";

                string _configWorkingPath = _applicationConfigurationPath;
                string _configFileName = "clientConfiguration.config";
                bool _isUpdatedConfiguration = false;

                string _storeCode = string.Empty;
                string _workstationCode = string.Empty;

                #region START Change CloseDrawer.PrintPaymentDocTypeReport XML
                if (File.Exists(_configWorkingPath + _configFileName))
                {
                    Console.WriteLine("");
                    Console.WriteLine(" [+] Aggiorno clientConfiguration.config");

                    BackUpConfiguration(_configWorkingPath, "1.2.0.24", _configFileName);

                    XDocument _xmlDoc = XDocument.Load(_configWorkingPath + _configFileName);
                    XElement _xml = XElement.Parse(_xmlDoc.ToString());
                    XNamespace _namespace = _xml.GetDefaultNamespace();

                    XElement _xmlElementKeyValue = new XElement("add",
                                new XAttribute("key", "CloseDrawer.PrintPaymentDocTypeReport"),
                                new XAttribute("value", "None"));


                    var _Attribute_PrintPaymentDocTypeReport = from aAttribute in _xml.Elements() where (string)aAttribute.Attribute("key") == "CloseDrawer.PrintPaymentDocTypeReport" select aAttribute;

                    Console.Write("  |- Add/Modify key CloseDrawer.PrintPaymentDocTypeReport ...");
                    if (_Attribute_PrintPaymentDocTypeReport.Count() == 0)
                    {
                        XElement beforeAdd = null;
                        foreach (XElement element in _xml.Elements())
                        {
                            if ((string)element.Attribute("key") == "CloseDrawer.PrintPaymentDocTypeReport")
                            {
                                beforeAdd = element;
                                break;
                            }
                        }

                        if (beforeAdd != null)
                        {
                            beforeAdd.AddAfterSelf(_xmlElementKeyValue);
                        }
                        else
                        {
                            _xml.Add(_xmlElementKeyValue);
                        }
                        Log.WriteLog("Add key CloseDrawer.PrintPaymentDocTypeReport - OK");
                        Console.Write(" DONE" + Environment.NewLine);
                        _isUpdatedConfiguration = true;
                    }
                    else
                    {
                        Console.Write(" NO CHANGE REQUIRED" + Environment.NewLine);
                    }

                    if (_isUpdatedConfiguration)
                        _xml.Save(_configWorkingPath + _configFileName);


                    /* Get storecode */
                    var _Attribute_StoreCode = from aAttribute in _xml.Elements() where (string)aAttribute.Attribute("key") == "StoreCode" select aAttribute;
                    if (_Attribute_StoreCode.Count() == 1)
                    {
                        foreach (XAttribute itemAttribute in _Attribute_StoreCode.Attributes())
                        {
                            if (itemAttribute.Name == "value")
                            {
                                _storeCode = itemAttribute.Value;
                                Log.WriteLog("STORECODE = " + _storeCode);
                                Console.Write(" DONE" + Environment.NewLine);
                                break;
                            }
                        }
                    }


                    var _Attribute_WorkstationCode = from aAttribute in _xml.Elements() where (string)aAttribute.Attribute("key") == "WorkstationCode" select aAttribute;
                    if (_Attribute_WorkstationCode.Count() == 1)
                    {
                        foreach (XAttribute itemAttribute in _Attribute_WorkstationCode.Attributes())
                        {
                            if (itemAttribute.Name == "value")
                            {
                                _workstationCode = itemAttribute.Value;
                                Log.WriteLog("WORKSTATIONCODE = " + _workstationCode);
                                Console.Write(" DONE" + Environment.NewLine);
                                break;
                            }
                        }
                    }
                }
                #endregion

                _configFileName = "devices.config";
                UpdateDevicesConfig(_configWorkingPath, _configFileName);

                _configFileName = "devicesPOS11.config";
                UpdateDevicesConfig(_configWorkingPath, _configFileName);
                

                #region START Change Engine.config XML
                _configWorkingPath = _applicationConfigurationPath;
                _configFileName = "engine.config";
                _isUpdatedConfiguration = false;
                if (File.Exists(_configWorkingPath + _configFileName))
                {
                    Console.WriteLine("");
                    Console.WriteLine(" [+] Aggiorno engine.config");

                    BackUpConfiguration(_configWorkingPath, "1.2.0.24", _configFileName);

                    XDocument _xmlDoc = XDocument.Load(_configWorkingPath + _configFileName);
                    XElement _xml = XElement.Parse(_xmlDoc.ToString());
                    XNamespace _namespace = _xml.GetDefaultNamespace();

                    XElement xmlEntry_PaymentDocType = new XElement(_namespace + "entry",
                        new XAttribute("key", "PaymentDocType"),
                        new XAttribute("value-ref", "#{ReportPrinter}"));


                    var ApplicationController = from obj in _xml.Elements() where (string)obj.Attribute("name") == "ApplicationController" select obj;
                    Console.Write("  |- Add entry PaymentDocType ...");
                    if (ApplicationController.Count() == 1)
                    {
                        var ReportTypePrinterMap = from obj in ApplicationController.ElementAt(0).Elements() where (string)obj.Attribute("name") == "ReportTypePrinterMap" select obj;
                        if (ReportTypePrinterMap.Count() == 1)
                        {

                            var _Attribute_key_PaymentDocType = from aAttribute in ReportTypePrinterMap.ElementAt(0).Elements().ElementAt(0).Elements() where (string)aAttribute.Attribute("key") == "PaymentDocType" select aAttribute;
                            if (_Attribute_key_PaymentDocType.Count() == 0)
                            {
                                ReportTypePrinterMap.ElementAt(0).Elements().ElementAt(0).Add(xmlEntry_PaymentDocType);

                                Log.WriteLog("Add entry xml_entry_PaymentDocType - OK");
                                Console.Write(" DONE" + Environment.NewLine);
                                _isUpdatedConfiguration = true;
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


                    if (_isUpdatedConfiguration)
                        _xml.Save(_configWorkingPath + _configFileName);
                }
                #endregion


                _configWorkingPath = _applicationConfigurationPath;
                _configFileName = "engineConfiguration.config";
                _isUpdatedConfiguration = false;
                if (File.Exists(_configWorkingPath + _configFileName))
                {
                    Console.WriteLine("");
                    Console.WriteLine(" [+] Aggiorno engineConfiguration.config");

                    BackUpConfiguration(_configWorkingPath, "1.2.0.24", _configFileName);

                    XDocument _xmlDoc = XDocument.Load(_configWorkingPath + _configFileName);
                    XElement _xml = XElement.Parse(_xmlDoc.ToString());
                    XNamespace _namespace = _xml.GetDefaultNamespace();

                    #region START UPDATE ClientReport Action
                    string xmlPropertyCloseDrawerPrintPaymentDocTypeReport =
                                @"
                                 <property>
                                  <name>CloseDrawer.PrintPaymentDocTypeReport</name>
                                  <!--<value>Store</value>-->
                                  <value>#{CloseDrawer.PrintPaymentDocTypeReport}</value>
                                </property>
";
                    XElement xmlProperty_CloseDrawer_PrintPaymentDocTypeReport = XElement.Parse(xmlPropertyCloseDrawerPrintPaymentDocTypeReport);



                    IEnumerable<XElement> ClientReport_ActionProperty = from obj in _xml.Elements().ElementAt(1).Elements() where (string)obj.Attribute("name") == "ClientReport" select obj;                    
                    Console.Write("  |- Update ClientReport Action ...");
                    if (ClientReport_ActionProperty.Count() == 1)
                    {
                        bool _isPrintPaymentDocTypeReport_update = false;
                        XElement lastPropertyElement = null;
                        IEnumerable<XElement> ClientReport_Set_properties = ClientReport_ActionProperty.DescendantsAndSelf("property");
                        foreach (XElement propertyElement in ClientReport_Set_properties)
                        {
                            if (propertyElement.Element("name").Value.Contains("CloseDrawer.PrintPaymentDocTypeReport"))
                            {
                                _isPrintPaymentDocTypeReport_update = true;
                            }

                            lastPropertyElement = propertyElement;
                        }

                        if (_isPrintPaymentDocTypeReport_update == false)
                        {
                            if (lastPropertyElement != null)
                            {
                                lastPropertyElement.AddAfterSelf(xmlProperty_CloseDrawer_PrintPaymentDocTypeReport);
                                Log.WriteLog("Update ClientReport Action - OK");
                                Console.Write(" DONE" + Environment.NewLine);
                                _isUpdatedConfiguration = true;
                            }
                            else
                            {
                                Console.Write(" NO properties WAS FOUND" + Environment.NewLine);
                            }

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
                    #endregion

                    #region START UPDATE clientreport Validation-pattern
                    XElement xmlValidation_ClientReport = new XElement("validation-pattern", new XCData(@"^((Only|Ever|None)\[preview\])?(\d*\[copies\])?((X|Z)\[reporttype\])?(\w+\[eftpos\])*(((EFTPos|UserReport|WorkstationReport|FiscalTotals|(\w*)CashLogyReport|(\w*)CashLogyCharged|(\w*)GloryReport|(\w*)?GloryCharged|GunneboReport|GunneboStatus|GunneboInventory|GunneboCashCount|UserSimplyReport|WorkstationSimplyReport|PaymentDocType)?\[codereport\])*|(\w*))(\[clientreport\])$"));

                    IEnumerable<XElement> ClientReport_clientreport = 
                        from obj in _xml.Elements().ElementAt(2).Elements() 
                        where (string)obj.Attribute("name") == "clientreport" & (string)obj.Attribute("action-name") == "ClientReport" 
                        select obj;

                    Console.Write("  |- Update ClientReport validation-pattern ...");
                    if (ClientReport_clientreport.Count() == 1)
                    {
                        if (ClientReport_clientreport.ElementAt(0).Element("validation-pattern").Value.Equals(xmlValidation_ClientReport.Value) == false)
                        {
                            ClientReport_clientreport.ElementAt(0).Element("validation-pattern").Remove();
                            Log.WriteLog("Remove ClientReport/validation-pattern - OK");
                            Console.Write(" REMOVE,");

                            ClientReport_clientreport.ElementAt(0).AddFirst(xmlValidation_ClientReport);
                            Log.WriteLog("Add ClientReport/validation-pattern - OK");
                            Console.Write(" ADD,");

                            Console.Write(" DONE" + Environment.NewLine);
                            _isUpdatedConfiguration = true;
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
                    #endregion

                    #region START UPDATE documentReport Validation-pattern
                    XElement xml_DocumentReport_validationpattern = new XElement("validation-pattern", new XCData(@"^((Only|Ever|None)\[preview\])?(((0[1-9]|[12][0-9]|3[01])([- /.])(0[1-9]|1[012])([- /.])(19|20|21)\d\d)\[begindate\])?(((0[1-9]|[12][0-9]|3[01])([- /.])(0[1-9]|1[012])([- /.])(19|20|21)\d\d)\[enddate\])?((Store|Workstation|User)\[groupby\])?(\d*\[copies\])?(VAT|VATDep|Departments|Payment|PaymentDocType|Amount|TimeBands|DepTimeBands|Advance|AdvanceNotRedempted)(\[documentreport\])$"));

                    IEnumerable<XElement> xml_DocumentReport_documentreport = 
                        from obj in _xml.Elements().ElementAt(2).Elements() 
                        where (string)obj.Attribute("name") == "documentreport" & (string)obj.Attribute("action-name") == "DocumentReport" 
                        select obj;

                    Console.Write("  |- Update documentReport validation-pattern ...");
                    if (xml_DocumentReport_documentreport.Count() == 1)
                    {

                        if (xml_DocumentReport_documentreport.ElementAt(0).Element("validation-pattern").Value.Equals(xml_DocumentReport_validationpattern.Value) == false)
                        {
                            xml_DocumentReport_documentreport.ElementAt(0).Element("validation-pattern").Remove();
                            Log.WriteLog("Remove documentReport/validation-pattern - OK");
                            Console.Write(" REMOVE,");

                            xml_DocumentReport_documentreport.ElementAt(0).AddFirst(xml_DocumentReport_validationpattern);
                            Log.WriteLog("Add documentReport/validation-pattern - OK");
                            Console.Write(" ADD,");

                            Console.Write(" DONE" + Environment.NewLine);
                            _isUpdatedConfiguration = true;
                        }
                        else
                        {
                            Console.Write(" NO CHANGE REQUIRED" + Environment.NewLine);
                        }
                    }
                    else
                    {
                        Console.Write(" NO documentReport WAS FOUND" + Environment.NewLine);
                    }
                    #endregion


                    #region START ADD Action RUN
                    string xmlActionRun =
                        @"
     <action name=""Run"" type=""Orange.Base.Engine.Action.RunAction, Orange.Base.Engine, Version=1.0.0.0, Culture=neutral, PublicKeyToken=null"" roles=""*"" permissions=""*""/>
    ";
                    XElement xmlActionRunElement = XElement.Parse(xmlActionRun);

                    var xmlActionRun_Attribute = from aAttribute in _xml.Elements().ElementAt(1).Elements() where (string)aAttribute.Attribute("name") == "Run" select aAttribute;                    
                    Console.Write("  |- Add action Run Action ...");
                    if (xmlActionRun_Attribute.Count() == 0)
                    {
                        _xml.Elements().ElementAt(1).Add(xmlActionRunElement);
                        Log.WriteLog("Add action Run - OK");
                        Console.Write(" DONE" + Environment.NewLine);                        
                        _isUpdatedConfiguration = true;
                    }
                    else
                    {
                        Console.Write(" NO CHANGE REQUIRED" + Environment.NewLine);
                    }
                    
                    string xmlCommandRun =
                        @"
    <command name=""run"" action-name=""Run"" action-parameter="""" interpreter-state=""Normal"">
      <validation-pattern><![CDATA[^((true|false)\[hasgui\])?((true|false)\[onlyonce\])?.*(\[run\])$]]></validation-pattern>
      <preconditions>
        <precondition>
          <state variable=""StateUser"" value=""Declared""></state>
        </precondition>
      </preconditions>
    </command>
";
                    XElement xmlCommandRunElement = XElement.Parse(xmlCommandRun);

                    var xmlCommandRunAttribute = from aAttribute in _xml.Elements().ElementAt(2).Elements() where (string)aAttribute.Attribute("action-name") == "Run" select aAttribute;
                    Console.Write("  |- Add 'Run' Command ...");
                    if (xmlCommandRunAttribute.Count() == 0)
                    {
                        _xml.Elements().ElementAt(2).Add(xmlCommandRunElement);
                        Log.WriteLog("Add 'Run' Command - OK");
                        Console.Write(" DONE" + Environment.NewLine);
                        _isUpdatedConfiguration = true;
                    }
                    else
                    {
                        Console.Write(" NO CHANGE REQUIRED" + Environment.NewLine);
                    }
                    #endregion


                    #region START ADD Action ForceUpdate
                    string xmlActionForceUpdate =
                        @"
     <action name=""ForceUpdate"" type=""Orange.Base.Engine.Action.ForceUpdateAction, Orange.Base.Engine, Version = 1.0.0.0, Culture = neutral, PublicKeyToken = null"" roles=""*"" permissions=""*""/>";
                    XElement xmlActionForceUpdateElement = XElement.Parse(xmlActionForceUpdate);

                    var ForceUpdate_Attribute = from aAttribute in _xml.Elements().ElementAt(1).Elements() where (string)aAttribute.Attribute("name") == "ForceUpdate" select aAttribute;                    
                    Console.Write("  |- Add action ForceUpdate Action ...");
                    if (ForceUpdate_Attribute.Count() == 0)
                    {
                        _xml.Elements().ElementAt(1).Add(xmlActionForceUpdateElement);
                        Log.WriteLog("Add action ForceUpdate - OK");
                        Console.Write(" DONE" + Environment.NewLine);
                        _isUpdatedConfiguration = true;
                    }
                    else
                    {
                        Console.Write(" NO CHANGE REQUIRED" + Environment.NewLine);
                    }

                    string xmlCommandForceUpdate =
                        @"
    <command name=""forceupdate"" action-name=""ForceUpdate"" action-parameter="""" interpreter-state=""Normal"">
      <validation-pattern><![CDATA[^(\[forceupdate\])$]]></validation-pattern>      
    </command>
      ";
                    XElement xmlCommandForceUpdateElement = XElement.Parse(xmlCommandForceUpdate);
                    var xmlCommandForceUpdateAttribute = from aAttribute in _xml.Elements().ElementAt(2).Elements() where (string)aAttribute.Attribute("action-name") == "ForceUpdate" select aAttribute;
                    Console.Write("  |- Add 'ForceUpdate' Command ...");
                    if (xmlCommandForceUpdateAttribute.Count() == 0)
                    {
                        _xml.Elements().ElementAt(2).Add(xmlCommandForceUpdateElement);
                        Log.WriteLog("Add 'ForceUpdate' Command - OK");
                        Console.Write(" DONE" + Environment.NewLine);
                        _isUpdatedConfiguration = true;
                    }
                    else
                    {
                        Console.Write(" NO CHANGE REQUIRED" + Environment.NewLine);
                    }
                    #endregion



                    if (_isUpdatedConfiguration)
                        _xml.Save(_configWorkingPath + _configFileName);
                }



            }
            catch (Exception Ex)
            {
                Log.WriteLog(Ex);
                throw Ex;
            }

        }
    }
}
