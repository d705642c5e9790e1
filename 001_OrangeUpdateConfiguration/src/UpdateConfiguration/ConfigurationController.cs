using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Xml.Linq;
using System.Xml.XPath;

namespace Orange.UpdateConfiguration
{
    public partial class ConfigController
    {
        public void UpdateConfigurationFiles_1_0_4_8_to_1_0_4_9()
        {
            try
            {
                Console.WriteLine("UpdateConfigurationFiles_1_0_4_8_to_1_0_4_9");
                Log.WriteLog("UpdateConfigurationFiles_1_0_4_8_to_1_0_4_9");

                string dir = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location) + @"\";
                string path;
                string fileName;

                bool mustBeSave = false;

                #region clientConfiguration.config
                path = dir;
                fileName = "clientConfiguration.config";
                mustBeSave = false;
                if (File.Exists(path + fileName))
                {
                    Console.WriteLine("");
                    Console.WriteLine(" [+] Aggiorno clientConfiguration.config");
                    BackUpConfiguration(path, "1.0.4.8", fileName);


                    XDocument xDoc = XDocument.Load(path + fileName);

                    XElement root = XElement.Parse(xDoc.ToString());
                    XNamespace d = root.GetDefaultNamespace();

                    #region add key SelfReciptCodeRegex
                    // <add key="SelfReciptCodeRegex" value="^1299999\d{6}" />

                    XElement addSelfReciptCodeRegex = new XElement("add",
                        new XAttribute("key", "SelfReciptCodeRegex"),
                        new XAttribute("value", @"^1299999\d{6}"));


                    var doc = from obj in root.Elements()
                              where (string)obj.Attribute("key") == "SelfReciptCodeRegex"
                              select obj;

                    Console.Write("  |- Add/Modify key SelfReciptCodeRegex ...");
                    if (doc.Count() == 0)
                    {
                        XElement appo = null;
                        foreach (var item in root.Elements())
                        {
                            if ((string)item.Attribute("key") == "ScaleReciptCodeRegex")
                            {
                                appo = item;
                                break;
                            }
                        }

                        if (appo != null)
                            appo.AddAfterSelf(addSelfReciptCodeRegex);
                        else
                            root.Add(addSelfReciptCodeRegex);

                        Log.WriteLog("Add key SelfReciptCodeRegex - OK");
                        Console.Write(" DONE" + Environment.NewLine);
                        mustBeSave = true;
                    }
                    else
                    {
                        // Verifica e modifica se presente
                        bool mustBeChange = false;
                        foreach (XAttribute item in doc.Attributes())
                        {
                            if (item.Name == "value")
                            {
                                if (item.Value != @"^1299999\d{6}")
                                {
                                    mustBeChange = true;
                                    item.Value = @"^1299999\d{6}";

                                    Log.WriteLog("Modify key SelfReciptCodeRegex - OK");
                                    Console.Write(" DONE" + Environment.NewLine);
                                    mustBeSave = true;
                                    break;
                                }
                            }
                        }
                        if (!mustBeChange)
                            Console.Write(" NO CHANGE REQUIRED" + Environment.NewLine);
                    }
                    #endregion

                    #region add key UpdateDate

                    // <add key="UpdateDate" value="true" />
                    XElement addUpdateDate = new XElement("add",
                        new XAttribute("key", "UpdateDate"),
                        new XAttribute("value", "true"));

                    var doc2 = from obj in root.Elements()
                               where (string)obj.Attribute("key") == "UpdateDate"
                               select obj;

                    Console.Write("  |- Add/Modify key UpdateDate ...");
                    if (doc2.Count() == 0)
                    {
                        XElement appo = null;
                        foreach (var item in root.Elements())
                        {
                            if ((string)item.Attribute("key") == "SendHeader")
                            {
                                appo = item;
                                break;
                            }
                        }

                        if (appo != null)
                            appo.AddAfterSelf(addUpdateDate);
                        else
                            root.Add(addUpdateDate);

                        Log.WriteLog("Add key UpdateDate - OK");
                        Console.Write(" DONE" + Environment.NewLine);
                        mustBeSave = true;
                    }
                    else
                    {
                        // Verifica e modifica se presente
                        bool mustBeChange = false;
                        foreach (XAttribute item in doc2.Attributes())
                        {
                            if (item.Name == "value")
                            {
                                if (item.Value != "true")
                                {
                                    mustBeChange = true;
                                    item.Value = "true";

                                    Log.WriteLog("Modify key UpdateDate - OK");
                                    Console.Write(" DONE" + Environment.NewLine);
                                    mustBeSave = true;
                                    break;
                                }
                            }
                        }
                        if (!mustBeChange)
                            Console.Write(" NO CHANGE REQUIRED" + Environment.NewLine);
                    }
                    #endregion

                    if (mustBeSave)
                        root.Save(path + fileName);
                }
                #endregion

                #region devices.config
                path = dir;
                fileName = "devices.config";
                mustBeSave = false;
                if (File.Exists(path + fileName))
                {
                    Console.WriteLine("");
                    Console.WriteLine(" [+] Aggiorno devices.config");
                    BackUpConfiguration(path, "1.0.4.8", fileName);

                    XDocument xDoc = XDocument.Load(path + fileName);
                    XElement root = XElement.Parse(xDoc.ToString());
                    XNamespace d = root.GetDefaultNamespace();

                    {   // Modifica versione driver
                        /*
                         <device name="FP.EpsonFP90" type="Orange.Base.Device.Output.EpsonUPOS.EpsonUPOSFiscalPrinterBaseDevice, Orange.Base.Device">
                         <device name="FP.WincorTH230" type="Orange.Base.Device.Output.WincorOPOS.WincorFiscalPrinterBaseDevice, Orange.Base.Device">
                         */


                        var printerEpsonFP90 = from obj in root.Elements()
                                    where (string)obj.Attribute("name") == "FP.EpsonFP90"
                                    select obj;


                        var printerWincorTH230 = from obj in root.Elements()
                                               where (string)obj.Attribute("name") == "FP.WincorTH230"
                                               select obj;

                        if (printerEpsonFP90.Count() == 1)
                        {
                            Console.Write("  |- Modify printer FP.EpsonFP90 driver to V2 ...");
                            if (printerEpsonFP90.ElementAt(0).Attribute("type").Value.Equals("Orange.Base.Device.Output.EpsonUPOS.EpsonUPOSFiscalPrinterBaseDevice, Orange.Base.Device"))
                            {
                                printerEpsonFP90.ElementAt(0).Attribute("type").Value = "Orange.Base.Device.Output.EpsonUPOS.EpsonUPOSFiscalPrinterBaseDevice_V2, Orange.Base.Device";

                                Log.WriteLog("| Modify FP.EpsonFP90 to V2 - OK ");
                                Console.Write(" DONE" + Environment.NewLine);
                                mustBeSave = true;
                            }
                            else
                                Console.Write(" NO CHANGE REQUIRED" + Environment.NewLine);
                        }


                        if (printerWincorTH230.Count() == 1)
                        {
                            Console.Write("  |- Modify printer FP.WincorTH230 driver to V2 ...");
                            if (printerWincorTH230.ElementAt(0).Attribute("type").Value.Equals("Orange.Base.Device.Output.WincorOPOS.WincorFiscalPrinterBaseDevice, Orange.Base.Device"))
                            {
                                printerWincorTH230.ElementAt(0).Attribute("type").Value = "Orange.Base.Device.Output.WincorOPOS.WincorFiscalPrinterBaseDevice_V2, Orange.Base.Device";

                                Log.WriteLog("| Modify FP.WincorTH230 to V2 - OK ");
                                Console.Write(" DONE" + Environment.NewLine);
                                mustBeSave = true;
                            }
                            else
                                Console.Write(" NO CHANGE REQUIRED" + Environment.NewLine);
                        }
                    }

                    #region FiscalPrinter
                    /*
                         <entry key="SaleInvoiceReferredReceipt">
                            <dictionary key-type="string" value-type="string">
                              <entry key="TemplateFileName">
                                <value>SaleInvoiceOnFP.vm</value>
                              </entry>
                              <entry key="TemplateType">
                                <value>xml</value>
                              </entry>
                              <entry key="Preview">
                                <value>false</value>
                              </entry>
                              <entry key="NumberOfCopies">
                                <value>2</value>
                              </entry>
                              <entry key="AddContext">
                                <value>HighContext</value>
                              </entry>
                            </dictionary>
                          </entry>
                     */
                    string strSaleInvoiceReferredReceipt = @"
        <entry key=""SaleInvoiceReferredReceipt"">
          <dictionary key-type=""string"" value-type=""string"">
            <entry key=""TemplateFileName"">
              <value>SaleInvoiceOnFP.vm</value>
            </entry>
            <entry key=""TemplateType"">
              <value>xml</value>
            </entry>
            <entry key=""Preview"">
              <value>false</value>
            </entry>
            <entry key=""NumberOfCopies"">
              <value>2</value>
            </entry>
            <entry key=""AddContext"">
              <value>HighContext</value>
            </entry>
          </dictionary>
        </entry>
";

                    XElement entrySaleInvoiceReferredReceipt = XElement.Parse(strSaleInvoiceReferredReceipt);
                    foreach (var elem in entrySaleInvoiceReferredReceipt.DescendantsAndSelf())
                    {
                        elem.Name = d + elem.Name.LocalName;
                    }

                    var deviceFP = from obj in root.Elements()
                                   where (string)obj.Attribute("name") == "FiscalPrinterDevice"
                                   select obj;

                    Console.Write("  |- Add entry SaleInvoiceReferredReceipt Template on FiscalPrinter ...");
                    if (deviceFP.Count() == 1)
                    {
                        var Dictionary = from obj in deviceFP.ElementAt(0).Elements()
                                         where (string)obj.Attribute("name") == "DocumentTypeTemplateMap"
                                         select obj;

                        if (Dictionary.Count() == 1)
                        {
                            var DocumentType = from obj in Dictionary.ElementAt(0).Elements().ElementAt(0).Elements()
                                               where (string)obj.Attribute("key") == "SaleInvoiceReferredReceipt"
                                               select obj;

                            if (DocumentType.Count() == 0)
                            {
                                Dictionary.ElementAt(0).Elements().ElementAt(0).Add(entrySaleInvoiceReferredReceipt);

                                Log.WriteLog("Add entry SaleInvoiceReferredReceipt Template on FiscalPrinter - OK");
                                Console.Write(" DONE" + Environment.NewLine);
                                mustBeSave = true;
                            }
                            else
                                Console.Write(" NO CHANGE REQUIRED" + Environment.NewLine);
                        }
                        else
                            Console.Write(" NO DocumentTypeTemplateMap WAS FOUND" + Environment.NewLine);
                    }
                    else
                        Console.Write(" NO FiscalPrinterDevice WAS FOUND" + Environment.NewLine);



                    if (mustBeSave)
                        root.Save(path + fileName);
                    #endregion
                }
                #endregion

                #region frmDocument.config
                path = dir;
                fileName = @"GUI\frmDocument.config";
                mustBeSave = false;
                if (File.Exists(path + fileName))
                {
                    Console.WriteLine("");
                    Console.WriteLine(" [+] Aggiorno GUI\\frmDocument.config");
                    BackUpConfiguration(path, "1.0.4.8", fileName);

                    XDocument xDoc = XDocument.Load(path + fileName);
                    XElement root = XElement.Parse(xDoc.ToString());
                    XNamespace d = root.GetDefaultNamespace();

                    #region add UpdateSubtotalPromotion & DeleteSubtotalPromotion

                    /*
                     * <value>UpdateSubtotalPromotion</value>
                     * <value>DeleteSubtotalPromotion</value>
                     * */

                    string stringUpdateSubtotalPromotion = @"
            <value>UpdateSubtotalPromotion</value>
";
                    string stringDeleteSubtotalPromotion = @"
            <value>DeleteSubtotalPromotion</value>
";

                    XElement UpdateSubtotalPromotion = XElement.Parse(stringUpdateSubtotalPromotion);
                    XElement DeleteSubtotalPromotion = XElement.Parse(stringDeleteSubtotalPromotion);

                    foreach (var elem in UpdateSubtotalPromotion.DescendantsAndSelf())
                    {
                        elem.Name = d + elem.Name.LocalName;
                    }

                    foreach (var elem in DeleteSubtotalPromotion.DescendantsAndSelf())
                    {
                        elem.Name = d + elem.Name.LocalName;
                    }

                    var docCommandButton = from obj in root.Descendants(d + "object")
                             where obj.Attribute("type") != null && (string)obj.Attribute("type") == "Orange.Base.Engine.GUI.Buttons.DocumentObserverCommandButton, Orange.Base.Engine"
                             select obj;
                    Console.Write("  |- Check TotalButton ...");
                    XElement totalButton = null;
                    foreach (XElement item in docCommandButton.Elements())
                    {
                        if (item.Name.LocalName.Equals("property") && item.Attribute("name") != null && item.Attribute("value") != null && item.Attribute("name").Value.Equals("Name") && item.Attribute("value").Value.Equals("TotalButton"))
                        {
                            totalButton = item.Parent;
                        }
                    }

                    if (totalButton != null)
                    {
                        var plusButtonList = from obj in totalButton.Elements()
                                             where obj.Attribute("name") != null && (string)obj.Attribute("name") == "DataNameList"
                                             select obj;

                        bool askForSubtotalPromotion = false;
                        bool askForDeleteSubtotalPromotion = false;
                        if (plusButtonList.Count() == 1)
                        {
                            foreach (var item in plusButtonList.Elements().ElementAt(0).Elements())
                            {
                                if (item.Value.Equals("UpdateSubtotalPromotion"))
                                {
                                    askForSubtotalPromotion = true;
                                }

                                if (item.Value.Equals("DeleteSubtotalPromotion"))
                                {
                                    askForDeleteSubtotalPromotion = true;
                                }
                            }


                            if (!askForSubtotalPromotion)
                            {
                                plusButtonList.ElementAt(0).Elements().Last().Add(UpdateSubtotalPromotion);
                                Log.WriteLog("Add UpdateSubtotalPromotion - OK ");
                                Console.Write(" Add UpdateSubtotalPromotion");
                                mustBeSave = true;
                            }

                            if (!askForDeleteSubtotalPromotion)
                            {
                                plusButtonList.ElementAt(0).Elements().Last().Add(DeleteSubtotalPromotion);
                                Log.WriteLog("| Add DeleteSubtotalPromotion - OK ");
                                Console.Write(" Add DeleteSubtotalPromotion");
                                mustBeSave = true;
                            }

                            if (askForDeleteSubtotalPromotion == true && askForSubtotalPromotion == true)
                                Console.Write(" NO CHANGE REQUIRED" + Environment.NewLine);
                            else
                                Console.Write(" DONE" + Environment.NewLine);

                        }
                        else
                            Console.Write(" NO DataNameList WAS FOUND" + Environment.NewLine);
                    }
                    else
                        Console.Write(" NO TotalButton WAS FOUND" + Environment.NewLine);

                    #endregion

                    #region aggiunta button Fatt Sctr.
                    string stringFattSctr = @"
        <object type=""Orange.Base.Engine.GUI.Buttons.CommandButton, Orange.Base.Engine"" singleton=""false"">
          <constructor-arg name=""skin"" ref=""BaseButton50x50giallo"" />
          <property name=""Text"" value=""Fatt\r\nSctr."" />
          <property name=""Font"" ref=""DefaultFont12bold"" />
          <property name=""Commands"">
            <list element-type=""string"">
              <value>PrintDocument(13)[func][gui]</value>
            </list>
          </property>
        </object>
";
                    XElement FattSctr = XElement.Parse(stringFattSctr);
                    foreach (var elem in FattSctr.DescendantsAndSelf())
                    {
                        elem.Name = d + elem.Name.LocalName;
                    }

                    Console.Write("  |- Add button Fattura ...");
                    var commandButtons = from obj in root.Descendants(d + "object")
                                         where (string)obj.Attribute("type") == "Orange.Base.Engine.GUI.Buttons.CommandButton, Orange.Base.Engine"
                                         select obj;

                    bool exists = false;
                    foreach (XElement item in commandButtons.Elements())
                    {
                        if (item.Name.LocalName.Equals("property") && item.Attribute("name") != null && item.Attribute("value") != null && item.Attribute("name").Value.Equals("Text") && item.Attribute("value").Value.Equals(@"Fatt\r\nSctr."))
                        {
                            exists = true;
                            break;
                        }
                    }


                    if (!exists)
                    {
                        var baseButtons = from obj in root.Descendants(d + "ref")
                                          where (string)obj.Attribute("object") == "BaseButton50x50blank"
                                          select obj;


                        if (baseButtons.Count() > 0)
                        {
                            baseButtons.First<XElement>().AddBeforeSelf(FattSctr);
                            baseButtons.First<XElement>().Remove();

                            Log.WriteLog("Add button Fattura - OK");
                            Console.Write(" DONE" + Environment.NewLine);
                            mustBeSave = true;
                        }
                        else
                            Console.Write(" NO BaseButton50x50blank WAS FOUND" + Environment.NewLine);
                    }
                    else
                        Console.Write(" NO CHANGE REQUIRED" + Environment.NewLine);


                    if (mustBeSave)
                        root.Save(path + fileName);
                    #endregion
                }
                #endregion

                #region skin.config
                path = dir;
                fileName = @"GUI\skin.config";
                mustBeSave = false;
                if (File.Exists(path + fileName))
                {
                    Console.WriteLine("");
                    Console.WriteLine(" [+] Aggiorno GUI\\skin.config");
                    BackUpConfiguration(path, "1.0.4.8", fileName);

                    XDocument xDoc = XDocument.Load(path + fileName);
                    XElement root = XElement.Parse(xDoc.ToString());
                    XNamespace d = root.GetDefaultNamespace();


                    #region RowTemplate_ItemFullText_SalePrice
                    string RowTemplate_ItemFullText_SalePrice = @"
  <!-- ItemFullText -->
  <object name=""RowTemplate_ItemFullText_SalePrice"" type=""Orange.Base.Engine.GUI.Grids.Row, Orange.Base.Engine"" singleton=""false"">
    <property name=""Dock"" value=""Bottom"" />
    <property name=""BackColor"" value=""Transparent"" />
    <property name=""Height"" value=""36"" />
    <property name=""Width"" value=""633"" />
    <property name=""Padding"">
      <object type=""System.Windows.Forms.Padding, System.Windows.Forms"" singleton=""false"">
        <constructor-arg name=""all"" value=""0"" />
      </object>
    </property>
    <property name=""Margin"">
      <object type=""System.Windows.Forms.Padding, System.Windows.Forms"" singleton=""false"">
        <constructor-arg name=""all"" value=""0"" />
      </object>
    </property>
    <property name=""ColumnCount"" value=""3"" />
    <property name=""RowCount"" value=""1"" />
    <property name=""ColumnStyles"">
      <list>
        <object type=""System.Windows.Forms.ColumnStyle, System.Windows.Forms"" singleton=""false"">
          <constructor-arg name=""sizeType"" value=""Percent"" />
          <constructor-arg name=""width"" type=""float"" value=""50"" />
        </object>
        <object type=""System.Windows.Forms.ColumnStyle, System.Windows.Forms"" singleton=""false"">
          <constructor-arg name=""sizeType"" value=""Percent"" />
          <constructor-arg name=""width"" type=""float"" value=""35"" />
        </object>
        <object type=""System.Windows.Forms.ColumnStyle, System.Windows.Forms"" singleton=""false"">
          <constructor-arg name=""sizeType"" value=""Percent"" />
          <constructor-arg name=""width"" type=""float"" value=""15"" />
        </object>
      </list>
    </property>
    <property name=""RowStyles"">
      <list>
        <object type=""System.Windows.Forms.RowStyle, System.Windows.Forms"" singleton=""false""></object>
      </list>
    </property>
    <property name=""Columns"">
      <list>
        <object type=""Orange.Base.Engine.GUI.Grids.Column, Orange.Base.Engine"" singleton=""false"">
          <property name=""Padding"">
            <object type=""System.Windows.Forms.Padding, System.Windows.Forms"" singleton=""false"">
              <constructor-arg name=""all"" value=""0"" />
            </object>
          </property>
          <property name=""Margin"">
            <object type=""System.Windows.Forms.Padding, System.Windows.Forms"" singleton=""false"">
              <constructor-arg name=""all"" value=""0"" />
            </object>
          </property>
          <property name=""BackColor"" value=""Transparent"" />
          <property name=""Height"" value=""36"" />
          <property name=""Dock"" value=""Fill"" />
          <property name=""TextAlign"" value=""MiddleLeft"" />
          <property name=""TemplateText"">
            <value>${Item.Description}</value>
          </property>
          <property name=""Font"" ref=""DefaultFont12"" />
          <property name=""ForeColor"" value=""DarkBlue"" />
        </object>
        <object type=""Orange.Base.Engine.GUI.Grids.Column, Orange.Base.Engine"" singleton=""false"">
          <property name=""Padding"">
            <object type=""System.Windows.Forms.Padding, System.Windows.Forms"" singleton=""false"">
              <constructor-arg name=""all"" value=""0"" />
            </object>
          </property>
          <property name=""Margin"">
            <object type=""System.Windows.Forms.Padding, System.Windows.Forms"" singleton=""false"">
              <constructor-arg name=""all"" value=""0"" />
            </object>
          </property>
          <property name=""BackColor"" value=""Transparent"" />
          <property name=""Height"" value=""36"" />
          <property name=""Dock"" value=""Fill"" />
          <property name=""TextAlign"" value=""MiddleLeft"" />
          <property name=""TemplateText"">
            <value>Cod. ${Item.Code} ${Item.Plus != null and Item.Plus.Count &gt; 0 ? ' - PLU ' + Item.Plus[0].Code : ''}</value>
          </property>
          <property name=""Font"" ref=""DefaultFont12"" />
          <property name=""ForeColor"" value=""DarkBlue"" />
        </object>
        <object type=""Orange.Base.Engine.GUI.Grids.Column, Orange.Base.Engine"" singleton=""false"">
          <property name=""Padding"">
            <object type=""System.Windows.Forms.Padding, System.Windows.Forms"" singleton=""false"">
              <constructor-arg name=""all"" value=""0"" />
            </object>
          </property>
          <property name=""Margin"">
            <object type=""System.Windows.Forms.Padding, System.Windows.Forms"" singleton=""false"">
              <constructor-arg name=""all"" value=""0"" />
            </object>
          </property>
          <property name=""BackColor"" value=""Transparent"" />
          <property name=""Height"" value=""36"" />
          <property name=""Dock"" value=""Fill"" />
          <property name=""TextAlign"" value=""MiddleRight"" />
          <property name=""TemplateText"">
            <value>${Price[[{0:€ 0.00}]]}</value>
          </property>
          <property name=""Font"" ref=""DefaultFont12"" />
          <property name=""ForeColor"" value=""DarkBlue"" />
        </object>
      </list>
    </property>
  </object>
";
                    XElement RowTemplateItemFullTextSalePrice = XElement.Load(new StringReader(RowTemplate_ItemFullText_SalePrice));
                    foreach (var elem in RowTemplateItemFullTextSalePrice.DescendantsAndSelf())
                    {
                        elem.Name = d + elem.Name.LocalName;
                    }

                    var RowTemplateItemFullTextSalePriceQr = from obj in root.Elements()
                               where (string)obj.Attribute("name") == "RowTemplate_ItemFullText_SalePrice"
                               select obj;
                    Console.Write("  |- Add object RowTemplate_ItemFullText_SalePrice ...");
                    if (RowTemplateItemFullTextSalePriceQr.Count() == 0)
                    {
                        root.Add(RowTemplateItemFullTextSalePrice);
                        Log.WriteLog("Add object RowTemplate_ItemFullText_SalePrice - OK");
                        Console.Write(" DONE" + Environment.NewLine);
                        mustBeSave = true;
                    }
                    else
                        Console.Write(" NO CHANGE REQUIRED" + Environment.NewLine);
                    #endregion

                    #region RowTemplate_CustomerFullText_Customer
                    string RowTemplate_CustomerFullText_Customer = @"
  <!-- CustomerFullText -->
  <object name=""RowTemplate_CustomerFullText_Customer"" type=""Orange.Base.Engine.GUI.Grids.Row, Orange.Base.Engine"" singleton=""false"">
    <property name=""Dock"" value=""Bottom"" />
    <property name=""BackColor"" value=""Transparent"" />
    <property name=""Height"" value=""36"" />
    <property name=""Width"" value=""633"" />
    <property name=""Padding"">
      <object type=""System.Windows.Forms.Padding, System.Windows.Forms"" singleton=""false"">
        <constructor-arg name=""all"" value=""0"" />
      </object>
    </property>
    <property name=""Margin"">
      <object type=""System.Windows.Forms.Padding, System.Windows.Forms"" singleton=""false"">
        <constructor-arg name=""all"" value=""0"" />
      </object>
    </property>
    <property name=""ColumnCount"" value=""3"" />
    <property name=""RowCount"" value=""1"" />
    <property name=""ColumnStyles"">
      <list>
        <object type=""System.Windows.Forms.ColumnStyle, System.Windows.Forms"" singleton=""false"">
          <constructor-arg name=""sizeType"" value=""Percent"" />
          <constructor-arg name=""width"" type=""float"" value=""30"" />
        </object>
        <object type=""System.Windows.Forms.ColumnStyle, System.Windows.Forms"" singleton=""false"">
          <constructor-arg name=""sizeType"" value=""Percent"" />
          <constructor-arg name=""width"" type=""float"" value=""20"" />
        </object>
        <object type=""System.Windows.Forms.ColumnStyle, System.Windows.Forms"" singleton=""false"">
          <constructor-arg name=""sizeType"" value=""Percent"" />
          <constructor-arg name=""width"" type=""float"" value=""50"" />
        </object>
      </list>
    </property>
    <property name=""RowStyles"">
      <list>
        <object type=""System.Windows.Forms.RowStyle, System.Windows.Forms"" singleton=""false""></object>
      </list>
    </property>
    <property name=""Columns"">
      <list>
        <object type=""Orange.Base.Engine.GUI.Grids.Column, Orange.Base.Engine"" singleton=""false"">
          <property name=""Padding"">
            <object type=""System.Windows.Forms.Padding, System.Windows.Forms"" singleton=""false"">
              <constructor-arg name=""all"" value=""0"" />
            </object>
          </property>
          <property name=""Margin"">
            <object type=""System.Windows.Forms.Padding, System.Windows.Forms"" singleton=""false"">
              <constructor-arg name=""all"" value=""0"" />
            </object>
          </property>
          <property name=""BackColor"" value=""Transparent"" />
          <property name=""Height"" value=""36"" />
          <property name=""Dock"" value=""Fill"" />
          <property name=""TextAlign"" value=""MiddleLeft"" />
          <property name=""TemplateText"">
            <value>${Person.BusinessName != null and Person.BusinessName != '' ? Person.BusinessName : Person.LastName + ' ' + Person.FirstName}</value>
          </property>
          <property name=""Font"" ref=""DefaultFont12"" />
          <property name=""ForeColor"" value=""DarkBlue"" />
        </object>
        <object type=""Orange.Base.Engine.GUI.Grids.Column, Orange.Base.Engine"" singleton=""false"">
          <property name=""Padding"">
            <object type=""System.Windows.Forms.Padding, System.Windows.Forms"" singleton=""false"">
              <constructor-arg name=""all"" value=""0"" />
            </object>
          </property>
          <property name=""Margin"">
            <object type=""System.Windows.Forms.Padding, System.Windows.Forms"" singleton=""false"">
              <constructor-arg name=""all"" value=""0"" />
            </object>
          </property>
          <property name=""BackColor"" value=""Transparent"" />
          <property name=""Height"" value=""36"" />
          <property name=""Dock"" value=""Fill"" />
          <property name=""TextAlign"" value=""MiddleLeft"" />
          <property name=""TemplateText"">
            <value>${Person.VatNumber != null and Person.VatNumber != '' ? 'P.IVA ' + Person.VatNumber : Person.FiscalCode != null and Person.FiscalCode != '' ? 'C.F. ' + Person.FiscalCode : ''}</value>
          </property>
          <property name=""Font"" ref=""DefaultFont12"" />
          <property name=""ForeColor"" value=""DarkBlue"" />
        </object>
        <object type=""Orange.Base.Engine.GUI.Grids.Column, Orange.Base.Engine"" singleton=""false"">
          <property name=""Padding"">
            <object type=""System.Windows.Forms.Padding, System.Windows.Forms"" singleton=""false"">
              <constructor-arg name=""all"" value=""0"" />
            </object>
          </property>
          <property name=""Margin"">
            <object type=""System.Windows.Forms.Padding, System.Windows.Forms"" singleton=""false"">
              <constructor-arg name=""all"" value=""0"" />
            </object>
          </property>
          <property name=""BackColor"" value=""Transparent"" />
          <property name=""Height"" value=""36"" />
          <property name=""Dock"" value=""Fill"" />
          <property name=""TextAlign"" value=""MiddleLeft"" />
          <property name=""TemplateText"">
            <value>${Person.PrimaryAddress != null and Person.PrimaryAddress.Address1 != null and Person.PrimaryAddress.Address1 != '' ? Person.PrimaryAddress.Address1 : ''} ${Person.PrimaryAddress != null and Person.PrimaryAddress.PostalCode != null and Person.PrimaryAddress.PostalCode != '' ? Person.PrimaryAddress.PostalCode : ''} ${Person.PrimaryAddress != null and Person.PrimaryAddress.City != null and Person.PrimaryAddress.City != '' ? Person.PrimaryAddress.City : ''}${Person.PrimaryAddress != null and Person.PrimaryAddress.Province != null and Person.PrimaryAddress.Province != '' ? ' (' + Person.PrimaryAddress.Province + ')' : ''}</value>
          </property>
          <property name=""Font"" ref=""DefaultFont12"" />
          <property name=""ForeColor"" value=""DarkBlue"" />
        </object>
      </list>
    </property>
  </object>
";
                    XElement RowTemplateCustomerFullTextCustomer = XElement.Load(new StringReader(RowTemplate_CustomerFullText_Customer));
                    foreach (var elem in RowTemplateCustomerFullTextCustomer.DescendantsAndSelf())
                    {
                        elem.Name = d + elem.Name.LocalName;
                    }

                    var RowTemplateCustomerFullTextCustomerQr = from obj in root.Elements()
                                                          where (string)obj.Attribute("name") == "RowTemplate_CustomerFullText_Customer"
                                                          select obj;
                    Console.Write("  |- Add object RowTemplate_CustomerFullText_Customer ...");
                    if (RowTemplateCustomerFullTextCustomerQr.Count() == 0)
                    {
                        root.Add(RowTemplateCustomerFullTextCustomer);
                        Log.WriteLog("Add object RowTemplate_CustomerFullText_Customer - OK");
                        Console.Write(" DONE" + Environment.NewLine);
                        mustBeSave = true;
                    }
                    else
                        Console.Write(" NO CHANGE REQUIRED" + Environment.NewLine);
                    #endregion

                    #region RowTemplate_CustomerFullText_LiteFidelityCustomer
                    string RowTemplate_CustomerFullText_LiteFidelityCustomer = @"
  <object name=""RowTemplate_CustomerFullText_LiteFidelityCustomer"" type=""Orange.Base.Engine.GUI.Grids.Row, Orange.Base.Engine"" singleton=""false"">
    <property name=""Dock"" value=""Bottom"" />
    <property name=""BackColor"" value=""Transparent"" />
    <property name=""Height"" value=""36"" />
    <property name=""Width"" value=""633"" />
    <property name=""Padding"">
      <object type=""System.Windows.Forms.Padding, System.Windows.Forms"" singleton=""false"">
        <constructor-arg name=""all"" value=""0"" />
      </object>
    </property>
    <property name=""Margin"">
      <object type=""System.Windows.Forms.Padding, System.Windows.Forms"" singleton=""false"">
        <constructor-arg name=""all"" value=""0"" />
      </object>
    </property>
    <property name=""ColumnCount"" value=""3"" />
    <property name=""RowCount"" value=""1"" />
    <property name=""ColumnStyles"">
      <list>
        <object type=""System.Windows.Forms.ColumnStyle, System.Windows.Forms"" singleton=""false"">
          <constructor-arg name=""sizeType"" value=""Percent"" />
          <constructor-arg name=""width"" type=""float"" value=""30"" />
        </object>
        <object type=""System.Windows.Forms.ColumnStyle, System.Windows.Forms"" singleton=""false"">
          <constructor-arg name=""sizeType"" value=""Percent"" />
          <constructor-arg name=""width"" type=""float"" value=""20"" />
        </object>
        <object type=""System.Windows.Forms.ColumnStyle, System.Windows.Forms"" singleton=""false"">
          <constructor-arg name=""sizeType"" value=""Percent"" />
          <constructor-arg name=""width"" type=""float"" value=""50"" />
        </object>
      </list>
    </property>
    <property name=""RowStyles"">
      <list>
        <object type=""System.Windows.Forms.RowStyle, System.Windows.Forms"" singleton=""false""></object>
      </list>
    </property>
    <property name=""Columns"">
      <list>
        <object type=""Orange.Base.Engine.GUI.Grids.Column, Orange.Base.Engine"" singleton=""false"">
          <property name=""Padding"">
            <object type=""System.Windows.Forms.Padding, System.Windows.Forms"" singleton=""false"">
              <constructor-arg name=""all"" value=""0"" />
            </object>
          </property>
          <property name=""Margin"">
            <object type=""System.Windows.Forms.Padding, System.Windows.Forms"" singleton=""false"">
              <constructor-arg name=""all"" value=""0"" />
            </object>
          </property>
          <property name=""BackColor"" value=""Transparent"" />
          <property name=""Height"" value=""36"" />
          <property name=""Dock"" value=""Fill"" />
          <property name=""TextAlign"" value=""MiddleLeft"" />
          <property name=""TemplateText"">
            <value>${Surname != null and Surname != '' ? Surname : ''} ${Name != null and Name != '' ? Name : ''}</value>
          </property>
          <property name=""Font"" ref=""DefaultFont12"" />
          <property name=""ForeColor"" value=""DarkBlue"" />
        </object>
        <object type=""Orange.Base.Engine.GUI.Grids.Column, Orange.Base.Engine"" singleton=""false"">
          <property name=""Padding"">
            <object type=""System.Windows.Forms.Padding, System.Windows.Forms"" singleton=""false"">
              <constructor-arg name=""all"" value=""0"" />
            </object>
          </property>
          <property name=""Margin"">
            <object type=""System.Windows.Forms.Padding, System.Windows.Forms"" singleton=""false"">
              <constructor-arg name=""all"" value=""0"" />
            </object>
          </property>
          <property name=""BackColor"" value=""Transparent"" />
          <property name=""Height"" value=""36"" />
          <property name=""Dock"" value=""Fill"" />
          <property name=""TextAlign"" value=""MiddleLeft"" />
          <property name=""TemplateText"">
            <value>${FidelityCardCode != null and FidelityCardCode != '' ? FidelityCardCode : ''} ${FidelityCardIsLock == true ? '(B)' : ''}</value>
          </property>
          <property name=""Font"" ref=""DefaultFont12"" />
          <property name=""ForeColor"" value=""DarkBlue"" />
        </object>
        <object type=""Orange.Base.Engine.GUI.Grids.Column, Orange.Base.Engine"" singleton=""false"">
          <property name=""Padding"">
            <object type=""System.Windows.Forms.Padding, System.Windows.Forms"" singleton=""false"">
              <constructor-arg name=""all"" value=""0"" />
            </object>
          </property>
          <property name=""Margin"">
            <object type=""System.Windows.Forms.Padding, System.Windows.Forms"" singleton=""false"">
              <constructor-arg name=""all"" value=""0"" />
            </object>
          </property>
          <property name=""BackColor"" value=""Transparent"" />
          <property name=""Height"" value=""36"" />
          <property name=""Dock"" value=""Fill"" />
          <property name=""TextAlign"" value=""MiddleLeft"" />
          <property name=""TemplateText"">
            <value>${Address != null and Address != '' ? Address : ''} ${Cap != null and Cap != '' ? Cap : ''} ${City != null and City != '' ? City : ''}${Province != null and Province != '' ? ' (' + Province + ')' : ''}</value>
          </property>
          <property name=""Font"" ref=""DefaultFont12"" />
          <property name=""ForeColor"" value=""DarkBlue"" />
        </object>
      </list>
    </property>
  </object>
";

                    XElement RowTemplateCustomerFullTextLiteFidelityCustomer = XElement.Load(new StringReader(RowTemplate_CustomerFullText_LiteFidelityCustomer));
                    foreach (var elem in RowTemplateCustomerFullTextLiteFidelityCustomer.DescendantsAndSelf())
                    {
                        elem.Name = d + elem.Name.LocalName;
                    }

                    var RowTemplateCustomerFullTextLiteFidelityCustomerQr = from obj in root.Elements()
                                     where (string)obj.Attribute("name") == "RowTemplate_CustomerFullText_LiteFidelityCustomer"
                                     select obj;
                    Console.Write("  |- Add object RowTemplate_CustomerFullText_LiteFidelityCustomer ...");
                    if (RowTemplateCustomerFullTextLiteFidelityCustomerQr.Count() == 0)
                    {
                        root.Add(RowTemplateCustomerFullTextLiteFidelityCustomer);
                        Log.WriteLog("Add object RowTemplate_CustomerFullText_LiteFidelityCustomer - OK");
                        Console.Write(" DONE" + Environment.NewLine);
                        mustBeSave = true;
                    }
                    else
                        Console.Write(" NO CHANGE REQUIRED" + Environment.NewLine);
                    #endregion

                    if (mustBeSave)
                        root.Save(path + fileName);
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
