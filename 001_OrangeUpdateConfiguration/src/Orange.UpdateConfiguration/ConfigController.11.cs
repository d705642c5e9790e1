using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Xml.Linq;

namespace Orange.UpdateConfiguration
{
    public partial class ConfigController
    {
        #region Metodi Pubblici

        public void UpdateConfigurationFiles_1_2_0_11_to_1_2_0_12()
        {
            try
            {
                Console.WriteLine("UpdateConfigurationFiles_1_2_0_11_to_1_2_0_12()");

                Log.WriteLog("UpdateConfigurationFiles_1_2_0_11_to_1_2_0_12()");

                string initialDirectory = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location) + @"\";
                string actualDirectory = initialDirectory;
                string configFile = "engine.config";
     
                bool saveConfiguration = false;

                if (File.Exists(actualDirectory + configFile))
                {
                    Console.WriteLine("");
                    Console.WriteLine(" [+] Aggiorno " + configFile);
                    BackUpConfiguration(actualDirectory, "1.2.0.11", configFile);
                    //----------------------------------------------------------------------------------------------------//
                    XDocument document = XDocument.Load(actualDirectory + configFile);
                    XElement xml = XElement.Parse(document.ToString());
                    XNamespace ns = xml.GetDefaultNamespace();
                    //--------------------------------------------------------------//
                    XElement addObj = new XElement(ns + "object",
                        new XAttribute("name", "MessageEmitter"),
                        new XAttribute("type", "Orange.Base.Engine.Documents.Emitter.MessageEmitter, Orange.Base.Engine"));
                    var containObjnotfound = from obj in xml.Elements() where ((string)obj.Attribute("name") == "DocumentController") select obj;
                    Console.Write(@"  |- Add object MessageEmitter ...");
                    if (containObjnotfound.Count() == 1)
                    {
                        var xmlDocumentController = from obj in containObjnotfound.ElementAt(0).Elements() where ((string)obj.Attribute("name") == "DocumentTypeEmitterMap") select obj; ;
                        if (xmlDocumentController.Count() == 1)
                        {
                            var xmlDocumentHolder = from obj in xmlDocumentController.ElementAt(0).Elements().ElementAt(0).Elements() where ((string)obj.Attribute("key") == "Receipt") select obj; ;
                            if (xmlDocumentHolder.Count() == 1)
                            {
                                var xmlObjMessageEmitter = from obj in xmlDocumentHolder.ElementAt(0).Elements().ElementAt(0).Elements() where ((string)obj.Attribute("name") == "MessageEmitter") select obj; ;
                                if (xmlObjMessageEmitter.Count() == 0)
                                {
                                    xmlDocumentHolder.ElementAt(0).Elements().ElementAt(0).Add(addObj);
                                    Log.WriteLog("Add entry MessageEmitter - OK");
                                    Console.Write(" DONE" + Environment.NewLine);
                                    saveConfiguration = true;
                                }
                                else { Console.Write(" NO CHANGE REQUIRED" + Environment.NewLine); }
                            }
                            else { Console.Write(" NO Receipt WAS FOUND" + Environment.NewLine); }
                        }
                        else { Console.Write(" NO DocumentTypeEmitterMap WAS FOUND" + Environment.NewLine); }
                    }
                    else { Console.Write(" NO DocumentController WAS FOUND" + Environment.NewLine); }
                    //--------------------------------------------------------------//
                    if (saveConfiguration) { xml.Save(actualDirectory + configFile); }
                    //----------------------------------------------------------------------------------------------------//
                }

                actualDirectory = initialDirectory;
                configFile = "engineConfiguration.config";

                saveConfiguration = false;

                actualDirectory = initialDirectory;
                configFile = "engineConfiguration.config";

                saveConfiguration = false;

                if (File.Exists(actualDirectory + configFile))
                {
                    Console.WriteLine("");
                    Console.WriteLine(" [+] Aggiorno " + configFile);
                    BackUpConfiguration(actualDirectory, "1.2.0.11", configFile);
                    //----------------------------------------------------------------------------------------------------//
                    XDocument document = XDocument.Load(actualDirectory + configFile);
                    XElement xml = XElement.Parse(document.ToString());
                    XNamespace ns = xml.GetDefaultNamespace();
                    //--------------------------------------------------------------//
                    XElement validationPattern = new XElement("validation-pattern", new XCData(@"^(((S|E)[ \w]{13}.?|[ \w]{17}))(\[plu\]|\[enter\])$"));
                    var xmlActionLabel = from obj in xml.Elements().ElementAt(2).Elements() where (((string)obj.Attribute("name") == "plu, enter") & ((string)obj.Attribute("action-name") == "Document_Recall")) select obj;
                    Console.Write(@"  |- Update Document_Recall validation-pattern ...");
                    if (xmlActionLabel.Count() == 1)
                    {
                        if (!(xmlActionLabel.ElementAt(0).Element("validation-pattern").Value.Equals(validationPattern.Value)))
                        {
                            xmlActionLabel.ElementAt(0).Element("validation-pattern").Remove();
                            Log.WriteLog("Remove Document_Recall/validation-pattern - OK");
                            Console.Write(" REMOVE,");
                            xmlActionLabel.ElementAt(0).AddFirst(validationPattern);
                            Log.WriteLog("Add Document_Recall/validation-pattern - OK");
                            Console.Write(" ADD,");
                            Console.Write(" DONE" + Environment.NewLine);
                            saveConfiguration = true;
                        }
                        else { Console.Write(" NO CHANGE REQUIRED" + Environment.NewLine); }
                    }
                    else { Console.Write(" NO documentreport WAS FOUND" + Environment.NewLine); }
                    //--------------------------------------------------------------//
                    validationPattern = new XElement("validation-pattern", new XCData(@"^(([A-Z][ \w]{13}.?))(\[plu\]|\[enter\])$"));
                    xmlActionLabel = from obj in xml.Elements().ElementAt(2).Elements() where (((string)obj.Attribute("name") == "plu, enter") & ((string)obj.Attribute("action-name") == "Document_Search")) select obj;
                    Console.Write(@"  |- Update Document_search validation-pattern ...");
                    if (xmlActionLabel.Count() == 1)
                    {
                        if (!(xmlActionLabel.ElementAt(0).Element("validation-pattern").Value.Equals(validationPattern.Value)))
                        {
                            xmlActionLabel.ElementAt(0).Element("validation-pattern").Remove();
                            Log.WriteLog("Remove Document_search/validation-pattern - OK");
                            Console.Write(" REMOVE,");
                            xmlActionLabel.ElementAt(0).AddFirst(validationPattern);
                            Log.WriteLog("Add Document_search/validation-pattern - OK");
                            Console.Write(" ADD,");
                            Console.Write(" DONE" + Environment.NewLine);
                            saveConfiguration = true;
                        }
                        else { Console.Write(" NO CHANGE REQUIRED" + Environment.NewLine); }
                    }
                    else { Console.Write(" NO documentreport WAS FOUND" + Environment.NewLine); }
                    //--------------------------------------------------------------//
                    if (saveConfiguration) { xml.Save(actualDirectory + configFile); }
                    //----------------------------------------------------------------------------------------------------//
                }


            }
            catch (Exception e)
            {
                Log.WriteLog(e);
                throw e;
            }

        }

