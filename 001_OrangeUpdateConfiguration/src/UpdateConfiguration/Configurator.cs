using Microsoft.SqlServer.Server;
using System;
using System.Collections.Generic;
using System.Data.SqlTypes;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Xml.Linq;

namespace Orange.UpdateConfiguration
{
    public partial class ConfigController
    {
        #region UpdateConfigurationFiles_1_2_0_14_to_1_2_0_15()
        /// <summary>
        /// UpdateConfigurationFiles_1_2_0_14_to_1_2_0_15
        /// </summary>
        public void UpdateConfigurationFiles_1_2_0_14_to_1_2_0_15()
        {
            try
            {

                #region CONFIG.ENGINE

                Console.WriteLine("UpdateConfigurationFiles_1_2_0_14_to_1_2_0_15()");
                Log.WriteLog("UpdateConfigurationFiles_1_2_0_14_to_1_2_0_15()");

                string currentPath = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location) + "\\";
                string configFile;
                bool save;


                currentPath = currentPath;
                configFile = "engine.config";
                save = false;

                configFile = "engineConfiguration.config";
                save = false;


                if (File.Exists(currentPath + configFile))
                {
                    Console.WriteLine("");
                    Console.WriteLine(" [+] Aggiorno engineConfiguration.config");
                    BackUpConfiguration(currentPath, "1.2.0.14", configFile);
                    XDocument xml = XDocument.Load(currentPath + configFile);
                    XElement xml2 = XElement.Parse(xml.ToString());
                    xml2.GetDefaultNamespace();


                    /// ACTION EXTRACARD
                    string actionconfig = @"
                               <action name=""ExtraCard"" type=""Orange.Base.Engine.Action.SimpleExtraCardAction, Orange.Base.Engine, Version=1.0.0.0, Culture=neutral, PublicKeyToken=null"" roles=""*"" permissions=""*""/>";
                    XElement extraCardAction = XElement.Parse(actionconfig);
                    var SSS = from obj in xml2.Elements().ElementAt(1).Elements()
                              where (string)obj.Attribute("name") == "ExtraCard"
                              select obj;
                    Console.Write("  |- Add action ExtraCard Action ...");
                    if (SSS.Count() == 0)
                    {
                        xml2.Elements().ElementAt(1).Add(extraCardAction);
                        Log.WriteLog("Add action ExtraCard - OK");
                        Console.Write(" DONE" + Environment.NewLine);
                        save = true;
                    }
                    else
                    {
                        Console.Write(" NO CHANGE REQUIRED" + Environment.NewLine);
                    }

                    /// COMMAND EXTRACARD
                    string commandconfig = @"
                        <command name=""enter"" action-name=""ExtraCard"" action-parameter="""" interpreter-state=""Normal"">
                              <validation-pattern><![CDATA[^(\[extracard\])\w*(\[enter\])$]]></validation-pattern>    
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
                    XElement extraCardCommand = XElement.Parse(commandconfig);
                    var SS = from obj in xml2.Elements().ElementAt(2).Elements()
                             where (string)obj.Attribute("name") == "enter" && (string)obj.Attribute("action-name") == "ExtraCard"
                             select obj;
                    Console.Write("  |- Add 'ExtraCard' Command ...");
                    if (SS.Count() == 0)
                    {
                        xml2.Elements().ElementAt(2).Add(extraCardCommand);
                        Log.WriteLog("Add command ExtraCard - OK");
                        Console.Write(" DONE" + Environment.NewLine);
                        save = true;
                    }
                    else
                    {
                        Console.Write(" NO CHANGE REQUIRED" + Environment.NewLine);
                    }

                    if (save)
                    {
                        xml2.Save(currentPath + configFile);
                    }

                }



                #endregion



                #region SQL2008.CONFIG

                currentPath = currentPath;
                configFile = "sql2008.config";
                save = false;
                if (File.Exists(currentPath + configFile))
                {
                    Console.WriteLine("");
                    Console.WriteLine(" [+] Aggiorno sql2008.config");
                    BackUpConfiguration(currentPath, "1.2.0.14", configFile);
                    XDocument xml = XDocument.Load(currentPath + configFile);
                    XElement xml2 = XElement.Parse(xml.ToString());
                    XNamespace commonNamespaced = xml2.GetDefaultNamespace();
                    //control if key exists
                    bool checkKeyExists = false;
                    foreach (XElement el in xml.Descendants())
                    {
                        if (el.Attribute("name") != null && el.Attribute("name").Value != null)
                        {
                            string sName = el.Attribute("name").Value;
                            if (sName == "InitOnError")
                            {
                                checkKeyExists = true;
                                break;
                            }
                        }
                    }


                    if (!checkKeyExists)
                    {
                        string tableEntries = "<property name=\"InitOnError\" value=\"true\"/>";
                        XElement initOnErrorProperty = XElement.Parse(tableEntries);
                        foreach (XElement sub in initOnErrorProperty.DescendantsAndSelf())
                        {
                            sub.Name = commonNamespaced + sub.Name.LocalName;
                        }

                        var synchronizerShipper = from obj in xml2.Elements()
                                       where (string)obj.Attribute("name") == "SynchronizerShipper"
                                       select obj;

                        Console.Write("  |- Add 'InitOnError' Param ...");
                        if (synchronizerShipper.Count() == 1)
                        {
                            synchronizerShipper.ElementAt(0).Add(initOnErrorProperty);
                            Log.WriteLog("Add initonerror - OK");
                            Console.Write(" DONE" + Environment.NewLine);
                            save = true;

                        }
                        else
                        {
                            Console.Write(" NO CHANGE REQUIRED" + Environment.NewLine);
                        }
                    }

                    if (save)
                    {
                        xml2.Save(currentPath + configFile);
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
        #endregion


        #region UpdateConfigurationFiles_1_2_0_12_to_1_2_0_15()
        /// <summary>
        /// UpdateConfigurationFiles_1_2_0_12_to_1_2_0_15
        /// </summary>
        public void UpdateConfigurationFiles_1_2_0_12_to_1_2_0_15()
        {
            try
            {

                #region CONFIG.ENGINE

                Console.WriteLine("UpdateConfigurationFiles_1_2_0_12_to_1_2_0_15()");
                Log.WriteLog("UpdateConfigurationFiles_1_2_0_12_to_1_2_0_15()");

                string currentPath = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location) + "\\";
                string configFile;
                bool save;


                currentPath = currentPath;
                configFile = "engine.config";
                save = false;

                configFile = "engineConfiguration.config";
                save = false;


                currentPath = currentPath;
                configFile = "engineConfiguration.config";
                save = false;
                if (File.Exists(currentPath + configFile))
                {
                    Console.WriteLine("");
                    Console.WriteLine(" [+] Aggiorno engineConfiguration.config");
                    BackUpConfiguration(currentPath, "1.2.0.12", configFile);
                    XDocument xml = XDocument.Load(currentPath + configFile);
                    XElement xml2 = XElement.Parse(xml.ToString());
                    xml2.GetDefaultNamespace();


                    /// Modifica la validation-pattern del buono BuonoPastoElettronico
                    XElement newValidationPattern = new XElement("validation-pattern",
                            new XCData("^(\\[payment\\]\\[amoney\\])?(\\[bpe\\])$"));

                    var S_BPE = from obj in xml2.Elements().ElementAt(2).Elements()
                                where (string)obj.Attribute("name") == "bpe" && (string)obj.Attribute("action-name") == "BuonoPastoElettronico" && (string)obj.Attribute("action-parameter") == ""
                                select obj;
                    Console.Write("  |- Update BuonoPastoElettronico validation-pattern ...");
                    if (S_BPE.Count() == 1)
                    {
                        if (!S_BPE.ElementAt(0).Element("validation-pattern").Value.Equals(newValidationPattern.Value))
                        {
                            S_BPE.ElementAt(0).Element("validation-pattern").Remove();
                            Log.WriteLog("Remove BuonoPastoElettronico/validation-pattern - OK");
                            Console.Write(" REMOVE,");
                            S_BPE.ElementAt(0).AddFirst(newValidationPattern);
                            Log.WriteLog("Add BuonoPastoElettronico/validation-pattern - OK");
                            Console.Write(" ADD,");
                            Console.Write(" DONE" + Environment.NewLine);
                            save = true;
                        }
                        else
                        {
                            Console.Write(" NO CHANGE REQUIRED" + Environment.NewLine);
                        }
                    }
                    else
                    {
                        Console.Write(" NO BuonoPastoElettronico WAS FOUND" + Environment.NewLine);
                    }



                    /// BPE
                    string BPEconfig = @"
<command name=""bpe"" action-name=""BuonoPastoElettronico"" action-parameter=""p1"" interpreter-state=""Normal"">
    <validation-pattern><![CDATA[^(\[balance\]|\[reprint\]|\[totals\]|\[close\])?(\[amoney\])?(\[bpe\])$]]></validation-pattern>
    <preconditions>
    <precondition>
        <state variable=""StateUser"" value=""Declared""></state>
    </precondition>
    </preconditions>
</command>
";
                    XElement BPEConfig = XElement.Parse(BPEconfig);
                    var S2 = from obj in xml2.Elements().ElementAt(2).Elements()
                             where (string)obj.Attribute("name") == "bpe" && (string)obj.Attribute("action-name") == "BuonoPastoElettronico" && (string)obj.Attribute("action-parameter") == "p1"
                             select obj;
                    Console.Write("  |- Add 'BPE2' Command ...");
                    if (S2.Count() == 0)
                    {
                        if (S_BPE.Count() == 1)
                        {
                            S_BPE.ElementAt(0).AddBeforeSelf(BPEConfig);
                        }
                        else
                        {
                            xml2.Elements().ElementAt(2).Add(BPEConfig);
                        }
                        Log.WriteLog("Add 'bpe2' Command - OK");
                        Console.Write(" DONE" + Environment.NewLine);
                        save = true;
                    }
                    else
                    {
                        Console.Write(" NO CHANGE REQUIRED" + Environment.NewLine);
                    }


                    /// ACTION EXTRACARD
                    string actionconfig = @"
                               <action name=""ExtraCard"" type=""Orange.Base.Engine.Action.SimpleExtraCardAction, Orange.Base.Engine, Version=1.0.0.0, Culture=neutral, PublicKeyToken=null"" roles=""*"" permissions=""*""/>";
                    XElement extraCardAction = XElement.Parse(actionconfig);
                    var action_extracard = from obj in xml2.Elements().ElementAt(1).Elements()
                                           where (string)obj.Attribute("name") == "ExtraCard"
                                           select obj;
                    Console.Write("  |- Add action ExtraCard Action ...");
                    if (action_extracard.Count() == 0)
                    {
                        xml2.Elements().ElementAt(1).Add(extraCardAction);
                        Log.WriteLog("Add action ExtraCard - OK");
                        Console.Write(" DONE" + Environment.NewLine);
                        save = true;
                    }
                    else
                    {
                        Console.Write(" NO CHANGE REQUIRED" + Environment.NewLine);
                    }

                    /// COMMAND EXTRACARD
                    string commandconfig = @"
                        <command name=""enter"" action-name=""ExtraCard"" action-parameter="""" interpreter-state=""Normal"">
                              <validation-pattern><![CDATA[^(\[extracard\])\w*(\[enter\])$]]></validation-pattern>    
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
                    XElement extraCardCommand = XElement.Parse(commandconfig);
                    var command_extracard = from obj in xml2.Elements().ElementAt(2).Elements()
                                            where (string)obj.Attribute("name") == "enter" && (string)obj.Attribute("action-name") == "ExtraCard"
                                            select obj;
                    Console.Write("  |- Add 'ExtraCard' Command ...");
                    if (command_extracard.Count() == 0)
                    {
                        xml2.Elements().ElementAt(2).Add(extraCardCommand);
                        Log.WriteLog("Add command ExtraCard - OK");
                        Console.Write(" DONE" + Environment.NewLine);
                        save = true;
                    }
                    else
                    {
                        Console.Write(" NO CHANGE REQUIRED" + Environment.NewLine);
                    }



                    if (save)
                    {
                        xml2.Save(currentPath + configFile);
                    }
                }





                #endregion

                #region SERVICES.CONFIG

                currentPath = currentPath;
                configFile = "services.config";
                save = false;
                if (File.Exists(currentPath + configFile))
                {
                    Console.WriteLine("");
                    Console.WriteLine(" [+] Aggiorno services.config");
                    BackUpConfiguration(currentPath, "1.2.0.12", configFile);
                    XDocument xml = XDocument.Load(currentPath + configFile);
                    XElement xml2 = XElement.Parse(xml.ToString());
                    XNamespace commonNamespaced = xml2.GetDefaultNamespace();
                    // DaoTable->CounterService
                    XElement DaoTableEntry = new XElement(("{" + commonNamespaced.NamespaceName + "}entry"),
                                                        new XAttribute("key", "PremiumDetails"), new XAttribute("value-ref", "FSCounterDAO"));

                    var AA = from obj in xml2.Elements()
                             where (string)obj.Attribute("name") == "CounterService"
                             select obj;
                    Console.Write("  |- Add entry PremiumDetails ...");
                    if (AA.Count() == 1)
                    {
                        var BB = from obj in AA.ElementAt(0).Elements()
                                 where (string)obj.Attribute("name") == "DaoTable"
                                 select obj;
                        if (BB.Count() == 1)
                        {
                            var p = from obj in BB.ElementAt(0).Elements().ElementAt(0).Elements()
                                    where (string)obj.Attribute("key") == "PremiumDetails"
                                    select obj;
                            if (p.Count() == 0)
                            {
                                BB.ElementAt(0).Elements().ElementAt(0).Add(DaoTableEntry);
                                Log.WriteLog("Add entry PremiumDetails - OK");
                                Console.Write(" DONE" + Environment.NewLine);
                                save = true;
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



                    // DaoTable->CounterService
                    XElement AMoneyBPEProgressiveNumberEntry = new XElement(("{" + commonNamespaced.NamespaceName + "}entry"),
                                                        new XAttribute("key", "AMoneyBPEProgressiveNumber"), new XAttribute("value-ref", "FSCounterDAO"));
                    Console.Write("  |- Add entry AMoneyBPEProgressiveNumber ...");
                    if (AA.Count() == 1)
                    {

                        var BB = from obj in AA.ElementAt(0).Elements()
                                 where (string)obj.Attribute("name") == "DaoTable"
                                 select obj;
                        if (BB.Count() == 1)
                        {
                            var ss = from obj in BB.ElementAt(0).Elements().ElementAt(0).Elements()
                                     where (string)obj.Attribute("key") == "AMoneyBPEProgressiveNumber"
                                     select obj;
                            if (ss.Count() == 0)
                            {
                                BB.ElementAt(0).Elements().ElementAt(0).Add(AMoneyBPEProgressiveNumberEntry);
                                Log.WriteLog("Add entry AMoneyBPEProgressiveNumber - OK");
                                Console.Write(" DONE" + Environment.NewLine);
                                save = true;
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
                    if (save)
                    {
                        xml2.Save(currentPath + configFile);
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
        #endregion

    }
}
