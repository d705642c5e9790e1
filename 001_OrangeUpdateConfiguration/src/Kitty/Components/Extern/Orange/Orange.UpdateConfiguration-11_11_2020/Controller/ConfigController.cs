using System;
using System.IO;
using System.Reflection;
using System.Linq;
using System.Xml.Linq;

namespace Orange.UpdateConfiguration
{
    public partial class ConfigController
    {
        public void UpdateConfigurationFiles_1_2_0_20_to_1_2_0_21()
        {
            try
            {
                System.Console.WriteLine("UpdateConfigurationFiles_1_2_0_20_to_1_2_0_21()");
                Log.WriteLog("UpdateConfigurationFiles_1_2_0_20_to_1_2_0_21()");
                string directoryPath = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location) + "\\";


                // **************************************** services.config 
                {
                    string filePathName = directoryPath;
                    string fileName = "clientConfiguration.config";

                    bool isTobeSaved = false;


                    filePathName = directoryPath;
                    fileName = "services.config";
                    isTobeSaved = false;
                    if (File.Exists(filePathName + fileName))
                    {
                        System.Console.WriteLine("");
                        System.Console.WriteLine(" [+] Aggiorno services.config");
                        BackUpConfiguration(filePathName, "1.2.0.20", fileName);

                        // https://stackoverflow.com/questions/23467677/welformed-xml-with-default-namespace-and-xdocument-xelements

                        XDocument xmlDoc = XDocument.Load(filePathName + fileName);
                        var rootWithNamespace = XElement.Parse(xmlDoc.ToString());
                        XNamespace ns1 = rootWithNamespace.GetDefaultNamespace();

                        XElement entryElement = new XElement(XName.Get("{" + ns1.NamespaceName + "}entry"),
                          new XAttribute(("key"), "PromoShopProgressiveNumber"),
                          new XAttribute(("value-ref"), "FSCounterDAO"));


                        var queryCounterService = rootWithNamespace.Elements().Where(obj => (string)obj.Attribute("name") == "CounterService");
                        System.Console.Write("  |- Add entry PromoShopProgressiveNumber ...");
                        if (queryCounterService.Count() == 1)
                        {
                            var queryDaoTable = queryCounterService.ElementAt(0).Elements().Where(obj => (string)obj.Attribute("name") == "DaoTable");
                            if (queryDaoTable.Count() == 1)
                            {
                                var queryEntryKey = queryDaoTable.ElementAt(0).Elements().ElementAt(0).Elements().Where(obj => (string)obj.Attribute("key") == "PromoShopProgressiveNumber");
                                if (queryEntryKey.Count() == 0)
                                {
                                    queryDaoTable.ElementAt(0).Elements().ElementAt(0).Add(entryElement);
                                    Log.WriteLog("Add entry PromoShopProgressiveNumber - OK");
                                    System.Console.Write(" DONE" + Environment.NewLine);
                                    isTobeSaved = true;
                                }
                                else
                                {
                                    System.Console.Write(" NO CHANGE REQUIRED" + Environment.NewLine);
                                }
                            }
                            else
                            {
                                System.Console.Write(" NO DaoTable WAS FOUND" + Environment.NewLine);
                            }
                        }
                        else
                        {
                            System.Console.Write(" NO CounterService WAS FOUND" + Environment.NewLine);
                        }

                        if (isTobeSaved) rootWithNamespace.Save(filePathName + fileName);
                    }
                }


                // **************************************** Devices.config 
                {
                    string filePathName = directoryPath;
                    string fileName = "clientConfiguration.config";

                    bool isTobeSaved = false;


                    filePathName = directoryPath;
                    fileName = "devices.config";
                    isTobeSaved = false;
                    if (File.Exists(filePathName + fileName))
                    {
                        System.Console.WriteLine("");
                        System.Console.WriteLine(" [+] Aggiorno devices.config");
                        BackUpConfiguration(filePathName, "1.2.0.20", fileName);

                        // https://stackoverflow.com/questions/23467677/welformed-xml-with-default-namespace-and-xdocument-xelements

                        XDocument xmlDoc = XDocument.Load(filePathName + fileName);
                        var rootWithNamespace = XElement.Parse(xmlDoc.ToString());
                        XNamespace ns = rootWithNamespace.GetDefaultNamespace();

                        string v_entry = @"
       <entry key=""EftPosReceipt"">
          <dictionary key-type=""string"" value-type=""string"">
            <entry key=""TemplateFileName"">
              <value>EftPosReceipt.vm</value>
            </entry>
            <entry key=""TemplateType"">
              <value>xml</value>
            </entry>
            <entry key=""Preview"">
              <value>true</value>
            </entry>
            <entry key=""PreviewTemplateFileName"">
              <value>EftPosReceiptPreview.vm</value>
            </entry>
            <entry key=""StyleSheet"">
              <value>Template\CSS\DrawerTemplate.css</value>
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
                        XElement e1 = XElement.Parse(v_entry);
                        foreach (var e in e1.DescendantsAndSelf())
                        {
                            e.Name = ns + e.Name.LocalName;
                        }


                        string v_dictionary = @"
          <dictionary key-type=""string"" value-type=""string"">
            <entry key=""TemplateFileName"">
              <value>EftPosReceipt.vm</value>
            </entry>
            <entry key=""TemplateType"">
              <value>xml</value>
            </entry>
            <entry key=""Preview"">
              <value>true</value>
            </entry>
            <entry key=""PreviewTemplateFileName"">
              <value>EftPosReceiptPreview.vm</value>
            </entry>
            <entry key=""StyleSheet"">
              <value>Template\CSS\DrawerTemplate.css</value>
            </entry>
            <entry key=""NumberOfCopies"">
              <value>1</value>
            </entry>
            <entry key=""AddContext"">
              <value>HighContext</value>
            </entry>
          </dictionary>
    ";
                        XElement e2 = XElement.Parse(v_dictionary);
                        foreach (var e in e1.DescendantsAndSelf())
                        {
                            e.Name = ns + e.Name.LocalName;
                        }


                        // Add or replace entry EftPosReceipt on DocumentTypeTemplateMap
                        var queryFiscalPrinterDevice = rootWithNamespace.Elements().Where(obj => (string)obj.Attribute("name") == "FiscalPrinterDevice");
                        System.Console.Write("  |- Modify entry EftPosReceipt on FiscalPrinterDevice ...");
                        if (queryFiscalPrinterDevice.ToList().Count() == 1)
                        {
                            var queryDocumentTypeTemplateMap = queryFiscalPrinterDevice.ElementAt(0).Elements().Where(obj => (string)obj.Attribute("name") == "DocumentTypeTemplateMap").ToList();
                            if (queryDocumentTypeTemplateMap.ToList().Count() == 1)
                            {
                                var queryEntryKey = queryDocumentTypeTemplateMap.ElementAt(0).Elements().ElementAt(0).Elements().Where(obj => (string)obj.Attribute("key") == "EftPosReceipt");
                                if (!queryEntryKey.Any())
                                {
                                    queryDocumentTypeTemplateMap.ElementAt(0).Elements().ElementAt(0).Add(e1);
                                    Log.WriteLog("Add entry EftPosReceipt on FiscalPrinterDevice - OK");
                                    System.Console.Write(" DONE" + Environment.NewLine);
                                    isTobeSaved = true;
                                }
                                else
                                {
                                    // No require a new field but replace existing
                                    queryEntryKey.ElementAt(0).ReplaceWith(e1);
                                    isTobeSaved = true;
                                    Log.WriteLog($" replacing action EftPosReceipt - OK");
                                    System.Console.Write($" replacing action EftPosReceipt " + Environment.NewLine);

                                }
                            }
                            else
                            {
                                System.Console.WriteLine(" NO DocumentTypeTemplateMap WAS FOUND" + Environment.NewLine);
                            }

                        }
                        else
                        {
                            System.Console.WriteLine(" NO FiscalPrinterDevice WAS FOUND" + Environment.NewLine);
                        }

                        if (isTobeSaved) rootWithNamespace.Save(filePathName + fileName);
                    }

                }



                // **************************************** frmCustomerFulltext.config 
                {
                    string filePathName = directoryPath;
                    string fileName = "GUI\\frmCustomerFullText.config";

                    bool isTobeSaved = false;

                    if (File.Exists(filePathName + fileName))
                    {
                        System.Console.WriteLine("");
                        System.Console.WriteLine(" [+] Aggiorno GUI\\frmCustomerFullText.config");
                        BackUpConfiguration(filePathName, "1.2.0.20", fileName);

                        // https://stackoverflow.com/questions/23467677/welformed-xml-with-default-namespace-and-xdocument-xelements

                        XDocument xmlDoc = XDocument.Load(filePathName + fileName);
                        var rootWithNamespace = XElement.Parse(xmlDoc.ToString());
                        XNamespace ns1 = rootWithNamespace.GetDefaultNamespace();

                        System.Console.Write("  |- Add field state Telefono ...");
                        string v_stateField = @"
    <property name=""StateObjects"">
      <dictionary>
        <entry key=""SearchSourceLocal"">
          <value>true</value>
        </entry>
        <entry key=""AllField"">
          <value></value>
        </entry>
        <entry key=""TelefonoField"">
          <value></value>
        </entry>
        <entry key=""CodiceField"">
          <value></value>
        </entry>
        <entry key=""CognomeField"">
          <value></value>
        </entry>
        <entry key=""NomeField"">
          <value></value>
        </entry>
        <entry key=""IndirizzoField"">
          <value></value>
        </entry>
        <entry key=""CapProvinciaField"">
          <value></value>
        </entry>
        <entry key=""NoteField"">
          <value></value>
        </entry>
        <entry key=""SelectedCustomerCode"">
          <value></value>
        </entry>
      </dictionary>
    </property>
    ";

                        XElement e1 = XElement.Parse(v_stateField);
                        foreach (var e2 in e1.DescendantsAndSelf())
                        {
                            e2.Name = ns1 + e2.Name.LocalName;
                        }




                        var queryCustomerFullText = rootWithNamespace.Elements().Where(obj => (string)obj.Attribute("name") == "CustomerFullTextContainer").ToList();
                        if (queryCustomerFullText.Count() == 1)
                        {
                            var queryPropertyStateObjects = queryCustomerFullText.ElementAt(0).Elements().Where(obj => (string)obj.Attribute("name") == "StateObjects").ToList();
                            if (queryPropertyStateObjects.Any())
                            {
                                queryPropertyStateObjects.ElementAt(0).ReplaceWith(e1);
                                isTobeSaved = true;
                                Log.WriteLog($" replacing StateObjects - OK");
                                System.Console.Write($" replacing StateObjects " + Environment.NewLine);

                            }
                            else
                            {
                                System.Console.WriteLine(" NO StateObjects WAS FOUND" + Environment.NewLine);
                            }
                        }
                        else
                        {
                            System.Console.WriteLine(" NO StateObjects WAS FOUND" + Environment.NewLine);
                        }


                        System.Console.Write("  |- Replace Form Config pnlSearch ...");

                        string v_obj = @"
  <object name=""pnlSearchCustomers"" type=""Orange.Base.Engine.GUI.Panels.FlowLayoutPanel, Orange.Base.Engine"" singleton=""false"">
    <property name=""Height"" value=""210"" />
    <property name=""Width"" value=""710"" />
    <property name=""Margin"">
      <ref object=""PaddingZero"" />
    </property>
    <property name=""Controls"">
      <list>
        <object type=""Orange.Base.Engine.GUI.Controls.InputTextControl, Orange.Base.Engine"" singleton=""false"">
          <constructor-arg name=""skin"" ref=""BaseInput"" />
          <property name=""Name"" value=""txtAllField"" />
          <property name=""Height"" value=""50"" />
          <property name=""Width"" value=""300"" />
          <property name=""Title"" value=""Tutti i campi: "" />
          <property name=""MaxLenght"" value=""40"" />
          <property name=""StateName"" value=""AllField"" />
          <property name=""SaveToState"" value=""true"" />
          <property name=""DisabledPath"" value=""GUIRes\Button\Input\298x48\Disabled.png"" />
          <property name=""EnabledPath"" value=""GUIRes\Button\Input\298x48\Enabled.png"" />
          <property name=""FocusedPath"" value=""GUIRes\Button\Input\298x48\Focused.png"" />
          <property name=""PushedPath"" value=""GUIRes\Button\Input\298x48\Pushed.png"" />
          <property name=""In2Line"" value=""true"" />
          <property name=""InputTextAlign"" value=""MiddleLeft"" />
          <property name=""InputTextFont"" ref=""DefaultFont18"" />
          <property name=""AutoKeyboard"" value=""true"" />
        </object>
        <object type=""Orange.Base.Engine.GUI.Controls.InputTextControl, Orange.Base.Engine"" singleton=""false"">
          <constructor-arg name=""skin"" ref=""BaseInput"" />
          <property name=""Name"" value=""txtTelefonoField"" />
          <property name=""Height"" value=""50"" />
          <property name=""Width"" value=""300"" />
          <property name=""Title"" value=""Telefono: "" />
          <property name=""MaxLenght"" value=""40"" />
          <property name=""StateName"" value=""TelefonoField"" />
          <property name=""SaveToState"" value=""true"" />
          <property name=""DisabledPath"" value=""GUIRes\Button\Input\298x48\Disabled.png"" />
          <property name=""EnabledPath"" value=""GUIRes\Button\Input\298x48\Enabled.png"" />
          <property name=""FocusedPath"" value=""GUIRes\Button\Input\298x48\Focused.png"" />
          <property name=""PushedPath"" value=""GUIRes\Button\Input\298x48\Pushed.png"" />
          <property name=""In2Line"" value=""true"" />
          <property name=""InputTextAlign"" value=""MiddleLeft"" />
          <property name=""InputTextFont"" ref=""DefaultFont18"" />
          <property name=""AutoKeyboard"" value=""true"" />
        </object>
        <object type=""Orange.Base.Engine.GUI.Buttons.CommandButton, Orange.Base.Engine"" singleton=""false"">
          <constructor-arg name=""skin"" ref=""BaseButton100x50verde"" />
          <property name=""Text"" value=""CERCA"" />
          <property name=""Font"" ref=""DefaultFont18"" />
          <property name=""Commands"">
            <list element-type=""string"">
              <value>Cerca()[func][gui]</value>
            </list>
          </property>
        </object>
        <object type=""Orange.Base.Engine.GUI.Controls.InputTextControl, Orange.Base.Engine"" singleton=""false"">
          <constructor-arg name=""skin"" ref=""BaseInput"" />
          <property name=""Name"" value=""txtCognomeField"" />
          <property name=""Height"" value=""50"" />
          <property name=""Width"" value=""300"" />
          <property name=""Title"" value=""Cognome: "" />
          <property name=""MaxLenght"" value=""40"" />
          <property name=""StateName"" value=""CognomeField"" />
          <property name=""SaveToState"" value=""true"" />
          <property name=""DisabledPath"" value=""GUIRes\Button\Input\298x48\Disabled.png"" />
          <property name=""EnabledPath"" value=""GUIRes\Button\Input\298x48\Enabled.png"" />
          <property name=""FocusedPath"" value=""GUIRes\Button\Input\298x48\Focused.png"" />
          <property name=""PushedPath"" value=""GUIRes\Button\Input\298x48\Pushed.png"" />
          <property name=""In2Line"" value=""true"" />
          <property name=""InputTextAlign"" value=""MiddleLeft"" />
          <property name=""InputTextFont"" ref=""DefaultFont18"" />
          <property name=""AutoKeyboard"" value=""true"" />
        </object>
        <object type=""Orange.Base.Engine.GUI.Controls.InputTextControl, Orange.Base.Engine"" singleton=""false"">
          <constructor-arg name=""skin"" ref=""BaseInput"" />
          <property name=""Name"" value=""txtNomeField"" />
          <property name=""Height"" value=""50"" />
          <property name=""Width"" value=""300"" />
          <property name=""Title"" value=""Nome: "" />
          <property name=""MaxLenght"" value=""40"" />
          <property name=""StateName"" value=""NomeField"" />
          <property name=""SaveToState"" value=""true"" />
          <property name=""DisabledPath"" value=""GUIRes\Button\Input\298x48\Disabled.png"" />
          <property name=""EnabledPath"" value=""GUIRes\Button\Input\298x48\Enabled.png"" />
          <property name=""FocusedPath"" value=""GUIRes\Button\Input\298x48\Focused.png"" />
          <property name=""PushedPath"" value=""GUIRes\Button\Input\298x48\Pushed.png"" />
          <property name=""In2Line"" value=""true"" />
          <property name=""InputTextAlign"" value=""MiddleLeft"" />
          <property name=""InputTextFont"" ref=""DefaultFont18"" />
          <property name=""AutoKeyboard"" value=""true"" />
        </object>
        <object type=""Orange.Base.Engine.GUI.Buttons.CommandButton, Orange.Base.Engine"" singleton=""false"">
          <constructor-arg name=""skin"" ref=""BaseButton100x50normale"" />
          <property name=""Text"" value=""Reset"" />
          <property name=""Font"" ref=""DefaultFont18"" />
          <property name=""Commands"">
            <list element-type=""string"">
              <value>Reset()[func][gui]</value>
            </list>
          </property>
        </object>
        <object type=""Orange.Base.Engine.GUI.Controls.InputTextControl, Orange.Base.Engine"" singleton=""false"">
          <constructor-arg name=""skin"" ref=""BaseInput"" />
          <property name=""Name"" value=""txtIndirizzoField"" />
          <property name=""Height"" value=""50"" />
          <property name=""Width"" value=""300"" />
          <property name=""Title"" value=""Indirizzo: "" />
          <property name=""MaxLenght"" value=""40"" />
          <property name=""StateName"" value=""IndirizzoField"" />
          <property name=""SaveToState"" value=""true"" />
          <property name=""DisabledPath"" value=""GUIRes\Button\Input\298x48\Disabled.png"" />
          <property name=""EnabledPath"" value=""GUIRes\Button\Input\298x48\Enabled.png"" />
          <property name=""FocusedPath"" value=""GUIRes\Button\Input\298x48\Focused.png"" />
          <property name=""PushedPath"" value=""GUIRes\Button\Input\298x48\Pushed.png"" />
          <property name=""In2Line"" value=""true"" />
          <property name=""InputTextAlign"" value=""MiddleLeft"" />
          <property name=""InputTextFont"" ref=""DefaultFont18"" />
          <property name=""AutoKeyboard"" value=""true"" />
        </object>
        <object type=""Orange.Base.Engine.GUI.Controls.InputTextControl, Orange.Base.Engine"" singleton=""false"">
          <constructor-arg name=""skin"" ref=""BaseInput"" />
          <property name=""Name"" value=""txtCapProvinciaField"" />
          <property name=""Height"" value=""50"" />
          <property name=""Width"" value=""300"" />
          <property name=""Title"" value=""Cap, Città o Provincia: "" />
          <property name=""MaxLenght"" value=""40"" />
          <property name=""StateName"" value=""CapProvinciaField"" />
          <property name=""SaveToState"" value=""true"" />
          <property name=""DisabledPath"" value=""GUIRes\Button\Input\298x48\Disabled.png"" />
          <property name=""EnabledPath"" value=""GUIRes\Button\Input\298x48\Enabled.png"" />
          <property name=""FocusedPath"" value=""GUIRes\Button\Input\298x48\Focused.png"" />
          <property name=""PushedPath"" value=""GUIRes\Button\Input\298x48\Pushed.png"" />
          <property name=""In2Line"" value=""true"" />
          <property name=""InputTextAlign"" value=""MiddleLeft"" />
          <property name=""InputTextFont"" ref=""DefaultFont18"" />
          <property name=""AutoKeyboard"" value=""true"" />
        </object>
        <object type=""Orange.Base.Engine.GUI.Containers.RadioButtonGroup, Orange.Base.Engine"" singleton=""false"">
          <property name=""Height"" value=""50"" />
          <property name=""Width"" value=""100"" />
          <property name=""Padding""> <ref object=""PaddingZero""/> </property>
          <property name=""Margin""> <ref object=""PaddingZero""/> </property>

          <property name=""RadioButtonCollection"">
            <list>
              <object type=""Orange.Base.Engine.GUI.Buttons.RadioButton, Orange.Base.Engine"" singleton=""false"">
                <constructor-arg name=""skin"" ref=""CheckButton50x50"" />
                <property name=""Checked"" value=""False"" />
                <property name=""Width"" value=""50"" />
                <property name=""Top"" value=""0"" />
                <property name=""Left"" value=""0"" />
                <property name=""Text"" value=""Cli. Neg."" />
                <property name=""Font"" ref=""DefaultFont12"" />
                <property name=""CheckCommands"">
                  <list element-type=""string"">
                    <value>SetToState('SearchSourceLocal','true')[func][gui]</value>
                  </list>
                </property>
              </object>
              <object type=""Orange.Base.Engine.GUI.Buttons.RadioButton, Orange.Base.Engine"" singleton=""false"">
                <constructor-arg name=""skin"" ref=""CheckButton50x50"" />
                <property name=""Checked"" value=""True"" />
                <property name=""Width"" value=""50"" />
                <property name=""Top"" value=""0"" />
                <property name=""Left"" value=""50"" />
                <property name=""Text"" value=""Cli. Fidel."" />
                <property name=""Font"" ref=""DefaultFont12"" />
                <property name=""CheckCommands"">
                  <list element-type=""string"">
                    <value>SetToState('SearchSourceLocal','false')[func][gui]</value>
                  </list>
                </property>
              </object>
            </list>
          </property>
        </object>
        <object type=""Orange.Base.Engine.GUI.Controls.InputTextControl, Orange.Base.Engine"" singleton=""false"">
          <constructor-arg name=""skin"" ref=""BaseInput"" />
          <property name=""Name"" value=""txtCodiceField"" />
          <property name=""Height"" value=""50"" />
          <property name=""Width"" value=""300"" />
          <property name=""Title"" value=""Codice: "" />
          <property name=""MaxLenght"" value=""40"" />
          <property name=""StateName"" value=""CodiceField"" />
          <property name=""SaveToState"" value=""true"" />
          <property name=""DisabledPath"" value=""GUIRes\Button\Input\298x48\Disabled.png"" />
          <property name=""EnabledPath"" value=""GUIRes\Button\Input\298x48\Enabled.png"" />
          <property name=""FocusedPath"" value=""GUIRes\Button\Input\298x48\Focused.png"" />
          <property name=""PushedPath"" value=""GUIRes\Button\Input\298x48\Pushed.png"" />
          <property name=""In2Line"" value=""true"" />
          <property name=""InputTextAlign"" value=""MiddleLeft"" />
          <property name=""InputTextFont"" ref=""DefaultFont18"" />
          <property name=""AutoKeyboard"" value=""true"" />
        </object>
        <object type=""Orange.Base.Engine.GUI.Controls.InputTextControl, Orange.Base.Engine"" singleton=""false"">
          <constructor-arg name=""skin"" ref=""BaseInput"" />
          <property name=""Name"" value=""txtNoteField"" />
          <property name=""Height"" value=""50"" />
          <property name=""Width"" value=""300"" />
          <property name=""Title"" value=""Note: "" />
          <property name=""MaxLenght"" value=""40"" />
          <property name=""StateName"" value=""NoteField"" />
          <property name=""SaveToState"" value=""true"" />
          <property name=""DisabledPath"" value=""GUIRes\Button\Input\298x48\Disabled.png"" />
          <property name=""EnabledPath"" value=""GUIRes\Button\Input\298x48\Enabled.png"" />
          <property name=""FocusedPath"" value=""GUIRes\Button\Input\298x48\Focused.png"" />
          <property name=""PushedPath"" value=""GUIRes\Button\Input\298x48\Pushed.png"" />
          <property name=""In2Line"" value=""true"" />
          <property name=""InputTextAlign"" value=""MiddleLeft"" />
          <property name=""InputTextFont"" ref=""DefaultFont18"" />
          <property name=""AutoKeyboard"" value=""true"" />
        </object>
        <object type=""Orange.Base.Engine.GUI.Buttons.CommandButton, Orange.Base.Engine"" singleton=""false"">
          <constructor-arg name=""skin"" ref=""BaseButton100x50giallo"" />
          <property name=""Name"" value=""cmdSelect"" />
          <property name=""Text"" value=""Aggiungi a Documento"" />
          <property name=""Font"" ref=""DefaultFont12"" />
          <property name=""Enabled"" value=""false"" />
          <property name=""Commands"">
            <list element-type=""string"">
              <value>${SelectedCustomerCode}[customer]</value>
            </list>
          </property>
        </object>
      </list>
    </property>
  </object>
";

                        XElement e = XElement.Parse(v_obj);
                        foreach (var e2 in e.DescendantsAndSelf())
                        {
                            e2.Name = ns1 + e2.Name.LocalName;
                        }

                        var queryPanelSearch = rootWithNamespace.Elements().Where(obj => (string)obj.Attribute("name") == "pnlSearchCustomers");
                        System.Console.Write("  |- Modify form on PnlSearchCustomers ...");
                        if (queryPanelSearch.ToList().Count() == 1)
                        {
                            queryPanelSearch.ElementAt(0).ReplaceWith(e);
                            isTobeSaved = true;
                        }
                        else
                        {
                            System.Console.WriteLine(" NO PnlSearchCustomers WAS FOUND" + Environment.NewLine);
                        }

                        if (isTobeSaved) rootWithNamespace.Save(filePathName + fileName);
                    }
                }
            }
            catch (Exception ex)
            {
                Log.WriteLog(ex);
                throw ex;
            }

        } // UpdateConfigurationFiles_1_2_0_20_to_1_2_0_21

    } // ConfigController
}