        public void UpdateConfigurationFiles_1_2_0_10_to_1_2_0_11()
        {
            try
            {
                Console.WriteLine("UpdateConfigurationFiles_1_2_0_10_to_1_2_0_11()");

                Log.WriteLog("UpdateConfigurationFiles_1_2_0_10_to_1_2_0_11()");

                string initialDirectory = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location) + @"\";
                string actualDirectory = initialDirectory;
                string configFile = "engine.config";

                bool saveConfiguration = false;


                if (File.Exists(actualDirectory + configFile))
                {
                    Console.WriteLine("");
                    Console.WriteLine(" [+] Aggiorno " + configFile);
                    BackUpConfiguration(actualDirectory, "1.2.0.10", configFile);
                    //----------------------------------------------------------------------------------------------------//
                    XDocument document = XDocument.Load(actualDirectory + configFile);
                    XElement xml = XElement.Parse(document.ToString());
                    XNamespace ns = xml.GetDefaultNamespace();
                    //--------------------------------------------------------------//
                    XElement addObj = new XElement(ns + "object",
                        new XAttribute("name", "AICEmitter"),
                        new XAttribute("type", "Orange.Base.Engine.Documents.Emitter.AICEmitter, Orange.Base.Engine"));
                    var containObjnotfound = from obj in xml.Elements() where ((string)obj.Attribute("name") == "DocumentController") select obj;
                    Console.Write(@"  |- Add object AICEmitter ...");
                    if (containObjnotfound.Count() == 1)
                    {
                        var xmlDocumentController = from obj in containObjnotfound.ElementAt(0).Elements() where ((string)obj.Attribute("name") == "DocumentTypeEmitterMap") select obj; ;
                        if (xmlDocumentController.Count() == 1)
                        {
                            var xmlDocumentHolder = from obj in xmlDocumentController.ElementAt(0).Elements().ElementAt(0).Elements() where ((string)obj.Attribute("key") == "Receipt") select obj; ;
                            if (xmlDocumentHolder.Count() == 1)
                            {
                                var xmlObjAICEmitter = from obj in xmlDocumentHolder.ElementAt(0).Elements().ElementAt(0).Elements() where ((string)obj.Attribute("name") == "AICEmitter") select obj; ;
                                if (xmlObjAICEmitter.Count() == 0)
                                {
                                    xmlDocumentHolder.ElementAt(0).Elements().ElementAt(0).Add(addObj);
                                    Log.WriteLog("Add entry AICEmitter - OK");
                                    Console.Write(" DONE" + Environment.NewLine);
                                    saveConfiguration = true;
                                }
                                else { Console.Write(" NO CHANGE REQUIRED" + Environment.NewLine); }
                            }
                            else { Console.Write(" NO Receipt WAS FOUND" + Environment.NewLine); }
                        }
                        else { Console.Write(" NO DocumentTypeEmitterMap WAS FOUND" + Environment.NewLine); }
                    }
                    else { Console.Write(" NO DocumentController WAS FOUND" + Environment.NewLine); }
                    //--------------------------------------------------------------//
                    if (saveConfiguration) { xml.Save(actualDirectory + configFile); }
                    //----------------------------------------------------------------------------------------------------//
                }


                actualDirectory = initialDirectory;
                configFile = "engineConfiguration.config";

                saveConfiguration = false;

                if (File.Exists(actualDirectory + configFile))
                {
                    Console.WriteLine("");
                    Console.WriteLine(" [+] Aggiorno " + configFile);
                    BackUpConfiguration(actualDirectory, "1.2.0.10", configFile);
                    //----------------------------------------------------------------------------------------------------//
                    XDocument document = XDocument.Load(actualDirectory + configFile);
                    XElement xml = XElement.Parse(document.ToString());
                    XNamespace ns = xml.GetDefaultNamespace();
                    //--------------------------------------------------------------//
                    string readXml = @"
                               <action name=""Customer_AcceptPinCode"" type=""Orange.Base.Engine.Action.CustomerAcceptPinCodeAction, Orange.Base.Engine, Version=1.0.0.0, Culture=neutral, PublicKeyToken=null"" roles=""*"" permissions=""*""/>";
                    XElement xmlSection = XElement.Parse(readXml);

                    var xmlActionLabel = from obj in xml.Elements().ElementAt(1).Elements() where ((string)obj.Attribute("name") == "Customer_AcceptPinCode") select obj;
                    Console.Write(@"  |- Add action Customer_AcceptPinCode Action ...");
                    if (xmlActionLabel.Count() == 0)
                    {
                        xml.Elements().ElementAt(1).Add(xmlSection);
                        Log.WriteLog("Add action Customer_AcceptPinCode - OK");
                        Console.Write(" DONE" + Environment.NewLine);
                        saveConfiguration = true;
                    }
                    else { Console.Write(" NO CHANGE REQUIRED" + Environment.NewLine); }
                    //--------------------------------------------------------------//
                    XElement interpreterState = new XElement("interpreter-state", new XCData("WaitClientPassword, " +
                                                                                             "WaitConfirmErrorMessage, " +
                                                                                             "WaitUserName, " +
                                                                                             "WaitTrainerName, " +
                                                                                             "Normal"));
                    xmlActionLabel = from obj in xml.Elements().ElementAt(2).Elements() where (((string)obj.Attribute("name") == "clear") & ((string)obj.Attribute("action-name") == "Generic_AbortChange")) select obj;
                    Console.Write(@"  |- Update Generic_AbortChange interpreter-state ...");
                    if (xmlActionLabel.Count() == 1)
                    {
                        if (!(xmlActionLabel.ElementAt(0).Attribute("interpreter-state").Value.Equals(interpreterState.Value)))
                        {
                            xmlActionLabel.ElementAt(0).Attribute("interpreter-state").Value = interpreterState.Value;
                            Console.Write(" DONE" + Environment.NewLine);
                            saveConfiguration = true;
                        }
                        else { Console.Write(" NO CHANGE REQUIRED" + Environment.NewLine); }
                    }
                    else { Console.Write(" NO Item_Coupon WAS FOUND" + Environment.NewLine); }
                    //--------------------------------------------------------------//
                    readXml = @"
                          <command name=""enter"" action-name=""Customer_AcceptPinCode"" action-parameter="""" interpreter-state=""WaitClientPassword"">
	                          <validation-pattern><![CDATA[^*\w+(\[enter\])$]]></validation-pattern>
	                        </command>
                        ";
                    xmlSection = XElement.Parse(readXml);
                    var xmlCommand = from obj in xml.Elements().ElementAt(2).Elements() where (((string)obj.Attribute("name") == "enter") && ((string)obj.Attribute("action-name") == "Customer_AcceptPinCode")) select obj;
                    Console.Write(@"  |- Add 'Customer_AcceptPinCode' Command ...");
                    if (xmlCommand.Count() == 0)
                    {
                        xml.Elements().ElementAt(2).Add(xmlSection);
                        Log.WriteLog("Add command Customer_AcceptPinCode - OK");
                        Console.Write(" DONE" + Environment.NewLine);
                        saveConfiguration = true;
                    }
                    else { Console.Write(" NO CHANGE REQUIRED" + Environment.NewLine); }
                    //----------------------------------------------------------------------------------------------------//
                    if (saveConfiguration) { xml.Save(actualDirectory + configFile); }
                    //----------------------------------------------------------------------------------------------------//
                }





            }
            catch (Exception e)
            {
                Log.WriteLog(e);
                throw e;
            }

        }


        public void UpdateConfigurationFiles_1_2_0_9_to_1_2_0_10()
        {

            try
            {
                Console.WriteLine("UpdateConfigurationFiles_1_2_0_9_to_1_2_0_10()");

                Log.WriteLog("UpdateConfigurationFiles_1_2_0_9_to_1_2_0_10()");


                string initialDirectory = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location) + @"\";
                string actualDirectory = initialDirectory;
                string configFile = "engineConfiguration.config";

                bool saveConfiguration = false;

                if (File.Exists(actualDirectory + configFile))
                {
                    Console.WriteLine("");
                    Console.WriteLine(" [+] Aggiorno " + configFile);
                    BackUpConfiguration(actualDirectory, "1.2.0.9", configFile);
                    //----------------------------------------------------------------------------------------------------//
                    XDocument document = XDocument.Load(actualDirectory + configFile);
                    XElement xml = XElement.Parse(document.ToString());
                    XNamespace ns = xml.GetDefaultNamespace();
                    //--------------------------------------------------------------//
                    string readXml = @"
                               <action name=""Omega_Scale"" description=""Aggiungi dettaglio Omega Scale"" type=""Orange.Base.Engine.Action.OmegaScaleAction, Orange.Base.Engine, Version=1.0.0.0, Culture=neutral, PublicKeyToken=null"" roles=""POSOperator"" permissions=""*"">
                                  <properties>
                                    <property>
                                      <name>DefaultScaleTare</name>
                                      <value>#{DefaultScaleTare}</value>
                                    </property>
                                    <property>
                                      <name>DepartmentItemNotRecognized</name>
                                      <value>#{DepartmentItemNotRecognized}</value>
                                    </property>
                                    <property>
                                      <name>TrimLeadingZeroCode</name>
                                      <value>true</value>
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
                                </action>";
                    XElement xmlSection = XElement.Parse(readXml);

                    

                    var xmlActionLabel = from obj in xml.Elements().ElementAt(1).Elements() where ((string)obj.Attribute("name") == "Omega_Scale") select obj;
                    Console.Write(@"  |- Add action Omega_Scale Action ...");
                    if (xmlActionLabel.Count() == 0)
                    {
                        xml.Elements().ElementAt(1).Add(xmlSection);
                        Log.WriteLog("Add action Omega_Scale - OK");
                        Console.Write(" DONE" + Environment.NewLine);
                        saveConfiguration = true;
                    }
                    else { Console.Write(" NO CHANGE REQUIRED" + Environment.NewLine); }
                    //--------------------------------------------------------------//
                    readXml = @"
                            <command name=""plu, enter"" action-name=""Omega_Scale"" action-parameter="""" interpreter-state=""Normal"">
                              <validation-pattern><![CDATA[^(\d{18}[\w\-\s]{22})(\[enter\])$]]></validation-pattern>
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
                    xmlSection = XElement.Parse(readXml);
                    var xmlCommand = from obj in xml.Elements().ElementAt(2).Elements() where (((string)obj.Attribute("name") == "plu, enter") && ((string)obj.Attribute("action-name") == "Omega_Scale")) select obj;
                    Console.Write(@"  |- Add 'Omega_Scale' Command ...");
                    if (xmlCommand.Count() == 0)
                    {
                        xml.Elements().ElementAt(2).Add(xmlSection);
                        Log.WriteLog("Add command Omega_Scale - OK");
                        Console.Write(" DONE" + Environment.NewLine);
                        saveConfiguration = true;
                    }
                    else { Console.Write(" NO CHANGE REQUIRED" + Environment.NewLine); }
                    //--------------------------------------------------------------//
                    if (saveConfiguration) { xml.Save(actualDirectory + configFile); }
                    //----------------------------------------------------------------------------------------------------//
                }

                actualDirectory = initialDirectory;
                configFile = "services.config";

                saveConfiguration = false;

                if (File.Exists(actualDirectory + configFile))
                {
                    Console.WriteLine("");
                    Console.WriteLine(" [+] Aggiorno " + configFile);
                    BackUpConfiguration(actualDirectory, "1.2.0.9", configFile);
                    //----------------------------------------------------------------------------------------------------//
                    XDocument document = XDocument.Load(actualDirectory + configFile);
                    XElement xml = XElement.Parse(document.ToString());
                    XNamespace ns = xml.GetDefaultNamespace();
                    //--------------------------------------------------------------//
                    XElement addSection = new XElement(ns + "property",
                        new XAttribute("name", "FarmacodeTranslate"),
                        new XAttribute("value", "false"));
                    var containsholdersection = from obj in xml.Elements() where ((string)obj.Attribute("name") == "ItemService") select obj;
                    Console.Write(@"  |- Add entry FarmacodeTranslate ...");
                    if (containsholdersection.Count() == 1)
                    {
                        var containssection = from obj in containsholdersection.Elements() where ((string)obj.Attribute("name") == "FarmacodeTranslate") select obj;
                        if (containssection.Count() == 0)
                        {
                            containsholdersection.ElementAt(0).Add(addSection);
                            Log.WriteLog("Add entry FarmacodeTranslate - OK");
                            Console.Write(" DONE" + Environment.NewLine);
                            saveConfiguration = true;
                        }
                        else { Console.Write(" NO CHANGE REQUIRED" + Environment.NewLine); }
                    }
                    else { Console.Write(" NO ItemService WAS FOUND" + Environment.NewLine); }
                    //--------------------------------------------------------------//
                    if (saveConfiguration) { xml.Save(actualDirectory + configFile); }
                    //----------------------------------------------------------------------------------------------------//
                }
            }
            catch (Exception e)
            {
                Log.WriteLog(e);
                throw e;
            }
        }

        #endregion
    }
}
