using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;

namespace Orange.UpdateConfiguration
{
    public partial class ConfigController
    {
        /// <summary>
        /// Update Files from 1.2.0.20 to 1.2.0.22
        /// </summary>
        public void UpdateConfigurationFiles_1_2_0_20_to_1_2_0_22()
        {
            try
            {
                Console.WriteLine("UpdateConfigurationFiles_1_2_0_20_to_1_2_0_22()");
                Log.WriteLog("UpdateConfigurationFiles_1_2_0_20_to_1_2_0_22()");
                string path = Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().Location) + @"\";
                string file = "";
                bool saveConfig = false;

                #region [..Services.config]

                path = path; file = "clientConfiguration.config"; saveConfig = false;
                path = path; file = "services.config"; saveConfig = false;
                //   <entry key="PromoShopProgressiveNumber" value-ref="FSCounterDAO" />
                if (File.Exists(path + file))
                {
                    Console.WriteLine("");
                    Console.WriteLine(" [+] Aggiorno services.config");
                    BackUpConfiguration(path, "1.2.0.20", file);
                    XDocument doc = XDocument.Load(path + file);
                    XElement xRoot = XElement.Parse(doc.ToString());
                    XNamespace nsp = xRoot.GetDefaultNamespace();
                    XElement nEntry;
                    IEnumerable<XElement> nodeEntries;
                    IEnumerable<XElement> nodeEntry;
                    IEnumerable<XElement> nodeDictionary;

                    nEntry = new XElement(nsp + "entry",
                                    new XAttribute("key", "PromoShopProgressiveNumber"),
                                       new XAttribute("value-ref", "FSCounterDAO"));

                    nodeEntries = xRoot.Elements().Where(obj => (string)obj.Attribute("name") == "CounterService");

                    Console.Write(@"  |- Add entry PromoShopProgressiveNumber ...");
                    if (nodeEntries.Count() == 1)
                    {
                        nodeEntry = nodeEntries.ElementAt(0).Elements().Where(obj => (string)obj.Attribute("name") == "DaoTable");
                        if (nodeEntry.Count() == 1)
                        {
                            nodeDictionary = nodeEntry.ElementAt(0).Elements().ElementAt(0).Elements().Where(obj => (string)obj.Attribute("key") == "PromoShopProgressiveNumber");
                            if (nodeDictionary.Count() == 0)
                            {
                                nodeEntry.ElementAt(0).Elements().ElementAt(0).Add(nEntry);
                                Log.WriteLog("Add entry PromoShopProgressiveNumber - OK");
                                Console.Write(" DONE" + Environment.NewLine);
                                saveConfig = true;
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

                    if (saveConfig)
                    {
                        xRoot.Save(path + file);
                    }
                }
                #endregion

                #region [..Devices.config]
                //   <entry key="EftPosReceipt"> 
                //     <dictionary key-type="string" value-type="string"> 
                //       <entry key="TemplateFileName"> 
                //         <value>EftPosReceipt.vm</value> 
                //       </entry> 
                //       <entry key="TemplateType"> 
                //         <value>xml</value> 
                //       </entry> 
                //       <entry key="Preview"> 
                //         <value>true</value> 
                //       </entry> 
                //       <entry key="PreviewTemplateFileName"> 
                //         <value>EftPosReceiptPreview.vm</value> 
                //       </entry> 
                //       <entry key="StyleSheet"> 
                //         <value>Template\CSS\DrawerTemplate.css</value> 
                //       </entry> 
                //       <entry key="NumberOfCopies"> 
                //         <value>1</value> 
                //       </entry> 
                //       <entry key="AddContext"> 
                //         <value>HighContext</value> 
                //       </entry> 
                //     </dictionary> 
                //   </entry>              

                path = path; file = "devices.config"; saveConfig = false;
                if (File.Exists(path + file))
                {
                    Console.WriteLine("");
                    Console.WriteLine(" [+] Aggiorno devices.config");
                    BackUpConfiguration(path, "1.2.0.20", file);

                    XDocument doc = XDocument.Load(path + file);
                    XElement xRoot = XElement.Parse(doc.ToString());
                    XNamespace nsp = xRoot.GetDefaultNamespace();

                    #region Construct Nodes
                    string rEftPos = @"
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

                    XElement xEftPos = XElement.Parse(rEftPos);
                    foreach (var e in xEftPos.DescendantsAndSelf())
                    {
                        e.Name = nsp + e.Name.LocalName;
                    }

                    string rEftPosReceipt = @"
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
                    XElement.Parse(rEftPosReceipt);
                    foreach (var e in xEftPos.DescendantsAndSelf())
                    {
                        e.Name = nsp + e.Name.LocalName;
                    }
                    #endregion

                    IEnumerable<XElement> nodeEntries = xRoot.Elements().Where(obj => (string)obj.Attribute("name") == "FiscalPrinterDevice");

                    Console.Write(@"  |- Modify entry EftPosReceipt on FiscalPrinterDevice ...");

                    IList<XElement> entities = nodeEntries as IList<XElement> ?? nodeEntries.ToList();

                    if (entities.Count() == 1)
                    {
                        IEnumerable<XElement> nodeDocumentType = entities.ElementAt(0).Elements().Where(obj => (string)obj.Attribute("name") == "DocumentTypeTemplateMap");

                        IList<XElement> elements = nodeDocumentType as IList<XElement> ?? nodeDocumentType.ToList();

                        if (elements.Count() == 1)
                        {
                            IEnumerable<XElement> nodeEntry = elements.ElementAt(0).Elements().ElementAt(0).Elements().Where(obj => (string)obj.Attribute("key") == "EftPosReceipt");

                            if (!nodeEntry.Any())
                            {
                                elements.ElementAt(0).Elements().ElementAt(0).Add(xEftPos);
                                Log.WriteLog("Add entry EftPosReceipt on FiscalPrinterDevice - OK");
                                Console.Write(" DONE" + Environment.NewLine);
                                saveConfig = true;
                            }
                            else
                            {
                                nodeEntry.ElementAt(0).ReplaceWith(xEftPos);
                                saveConfig = true;
                                Log.WriteLog(" replacing action EftPosReceipt - OK");
                                Console.Write(" replacing action EftPosReceipt " + Environment.NewLine);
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

                    if (saveConfig)
                    {
                        xRoot.Save(path + file);
                    }
                }
                #endregion

                #region [..frmCustomerFullText.config]
                path = path; file = @"GUI\frmCustomerFullText.config"; saveConfig = false;
                if (File.Exists(path + file))
                {
                    Console.WriteLine("");
                    Console.WriteLine(" [+] Aggiorno GUI\\frmCustomerFullText.config");

                    BackUpConfiguration(path, "1.2.0.20", file);

                    XDocument doc = XDocument.Load(path + file);
                    XElement xRoot = XElement.Parse(doc.ToString());
                    XNamespace nsp = xRoot.GetDefaultNamespace();

                    #region Construct Nodes
                    Console.Write(@"  |- Add field state Telefono ...");
                    string rState = @"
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

                    XElement xState = XElement.Parse(rState);
                    foreach (var e in xState.DescendantsAndSelf())
                    {
                        e.Name = nsp + e.Name.LocalName;
                    }
                    var nodeContainer = xRoot.Elements().Where(obj => (string)obj.Attribute("name") == "CustomerFullTextContainer");

                    IList<XElement> elements = nodeContainer as IList<XElement> ?? nodeContainer.ToList();
                    if (elements.Count() == 1)
                    {
                        var nodeEntries = elements.ElementAt(0).Elements().Where(obj => (string)obj.Attribute("name") == "StateObjects");
                        if (nodeEntries.Any())
                        {
                            nodeEntries.ElementAt(0).ReplaceWith(xState);
                            saveConfig = true;
                            Log.WriteLog(" replacing StateObjects - OK");
                            Console.Write(" replacing StateObjects " + Environment.NewLine);
                        }
                        else
                        {
                            Console.WriteLine(" NO StateObjects WAS FOUND" + Environment.NewLine);
                        }
                    }
                    else
                    {
                        Console.WriteLine(" NO StateObjects WAS FOUND" + Environment.NewLine);
                    }

                    Console.Write(@"  |- Replace Form Config pnlSearch ...");

                    string rAllField = @"
  <object name=""pnlSearchCustomers"" type=""Orange.Base.Engine.GUI.Panels.FlowLayoutPanel, Orange.Base.Engine"" singleton=""false"">
    <property name=""Height"" value=""210""/>
    <property name=""Width"" value=""710""/>
    <property name=""Margin"">
      <ref object=""PaddingZero""/>
    </property>
    <property name=""Controls"">
      <list>
        <object type=""Orange.Base.Engine.GUI.Controls.InputTextControl, Orange.Base.Engine"" singleton=""false"">
          <constructor-arg name=""skin"" ref=""BaseInput""/>
          <property name=""Name"" value=""txtAllField""/>
          <property name=""Height"" value=""50""/>
          <property name=""Width"" value=""300""/>
          <property name=""Title"" value=""Tutti i campi: ""/>
          <property name=""MaxLenght"" value=""40""/>
          <property name=""StateName"" value=""AllField""/>
          <property name=""SaveToState"" value=""true""/>
          <property name=""DisabledPath"" value=""GUIRes\Button\Input\298x48\Disabled.png""/>
          <property name=""EnabledPath"" value=""GUIRes\Button\Input\298x48\Enabled.png""/>
          <property name=""FocusedPath"" value=""GUIRes\Button\Input\298x48\Focused.png""/>
          <property name=""PushedPath"" value=""GUIRes\Button\Input\298x48\Pushed.png""/>
          <property name=""In2Line"" value=""true""/>
          <property name=""InputTextAlign"" value=""MiddleLeft""/>
          <property name=""InputTextFont"" ref=""DefaultFont18""/>
          <property name=""AutoKeyboard"" value=""true""/>
        </object>
        <object type=""Orange.Base.Engine.GUI.Controls.InputTextControl, Orange.Base.Engine"" singleton=""false"">
          <constructor-arg name=""skin"" ref=""BaseInput""/>
          <property name=""Name"" value=""txtTelefonoField""/>
          <property name=""Height"" value=""50""/>
          <property name=""Width"" value=""300""/>
          <property name=""Title"" value=""Telefono: ""/>
          <property name=""MaxLenght"" value=""40""/>
          <property name=""StateName"" value=""TelefonoField""/>
          <property name=""SaveToState"" value=""true""/>
          <property name=""DisabledPath"" value=""GUIRes\Button\Input\298x48\Disabled.png""/>
          <property name=""EnabledPath"" value=""GUIRes\Button\Input\298x48\Enabled.png""/>
          <property name=""FocusedPath"" value=""GUIRes\Button\Input\298x48\Focused.png""/>
          <property name=""PushedPath"" value=""GUIRes\Button\Input\298x48\Pushed.png""/>
          <property name=""In2Line"" value=""true""/>
          <property name=""InputTextAlign"" value=""MiddleLeft""/>
          <property name=""InputTextFont"" ref=""DefaultFont18""/>
          <property name=""AutoKeyboard"" value=""true""/>
        </object>
        <object type=""Orange.Base.Engine.GUI.Buttons.CommandButton, Orange.Base.Engine"" singleton=""false"">
          <constructor-arg name=""skin"" ref=""BaseButton100x50verde""/>
          <property name=""Text"" value=""CERCA""/>
          <property name=""Font"" ref=""DefaultFont18""/>
          <property name=""Commands"">
            <list element-type=""string"">
              <value>Cerca()[func][gui]</value>
            </list>
          </property>
        </object>
        <object type=""Orange.Base.Engine.GUI.Controls.InputTextControl, Orange.Base.Engine"" singleton=""false"">
          <constructor-arg name=""skin"" ref=""BaseInput""/>
          <property name=""Name"" value=""txtCognomeField""/>
          <property name=""Height"" value=""50""/>
          <property name=""Width"" value=""300""/>
          <property name=""Title"" value=""Cognome: ""/>
          <property name=""MaxLenght"" value=""40""/>
          <property name=""StateName"" value=""CognomeField""/>
          <property name=""SaveToState"" value=""true""/>
          <property name=""DisabledPath"" value=""GUIRes\Button\Input\298x48\Disabled.png""/>
          <property name=""EnabledPath"" value=""GUIRes\Button\Input\298x48\Enabled.png""/>
          <property name=""FocusedPath"" value=""GUIRes\Button\Input\298x48\Focused.png""/>
          <property name=""PushedPath"" value=""GUIRes\Button\Input\298x48\Pushed.png""/>
          <property name=""In2Line"" value=""true""/>
          <property name=""InputTextAlign"" value=""MiddleLeft""/>
          <property name=""InputTextFont"" ref=""DefaultFont18""/>
          <property name=""AutoKeyboard"" value=""true""/>
        </object>
        <object type=""Orange.Base.Engine.GUI.Controls.InputTextControl, Orange.Base.Engine"" singleton=""false"">
          <constructor-arg name=""skin"" ref=""BaseInput""/>
          <property name=""Name"" value=""txtNomeField""/>
          <property name=""Height"" value=""50""/>
          <property name=""Width"" value=""300""/>
          <property name=""Title"" value=""Nome: ""/>
          <property name=""MaxLenght"" value=""40""/>
          <property name=""StateName"" value=""NomeField""/>
          <property name=""SaveToState"" value=""true""/>
          <property name=""DisabledPath"" value=""GUIRes\Button\Input\298x48\Disabled.png""/>
          <property name=""EnabledPath"" value=""GUIRes\Button\Input\298x48\Enabled.png""/>
          <property name=""FocusedPath"" value=""GUIRes\Button\Input\298x48\Focused.png""/>
          <property name=""PushedPath"" value=""GUIRes\Button\Input\298x48\Pushed.png""/>
          <property name=""In2Line"" value=""true""/>
          <property name=""InputTextAlign"" value=""MiddleLeft""/>
          <property name=""InputTextFont"" ref=""DefaultFont18""/>
          <property name=""AutoKeyboard"" value=""true""/>
        </object>
        <object type=""Orange.Base.Engine.GUI.Buttons.CommandButton, Orange.Base.Engine"" singleton=""false"">
          <constructor-arg name=""skin"" ref=""BaseButton100x50normale""/>
          <property name=""Text"" value=""Reset""/>
          <property name=""Font"" ref=""DefaultFont18""/>
          <property name=""Commands"">
            <list element-type=""string"">
              <value>Reset()[func][gui]</value>
            </list>
          </property>
        </object>
        <object type=""Orange.Base.Engine.GUI.Controls.InputTextControl, Orange.Base.Engine"" singleton=""false"">
          <constructor-arg name=""skin"" ref=""BaseInput""/>
          <property name=""Name"" value=""txtIndirizzoField""/>
          <property name=""Height"" value=""50""/>
          <property name=""Width"" value=""300""/>
          <property name=""Title"" value=""Indirizzo: ""/>
          <property name=""MaxLenght"" value=""40""/>
          <property name=""StateName"" value=""IndirizzoField""/>
          <property name=""SaveToState"" value=""true""/>
          <property name=""DisabledPath"" value=""GUIRes\Button\Input\298x48\Disabled.png""/>
          <property name=""EnabledPath"" value=""GUIRes\Button\Input\298x48\Enabled.png""/>
          <property name=""FocusedPath"" value=""GUIRes\Button\Input\298x48\Focused.png""/>
          <property name=""PushedPath"" value=""GUIRes\Button\Input\298x48\Pushed.png""/>
          <property name=""In2Line"" value=""true""/>
          <property name=""InputTextAlign"" value=""MiddleLeft""/>
          <property name=""InputTextFont"" ref=""DefaultFont18""/>
          <property name=""AutoKeyboard"" value=""true""/>
        </object>
        <object type=""Orange.Base.Engine.GUI.Controls.InputTextControl, Orange.Base.Engine"" singleton=""false"">
          <constructor-arg name=""skin"" ref=""BaseInput""/>
          <property name=""Name"" value=""txtCapProvinciaField""/>
          <property name=""Height"" value=""50""/>
          <property name=""Width"" value=""300""/>
          <property name=""Title"" value=""Cap, Città o Provincia: ""/>
          <property name=""MaxLenght"" value=""40""/>
          <property name=""StateName"" value=""CapProvinciaField""/>
          <property name=""SaveToState"" value=""true""/>
          <property name=""DisabledPath"" value=""GUIRes\Button\Input\298x48\Disabled.png""/>
          <property name=""EnabledPath"" value=""GUIRes\Button\Input\298x48\Enabled.png""/>
          <property name=""FocusedPath"" value=""GUIRes\Button\Input\298x48\Focused.png""/>
          <property name=""PushedPath"" value=""GUIRes\Button\Input\298x48\Pushed.png""/>
          <property name=""In2Line"" value=""true""/>
          <property name=""InputTextAlign"" value=""MiddleLeft""/>
          <property name=""InputTextFont"" ref=""DefaultFont18""/>
          <property name=""AutoKeyboard"" value=""true""/>
        </object>
        <object type=""Orange.Base.Engine.GUI.Containers.RadioButtonGroup, Orange.Base.Engine"" singleton=""false"">
          <property name=""Height"" value=""50""/>
          <property name=""Width"" value=""100""/>
          <property name=""Padding"">
            <ref object=""PaddingZero""/>
          </property>
          <property name=""Margin"">
            <ref object=""PaddingZero""/>
          </property>
          <property name=""RadioButtonCollection"">
            <list>
              <object type=""Orange.Base.Engine.GUI.Buttons.RadioButton, Orange.Base.Engine"" singleton=""false"">
                <constructor-arg name=""skin"" ref=""CheckButton50x50""/>
                <property name=""Checked"" value=""False""/>
                <property name=""Width"" value=""50""/>
                <property name=""Top"" value=""0""/>
                <property name=""Left"" value=""0""/>
                <property name=""Text"" value=""Cli. Neg.""/>
                <property name=""Font"" ref=""DefaultFont12""/>
                <property name=""CheckCommands"">
                  <list element-type=""string"">
                    <value>SetToState('SearchSourceLocal','true')[func][gui]</value>
                  </list>
                </property>
              </object>
              <object type=""Orange.Base.Engine.GUI.Buttons.RadioButton, Orange.Base.Engine"" singleton=""false"">
                <constructor-arg name=""skin"" ref=""CheckButton50x50""/>
                <property name=""Checked"" value=""True""/>
                <property name=""Width"" value=""50""/>
                <property name=""Top"" value=""0""/>
                <property name=""Left"" value=""50""/>
                <property name=""Text"" value=""Cli. Fidel.""/>
                <property name=""Font"" ref=""DefaultFont12""/>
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
          <constructor-arg name=""skin"" ref=""BaseInput""/>
          <property name=""Name"" value=""txtCodiceField""/>
          <property name=""Height"" value=""50""/>
          <property name=""Width"" value=""300""/>
          <property name=""Title"" value=""Codice: ""/>
          <property name=""MaxLenght"" value=""40""/>
          <property name=""StateName"" value=""CodiceField""/>
          <property name=""SaveToState"" value=""true""/>
          <property name=""DisabledPath"" value=""GUIRes\Button\Input\298x48\Disabled.png""/>
          <property name=""EnabledPath"" value=""GUIRes\Button\Input\298x48\Enabled.png""/>
          <property name=""FocusedPath"" value=""GUIRes\Button\Input\298x48\Focused.png""/>
          <property name=""PushedPath"" value=""GUIRes\Button\Input\298x48\Pushed.png""/>
          <property name=""In2Line"" value=""true""/>
          <property name=""InputTextAlign"" value=""MiddleLeft""/>
          <property name=""InputTextFont"" ref=""DefaultFont18""/>
          <property name=""AutoKeyboard"" value=""true""/>
        </object>
        <object type=""Orange.Base.Engine.GUI.Controls.InputTextControl, Orange.Base.Engine"" singleton=""false"">
          <constructor-arg name=""skin"" ref=""BaseInput""/>
          <property name=""Name"" value=""txtNoteField""/>
          <property name=""Height"" value=""50""/>
          <property name=""Width"" value=""300""/>
          <property name=""Title"" value=""Note: ""/>
          <property name=""MaxLenght"" value=""40""/>
          <property name=""StateName"" value=""NoteField""/>
          <property name=""SaveToState"" value=""true""/>
          <property name=""DisabledPath"" value=""GUIRes\Button\Input\298x48\Disabled.png""/>
          <property name=""EnabledPath"" value=""GUIRes\Button\Input\298x48\Enabled.png""/>
          <property name=""FocusedPath"" value=""GUIRes\Button\Input\298x48\Focused.png""/>
          <property name=""PushedPath"" value=""GUIRes\Button\Input\298x48\Pushed.png""/>
          <property name=""In2Line"" value=""true""/>
          <property name=""InputTextAlign"" value=""MiddleLeft""/>
          <property name=""InputTextFont"" ref=""DefaultFont18""/>
          <property name=""AutoKeyboard"" value=""true""/>
        </object>
        <object type=""Orange.Base.Engine.GUI.Buttons.CommandButton, Orange.Base.Engine"" singleton=""false"">
          <constructor-arg name=""skin"" ref=""BaseButton100x50giallo""/>
          <property name=""Name"" value=""cmdSelect""/>
          <property name=""Text"" value=""Aggiungi a Documento""/>
          <property name=""Font"" ref=""DefaultFont12""/>
          <property name=""Enabled"" value=""false""/>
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
                    XElement xAllEdit = XElement.Parse(rAllField);

                    foreach (var e in xAllEdit.DescendantsAndSelf())
                    {
                        e.Name = nsp + e.Name.LocalName;
                    }

                    IEnumerable<XElement> nodeContainerSearch = xRoot.Elements().Where(obj => (string)obj.Attribute("name") == "pnlSearchCustomers");

                    Console.Write(@"  |- Modify form on PnlSearchCustomers ...");
                    IList<XElement> newSearchCustomersPanel = nodeContainerSearch as IList<XElement> ?? nodeContainerSearch.ToList();
                    if (newSearchCustomersPanel.Count() == 1)
                    {
                        nodeContainerSearch.ElementAt(0).ReplaceWith(xAllEdit);
                        saveConfig = true;
                    }
                    else
                    {
                        Console.WriteLine(" NO PnlSearchCustomers WAS FOUND" + Environment.NewLine);
                    }
                    
                    #endregion

                    if (saveConfig)
                    {
                        xRoot.Save(path + file);
                    }
                }
                #endregion

                #region [..frmDocumentPayments.config]
                path = path; file = @"GUI\frmDocumentPayments.config"; saveConfig = false;
                if (File.Exists(path + file))
                {
                    Console.WriteLine("");
                    Console.WriteLine(" [+] Aggiorno GUI\\frmDocumentPayments.config");

                    BackUpConfiguration(path, "1.2.0.20", file);

                    XDocument doc = XDocument.Load(path + file);
                    XElement xRoot = XElement.Parse(doc.ToString());
                    XNamespace nsp = xRoot.GetDefaultNamespace();

                    #region Construct Nodes
                    Console.Write(@"  |- Update InitialMessage with totale ...");
                    string rAlert = @"
    <property name=""InitialMessage"">
      <value>eval.${Amount.TotalAmount[[Totale Documento {0:€ 0.00}]]}</value>
    </property>
";
                    XElement xInitialMessage = XElement.Parse(rAlert);

                    foreach (var e in xInitialMessage.DescendantsAndSelf())
                    {
                        e.Name = nsp + e.Name.LocalName;
                    }

                    #region InitialMessage
                    IEnumerable<XElement> nodes = xRoot.Elements().Where(obj => (string)obj.Attribute("name") == "frmDocumentPayments");

                    Console.Write(@"  |- Update 'frmDocumentPayments' InitialMessage  ...");

                    if (nodes.Count() == 1)
                    {
                        IEnumerable<XElement> n2 = nodes.ElementAt(0).Elements().Where(obj => (string)obj.Attribute("name") == "InitialMessage");
                        if (n2.Count() == 0)
                        {
                            nodes.ElementAt(0).Add(xInitialMessage);
                            Log.WriteLog("Verify initialMessage - OK");
                            Console.Write(" DONE" + Environment.NewLine);
                            saveConfig = true;
                        }
                        else
                        {
                            n2.ElementAt(0).ReplaceWith(xInitialMessage);
                        }

                        saveConfig = true;
                    }
                    else
                    {
                        Console.Write(" NO frmDocumentPayments WAS FOUND" + Environment.NewLine);
                    }

                    if (saveConfig)
                    {
                        xRoot.Save(path + file);
                    }

                    #endregion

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
