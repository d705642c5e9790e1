using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Xml.Linq;
using System.Reflection;
using System.Xml.XPath;

namespace Orange.UpdateConfiguration
{
    public partial class ConfigController
    {
        public void UpdateConfigurationFiles_1_0_5_4_to_1_0_6_0()
        {
            try
            {
                Console.WriteLine("UpdateConfigurationFiles_1_0_5_4_to_1_0_6_0");

                string config_path_dir;
                config_path_dir = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location) + "\\";
                
                Log.WriteLog("UpdateConfigurationFiles_1_0_5_4_to_1_0_6_0");


                string fileName = "";
                string fileRelativePath = "";
                
                // aggiorno file GUI\frmCashDrawerCentral.config
                config_path_dir = config_path_dir;
                fileRelativePath      = "GUI\\frmCashDrawerCentral.config";
                bool fileUpdated = false;

                if (File.Exists(config_path_dir + fileRelativePath))
                {

                    Console.WriteLine("");
                    Console.WriteLine(" [+] Aggiorno GUI\\frmCashDrawerCentral.config");

                    BackUpConfiguration(config_path_dir, "1.0.5.4" , fileRelativePath);

                    XDocument config_xmldoc = XDocument.Load(config_path_dir + fileRelativePath); 
                    XElement config_element = XElement.Parse(config_xmldoc.ToString());

                    XNamespace config_ns = config_element.GetDefaultNamespace();

                    IEnumerable<XElement> xml_button = config_element.Descendants("{" + config_ns.NamespaceName + "}" + "object").Where(obj => (string)obj.Attribute("type") == "Orange.Base.Engine.GUI.Buttons.CommandButton, Orange.Base.Engine");
                    fileUpdated = setGenericConfirmToCommandButtons(ref xml_button, "CommandFondo");
                    fileUpdated = setGenericConfirmToCommandButtons(ref xml_button, "CommandEntrata") || fileUpdated;
                    fileUpdated = setGenericConfirmToCommandButtons(ref xml_button, "CommandDichiarazione") || fileUpdated;
                    fileUpdated = setGenericConfirmToCommandButtons(ref xml_button, "CommandUscita") || fileUpdated;
                  
                    if (fileUpdated)
                    {
                        config_element.Save(config_path_dir + fileRelativePath);
                    }

                }


                // aggiorno file engineConfiguration.config
                config_path_dir = config_path_dir;
                fileRelativePath = "engineConfiguration.config";
                fileUpdated = false;

                if (File.Exists(config_path_dir + fileRelativePath))
                {

                    Console.WriteLine("");
                    Console.WriteLine(" [+] Aggiorno engineConfiguration.config");

                    BackUpConfiguration(config_path_dir, "1.0.5.4", fileRelativePath);

                    
                    XDocument config_xmldoc = XDocument.Load(config_path_dir + fileRelativePath);
                    XElement config_element = XElement.Parse(config_xmldoc.ToString());

                    XNamespace config_ns = config_element.GetDefaultNamespace();



                    //<exception>
                    //  <type>Orange.Core.Engine.Exceptions.ADGException, Orange.Core</type>
                    //  <action-name>WaitConfirmHandler</action-name>
                    //  <error-code>00032</error-code>
                    //</exception>

                    string xml_part = @"
<exception>
    <type>Orange.Core.Engine.Exceptions.ADGException, Orange.Core</type>
    <action-name>WaitConfirmHandler</action-name>
    <error-code>00032</error-code>
</exception>";

                    XElement xml_part_element = XElement.Parse(xml_part);
                    
                    // definisco (mediante linq) le collection di elementi per ognuna delle voci che mi interessano.
                    // get Exception
                    IEnumerable<XElement> xml_global_exception_list = config_element.Elements().ElementAt(0).Elements().Select(obj => obj);
                    Console.Write("  |- Update GlobalExceptions  ...");

                    IList<XElement> all_exception = xml_global_exception_list.ToList() as IList<XElement>;

                    if (all_exception.Any())
                    {

                        bool adg_exc_is_present = false;
                        XElement last_exc_element = null;
                        foreach (var exception in all_exception.DescendantsAndSelf("exception"))
                        {
                             last_exc_element = exception;

                            XElement type_from_exception = exception.Element("type");
                            if(type_from_exception != null && type_from_exception.Value.Contains("Orange.Core.Engine.Exceptions.ADGException"))
                            {
                                adg_exc_is_present = true;
                            }
                        }

                        if(!adg_exc_is_present) // aggiungo
                        {
                            if(last_exc_element != null)
                            {
                                last_exc_element.AddBeforeSelf(xml_part_element);
                                Log.WriteLog("Update GlobalExc to Add ADG Exc - OK");
                                Console.Write(" DONE" + Environment.NewLine);

                                fileUpdated = true;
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
                        Console.Write(" NO Exception WAS FOUND" + Environment.NewLine);
                    }



                    
                    //  <action name="ADG" type="Orange.Base.Engine.Action.ADGAction, Orange.Base.Engine, Version=1.0.0.0, Culture=neutral, PublicKeyToken=null" roles="*" permissions="*"/>

                    string xml_part_action = @"
<action name=""ADG"" type=""Orange.Base.Engine.Action.ADGAction, Orange.Base.Engine, Version=1.0.0.0, Culture=neutral, PublicKeyToken=null"" roles=""*"" permissions=""*""/>
";


                    XElement xml_part_action_element = XElement.Parse(xml_part_action);

                    // definisco (mediante linq) le collection di elementi per ognuna delle voci che mi interessano.
                    // get actions
                    IEnumerable<XElement> xml_global_action_list = config_element.Elements().ElementAt(1).Elements().Where(obj => (string)obj.Attribute("name") == "ADG");
                    Console.Write("  |- Add action ADG ...");

                    if (!xml_global_action_list.Any())
                    {


                        XElement xml_eft_action_element = null;
                        foreach (var item in config_element.Elements().ElementAt(1).Elements())
                        {
                            if ((string)item.Attribute("name") == "EFT")
                            {
                                xml_eft_action_element = item;
                                break;
                            }
                        }

                        if (xml_eft_action_element != null)
                        {
                            xml_eft_action_element.AddBeforeSelf(xml_part_action_element);
                        }
                        else
                        {
                            config_element.Elements().ElementAt(1).Add(xml_part_action_element);
                        }

                        Log.WriteLog("Add action ADG - OK");
                        Console.Write(" DONE" + Environment.NewLine);

                        fileUpdated = true;



                    }
                    else
                    {
                        Console.Write(" NO CHANGE REQUIRED" + Environment.NewLine);
                    }



                    //  <command name="adg, enter" action-name="ADG" action-parameter="" interpreter-state="Normal">
                    //         <validation-pattern><![CDATA[^([ADG]|[ADGG])\w{13,}(\[adg\]|\[enter\])$]]></validation-pattern>
                    //         <preconditions>
                    //            <precondition>
                    //               <state variable="StateUser" value="Declared"></state>
                    //            </precondition> 
                    //            <precondition>
                    //               <state variable="StateDocumentType" value="Item"></state>
                    //            </precondition>
                    //            <precondition>
                    //               <state variable="StateDocumentDetail" value="Append"></state>
                    //            </precondition>
                    //            <precondition>
                    //               <state variable="StateDocumentPayment" value="Append"></state>
                    //            </precondition> 
                    //         </preconditions>
                    //  </command>

                    string xml_part_command = @"
                    <command name=""adg, enter"" action-name=""ADG"" action-parameter="""" interpreter-state=""Normal"">
                        <validation-pattern><![CDATA[^([ADG]|[ADGG])\w{13,}(\[adg\]|\[enter\])$]]></validation-pattern>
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
                        </command>";


                    XElement xml_part_command_element = XElement.Parse(xml_part_command);

                    // definisco (mediante linq) le collection di elementi per ognuna delle voci che mi interessano.
                    // get command
                    IEnumerable<XElement> xml_command_in_actions_list = config_element.Elements().ElementAt(2).Elements().Where(obj => (string)obj.Attribute("name") == "adg, enter" & (string)obj.Attribute("action-name") == "ADG");
                    
                    Console.Write("  |- Add command [adg, enter] ADG ...");


                    if (!xml_command_in_actions_list.Any())
                    {

                        XElement xml_command_element = null;
                        bool last_was_ticketMeal = false;
                        foreach (var item in config_element.Elements().ElementAt(2).Elements())
                        {
                            if ((string)item.Attribute("action-name") == "TicketMeal")
                            {
                                xml_command_element = item;
                                last_was_ticketMeal = true;
                                break;
                            }
                        }
                        
                        if(!last_was_ticketMeal)
                        {
                            foreach (var item in config_element.Elements().ElementAt(2).Elements())
                            {
                                if ((string)item.Attribute("name") == "frmlogin" && (string)item.Attribute("action-name") == "frmLoginAction")
                                {
                                    xml_command_element = item;
                                    break;
                                }
                            }
                        }

                        if (xml_command_element != null)
                        {
                            xml_command_element.AddBeforeSelf(xml_part_command_element);
                        }
                        else
                        {
                            config_element.Elements().ElementAt(2).Add(xml_part_command_element);
                        }

                        Log.WriteLog("Add command [adg, enter] ADG - OK");
                        Console.Write(" DONE" + Environment.NewLine);

                        fileUpdated = true;



                    }
                    else
                    {
                        Console.Write(" NO CHANGE REQUIRED" + Environment.NewLine);
                    }




                    if(fileUpdated)
                    {
                        config_element.Save(config_path_dir + fileRelativePath);
                    }

                }




                // aggiorno file engine.config
                config_path_dir = config_path_dir;
                fileRelativePath = "engine.config";
                fileUpdated = false;

                if (File.Exists(config_path_dir + fileRelativePath))
                {

                    Console.WriteLine("");
                    Console.WriteLine(" [+] Aggiorno engine.config");

                    BackUpConfiguration(config_path_dir, "1.0.5.4", fileRelativePath);

                    XDocument config_xmldoc = XDocument.Load(config_path_dir + fileRelativePath);
                    XElement config_element = XElement.Parse(config_xmldoc.ToString());


                    XNamespace config_ns = config_element.GetDefaultNamespace();



                    // <property name="ADGValidatorMap">
                    //     <dictionary key-type="String" value-type="Orange.Core.Engine.IValidatorRequester, Orange.Core">
                    //     <!--<entry key="ADG" value-ref="ADG"/>-->
                    //     </dictionary>
                    // </property>

                    string xml_part = @"
        <property name=""ADGValidatorMap"">
            <dictionary key-type=""String"" value-type=""Orange.Core.Engine.IValidatorRequester, Orange.Core"">
                <!--<entry key=""ADG"" value-ref=""ADG""/>-->
            </dictionary>
        </property>";

                    XElement xml_part_element = XElement.Parse(xml_part);
                    // get the ns
                    foreach (var el in xml_part_element.DescendantsAndSelf())
                    {
                        // l'operatore + di XNamespace aggiunge un componente ad un xml name esistente creando un nuovo XName
                        el.Name = config_ns + el.Name.LocalName;
                    }


                    // definisco (mediante linq) le collection di elementi per ognuna delle voci che mi interessano.
                    // get documentController
                    IEnumerable<XElement> xml_document_controller_list = config_element.Elements().Where(obj => (string)obj.Attribute("name") == "DocumentController");
                    Console.Write("  |- Add property ADGValidatorMap ...");

                    IList<XElement> all_document_controller = xml_document_controller_list.ToList() as IList<XElement>;

                    if (all_document_controller.Count() == 1)
                    {

                        // get property ADGValidatorMap in DocumentController
                        IEnumerable<XElement> xml_ADGValidatorMap_in_DocumentController_list = all_document_controller.ElementAt(0).Elements().Where(obj => (string)obj.Attribute("name") == "ADGValidatorMap");

                        if (!xml_ADGValidatorMap_in_DocumentController_list.Any())
                        {
                            all_document_controller.ElementAt(0).Add(xml_part_element);
                            Log.WriteLog("Add entry ADGValidatorMap - OK");
                            Console.Write(" DONE" + Environment.NewLine);

                            fileUpdated = true;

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





                    if (fileUpdated)
                    {
                        config_element.Save(config_path_dir + fileRelativePath);
                    }

                }





                // aggiorno file devices.config
                config_path_dir = config_path_dir;
                fileRelativePath = "devices.config";
                fileUpdated = false;

                if (File.Exists(config_path_dir + fileRelativePath))
                {

                    Console.WriteLine("");
                    Console.WriteLine(" [+] Aggiorno devices.config");

                    BackUpConfiguration(config_path_dir, "1.0.5.4", fileRelativePath);


                    XDocument config_xmldoc = XDocument.Load(config_path_dir + fileRelativePath);
                    XElement config_element = XElement.Parse(config_xmldoc.ToString());


                    XNamespace config_ns = config_element.GetDefaultNamespace();



                    
                    //  <entry key="SaleInvoiceReferredReceipt">
                    //      <dictionary key-type="string" value-type="string">
                    //        <entry key="TemplateFileName">
                    //          <value>SaleInvoice.vm</value>
                    //        </entry>
                    //         <entry key="TemplateType">
                    //          <value>html</value>
                    //        </entry>
                               //<entry key="Preview">
                               //   <value>false</value>
                               // </entry>
                               // <entry key="NumberOfCopies">
                               //   <value>1</value>
                               // </entry>
                               // <entry key="AddContext">
                               //   <value>HighContext</value>
                               // </entry>
                    //      </dictionary>
                    //    </entry>

                    string xml_part = @"
                        <entry key=""SaleInvoiceReferredReceipt"">
                          <dictionary key-type=""string"" value-type=""string"">
                            <entry key=""TemplateFileName"">
                              <value>SaleInvoice.vm</value>
                            </entry>
                            <entry key=""TemplateType"">
                              <value>html</value>
                            </entry>
                            <entry key=""Preview"">
                              <value>false</value>
                            </entry>
                            <entry key=""NumberOfCopies"">
                              <value>1</value>
                            </entry>
                            <entry key=""AddContext"">
                              <value>HighContext</value>
                            </entry>
                          </dictionary>
                        </entry>";

                    XElement xml_part_element = XElement.Parse(xml_part);
                    // get the ns
                    foreach (var el in xml_part_element.DescendantsAndSelf())
                    {
                        // l'operatore + di XNamespace aggiunge un componente ad un xml name esistente creando un nuovo XName
                        el.Name = config_ns + el.Name.LocalName;
                    }


                    // definisco (mediante linq) le collection di elementi per ognuna delle voci che mi interessano.
                    // get TestFiscalPrinterDevice
                    IEnumerable<XElement> xml_test_fiscal_printer_device_list = config_element.Elements().Where(obj => (string)obj.Attribute("name") == "TestFiscalPrinterDevice");
                    Console.Write("  |- Add entry SaleInvoiceReferredReceipt Template on TestFiscalPrinter ...");

                    IList<XElement> all_test_fiscal_printer_device = xml_test_fiscal_printer_device_list.ToList() as IList<XElement>;

                    if (all_test_fiscal_printer_device.Count() == 1)
                    {

                        // get dictionary DocumentTypeTemplateMap in TestFiscalPrinter
                        IEnumerable<XElement> xml_document_type_template_map_list = all_test_fiscal_printer_device.ElementAt(0).Elements().Where(obj => (string)obj.Attribute("name") == "DocumentTypeTemplateMap");

                        IList<XElement> all_document_type_template_map = xml_document_type_template_map_list.ToList() as IList<XElement>;

                        if (all_document_type_template_map.Count() == 1)
                        {
                            // get entry SaleInvoiceReferredReceipt 
                            IEnumerable<XElement> xml_SaleInvoiceReferredReceipt_list = all_document_type_template_map.ElementAt(0).Elements().ElementAt(0).Elements().Where(obj => (string)obj.Attribute("key") == "SaleInvoiceReferredReceipt");

                            if (!xml_SaleInvoiceReferredReceipt_list.Any())
                            {
                                all_document_type_template_map.ElementAt(0).Elements().ElementAt(0).Add(xml_part_element);
                                Log.WriteLog("Add entry SaleInvoiceReferredReceipt Template on TestFiscalPrinter - OK");
                                Console.Write(" DONE" + Environment.NewLine);

                                fileUpdated = true;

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





                    if (fileUpdated)
                    {
                        config_element.Save(config_path_dir + fileRelativePath);
                    }

                }



            }
            catch (Exception ex)
            {
                Log.WriteLog(ex);
                throw ex;
            }
        }

        private bool setGenericConfirmToCommandButtons(ref IEnumerable<XElement> has_object_button, string command)
        {
            bool retVal = false;
            XElement xml_object_button_element = null;
            foreach (XElement xml_button in has_object_button.Elements())
            {

                if (xml_button.Name.LocalName.Equals("property") && xml_button.Attribute("name") != null && xml_button.Attribute("value") != null && xml_button.Attribute("name").Value.Equals("Name") && xml_button.Attribute("value").Value.Equals(command))
                {
                    xml_object_button_element = xml_button.Parent;
                    break;
                }
            }

            if (xml_object_button_element != null)
            {

                string value = xml_object_button_element.Value;
                if (!value.Contains("[genericconfirm]"))
                {

                    IEnumerable<XElement> xml_commands_in_object_button = xml_object_button_element.Elements().Where(obj => (obj.Attribute("name") != null && (string)obj.Attribute("name") == "Commands"));
                    IList<XElement> all_commands_in_object_button = xml_commands_in_object_button.ToList() as IList<XElement>;
                    if (all_commands_in_object_button.Any())
                    {
                        foreach (XElement xml_item in all_commands_in_object_button.Elements().ElementAt(0).Elements())
                        {
                            xml_item.Value = xml_item.Value + "[genericconfirm]";
                        }
                    }
                    retVal = true;
                    Console.Write(" DONE" + Environment.NewLine);
                }
                else
                {
                    Console.Write(" NO CHANGE REQUIRED" + Environment.NewLine);
                }
            }
            return retVal;
        }

        public void UpdateConfigurationFiles_1_0_4_9_to_1_0_5_0()
        {
            UpdateConfigurationFiles_1_0_4_8_or_1_0_4_9_to_1_0_5_0("1.0.4.9");
        }

        public void UpdateConfigurationFiles_1_0_4_8_to_1_0_5_0()
        {
            UpdateConfigurationFiles_1_0_4_8_or_1_0_4_9_to_1_0_5_0("1.0.4.8");
        }

    }
}
