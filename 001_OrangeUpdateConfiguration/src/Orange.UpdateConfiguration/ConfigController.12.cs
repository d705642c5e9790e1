#region

using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Data;
using System.Data.SqlTypes;
using System.Xml;
using System.Xml.Linq;
using System.Linq;
using System.IO;
using System.Reflection;

#endregion

namespace Orange.UpdateConfiguration
{
    public partial class ConfigController
    {
        public void UpdateConfigurationFiles_1_2_0_5_to_1_2_0_6()
        {
            try
            {
                Console.WriteLine("UpdateConfigurationFiles_1_2_0_5_to_1_2_0_6()");
                Log.WriteLog("UpdateConfigurationFiles_1_2_0_5_to_1_2_0_6()");
                string fullPath = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location) + "\\";
                string configFilePath = fullPath;
                string configFileName = "";
                bool needToSave = false;
                //#####################################
                //### devices.config
                //#####################################
                configFilePath = fullPath;
                configFileName = "devices.config";
                needToSave = false;
                if (File.Exists(configFilePath + configFileName))
                {
                    Console.WriteLine("");
                    Console.WriteLine(" [+] Aggiorno devices.config");
                    BackUpConfiguration(configFilePath, "1.2.0.5", configFileName);
                    XDocument devicesConfig_v2_0c_final = XDocument.Load(configFilePath + configFileName);
                    XElement devicesConfig_parsed = XElement.Parse(devicesConfig_v2_0c_final.ToString());
                    XNamespace nsp = devicesConfig_parsed.GetDefaultNamespace();
                    string script;
                    script = @"
        <entry key=""FiscalTotals"">
          <dictionary key-type=""string"" value-type=""string"">
            <entry key=""TemplateFileName"">
              <value>FiscalTotals.vm</value>
            </entry>
            <entry key=""TemplateType"">
              <value>xml</value>
            </entry>
            <entry key=""PreviewTemplateFileName"">
              <value>FiscalTotalsPreview.vm</value>
            </entry>
            <entry key=""StyleSheet"">
              <value>Template\CSS\ReportTemplate.css</value>
            </entry>
            <entry key=""Preview"">
              <value>true</value>
            </entry>
            <entry key=""NumberOfCopies"">
              <value>1</value>
            </entry>
            <entry key=""AddContext"">
              <value>HighContext</value>
            </entry>
          </dictionary>
        </entry>
    ";
                    XElement l_entryNode = XElement.Parse(script);
                    foreach (var v_singleNode in l_entryNode.DescendantsAndSelf())
                    {
                        v_singleNode.Name = nsp + v_singleNode.Name.LocalName;
                    }
                    var vs = devicesConfig_parsed.Elements().Where<XElement>(obj => (string)obj.Attribute("name") == "FiscalPrinterDevice");
                    Console.Write("  |- Add entry FiscalTotals on FiscalPrinterDevice ...");
                    if (vs.Count() == 1)
                    {
                        XElement vs_FiscalPrinterDevice = vs.ElementAt(0);
                        var vs_dict = vs_FiscalPrinterDevice.Elements().Where<XElement>(obj => (string)obj.Attribute("name") == "DocumentTypeTemplateMap");
                        if (vs_dict.Count() == 1)
                        {
                            XElement vs_dictEntry = vs_dict.ElementAt(0).Elements().ElementAt(0);
                            var vs_0Exist = vs_dictEntry.Elements().Where<XElement>(obj => (string)obj.Attribute("key") == "FiscalTotals");
                            if (!vs_0Exist.Any())
                            {
                                vs_dictEntry.Add(l_entryNode);
                                Log.WriteLog("Add entry FiscalTotals on FiscalPrinterDevice - OK");
                                Console.Write(" DONE" + Environment.NewLine);
                                needToSave = true;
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
                    if (needToSave == true)
                    { devicesConfig_parsed.Save(configFilePath + configFileName); }
                }
                //#####################################
                //### engine.config
                //#####################################
                configFilePath = fullPath;
                configFileName = "engine.config";
                needToSave = false;
                if (File.Exists(configFilePath + configFileName))
                {
                    Console.WriteLine("");
                    Console.WriteLine(" [+] Aggiorno engine.config");
                    BackUpConfiguration(configFilePath, "1.2.0.5", configFileName);
                    XDocument engineConfig = XDocument.Load(configFilePath + configFileName);
                    XElement engineConfig_parsed = XElement.Parse(engineConfig.ToString());
                    XNamespace nsp = engineConfig_parsed.GetDefaultNamespace();
                    XElement tmpnewNodeSnippet = new XElement(nsp + "entry",
                                                 new XAttribute("key", "FiscalTotals"),
                                                 new XAttribute("value-ref", "#{ReportPrinter}"));
                    var tmp0 = engineConfig_parsed.Elements().Where<XElement>(obj => (string)obj.Attribute("name") == "ApplicationController");
                    Console.Write("  |- Add entry FiscalTotals ...");
                    if (tmp0.Count() == 1)
                    {
                        var tmp1 = tmp0.ElementAt(0).Elements().Where<XElement>(obj => (string)obj.Attribute("name") == "ReportTypePrinterMap");
                        if (tmp1.Count() == 1)
                        {
                            var tmp2 = tmp1.ElementAt(0).Elements().ElementAt(0).Elements().Where<XElement>(obj => (string)obj.Attribute("key") == "FiscalTotals");
                            if (tmp2.Count() == 0)
                            {
                                tmp1.ElementAt(0).Elements().ElementAt(0).Add(tmpnewNodeSnippet);
                                Log.WriteLog("Add entry FiscalTotals - OK");
                                Console.Write(" DONE" + Environment.NewLine);
                                needToSave = true;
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
                    string strValuePattern = @"
                        <property name=""CouponFreeSerializedCoder"" ref=""CouponFreeSerializedParser""/>
                    ";
                    XElement vs_2_parsed = XElement.Parse(strValuePattern);
                    foreach (var v_node in vs_2_parsed.DescendantsAndSelf())
                    {
                        v_node.Name = nsp + v_node.Name.LocalName;
                    }
                    var tmpNew = engineConfig_parsed.Elements().Where<XElement>(obj => (string)obj.Attribute("name") == "PromotionController");
                    Console.Write("  |- Add entry CouponFreeSerializedCoder ...");
                    if (tmpNew.Count() == 1)
                    {
                        XElement vsElement = null;
                        foreach (var node in tmpNew.Elements())
                        {
                            if (node.NodeType == XmlNodeType.Element && node.HasAttributes && node.FirstAttribute.Value.StartsWith("CouponFreeSerializedCoder"))
                            {
                                vsElement = node;
                                break;
                            }
                        }
                        if (vsElement == null)
                        {
                            tmpNew.ElementAt(0).Add(vs_2_parsed);
                            Log.WriteLog("Add property CouponFreeSerializedCoder - OK");
                            Console.Write(" DONE" + Environment.NewLine);
                            needToSave = true;
                        }
                        else
                        {
                            Console.Write(" NO CHANGE REQUIRED" + Environment.NewLine);
                        }
                    }
                    else
                    {
                        Console.Write(" NO PromotionController WAS FOUND" + Environment.NewLine);
                    }
                    string strDictionaryPattern = @"
 <object name=""CouponFreeSerializedParser"" type=""Orange.Base.Engine.Util.CodeParser, Orange.Base.Engine"">
    <property name=""PatternTable"">
      <dictionary key-type=""int"" value-type=""string"">
        <entry key=""13"">
          <value><![CDATA[^(?<constCode>.{7})(?<variableCode>.{5})(?<chkDgk>.{1})$]]></value>
        </entry>      
      </dictionary>
    </property>
  </object>
";
                    XElement vs_3_parsed = XElement.Load(new StringReader(strDictionaryPattern));
                    foreach (var v_node in vs_3_parsed.DescendantsAndSelf())
                    {
                        v_node.Name = nsp + v_node.Name.LocalName;
                    }
                    var tmpDict = engineConfig_parsed.Elements().Where<XElement>(obj => (string)obj.Attribute("name") == "CouponFreeSerializedParser");
                    Console.Write("  |- Add object CouponFreeSerializedParser ...");
                    if (tmpDict.Count() == 0)
                    {
                        XElement tmpEntry_0 = null;
                        foreach (XElement entry in engineConfig_parsed.Elements())
                        {
                            if ((string)entry.Attribute("name") == "CouponCodeParser")
                            {
                                tmpEntry_0 = entry;
                                break;
                            }
                        }
                        if (tmpEntry_0 != null)
                        {
                            tmpEntry_0.AddAfterSelf(vs_3_parsed);
                        }
                        else
                        {
                            engineConfig_parsed.Add(vs_3_parsed);
                        }
                        Log.WriteLog("Add object CouponFreeSerializedCoder - OK");
                        Console.Write(" DONE" + Environment.NewLine);
                        needToSave = true;
                    }
                    else
                    {
                        Console.Write(" NO CHANGE REQUIRED" + Environment.NewLine);
                    }
                    if (needToSave == true)
                    { engineConfig_parsed.Save(configFilePath + configFileName); }
                }
                //#####################################
                //### engineConfiguration.config
                //#####################################
                configFilePath = fullPath;
                configFileName = "engineConfiguration.config";
                needToSave = false;
                if (File.Exists(configFilePath + configFileName))
                {
                    Console.WriteLine("");
                    Console.WriteLine(" [+] Aggiorno engineConfiguration.config");
                    BackUpConfiguration(configFilePath, "1.2.0.5", configFileName);
                    XDocument vs_1_final = XDocument.Load(configFilePath + configFileName);
                    XElement vs_1_parsed = XElement.Parse(vs_1_final.ToString());
                    XNamespace nsp = vs_1_parsed.GetDefaultNamespace();
                    XElement vs_2_parsed = new XElement("validation-pattern", new XCData(@"^((Only|Ever|None)\[preview\])?(\d*\[copies\])?((X|Z)\[reporttype\])?(\w+\[eftpos\])*(((EFTPos|UserReport|WorkstationReport|FiscalTotals|(\w*)GloryReport|(\w*)?GloryCharged|GunneboReport|UserSimplyReport|WorkstationSimplyReport)?\[codereport\])*|(\w*))(\[clientreport\])$"));
                    var tmp0 = vs_1_parsed.Elements().ElementAt(2).Elements().Where<XElement>(obj => (string)obj.Attribute("name") == "clientreport" & (string)obj.Attribute("action-name") == "ClientReport");
                    Console.Write("  |- Update ClientReport validation-pattern ...");
                    if (tmp0.Count() == 1)
                    {
                        if (!tmp0.ElementAt(0).Element("validation-pattern").Value.Equals(vs_2_parsed.Value))
                        {
                            tmp0.ElementAt(0).Element("validation-pattern").Remove();
                            Log.WriteLog("Remove ClientReport/validation-pattern - OK");
                            Console.Write(" REMOVE,");
                            tmp0.ElementAt(0).AddFirst(vs_2_parsed);
                            Log.WriteLog("Add ClientReport/validation-pattern - OK");
                            Console.Write(" ADD,");
                            Console.Write(" DONE" + Environment.NewLine);
                            needToSave = true;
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
                    string vs_3_textVariable = @"
    <command name=""genericconfirm"" action-name=""GenericConfirm"" action-parameter="""" interpreter-state=""Normal"">
      <validation-pattern><![CDATA[^(\w*\[eftreverse\])\w*(\[document\])(\[genericconfirm\])$]]></validation-pattern>
      <preconditions>
	    <precondition>
	      <state variable=""StateUser"" value=""Declared""></state>
	    </precondition>
	    <precondition>
	      <state variable=""StateDocument"" value=""Empty""></state>
	    </precondition>
      </preconditions>
    </command>
";
                    XElement vs_3_parsed = XElement.Parse(vs_3_textVariable);
                    var tmpNew3 = vs_1_parsed.Elements().ElementAt(2).Elements().Where<XElement>(obj => (string)obj.Attribute("name") == "genericconfirm" & (string)obj.Attribute("action-name") == "GenericConfirm");
                    Console.Write("  |- Add command [genericconfirm] GenericConfirm 2 ...");
                    bool vsExist = false;
                    foreach (XElement ele in tmpNew3)
                    {
                        if (ele.Value == @"^(\w*\[eftreverse\])\w*(\[document\])(\[genericconfirm\])$")
                        {
                            vsExist = true;
                        }
                    }
                    if (!vsExist)
                    {
                        XElement tmpSeekElement = null;
                        foreach (XElement ele in vs_1_parsed.Elements().ElementAt(2).Elements())
                        {
                            if ((string)ele.Attribute("name") == "document" && (string)ele.Attribute("action-name") == "Document_AutoClose")
                            {
                                tmpSeekElement = ele;
                                break;
                            }
                        }
                        if (tmpSeekElement != null)
                        {
                            tmpSeekElement.AddAfterSelf(vs_3_parsed);
                        }
                        else
                        {
                            vs_1_parsed.Elements().ElementAt(2).Add(vs_3_parsed);
                        }
                        Log.WriteLog("Add command [genericconfirm] for [eftreverse] GenericConfirm - OK");
                        Console.Write(" DONE" + Environment.NewLine);
                        needToSave = true;
                    }
                    else
                    {
                        Console.Write(" NO CHANGE REQUIRED" + Environment.NewLine);
                    }
                    string scriptCmd = @"
 <command name=""genericconfirm"" action-name=""GenericConfirm"" action-parameter="""" interpreter-state=""Normal"">
  <validation-pattern><![CDATA[^((\w+)?(\[number\]))?(\d{0,3})(\[subtype\])?(\[doctype\])(\[genericconfirm\])$]]></validation-pattern>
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
";
                    XElement newCommandNode = XElement.Parse(scriptCmd);
                    var tmpNew4 = vs_1_parsed.Elements().ElementAt(2).Elements().Where<XElement>(obj => (string)obj.Attribute("name") == "genericconfirm" & (string)obj.Attribute("action-name") == "GenericConfirm");
                    Console.Write("  |- Add command [genericconfirm] GenericConfirm 22 ...");
                    vsExist = false;
                    foreach (XElement ele in tmpNew4)
                    {
                        if (ele.Value == @"^((\w+)?(\[number\]))?(\d{0,3})(\[subtype\])?(\[doctype\])(\[genericconfirm\])$")
                        {
                            vsExist = true;
                        }
                    }
                    if (!vsExist)
                    {
                        XElement tmpSeekElement = null;
                        foreach (XElement ele in vs_1_parsed.Elements().ElementAt(2).Elements())
                        {
                            if ((string)ele.Attribute("name") == "document" && (string)ele.Attribute("action-name") == "Document_AutoClose")
                            {
                                tmpSeekElement = ele;
                                break;
                            }
                        }
                        if (tmpSeekElement != null)
                        {
                            tmpSeekElement.AddAfterSelf(newCommandNode);
                        }
                        else
                        {
                            vs_1_parsed.Elements().ElementAt(2).Add(newCommandNode);
                        }
                        Log.WriteLog("Add command [genericconfirm] for [double confirm type doc] GenericConfirm - OK");
                        Console.Write(" DONE" + Environment.NewLine);
                        needToSave = true;
                    }
                    else
                    {
                        Console.Write(" NO CHANGE REQUIRED" + Environment.NewLine);
                    }
                    if (needToSave == true)
                    { vs_1_parsed.Save(configFilePath + configFileName); }
                }
                //#####################################
                //### services.config
                //#####################################
                configFilePath = fullPath;
                configFileName = "services.config";
                needToSave = false;
                if (File.Exists(configFilePath + configFileName))
                {
                    Console.WriteLine("");
                    Console.WriteLine(" [+] Aggiorno services.config");
                    BackUpConfiguration(configFilePath, "1.2.0.5", configFileName);
                    XDocument servicesConfig = XDocument.Load(configFilePath + configFileName);
                    XElement servicesConfig_parsed = XElement.Parse(servicesConfig.ToString());
                    XNamespace nsp = servicesConfig_parsed.GetDefaultNamespace();
                    XElement newNodeFSCounter = new XElement(nsp + "entry",
                                                                 new XAttribute("key", "FiscalTotals"),
                                                                 new XAttribute("value-ref", "FSCounterDAO"));
                    var vs_0 = servicesConfig_parsed.Elements().Where<XElement>(obj => (string)obj.Attribute("name") == "CounterService");
                    Console.Write("  |- Add entry FiscalTotals ...");
                    if (vs_0.Count() == 1)
                    {
                        var vs_1 = vs_0.ElementAt(0).Elements().Where<XElement>(obj => (string)obj.Attribute("name") == "DaoTable");
                        if (vs_1.Count() == 1)
                        {
                            var vs_2 = vs_1.ElementAt(0).Elements().ElementAt(0).Elements().Where<XElement>(obj => (string)obj.Attribute("key") == "FiscalTotals");
                            if (vs_2.Count() == 0)
                            {
                                vs_1.ElementAt(0).Elements().ElementAt(0).Add(newNodeFSCounter);
                                Log.WriteLog("Add entry FiscalTotals - OK");
                                Console.Write(" DONE" + Environment.NewLine);
                                needToSave = true;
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
                    if (needToSave == true)
                    { servicesConfig_parsed.Save(configFilePath + configFileName); }
                }
                //#####################################
                //### GUI\frmReport.config
                //#####################################
                configFilePath = fullPath;
                configFileName = @"GUI\frmReport.config";
                needToSave = false;
                if (File.Exists(configFilePath + configFileName))
                {
                    Console.WriteLine("");
                    Console.WriteLine(@" [+] Aggiorno GUI\frmReport.config");
                    BackUpConfiguration(configFilePath, "1.2.0.5", configFileName);
                    XDocument frmreportConfig_v2_0c_final = XDocument.Load(configFilePath + configFileName);
                    XElement frmreportConfig_parsed = XElement.Parse(frmreportConfig_v2_0c_final.ToString());
                    XNamespace nsp = frmreportConfig_parsed.GetDefaultNamespace();
                    string script4;
                    script4 = @"
            <entry key=""FiscalTotals"">
                <value>[codereport]</value>
            </entry>
            ";
                    XElement l_NewNode = XElement.Parse(script4);
                    foreach (var v_singleNode in l_NewNode.DescendantsAndSelf())
                    {
                        v_singleNode.Name = nsp + v_singleNode.Name.LocalName;
                    }
                    var vs = frmreportConfig_parsed.Elements().Where<XElement>(obj => (string)obj.Attribute("name") == "ReportContainer");
                    Console.Write("  |- Add entry FiscalTotals on StateObjects ...");
                    if (vs.Count() == 1)
                    {
                        XElement vs_FiscalPrinterDevice = vs.ElementAt(0);
                        var vs_dict = vs_FiscalPrinterDevice.Elements().Where<XElement>(obj => (string)obj.Attribute("name") == "StateObjects");
                        if (vs_dict.Count() == 1)
                        {
                            XElement vs_dictEntry = vs_dict.ElementAt(0).Elements().ElementAt(0);
                            var vs_0Exist = vs_dictEntry.Elements().Where<XElement>(obj => (string)obj.Attribute("key") == "FiscalTotals");
                            if (!vs_0Exist.Any())
                            {
                                vs_dictEntry.Add(l_NewNode);
                                Log.WriteLog("Add entry FiscalTotals - OK");
                                Console.Write(" DONE" + Environment.NewLine);
                                needToSave = true;
                            }
                            else
                            {
                                Console.Write(" NO CHANGE REQUIRED" + Environment.NewLine);
                            }
                        }
                        else
                        {
                            Console.Write(" NO StateObjects WAS FOUND" + Environment.NewLine);
                        }
                    }
                    else
                    {
                        Console.Write(" NO ReportContainer WAS FOUND" + Environment.NewLine);
                    }
                    Console.Write("  |- Update command of CommandButton 'ESEGUI' ...");
                    var tmpLst_1 = frmreportConfig_parsed.Descendants(nsp + "object").Where(obj => (string)obj.Attribute("type") == @"Orange.Base.Engine.GUI.Buttons.CommandButton, Orange.Base.Engine");
                    XElement tmpLst = null;
                    foreach (var v_seli in tmpLst_1.Elements())
                    {
                        if (v_seli.Name.LocalName.Equals("property") && v_seli.Attribute("name") != null && v_seli.Attribute("name").Value.Equals("Commands") && v_seli.Elements().Count() == 1 && v_seli.Elements().First().Name.LocalName.Equals("list") && v_seli.Elements().First().Elements().Count() == 1 && v_seli.Elements().First().Elements().First().Name.LocalName.Equals("value") && v_seli.Elements().First().Elements().First().Value.EndsWith("[codereport][clientreport]"))
                        {
                            tmpLst = v_seli;
                            break;
                        }
                    }
                    if (tmpLst != null)
                    {
                        var tmp_str = tmpLst.Elements().First().Elements().First().Value;
                        if (tmp_str.Contains("${FiscalTotals}[codereport]${OperatorReport}[codereport]"))
                        {
                            Console.Write(" update CommandButton 'ESEGUI' Non necessario" + Environment.NewLine);
                        }
                        else
                        {
                            tmp_str = tmp_str.Replace(@"${OperatorReport}[codereport]", @"${FiscalTotals}[codereport]${OperatorReport}[codereport]");
                            tmpLst.Elements().First().Elements().First().Value = tmp_str;
                            Log.WriteLog("Update command of CommandButton 'ESEGUI' - OK");
                            Console.Write(" DONE" + Environment.NewLine);
                            needToSave = true;
                        }
                    }
                    else
                    {
                        Console.Write(" NO CommandButton 'ESEGUI' WAS FOUND" + Environment.NewLine);
                    }
                    if (needToSave == true)
                    { frmreportConfig_parsed.Save(configFilePath + configFileName); }
                }

                //#####################################
                //### GUI\frmDocument.config
                //#####################################
                configFilePath = fullPath;
                configFileName = @"GUI\frmDocument.config";
                needToSave = false;
                if (File.Exists(configFilePath + configFileName))
                {
                    Console.WriteLine("");
                    Console.WriteLine(@" [+] Aggiorno GUI\frmDocument.config");
                    BackUpConfiguration(configFilePath, "1.2.0.5", configFileName);
                    XDocument frmDocumentConfig_v2_0c_final = XDocument.Load(configFilePath + configFileName);
                    XElement frmDocumentConfig_parsed = XElement.Parse(frmDocumentConfig_v2_0c_final.ToString());
                    XNamespace nsp = frmDocumentConfig_parsed.GetDefaultNamespace();
                    Console.Write("  |- Update command of CommandButton 'Fatt e altri' ...");
                    var tmpLst_1 = frmDocumentConfig_parsed.Descendants(nsp + "object").Where(obj => (string)obj.Attribute("type") == @"Orange.Base.Engine.GUI.Buttons.CommandButton, Orange.Base.Engine");
                    XElement tmpLst = null;
                    foreach (var v_seli in tmpLst_1.Elements())
                    {
                        if (v_seli.Name.LocalName.Equals("property") && v_seli.Attribute("name") != null && v_seli.Attribute("name").Value.Equals("Commands") && v_seli.Elements().Count() == 1 && v_seli.Elements().First().Name.LocalName.Equals("list") && v_seli.Elements().First().Elements().Count() == 1 && v_seli.Elements().First().Elements().First().Name.LocalName.Equals("value") && v_seli.Elements().First().Elements().First().Value.Contains("[doctype]"))
                        {
                            tmpLst = v_seli;
                            var tmp_str = tmpLst.Elements().First().Elements().First().Value;
                            if (tmp_str.Contains("[doctype][genericconfirm]"))
                            {
                                Console.Write(" NO CHANGE REQUIRED" + Environment.NewLine);
                            }
                            else
                            {
                                tmp_str = tmp_str.Replace(@"[doctype]", @"[doctype][genericconfirm]");
                                tmpLst.Elements().First().Elements().First().Value = tmp_str;
                                Log.WriteLog("Update command of CommandButton " + v_seli.Name + " - OK");
                                Console.Write(" DONE" + Environment.NewLine);
                                needToSave = true;
                            }
                        }
                    }
                    if (needToSave == true)
                    { frmDocumentConfig_parsed.Save(configFilePath + configFileName); }
                }
                //####################################################################
                //### GUI\frmDocumentPayments.config
                //####################################################################
                configFilePath = fullPath;
                configFileName = @"GUI\frmDocumentPayments.config";
                needToSave = false;
                if (File.Exists(configFilePath + configFileName))
                {
                    Console.WriteLine("");
                    Console.WriteLine(@" [+] Aggiorno GUI\frmDocumentPayments.config");
                    BackUpConfiguration(configFilePath, "1.2.0.5", configFileName);
                    XDocument frmDocumentPaymentsConfig_v2_0c_final = XDocument.Load(configFilePath + configFileName);
                    XElement frmDocumentPaymentsConfig_parsed = XElement.Parse(frmDocumentPaymentsConfig_v2_0c_final.ToString());
                    XNamespace nsp = frmDocumentPaymentsConfig_parsed.GetDefaultNamespace();
                    Console.Write("  |- Update command of CommandButton 'Fatt e altri' ...");
                    var tmpLst_1 = frmDocumentPaymentsConfig_parsed.Descendants(nsp + "object").Where(obj => (string)obj.Attribute("type") == @"Orange.Base.Engine.GUI.Buttons.CommandButton, Orange.Base.Engine");
                    XElement tmpLst = null;
                    foreach (var v_seli in tmpLst_1.Elements())
                    {
                        if (v_seli.Name.LocalName.Equals("property") && v_seli.Attribute("name") != null && v_seli.Attribute("name").Value.Equals("Commands") && v_seli.Elements().Count() == 1 && v_seli.Elements().First().Name.LocalName.Equals("list") && v_seli.Elements().First().Elements().Count() == 1 && v_seli.Elements().First().Elements().First().Name.LocalName.Equals("value") && v_seli.Elements().First().Elements().First().Value.Contains("[doctype]"))
                        {
                            tmpLst = v_seli;
                            var tmp_str = tmpLst.Elements().First().Elements().First().Value;
                            if (tmp_str.Contains("[doctype][genericconfirm]"))
                            {
                                Console.Write(" NO CHANGE REQUIRED" + Environment.NewLine);
                            }
                            else
                            {
                                tmp_str = tmp_str.Replace(@"[doctype]", @"[doctype][genericconfirm]");
                                tmpLst.Elements().First().Elements().First().Value = tmp_str;
                                Log.WriteLog("Update command of CommandButton " + v_seli.Name + " - OK");
                                Console.Write(" DONE" + Environment.NewLine);
                                needToSave = true;
                            }
                        }
                    }
                    if (needToSave == true)
                    { frmDocumentPaymentsConfig_parsed.Save(configFilePath + configFileName); }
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
