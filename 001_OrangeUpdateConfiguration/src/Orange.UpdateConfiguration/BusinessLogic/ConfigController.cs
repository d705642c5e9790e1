using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Xml.Linq;
using System.Configuration;
using System.IO;
using System.Reflection;
namespace Orange.UpdateConfiguration
{
    public partial class ConfigController
    {
        /// <summary>
        ///  DESCIZIONE
        ///  Aggiorna la configurazione con
        ///  i nuovi valori del file tag
        ///  presenti in engineConfiguration.config,
        ///  clientConfiguration.config
        /// </summary>
        public void UpdateConfigurationFiles_1_0_7_2_to_1_0_8_0()
        {
            try
            {
                Console.WriteLine("UpdateConfigurationFiles_1_0_7_2_to_1_0_8_0");
                string currentPath = System.IO.Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().Location) + "\\";

                Log.WriteLog("UpdateConfigurationFiles_1_0_7_2_to_1_0_8_0");

                #region clientConfiguration.config
                string folder = currentPath;
                string config = "clientConfiguration.config";
                bool needToSave = false;
                if (File.Exists(folder + config))
                {
                    Console.WriteLine("");
                    Console.WriteLine(" [+] Aggiorno clientConfiguration.config");

                    BackUpConfiguration(folder, "1.0.7.2", config);

                    var document = XDocument.Load(folder + config);
                    var elements = XElement.Parse(document.ToString());
                    var ns = elements.GetDefaultNamespace();
                    #region Sostituzione o aggiunga delle key nei clientConfiguration.config
                    #region BarCodeGenerator
                    var newElement = new XElement("add", new XAttribute("key", "BarCodeGenerator"), new XAttribute("value", "DocumentCodeParser"));
                    var existingKeyElements = elements.Elements().Where(obj => (string)obj.Attribute("key") == "BarCodeGenerator");
                    Console.Write("  |- Add/Modify key BarCodeGenerator ...");
                    if (existingKeyElements.Count() == 0)
                    {
                        XElement anchor = null;
                        foreach (var currentRow in elements.Elements())
                        {
                            if ((string)currentRow.Attribute("key") == "FiscalPrinter")
                            {
                                anchor = currentRow;
                                break;
                            }
                        }
                        if (anchor != null)
                        {
                            anchor.AddAfterSelf(newElement);
                        }
                        else
                        {
                            elements.Add(newElement);
                        }
                        Log.WriteLog("Add key BarCodeGenerator - OK");
                        Console.Write(" DONE" + Environment.NewLine);
                        needToSave = true;
                    }
                    else
                    {
                        Console.Write(" NO CHANGE REQUIRED" + Environment.NewLine);
                    }
                    #endregion

                    #region IsForeignDepartment
                    newElement = new XElement("add", new XAttribute("key", "IsForeignDepartment"), new XAttribute("value", "false"));
                    existingKeyElements = elements.Elements().Where(obj => (string)obj.Attribute("key") == "IsForeignDepartment");
                    Console.Write("  |- Add/Modify key IsForeignDepartment ...");
                    if (existingKeyElements.Count() == 0)
                    {
                        XElement anchor = null;
                        foreach (var currentRow in elements.Elements())
                        {
                            if ((string)currentRow.Attribute("key") == "SelfReciptCodeRegex")
                            {
                                anchor = currentRow;
                                break;
                            }
                        }
                        if (anchor != null)
                        {
                            anchor.AddAfterSelf(newElement);
                        }
                        else
                        {
                            elements.Add(newElement);
                        }
                        Log.WriteLog("Add key IsForeignDepartment - OK");
                        Console.Write(" DONE" + Environment.NewLine);
                        needToSave = true;
                    }
                    else
                    {
                        Console.Write(" NO CHANGE REQUIRED" + Environment.NewLine);
                    }

                    #endregion

                    #region ForeignDocumentCodeRegex
                    newElement = new XElement("add", new XAttribute("key", "ForeignDocumentCodeRegex"), new XAttribute("value", @"^((K)[\w]{13})"));
                    existingKeyElements = elements.Elements().Where(obj => (string)obj.Attribute("key") == "ForeignDocumentCodeRegex");
                    Console.Write("  |- Add/Modify key ForeignDocumentCodeRegex ...");
                    if (existingKeyElements.Count() == 0)
                    {
                        XElement anchor = null;
                        foreach (var currentRow in elements.Elements())
                        {
                            if ((string)currentRow.Attribute("key") == "IsForeignDepartment")
                            {
                                anchor = currentRow;
                                break;
                            }
                        }
                        if (anchor != null)
                        {
                            anchor.AddAfterSelf(newElement);
                        }
                        else
                        {
                            elements.Add(newElement);
                        }
                        Log.WriteLog("Add key ForeignDocumentCodeRegex - OK");
                        Console.Write(" DONE" + Environment.NewLine);
                        needToSave = true;
                    }
                    else
                    {
                        Console.Write(" NO CHANGE REQUIRED" + Environment.NewLine);
                    }
                    #endregion

                    #endregion

                    #region Save Configuration Files
                    if (needToSave)
                    {
                        elements.Save(folder + config);
                    }
                    #endregion
                }
                #endregion
                #region engineConfiguration.config
                folder = currentPath;
                config = "engineConfiguration.config";
                needToSave = false;
                if (File.Exists(folder + config))
                {
                    Console.WriteLine("");
                    Console.WriteLine(" [+] Aggiorno engineConfiguration.config");

                    BackUpConfiguration(folder, "1.0.7.2", config);

                    var document = XDocument.Load(folder + config);
                    var elements = XElement.Parse(document.ToString());
                    var ns = elements.GetDefaultNamespace();


                    #region COMMANDS
                    #region [plu, enter] Foreign_Document
                    string newCommand = @"
<command name=""plu, enter"" action-name=""Foreign_Document"" action-parameter="""" interpreter-state=""Normal"">
      <validation-pattern><![CDATA[#{ForeignDocumentCodeRegex}(\[plu\]|\[enter\])$]]></validation-pattern>
      <preconditions>
        <precondition>
          <state variable=""StateUser"" value=""Declared""></state>
        </precondition>
      </preconditions>
    </command>";
                    var xmlNewCommand = XElement.Parse(newCommand);
                    var existingCommandElements = elements.Elements().ElementAt(2).Elements().Where(obj => (string)obj.Attribute("name") == "plu, enter" & (string)obj.Attribute("action-name") == "Foreign_Document");
                    Console.Write("  |- Add command [plu, enter] Foreign_Document ...");
                    if (existingCommandElements.Any())
                    {
                        existingCommandElements.First().Remove();
                    }

                    XElement tmp = null;
                    foreach (var currentRow in elements.Elements().ElementAt(2).Elements())
                    {
                        if ((string)currentRow.Attribute("action-name") == "Document_Search" && (string)currentRow.Attribute("name") == "plu, enter")
                        {
                            tmp = currentRow;
                            break;
                        }
                    }
                    if (tmp != null)
                    {
                        tmp.AddBeforeSelf(xmlNewCommand);
                    }
                    else
                    {
                        elements.Elements().ElementAt(2).Add(xmlNewCommand);
                    }
                    Log.WriteLog("Add command [plu, enter] Foreign_Document - OK");
                    Console.Write(" DONE" + Environment.NewLine);
                    needToSave = true;

                    #endregion
                    #endregion

                    #region ACTIONS
                    #region Foreign_Document
                    string newAction = @"
<action name=""Foreign_Document"" type=""Orange.Base.Engine.Action.ForeignDocumentAction, Orange.Base.Engine, Version=1.0.0.0, Culture=neutral, PublicKeyToken=null"" roles=""POSOperator"" permissions=""*"">
      <properties>
        <property>
          <name>DocumentCodeParser</name>
          <value>DocumentCodeParser</value>
        </property>
      </properties>
      <navigate ucname=""Document"" viewname=""frmDocument""/>
    </action>
";
                    var xmlNewAction = XElement.Parse(newAction);
                    var existingActionElements = elements.Elements().ElementAt(1).Elements().Where(obj => (string)obj.Attribute("name") == "Foreign_Document");
                    Console.Write("  |- Add action Foreign_Document ...");
                    if (existingActionElements.Count() == 0)
                    {
                        tmp = null;
                        foreach (var currentRow in elements.Elements().ElementAt(1).Elements())
                        {
                            if ((string)currentRow.Attribute("name") == "Document_Search")
                            {
                                tmp = currentRow;
                                break;
                            }
                        }
                        if (tmp != null)
                        {
                            tmp.AddBeforeSelf(xmlNewAction);
                        }
                        else
                        {
                            elements.Elements().ElementAt(1).Add(xmlNewAction);
                        }
                        Log.WriteLog("Add action Foreign_Document - OK");
                        Console.Write(" DONE" + Environment.NewLine);
                        needToSave = true;
                    }
                    else
                    {
                        Console.Write(" NO CHANGE REQUIRED" + Environment.NewLine);
                    }
                    #endregion
                    #endregion

                    #region Save Configuration Files
                    if (needToSave)
                    {
                        elements.Save(folder + config);
                    }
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

        /// <summary>
        ///  DESCIZIONE
        ///  Aggiorna la configurazione con
        ///  i nuovi valori del file tag
        ///  presenti in engineConfiguration.config
        /// </summary>
        public void UpdateConfigurationFiles_1_0_7_1_to_1_0_7_2()
        {
            try
            {
                Console.WriteLine("UpdateConfigurationFiles_1_0_7_1_to_1_0_7_2");
                string currentPath = System.IO.Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().Location) + "\\";

                Log.WriteLog("UpdateConfigurationFiles_1_0_7_1_to_1_0_7_2");

                #region engineConfiguration.config
                string folder = currentPath;
                string config = "engineConfiguration.config";
                bool needToSave = false;
                if (File.Exists(folder + config))
                {
                    Console.WriteLine("");
                    Console.WriteLine(" [+] Aggiorno engineConfiguration.config");

                    BackUpConfiguration(folder, "1.0.7.1", config);

                    var document = XDocument.Load(folder + config);
                    var elements = XElement.Parse(document.ToString());
                    var ns = elements.GetDefaultNamespace();
                    string newCommand = @"
<command name=""plu, enter"" action-name=""Document_Search"" action-parameter="""" interpreter-state=""Normal"">
    <validation-pattern><![CDATA[^(([A-Z][ \w]{13}))(\[plu\]|\[enter\])$]]></validation-pattern>
    <preconditions>
        <precondition>
            <state variable=""StateUser"" value=""Declared""></state>
        </precondition> 
    </preconditions>
</command>";
                    var xmlNewCommand = XElement.Parse(newCommand);
                    var existingCommandElements = elements.Elements().ElementAt(2).Elements().Where(obj => (string)obj.Attribute("name") == "plu, enter" & (string)obj.Attribute("action-name") == "Document_Search");
                    Console.Write("  |- Add command [plu, enter] Document_Search ...");
                    if (existingCommandElements.Any())
                    {
                        existingCommandElements.First().Remove();
                    }

                    XElement tmp = null;
                    foreach (var currentRow in elements.Elements().ElementAt(2).Elements())
                    {
                        if ((string)currentRow.Attribute("action-name") == "Document_Recall" && (string)currentRow.Attribute("name") == "plu, enter")
                        {
                            tmp = currentRow;
                            break;
                        }
                    }
                    if (tmp != null)
                    {
                        tmp.AddAfterSelf(xmlNewCommand);
                    }
                    else
                    {
                        elements.Elements().ElementAt(2).Add(xmlNewCommand);
                    }
                    Log.WriteLog("Add command [plu, enter] Document_Search - OK");
                    Console.Write(" DONE" + Environment.NewLine);
                    needToSave = true;

                    #region Save Configuration Files
                    if (needToSave)
                    {
                        elements.Save(folder + config);
                    }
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
