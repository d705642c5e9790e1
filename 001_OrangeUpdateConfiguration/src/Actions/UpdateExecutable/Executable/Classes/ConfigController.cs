using System;
using System.IO;
using System.Xml.Linq;
using System.Reflection;
using System.Linq;
using System.Collections.Generic;

namespace Orange.UpdateConfiguration
{
  public partial class ConfigController
  {
    public void UpdateConfigurationFiles_1_1_0_4_to_1_1_0_5()
    {
      try
      {
        Console.WriteLine("UpdateConfigurationFiles_1_1_0_4_to_1_1_0_5()");
        Log.WriteLog("UpdateConfigurationFiles_1_1_0_4_to_1_1_0_5()");

        #region <UPDATE engine.config>
        String asmLocation = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location) + "\\";
        String configFile = asmLocation;
        String SupportFilename = "engine.config";
        Boolean updated = false;
        if (File.Exists(configFile + SupportFilename))
        {
          Console.WriteLine("");
          Console.WriteLine(" [+] Aggiorno engine.config");
          BackUpConfiguration(configFile, "1.1.0.4", SupportFilename);

          #region 1.1.0.5 - Update entry ItemDocumentDetail Pattern
          XDocument xdoc = XDocument.Load(configFile + SupportFilename);
          XElement xroot = XElement.Parse(xdoc.ToString());
          XNamespace ns = xroot.GetDefaultNamespace();

          #region <entry key="ItemDocumentDetail">
          XName entry_name = "{" + ns.NamespaceName + "}entry";
          XElement entry_node = new XElement(entry_name,
                                             new XAttribute("key", "ItemDocumentDetail"),
                                                            new XElement("{" + ns.NamespaceName + "}value", new XCData(String.Format(@"
                <div class=""Descrizione"">
                  ${{(PromotionType=='ContextualPremiumPickUpPromotion' or PromotionType=='BookingOrContextualPremiumPickUpPromotion') ? '<img src=""' + ResourceFactory.GetAbsoluteImagePath('GUIRes\Flags\premium.gif') + '"" border=""0"" width=""16"" height=""16"">' : (SaleType=='Gift' ? '<img src=""' + ResourceFactory.GetAbsoluteImagePath('GUIRes\Flags\gift.gif') + '"" border=""0"" width=""16"" height=""16"">' : (HasPromotionPrice==true ? '<img src=""' + ResourceFactory.GetAbsoluteImagePath('GUIRes\Flags\newpricepromotion.gif') + '"" border=""0"" width=""16"" height=""16"">' : ''))}}
                  ${{Description}}
                </div>
                <div class=""Quantita"">
                  ${{
				          (SaleType == 'Scale' or SaleType == 'EAN2Weight' or SaleType == 'EAN2Price')
				          ?			  
				          FiscalQuantity == 0 ? StockQuantity != 0 and StockQuantity != 1 and StockQuantity != -1 ? StockQuantity.ToString('0.000') + ' ' + Unit.Unit + ' X ' + Price.ToString('0.00') + ' €/' + Unit.Unit : '' : FiscalQuantity != 1 and FiscalQuantity != -1 ? FiscalQuantity.ToString('0.000') + ' ' + Unit.Unit + ' X ' + Price.ToString('0.00') + ' €/' + Unit.Unit : ''
				          :
				          FiscalQuantity == 0 ? StockQuantity != 0 and StockQuantity != 1 and StockQuantity != -1 ? StockQuantity.ToString('0.###') + ' ' + Unit.Unit + ' X ' + Price.ToString('0.00') + ' €/' + Unit.Unit : '' : FiscalQuantity != 1 and FiscalQuantity != -1 ? FiscalQuantity.ToString('0.###') + ' ' + Unit.Unit + ' X ' + Price.ToString('0.00') + ' €/' + Unit.Unit : ''
				          }}
                </div>
                <div class=""Importo"">
                  ${{FiscalQuantity == 0 and StockQuantity != 0 ? StockQuantity * Price : FiscalAmount[[{{0:€ 0.00}}]]}}
                </div>
                <div class=""CodiceLottiMatricole"">
                  ${{SerialBatch != null and SerialBatch.Count > 0 ? 'Ser./Mat. '+SerialBatch[0].Code : ''}}
                </div>
                                "))));
          #endregion

          #region <entry key="ItemDocumentDetailDeleted">
          XName entry_name_deleted = "{" + ns.NamespaceName + "}entry";
          XElement entry_node_deleted = new XElement(entry_name_deleted,
                                             new XAttribute("key", "ItemDocumentDetailDeleted"),
                                                            new XElement("{" + ns.NamespaceName + "}value", new XCData(String.Format(@"
                <div class=""Descrizione"" style=""text-decoration: line-through"">
                  ${{(PromotionType=='ContextualPremiumPickUpPromotion' or PromotionType=='BookingOrContextualPremiumPickUpPromotion') ? '<img src=""' + ResourceFactory.GetAbsoluteImagePath('GUIRes\Flags\premium.gif') + '"" border=""0"" width=""16"" height=""16"">' : (SaleType=='Gift' ? '<img src=""' + ResourceFactory.GetAbsoluteImagePath('GUIRes\Flags\gift.gif') + '"" border=""0"" width=""16"" height=""16"">' : (HasPromotionPrice==true ? '<img src=""' + ResourceFactory.GetAbsoluteImagePath('GUIRes\Flags\newpricepromotion.gif') + '"" border=""0"" width=""16"" height=""16"">' : ''))}}
                  ${{Description}}
                </div>
                <div class=""Quantita"" style=""text-decoration: line-through"">
                  ${{
				          (SaleType == 'Scale' or SaleType == 'EAN2Weight' or SaleType == 'EAN2Price')
				          ?			  
				          FiscalQuantity == 0 ? StockQuantity != 0 and StockQuantity != 1 and StockQuantity != -1 ? StockQuantity.ToString('0.000') + ' ' + Unit.Unit + ' X ' + Price.ToString('0.00') + ' €/' + Unit.Unit : '' : FiscalQuantity != 1 and FiscalQuantity != -1 ? FiscalQuantity.ToString('0.000') + ' ' + Unit.Unit + ' X ' + Price.ToString('0.00') + ' €/' + Unit.Unit : ''
				          :
				          FiscalQuantity == 0 ? StockQuantity != 0 and StockQuantity != 1 and StockQuantity != -1 ? StockQuantity.ToString('0.###') + ' ' + Unit.Unit + ' X ' + Price.ToString('0.00') + ' €/' + Unit.Unit : '' : FiscalQuantity != 1 and FiscalQuantity != -1 ? FiscalQuantity.ToString('0.###') + ' ' + Unit.Unit + ' X ' + Price.ToString('0.00') + ' €/' + Unit.Unit : ''
				          }}
                </div>
                <div class=""Importo"" style=""text-decoration: line-through"">
                  ${{FiscalQuantity == 0 and StockQuantity != 0 ? StockQuantity * Price : FiscalAmount[[{{0:€ 0.00}}]]}}
                </div>
                <div class=""CodiceLottiMatricole"" style=""text-decoration: line-through"">
                  ${{SerialBatch != null and SerialBatch.Count > 0 ? 'Ser./Mat. '+SerialBatch[0].Code : ''}}
                </div>
                                "))));
          #endregion

          IEnumerable<XElement> cfg_WindowsFormLineDisplayDevice = from obj in xroot.Elements()
                                                                    where (String)obj.Attribute("name") == "WindowsFormLineDisplayDevice"
                                                                    select obj;
          Console.Write("  |- Update entry ItemDocumentDetail Pattern ...");
          if (cfg_WindowsFormLineDisplayDevice.Count() == 1)
          {
            IEnumerable<XElement> cfg_DisplayPatterns = from obj in cfg_WindowsFormLineDisplayDevice.ElementAt(0).Elements()
                                                                        where (String)obj.Attribute("name") == "DisplayPatterns"
                                                                        select obj;
            if (cfg_DisplayPatterns.Count() == 1)
            {
              IEnumerable<XElement> cfg_ItemDocumentDetail = from obj in cfg_DisplayPatterns.ElementAt(0).Elements().ElementAt(0).Elements()
                                                                      where (String)obj.Attribute("key") == "ItemDocumentDetail"
                                                                      select obj;
              if (cfg_ItemDocumentDetail.Count() > 0)
              {
                if (cfg_ItemDocumentDetail.ElementAt(0).ToString() == entry_node.ToString())
                {
                  Console.Write(" NO CHANGE REQUIRED" + Environment.NewLine);
                }
                else
                {
                  cfg_ItemDocumentDetail.ElementAt(0).AddAfterSelf(entry_node);
                  cfg_ItemDocumentDetail.ElementAt(0).Remove();
                  Log.WriteLog("Update entry ItemDocumentDetail Pattern - OK");
                  Console.Write(" DONE" + Environment.NewLine);
                  updated = true;
                }
              }
              else
              {
                Console.Write(" NO ItemDocumentDetail WAS FOUND" + Environment.NewLine);
              }
            }
            else
            {
              Console.Write(" NO DisplayPatterns WAS FOUND" + Environment.NewLine);
            }
          }
          else
          {
            Console.Write(" NO WindowsFormLineDisplayDevice WAS FOUND" + Environment.NewLine);
          }
          Console.Write("  |- Update entry ItemDocumentDetailDeleted Pattern ...");
          if (cfg_WindowsFormLineDisplayDevice.Count() == 1)
          {
            IEnumerable<XElement> cfg_DisplayPatterns = from obj in cfg_WindowsFormLineDisplayDevice.ElementAt(0).Elements()
                                                        where (String)obj.Attribute("name") == "DisplayPatterns"
                                                        select obj;
            if (cfg_DisplayPatterns.Count() == 1)
            {
              IEnumerable<XElement> cfg_ItemDocumentDetailDeleted = from obj in cfg_DisplayPatterns.ElementAt(0).Elements().ElementAt(0).Elements()
                                                             where (String)obj.Attribute("key") == "ItemDocumentDetailDeleted"
                                                             select obj;
              if (cfg_ItemDocumentDetailDeleted.Count() > 0)
              {
                if (cfg_ItemDocumentDetailDeleted.ElementAt(0).ToString() == entry_node_deleted.ToString())
                {
                  Console.Write(" NO CHANGE REQUIRED" + Environment.NewLine);
                }
                else
                {
                  cfg_ItemDocumentDetailDeleted.ElementAt(0).AddAfterSelf(entry_node_deleted);
                  cfg_ItemDocumentDetailDeleted.ElementAt(0).Remove();
                  Log.WriteLog("Update entry ItemDocumentDetailDeleted Pattern - OK");
                  Console.Write(" DONE" + Environment.NewLine);
                  updated = true;
                }
              }
              else
              {
                Console.Write(" NO ItemDocumentDetailDeleted WAS FOUND" + Environment.NewLine);
              }
            }
            else
            {
              Console.Write(" NO DisplayPatterns WAS FOUND" + Environment.NewLine);
            }
          }
          else
          {
            Console.Write(" NO WindowsFormLineDisplayDevice WAS FOUND" + Environment.NewLine);
          }



          #endregion

          #region Add Working.Doc 

          #region <entry key="WorkingDocument">
          XName entry_name_wd = "{" + ns.NamespaceName + "}entry";
          XElement entry_node_wd = new XElement(entry_name_wd, new XAttribute("key", "WorkingDocument"), new XAttribute("value-ref", "TestFiscalPrinterDevice"));
          #endregion

          IEnumerable<XElement> cfg_ApplicationController = from obj in xroot.Elements()
                                                       where (String)obj.Attribute("name") == "ApplicationController"
                                                       select obj;
          Console.Write("  |- Add entry WorkingDocument ...");
          if (cfg_ApplicationController.Count() == 1)
          {
            IEnumerable<XElement> cfg_ReportTypePrinterMap = from obj in cfg_ApplicationController.ElementAt(0).Elements()
                                                             where (String)obj.Attribute("name") == "ReportTypePrinterMap"
                                                             select obj;
            if (cfg_ReportTypePrinterMap.Count() == 1)
            {
              IEnumerable<XElement> cfg_entry = from obj in cfg_ReportTypePrinterMap.ElementAt(0).Elements().ElementAt(0).Elements()
                                                where (String)obj.Attribute("key") == "WorkingDocument"
                                                select obj;
              if (cfg_entry.Count() == 0)
              {
                cfg_ReportTypePrinterMap.ElementAt(0).Elements().ElementAt(0).Add(entry_node_wd);
                Log.WriteLog("Add entry WorkingDocument - OK");
                Console.Write(" DONE" + Environment.NewLine);
                updated = true;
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
          #endregion

          if (updated) xroot.Save(configFile + SupportFilename);
        }
        #endregion

        #region <UPDATE devices.config>
        configFile = asmLocation;
        SupportFilename = "devices.config";
        updated = false;
        if (File.Exists(configFile + SupportFilename))
        {
          Console.WriteLine();
          Console.WriteLine(" [+] Aggiorno devices.config");
          BackUpConfiguration(configFile, "1.1.0.4", SupportFilename);

          #region 1.1.0.5 - Update entry ItemDocumentDetail Pattern
          XDocument xdoc = XDocument.Load(configFile + SupportFilename);
          XElement xroot = XElement.Parse(xdoc.ToString());
          XNamespace ns = xroot.GetDefaultNamespace();

          #region <entry key="ItemDocumentDetail">
          XName entry_name = "{" + ns.NamespaceName + "}entry";
          XElement entry_node = new XElement(entry_name,
                                    new XAttribute("key", "ItemDocumentDetail"),
                                    new XElement("{" + ns.NamespaceName + "}value",
                                    new XCData(@"|${(SaleType == 'Scale' or SaleType == 'EAN2Weight' or SaleType == 'EAN2Price' ? Description.PadRight(12).Substring(0, 12) + (FiscalQuantity == 0 and StockQuantity != 0 ? StockAmount.ToString('€ 0.00').PadLeft(8).Substring(0, 8) : FiscalAmount.ToString('€ 0.00').PadLeft(8).Substring(0, 8)) + (FiscalQuantity == 0 ? StockQuantity.ToString('0.000') + (Unit != null ? '' + Unit.Unit : '') + ' X ' + Price.ToString('0.00') + (Unit != null ? '€/' + Unit.Unit : '') : FiscalQuantity.ToString('0.000') + (Unit != null ? '' + Unit.Unit : '') + ' X ' + Price.ToString('0.00') + (Unit != null ? '€/' + Unit.Unit : '')) : ((FiscalQuantity != 1 and FiscalQuantity != -1) or (FiscalQuantity == 0 and (StockQuantity != 0 and StockQuantity != 1 and StockQuantity != -1))) ? Description.PadRight(12).Substring(0, 12) + (FiscalQuantity == 0 and StockQuantity != 0 ? StockAmount.ToString('€ 0.00').PadLeft(8).Substring(0, 8) : FiscalAmount.ToString('€ 0.00').PadLeft(8).Substring(0, 8)) + (FiscalQuantity == 0 ? StockQuantity.ToString('0.###') + (Unit != null ? '' + Unit.Unit : '') + ' X ' + Price.ToString('0.00') + (Unit != null ? '€/' + Unit.Unit : '') : FiscalQuantity.ToString('0.###') + (Unit != null ? '' + Unit.Unit : '') + ' X ' + Price.ToString('0.00') + (Unit != null ? '€/' + Unit.Unit : '')) : Description.PadRight(20).Substring(0, 20) + ('').PadRight(10).Substring(0, 10) + (FiscalQuantity == 0 and StockQuantity != 0 ? StockAmount.ToString('€ 0.00').PadLeft(10).Substring(0, 10) : FiscalAmount.ToString('€ 0.00').PadLeft(10).Substring(0, 10)))}")));
          #endregion

          IEnumerable<XElement> cfg_TestFiscalPrinterDevice = from obj in xroot.Elements()
                                                              where (String)obj.Attribute("name") == "LineDisplayDevice"
                                                              select obj;
          Console.Write("  |- Update entry ItemDocumentDetail Pattern on LineDisplayDevice ...");
          if (cfg_TestFiscalPrinterDevice.Count() == 1)
          {
            IEnumerable<XElement> cfg_DisplayPatterns = from obj in cfg_TestFiscalPrinterDevice.ElementAt(0).Elements()
                                                        where (String)obj.Attribute("name") == "DisplayPatterns"
                                                        select obj;
            if (cfg_DisplayPatterns.Count() == 1)
            {
              IEnumerable<XElement> cfg_ItemDocumentDetail = from obj in cfg_DisplayPatterns.ElementAt(0).Elements().ElementAt(0).Elements()
                                                             where (String)obj.Attribute("key") == "ItemDocumentDetail"
                                                             select obj;
              if (cfg_ItemDocumentDetail.Count() > 0)
              {
                if (cfg_ItemDocumentDetail.ElementAt(0).ToString() == entry_node.ToString())
                {
                  Console.Write(" NO CHANGE REQUIRED" + Environment.NewLine);
                }
                else
                {
                  cfg_ItemDocumentDetail.ElementAt(0).AddAfterSelf(entry_node);
                  cfg_ItemDocumentDetail.ElementAt(0).Remove();
                  Log.WriteLog("Add entry ItemDocumentDetail Pattern on LineDisplayDevice - OK");
                  Console.Write(" DONE" + Environment.NewLine);
                  updated = true;
                }
              }
              else
              {
                Console.Write(" NO ItemDocumentDetail WAS FOUND" + Environment.NewLine);
              }
            }
            else
            {
              Console.Write(" NO DisplayPatterns WAS FOUND" + Environment.NewLine);
            }
          }
          else
          {
            Console.Write(" NO LineDisplayDevice WAS FOUND" + Environment.NewLine);
          }
          #endregion 1.1.0.5 - Update LineDisplayDevice DisplayPatterns

          #region 1.1.0.5 - Update WorkingDocument
          #region <entry key="WorkingDocument">
          String workingDocument = @"
        <entry key=""WorkingDocument"">
          <dictionary key-type=""string"" value-type=""string"">
            <entry key=""TemplateFileName"">
              <value>WorkingDocument.vm</value>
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
        </entry> 
    ";
          XElement entry_node_wd_lcd = XElement.Parse(workingDocument);
          //Make all the elements have the right namespace
          foreach (XElement element in entry_node_wd_lcd.DescendantsAndSelf())
          {
            element.Name = ns + element.Name.LocalName;
          }
          #endregion

          cfg_TestFiscalPrinterDevice = from obj in xroot.Elements()
                                                              where (String)obj.Attribute("name") == "TestFiscalPrinterDevice"
                                                              select obj;
          Console.Write("  |- Add entry WorkingDocument on TestFiscalPrinterDevice ...");
          if (cfg_TestFiscalPrinterDevice.Count() == 1)
          {
            IEnumerable<XElement> cfg_DocumentTypeTemplateMap = from obj in cfg_TestFiscalPrinterDevice.ElementAt(0).Elements()
                                                                where (String)obj.Attribute("name") == "DocumentTypeTemplateMap"
                                                                select obj;
            if (cfg_DocumentTypeTemplateMap.Count() == 1)
            {
              IEnumerable<XElement> cfg_entry = from obj in cfg_DocumentTypeTemplateMap.ElementAt(0).Elements().ElementAt(0).Elements()
                                                where (String)obj.Attribute("key") == "WorkingDocument"
                                                select obj;
              if (!cfg_entry.Any())
              {
                cfg_DocumentTypeTemplateMap.ElementAt(0).Elements().ElementAt(0).Add(entry_node_wd_lcd);
                Log.WriteLog("Add entry WorkingDocument on TestFiscalPrinterDevice - OK");
                Console.Write(" DONE" + Environment.NewLine);
                updated = true;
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
            Console.WriteLine(" NO TestFiscalPrinterDevice WAS FOUND" + Environment.NewLine);
          }
          #endregion

          if (updated) xroot.Save(configFile + SupportFilename);
        }
        #endregion

        #region <UPDATE GUI/skin.config>
        configFile = asmLocation;
        SupportFilename = @"GUI\skin.config";
        updated = false;
        if (File.Exists(configFile + SupportFilename))
        {
          Console.WriteLine();
          Console.WriteLine(" [+] Aggiorno GUI\\skin.config");
          BackUpConfiguration(configFile, "1.1.0.4", SupportFilename);

          #region 1.1.0.5 - Add object DefaultFont10bold
          XDocument xdoc = XDocument.Load(configFile + SupportFilename);
          XElement xroot = XElement.Parse(xdoc.ToString()); // recupero la versione aggiornata
          XNamespace ns = xroot.GetDefaultNamespace();

          #region <object name="DefaultFont10">
          String DefaultFont10 = @"
  <object name=""DefaultFont10"" type=""System.Drawing.Font, System.Drawing"" singleton=""false"">
    <constructor-arg name=""familyName"" type=""string"" value=""Arial""/>
    <constructor-arg name=""emSize"" type=""float"" value=""10""/>
    <constructor-arg name=""style"" value=""Regular""/>
    <constructor-arg name=""unit"" value=""Pixel""/>
  </object>
";
          XElement xmlDefaultFont10 = XElement.Load(new StringReader(DefaultFont10));
          //Make all the elements have the right namespace
          foreach (XElement element in xmlDefaultFont10.DescendantsAndSelf())
          {
            element.Name = ns + element.Name.LocalName;
          }
          #endregion

          #region <object name="DefaultFont10bold">
          String DefaultFont = @"
  <object name=""DefaultFont10bold"" type=""System.Drawing.Font, System.Drawing"" singleton=""false"">
    <constructor-arg name=""familyName"" type=""string"" value=""Arial""/>
    <constructor-arg name=""emSize"" type=""float"" value=""10""/>
    <constructor-arg name=""style"" value=""Bold""/>
    <constructor-arg name=""unit"" value=""Pixel""/>
  </object>
";
          XElement xmlDefaultFont10bold = XElement.Load(new StringReader(DefaultFont));
          //Make all the elements have the right namespace
          foreach (XElement element in xmlDefaultFont10bold.DescendantsAndSelf())
          {
            element.Name = ns + element.Name.LocalName;
          }
          #endregion

          Console.Write("  |- Add object DefaultFont10bold ...");
          IEnumerable<XElement> cfg_DefaultFont = from obj in xroot.Elements()
                                              where (String)obj.Attribute("name") == "DefaultFont10bold"
                                              select obj;
          if (cfg_DefaultFont.Count() == 0)
          {
            IEnumerable<XElement> cfg_DefaultFontBoldpos = from obj in xroot.Elements()
                                               where (String)obj.Attribute("name") == "DefaultFont11bold"
                                               select obj;
            if (cfg_DefaultFontBoldpos.Count() > 0)
              cfg_DefaultFontBoldpos.ElementAt(0).AddAfterSelf(xmlDefaultFont10bold);
            else
              xroot.Add(xmlDefaultFont10bold);
            Log.WriteLog("Add object DefaultFont10bold - OK");
            Console.Write(" DONE" + Environment.NewLine);
            updated = true;
          }
          else
          {
            Console.Write(" NO CHANGE REQUIRED" + Environment.NewLine);
          }
          #endregion

          #region 1.1.0.5 - Add object DefaultFont10
          Console.Write("  |- Add object DefaultFont10 ...");
          IEnumerable<XElement> cfg_DefaultFont10 = from obj in xroot.Elements()
                                              where (String)obj.Attribute("name") == "DefaultFont10"
                                              select obj;
          if (cfg_DefaultFont10.Count() == 0)
          {
            IEnumerable<XElement> cfg_DefaultFontBoldpos = from obj in xroot.Elements()
                                              where (String)obj.Attribute("name") == "DefaultFont11bold"
                                              select obj;
            if (cfg_DefaultFontBoldpos.Count() > 0)
              cfg_DefaultFontBoldpos.ElementAt(0).AddAfterSelf(xmlDefaultFont10);
            else
              xroot.Add(xmlDefaultFont10);
            Log.WriteLog("Add object DefaultFont10 - OK");
            Console.Write(" DONE" + Environment.NewLine);
            updated = true;
          }
          else
          {
            Console.Write(" NO CHANGE REQUIRED" + Environment.NewLine);
          }
          #endregion 1.1.0.5 - Add object DefaultFont10

          #region 1.1.0.5 - Update BaseButton Forecolor
          #region <object name="RowTemplate_ItemDocumentDetail">
          Boolean isBlackmove = false; 
          IEnumerable<XElement> cfg_BaseButton = from obj in xroot.Elements()
                                                 where (String)obj.Attribute("name") == "BaseButton"
                                                 select obj;
          if (cfg_BaseButton.Count() > 0)
          {
            IEnumerable<XElement> cfg_ForeColor = from obj in cfg_BaseButton.Elements()
                                                  where (String)obj.Attribute("name") == "ForeColor"
                                                  select obj;

            if (cfg_ForeColor.Count() > 0 && cfg_ForeColor.ElementAt(0).Attribute("value").Value.Trim().ToUpper() == "BLACK")
              isBlackmove = true;
          }

          String defaultItemDocumentDetail = @"
<object name=""RowTemplate_ItemDocumentDetail"" type=""Orange.Base.Engine.GUI.Grids.Row, Orange.Base.Engine"" singleton=""false"">
    <property name=""Dock"" value=""Bottom""/>
    <property name=""BackColor"" value=""Transparent""/>
    <property name=""Height"" value=""36""/>
    <property name=""Width"" value=""333""/>
    <property name=""Padding"">
      <object type=""System.Windows.Forms.Padding, System.Windows.Forms"" singleton=""false"">
        <constructor-arg name=""all"" value=""0""/>
      </object>
    </property>
    <property name=""Margin"">
      <object type=""System.Windows.Forms.Padding, System.Windows.Forms"" singleton=""false"">
        <constructor-arg name=""all"" value=""0""/>
      </object>
    </property>
    <property name=""ColumnCount"" value=""5""/>
    <property name=""RowCount"" value=""2""/>
    <property name=""ColumnStyles"">
      <list>
        <object type=""System.Windows.Forms.ColumnStyle, System.Windows.Forms"" singleton=""false"">
          <constructor-arg name=""sizeType"" value=""Percent""/>
          <constructor-arg name=""width"" type=""float"" value=""37""/>
        </object>
        <object type=""System.Windows.Forms.ColumnStyle, System.Windows.Forms"" singleton=""false"">
          <constructor-arg name=""sizeType"" value=""Percent""/>
          <constructor-arg name=""width"" type=""float"" value=""22""/>
        </object>
        <object type=""System.Windows.Forms.ColumnStyle, System.Windows.Forms"" singleton=""false"">
          <constructor-arg name=""sizeType"" value=""Percent""/>
          <constructor-arg name=""width"" type=""float"" value=""20""/>
        </object>
        <object type=""System.Windows.Forms.ColumnStyle, System.Windows.Forms"" singleton=""false"">
          <constructor-arg name=""sizeType"" value=""Percent""/>
          <constructor-arg name=""width"" type=""float"" value=""16""/>
        </object>
        <object type=""System.Windows.Forms.ColumnStyle, System.Windows.Forms"" singleton=""false"">
          <constructor-arg name=""sizeType"" value=""Percent""/>
          <constructor-arg name=""width"" type=""float"" value=""5""/>
        </object>
      </list>
    </property>
    <property name=""RowStyles"">
      <list>
        <object type=""System.Windows.Forms.RowStyle, System.Windows.Forms"" singleton=""false"">
        </object>
        <object type=""System.Windows.Forms.RowStyle, System.Windows.Forms"" singleton=""false"">
        </object>
      </list>
    </property>
    <property name=""Columns"">
      <list>
        <object type=""Orange.Base.Engine.GUI.Grids.Column, Orange.Base.Engine"" singleton=""false"">
          <property name=""Padding"">
            <object type=""System.Windows.Forms.Padding, System.Windows.Forms"" singleton=""false"">
              <constructor-arg name=""all"" value=""0""/>
            </object>
          </property>
          <property name=""Margin"">
            <object type=""System.Windows.Forms.Padding, System.Windows.Forms"" singleton=""false"">
              <constructor-arg name=""all"" value=""0""/>
            </object>
          </property>
          <property name=""BackColor"" value=""Transparent""/>
          <property name=""Height"" value=""18""/>
          <property name=""Dock"" value=""Fill""/>
          <property name=""TextAlign"" value=""TopLeft""/>
          <property name=""ColumnSpan"" value=""4""/>
          <property name=""TemplateText"">
            <value>${SalesmanUserCode != null and SalesmanUserCode != '' ?  '['+SalesmanUserCode+'] ' : ''}${Description}</value>
          </property>
          <property name=""Font"" ref=""DefaultFont12""/>
          <property name=""ForeColor"" value=""DarkBlue""/>
        </object>
        <object type=""Orange.Base.Engine.GUI.Grids.DynamicImageColumn, Orange.Base.Engine"" singleton=""false"">
          <property name=""BackColor"" value=""Transparent""/>
          <property name=""Height"" value=""18""/>
          <property name=""Dock"" value=""Fill""/>
          <property name=""Padding"">
            <object type=""System.Windows.Forms.Padding, System.Windows.Forms"" singleton=""false"">
              <constructor-arg name=""all"" value=""0""/>
            </object>
          </property>
          <property name=""Margin"">
            <object type=""System.Windows.Forms.Padding, System.Windows.Forms"" singleton=""false"">
              <constructor-arg name=""all"" value=""0""/>
            </object>
          </property>
          <property name=""DynamicImagePaths"">
            <dictionary key-type=""string"" value-type=""string"">
              <entry key=""Promotion"" value=""GUIRes\Flags\newpricepromotion.png""/>
              <entry key=""Gift"" value=""GUIRes\Flags\gift.png""/>
              <entry key=""Premium"" value=""GUIRes\Flags\premium.png""/>
              <entry key=""None"" value=""""/>
            </dictionary>
          </property>
          <property name=""DynamicTemplateText"">
            <value>${(PromotionType=='ContextualPremiumPickUpPromotion' or PromotionType=='BookingOrContextualPremiumPickUpPromotion') ? 'Premium' : (SaleType=='Gift' ? 'Gift' : (HasPromotionPrice==true ? 'Promotion' : 'None'))}</value>
          </property>
          <property name=""Font"" ref=""DefaultFont12""/>
        </object>
        <object type=""Orange.Base.Engine.GUI.Grids.Column, Orange.Base.Engine"" singleton=""false"">
          <property name=""Padding"">
            <object type=""System.Windows.Forms.Padding, System.Windows.Forms"" singleton=""false"">
              <constructor-arg name=""all"" value=""0""/>
            </object>
          </property>
          <property name=""Margin"">
            <object type=""System.Windows.Forms.Padding, System.Windows.Forms"" singleton=""false"">
              <constructor-arg name=""all"" value=""0""/>
            </object>
          </property>
          <property name=""BackColor"" value=""Transparent""/>
          <property name=""Height"" value=""18""/>
          <property name=""Dock"" value=""Fill""/>
          <property name=""TextAlign"" value=""TopLeft""/>
          <property name=""TemplateText"">
            <value>${SerialBatch != null and SerialBatch.Count &gt; 0 ? SerialBatch[0].Code : ''}</value>
          </property>
          <property name=""Font"" ref=""DefaultFont10""/>
          <property name=""ForeColor"" value=""DarkBlue""/>
        </object>
        <object type=""Orange.Base.Engine.GUI.Grids.Column, Orange.Base.Engine"" singleton=""false"">
          <property name=""Padding"">
            <object type=""System.Windows.Forms.Padding, System.Windows.Forms"" singleton=""false"">
              <constructor-arg name=""all"" value=""0""/>
            </object>
          </property>
          <property name=""Margin"">
            <object type=""System.Windows.Forms.Padding, System.Windows.Forms"" singleton=""false"">
              <constructor-arg name=""all"" value=""0""/>
            </object>
          </property>
          <property name=""BackColor"" value=""Transparent""/>
          <property name=""Height"" value=""18""/>
          <property name=""Dock"" value=""Fill""/>
          <property name=""TextAlign"" value=""MiddleRight""/>
          <property name=""TemplateText"">
            <value>${(SaleType == 'Scale' or SaleType == 'EAN2Weight' or SaleType == 'EAN2Price') ? FiscalQuantity.ToString('0.000') : FiscalQuantity.ToString('0.###')} ${Unit != null ? Unit.Unit : ''} X</value>
          </property>
          <property name=""Font"" ref=""DefaultFont10""/>
          <property name=""ForeColor"" value=""DarkBlue""/>
        </object>
        <object type=""Orange.Base.Engine.GUI.Grids.Column, Orange.Base.Engine"" singleton=""false"">
          <property name=""Padding"">
            <object type=""System.Windows.Forms.Padding, System.Windows.Forms"" singleton=""false"">
              <constructor-arg name=""all"" value=""0""/>
            </object>
          </property>
          <property name=""Margin"">
            <object type=""System.Windows.Forms.Padding, System.Windows.Forms"" singleton=""false"">
              <constructor-arg name=""all"" value=""0""/>
            </object>
          </property>
          <property name=""BackColor"" value=""Transparent""/>
          <property name=""Height"" value=""18""/>
          <property name=""Dock"" value=""Fill""/>
          <property name=""TextAlign"" value=""MiddleRight""/>
          <property name=""TemplateText"">
            <value>${Price[[{0:0.00}]]} ${Unit != null ? '€/'+Unit.Unit : ''}</value>
          </property>
          <property name=""Font"" ref=""DefaultFont10""/>
          <property name=""ForeColor"" value=""DarkBlue""/>
        </object>
        <object type=""Orange.Base.Engine.GUI.Grids.Column, Orange.Base.Engine"" singleton=""false"">
          <property name=""Padding"">
            <object type=""System.Windows.Forms.Padding, System.Windows.Forms"" singleton=""false"">
              <constructor-arg name=""all"" value=""0""/>
            </object>
          </property>
          <property name=""Margin"">
            <object type=""System.Windows.Forms.Padding, System.Windows.Forms"" singleton=""false"">
              <constructor-arg name=""all"" value=""0""/>
            </object>
          </property>
          <property name=""BackColor"" value=""Transparent""/>
          <property name=""Height"" value=""18""/>
          <property name=""Dock"" value=""Fill""/>
          <property name=""TextAlign"" value=""MiddleRight""/>
          <property name=""TemplateText"">
            <value>${FiscalAmount[[{0:€ 0.00;€ -0.00;€ 0.00}]]}</value>
          </property>
          <property name=""Font"" ref=""DefaultFont12bold""/>
          <property name=""ForeColor"" value=""DarkBlue""/>
          <property name=""ColumnSpan"" value=""2""/>
        </object>
      </list>
    </property>
  </object>
";

          XElement xmlDefaultItemDocumentDetail = XElement.Load(new StringReader(defaultItemDocumentDetail));
          //Make all the elements have the right namespace
          foreach (XElement element in xmlDefaultItemDocumentDetail.DescendantsAndSelf())
          {
            element.Name = ns + element.Name.LocalName;
          }

          String blackMoveItemDocumentDetail = @"
<object name=""RowTemplate_ItemDocumentDetail"" type=""Orange.Base.Engine.GUI.Grids.Row, Orange.Base.Engine"" singleton=""false"">
    <property name=""Dock"" value=""Bottom""/>
    <property name=""BackColor"" value=""Transparent""/>
    <property name=""Height"" value=""36""/>
    <property name=""Width"" value=""333""/>
    <property name=""Padding"">
      <object type=""System.Windows.Forms.Padding, System.Windows.Forms"" singleton=""false"">
        <constructor-arg name=""all"" value=""0""/>
      </object>
    </property>
    <property name=""Margin"">
      <object type=""System.Windows.Forms.Padding, System.Windows.Forms"" singleton=""false"">
        <constructor-arg name=""all"" value=""0""/>
      </object>
    </property>
    <property name=""ColumnCount"" value=""5""/>
    <property name=""RowCount"" value=""2""/>
    <property name=""ColumnStyles"">
      <list>
        <object type=""System.Windows.Forms.ColumnStyle, System.Windows.Forms"" singleton=""false"">
          <constructor-arg name=""sizeType"" value=""Percent""/>
          <constructor-arg name=""width"" type=""float"" value=""37""/>
        </object>
        <object type=""System.Windows.Forms.ColumnStyle, System.Windows.Forms"" singleton=""false"">
          <constructor-arg name=""sizeType"" value=""Percent""/>
          <constructor-arg name=""width"" type=""float"" value=""22""/>
        </object>
        <object type=""System.Windows.Forms.ColumnStyle, System.Windows.Forms"" singleton=""false"">
          <constructor-arg name=""sizeType"" value=""Percent""/>
          <constructor-arg name=""width"" type=""float"" value=""20""/>
        </object>
        <object type=""System.Windows.Forms.ColumnStyle, System.Windows.Forms"" singleton=""false"">
          <constructor-arg name=""sizeType"" value=""Percent""/>
          <constructor-arg name=""width"" type=""float"" value=""16""/>
        </object>
        <object type=""System.Windows.Forms.ColumnStyle, System.Windows.Forms"" singleton=""false"">
          <constructor-arg name=""sizeType"" value=""Percent""/>
          <constructor-arg name=""width"" type=""float"" value=""5""/>
        </object>
      </list>
    </property>
    <property name=""RowStyles"">
      <list>
        <object type=""System.Windows.Forms.RowStyle, System.Windows.Forms"" singleton=""false"">
        </object>
        <object type=""System.Windows.Forms.RowStyle, System.Windows.Forms"" singleton=""false"">
        </object>
      </list>
    </property>
    <property name=""Columns"">
      <list>
        <object type=""Orange.Base.Engine.GUI.Grids.Column, Orange.Base.Engine"" singleton=""false"">
          <property name=""Padding"">
            <object type=""System.Windows.Forms.Padding, System.Windows.Forms"" singleton=""false"">
              <constructor-arg name=""all"" value=""0""/>
            </object>
          </property>
          <property name=""Margin"">
            <object type=""System.Windows.Forms.Padding, System.Windows.Forms"" singleton=""false"">
              <constructor-arg name=""all"" value=""0""/>
            </object>
          </property>
          <property name=""BackColor"" value=""Transparent""/>
          <property name=""Height"" value=""18""/>
          <property name=""Dock"" value=""Fill""/>
          <property name=""TextAlign"" value=""TopLeft""/>
          <property name=""ColumnSpan"" value=""4""/>
          <property name=""TemplateText"">
            <value>${SalesmanUserCode != null and SalesmanUserCode != '' ?  '['+SalesmanUserCode+'] ' : ''}${Description}</value>
          </property>
          <property name=""Font"" ref=""DefaultFont12""/>
          <property name=""ForeColor"" value=""Black""/>
        </object>
        <object type=""Orange.Base.Engine.GUI.Grids.DynamicImageColumn, Orange.Base.Engine"" singleton=""false"">
          <property name=""BackColor"" value=""Transparent""/>
          <property name=""Height"" value=""18""/>
          <property name=""Dock"" value=""Fill""/>
          <property name=""Padding"">
            <object type=""System.Windows.Forms.Padding, System.Windows.Forms"" singleton=""false"">
              <constructor-arg name=""all"" value=""0""/>
            </object>
          </property>
          <property name=""Margin"">
            <object type=""System.Windows.Forms.Padding, System.Windows.Forms"" singleton=""false"">
              <constructor-arg name=""all"" value=""0""/>
            </object>
          </property>
          <property name=""DynamicImagePaths"">
            <dictionary key-type=""string"" value-type=""string"">
              <entry key=""Promotion"" value=""GUIRes\Flags\newpricepromotion.png""/>
              <entry key=""Gift"" value=""GUIRes\Flags\gift.png""/>
              <entry key=""Premium"" value=""GUIRes\Flags\premium.png""/>
              <entry key=""None"" value=""""/>
            </dictionary>
          </property>
          <property name=""DynamicTemplateText"">
            <value>${(PromotionType=='ContextualPremiumPickUpPromotion' or PromotionType=='BookingOrContextualPremiumPickUpPromotion') ? 'Premium' : (SaleType=='Gift' ? 'Gift' : (HasPromotionPrice==true ? 'Promotion' : 'None'))}</value>
          </property>
          <property name=""Font"" ref=""DefaultFont12""/>
        </object>
        <object type=""Orange.Base.Engine.GUI.Grids.Column, Orange.Base.Engine"" singleton=""false"">
          <property name=""Padding"">
            <object type=""System.Windows.Forms.Padding, System.Windows.Forms"" singleton=""false"">
              <constructor-arg name=""all"" value=""0""/>
            </object>
          </property>
          <property name=""Margin"">
            <object type=""System.Windows.Forms.Padding, System.Windows.Forms"" singleton=""false"">
              <constructor-arg name=""all"" value=""0""/>
            </object>
          </property>
          <property name=""BackColor"" value=""Transparent""/>
          <property name=""Height"" value=""18""/>
          <property name=""Dock"" value=""Fill""/>
          <property name=""TextAlign"" value=""TopLeft""/>
          <property name=""TemplateText"">
            <value>${SerialBatch != null and SerialBatch.Count &gt; 0 ? SerialBatch[0].Code : ''}</value>
          </property>
          <property name=""Font"" ref=""DefaultFont10""/>
          <property name=""ForeColor"" value=""Black""/>
        </object>
        <object type=""Orange.Base.Engine.GUI.Grids.Column, Orange.Base.Engine"" singleton=""false"">
          <property name=""Padding"">
            <object type=""System.Windows.Forms.Padding, System.Windows.Forms"" singleton=""false"">
              <constructor-arg name=""all"" value=""0""/>
            </object>
          </property>
          <property name=""Margin"">
            <object type=""System.Windows.Forms.Padding, System.Windows.Forms"" singleton=""false"">
              <constructor-arg name=""all"" value=""0""/>
            </object>
          </property>
          <property name=""BackColor"" value=""Transparent""/>
          <property name=""Height"" value=""18""/>
          <property name=""Dock"" value=""Fill""/>
          <property name=""TextAlign"" value=""MiddleRight""/>
          <property name=""TemplateText"">
            <value>${(SaleType == 'Scale' or SaleType == 'EAN2Weight' or SaleType == 'EAN2Price') ? FiscalQuantity.ToString('0.000') : FiscalQuantity.ToString('0.###')} ${Unit != null ? Unit.Unit : ''} X</value>
          </property>
          <property name=""Font"" ref=""DefaultFont10""/>
          <property name=""ForeColor"" value=""Black""/>
        </object>
        <object type=""Orange.Base.Engine.GUI.Grids.Column, Orange.Base.Engine"" singleton=""false"">
          <property name=""Padding"">
            <object type=""System.Windows.Forms.Padding, System.Windows.Forms"" singleton=""false"">
              <constructor-arg name=""all"" value=""0""/>
            </object>
          </property>
          <property name=""Margin"">
            <object type=""System.Windows.Forms.Padding, System.Windows.Forms"" singleton=""false"">
              <constructor-arg name=""all"" value=""0""/>
            </object>
          </property>
          <property name=""BackColor"" value=""Transparent""/>
          <property name=""Height"" value=""18""/>
          <property name=""Dock"" value=""Fill""/>
          <property name=""TextAlign"" value=""MiddleRight""/>
          <property name=""TemplateText"">
            <value>${Price[[{0:0.00}]]} ${Unit != null ? '€/'+Unit.Unit : ''}</value>
          </property>
          <property name=""Font"" ref=""DefaultFont10""/>
          <property name=""ForeColor"" value=""Black""/>
        </object>
        <object type=""Orange.Base.Engine.GUI.Grids.Column, Orange.Base.Engine"" singleton=""false"">
          <property name=""Padding"">
            <object type=""System.Windows.Forms.Padding, System.Windows.Forms"" singleton=""false"">
              <constructor-arg name=""all"" value=""0""/>
            </object>
          </property>
          <property name=""Margin"">
            <object type=""System.Windows.Forms.Padding, System.Windows.Forms"" singleton=""false"">
              <constructor-arg name=""all"" value=""0""/>
            </object>
          </property>
          <property name=""BackColor"" value=""Transparent""/>
          <property name=""Height"" value=""18""/>
          <property name=""Dock"" value=""Fill""/>
          <property name=""TextAlign"" value=""MiddleRight""/>
          <property name=""TemplateText"">
            <value>${FiscalAmount[[{0:€ 0.00;€ -0.00;€ 0.00}]]}</value>
          </property>
          <property name=""Font"" ref=""DefaultFont12bold""/>
          <property name=""ForeColor"" value=""Black""/>
          <property name=""ColumnSpan"" value=""2""/>
        </object>
      </list>
    </property>
  </object>
";

          XElement xmlblackMoveItemDocumentDetail = XElement.Load(new StringReader(blackMoveItemDocumentDetail));
          //Make all the elements have the right namespace
          foreach (XElement element in xmlblackMoveItemDocumentDetail.DescendantsAndSelf())
          {
            element.Name = ns + element.Name.LocalName;
          }

          #endregion 

          Console.Write("  |- Update object RowTemplate_ItemDocumentDetail [" + (isBlackmove ? "BLACK" : "BLUE") + " livery] ...");
          IEnumerable<XElement> cfg_obj_Row_ItemDocumentDetail = from obj in xroot.Elements()
                                                                 where (String)obj.Attribute("name") == "RowTemplate_ItemDocumentDetail"
                                                                 select obj;
          if (cfg_obj_Row_ItemDocumentDetail.Count() > 0)
          {
            if (isBlackmove)
            {
              if (cfg_obj_Row_ItemDocumentDetail.ElementAt(0).ToString() == xmlblackMoveItemDocumentDetail.ToString())
              {
                Console.Write(" NO CHANGE REQUIRED" + Environment.NewLine);
              }
              else
              {
                cfg_obj_Row_ItemDocumentDetail.ElementAt(0).AddAfterSelf(xmlblackMoveItemDocumentDetail);
                cfg_obj_Row_ItemDocumentDetail.ElementAt(0).Remove();
                Log.WriteLog("Update object RowTemplate_ItemDocumentDetail [" + (isBlackmove ? "BLACK" : "BLUE") + " livery] - OK");
                Console.Write(" DONE" + Environment.NewLine);
                updated = true;
              }
            }
            else if (cfg_obj_Row_ItemDocumentDetail.ElementAt(0).ToString() == xmlDefaultItemDocumentDetail.ToString())
            {
              Console.Write(" NO CHANGE REQUIRED" + Environment.NewLine);
            }
            else
            {
              cfg_obj_Row_ItemDocumentDetail.ElementAt(0).AddAfterSelf(xmlDefaultItemDocumentDetail);
              cfg_obj_Row_ItemDocumentDetail.ElementAt(0).Remove();
              Log.WriteLog("Update object RowTemplate_ItemDocumentDetail [" + (isBlackmove ? "BLACK" : "BLUE") + " livery] - OK");
              Console.Write(" DONE" + Environment.NewLine);
              updated = true;
            }
          }
          else
          {
            Console.Write(" NO RowTemplate_ItemDocumentDetail WAS FOUND" + Environment.NewLine);
          }
          #endregion 1.1.0.5 - Update RowTemplate_ItemDocumentDetail

          if (updated) xroot.Save(configFile + SupportFilename);
        }
        #endregion 1.1.0.5 - Update GUI/skin.config

        #region <UPDATE clientConfiguration.config>
        configFile = asmLocation;
        SupportFilename = "clientConfiguration.config";
        updated = false;
        if (File.Exists(configFile + SupportFilename))
        {
          Console.WriteLine("");
          Console.WriteLine(" [+] Aggiorno clientConfiguration.config");
          BackUpConfiguration(configFile, "1.1.0.4", SupportFilename);

          #region 1.1.0.5 - Add ParkRange key
          XDocument xdoc = XDocument.Load(configFile + SupportFilename);
          XElement xroot = XElement.Parse(xdoc.ToString());
          XNamespace ns = xroot.GetDefaultNamespace();
          XElement parkRange = new XElement("add", new XAttribute("key", "ParkRange"), new XAttribute("value", "200|100-300"));
          
          var cfg_ParkRange = from obj in xroot.Elements()
                               where (String)obj.Attribute("key") == "ParkRange"
                               select obj;
          Console.Write("  |- Add key ParkRange ...");
          if (cfg_ParkRange.Count() == 0)
          {
            xroot.Add(parkRange);
            Log.WriteLog("Add key ParkRange - OK");
            Console.Write(" DONE" + Environment.NewLine);
            updated = true;
          }
          else
          {
            Console.Write(" NO CHANGE REQUIRED" + Environment.NewLine);
          }
          #endregion 1.1.0.5 - Add key ParkRange

          if (updated) xroot.Save(configFile + SupportFilename);
        }
        #endregion 1.1.0.5 - Update clientConfiguration.config

        #region <UPDATE engineConfiguration.config>
        configFile = asmLocation;
        SupportFilename = "engineConfiguration.config";
        updated = false;
        if (File.Exists(configFile + SupportFilename))
        {
          Console.WriteLine();
          Console.WriteLine(" [+] Aggiorno engineConfiguration.config");
          BackUpConfiguration(configFile, "1.1.0.4", SupportFilename);

          #region 1.1.0.5 - Document_Park Action
          XDocument xdoc = XDocument.Load(configFile + SupportFilename);
          XElement xroot = XElement.Parse(xdoc.ToString());
          XNamespace ns = xroot.GetDefaultNamespace();
          // Document_Park
          String configDocumentParkAction  = @"
     <action name=""Document_Park"" type=""Orange.Base.Engine.Action.DocumentParkAction, Orange.Base.Engine, Version=1.0.0.0, Culture=neutral, PublicKeyToken=null"" roles=""*"" permissions=""*"">
       <properties>
      <property>
        <name>DocumentCodeParser</name>
        <value>DocumentCodeParser</value>
      </property>
      <property>
        <name>ParkRange</name>
        <value>#{ParkRange}</value>
      </property>
       </properties>
       <exceptions xmlns="""">
      <exception>
        <type>Orange.Core.Device.Output.PrinterException, Orange.Core</type>
        <action-name>ShowTicketNumberPrinterExceptionHandler</action-name>
        <error-code>00001</error-code>
      </exception>
       </exceptions>
       <forward tasktype=""AutoCLOSE""/>
     </action>
";
          XElement xmlConfigDocumentParkAction = XElement.Parse(configDocumentParkAction);
          var cfg_DocumentPark = from obj in xroot.Elements().ElementAt(1).Elements()
                                 where (String)obj.Attribute("name") == "Document_Park"
                                 select obj;
          Console.Write("  |- Add action Document_Park ...");
          if (cfg_DocumentPark.Count() == 0)
          {
            xroot.Elements().ElementAt(1).Add(xmlConfigDocumentParkAction);
            Log.WriteLog("Add action Document_Park - OK");
            Console.Write(" DONE" + Environment.NewLine);
            updated = true;
          }
          else
          {
            Console.Write(" NO CHANGE REQUIRED" + Environment.NewLine);
          }

          #endregion 1.1.0.5 - Document_Park Action

          #region 1.1.0.5 - WorkingDocument_Recall Action
          // WorkingDocument_Recall
          String configWorkingDocumentRecallAction = @"
     <action name=""WorkingDocument_Recall"" type=""Orange.Base.Engine.Action.WorkingDocumentRecallAction, Orange.Base.Engine, Version=1.0.0.0, Culture=neutral, PublicKeyToken=null"" roles=""*"" permissions=""SuspendRecall"">
       <properties>
      <property>
        <name>DocumentCodeParser</name>
        <value>DocumentCodeParser</value>
      </property>
      <property>
        <name>ParkRange</name>
        <value>#{ParkRange}</value>
      </property>
       </properties>
       <forward ucname=""Document"" viewname=""frmDocument""/>
     </action>
";
          XElement xmlConfigWorkingDocumentRecallAction = XElement.Parse(configWorkingDocumentRecallAction);
          var cfg_PWorkingDocumentRecall = from obj in xroot.Elements().ElementAt(1).Elements()
                                           where (String)obj.Attribute("name") == "WorkingDocument_Recall"
                                           select obj;
          Console.Write("  |- Add action WorkingDocument_Recall ...");
          if (cfg_PWorkingDocumentRecall.Count() == 0)
          {
            xroot.Elements().ElementAt(1).Add(xmlConfigWorkingDocumentRecallAction);
            Log.WriteLog("Add action WorkingDocument_Recall - OK");
            Console.Write(" DONE" + Environment.NewLine);
            updated = true;
          }
          else
          {
            Console.Write(" NO CHANGE REQUIRED" + Environment.NewLine);
          }
          #endregion 1.1.0.5 - WorkingDocument_Recall Action

          #region 1.1.0.5 - [park] Document_Park Command
          String configCommandPark = @"
    <command name=""park"" action-name=""Document_Park"" action-parameter="""" interpreter-state=""Normal"">
      <validation-pattern><![CDATA[^(\[park\])$]]></validation-pattern>
      <preconditions>
        <precondition>
          <state variable=""StateUser"" value=""Declared""></state>
        </precondition>
        <precondition>
          <state variable=""StateDocument"" value=""InProgress""></state>
        </precondition>
      </preconditions>
    </command>
";
          XElement xmlConfigCommandPark = XElement.Parse(configCommandPark);
          var cfg_CPark = from obj in xroot.Elements().ElementAt(2).Elements()
                          where (String)obj.Attribute("name") == "park" && (String)obj.Attribute("action-name") == "Document_Park"
                          select obj;
          Console.Write("  |- Add [park] Document_Park Command ...");
          if (cfg_CPark.Count() == 0)
          {
            XElement suspend_command = null;
            foreach (XElement el in xroot.Elements().ElementAt(2).Elements())
            {
              if ((String)el.Attribute("name") == "suspend" && (String)el.Attribute("action-name") == "Document_Suspend")
              {
                suspend_command = el;
                break;
              }
            }
            if (suspend_command != null)
              suspend_command.AddBeforeSelf(xmlConfigCommandPark);
            else
              xroot.Elements().ElementAt(2).Add(xmlConfigCommandPark);
            Log.WriteLog("Add [park] Document_Park Command - OK");
            Console.Write(" DONE" + Environment.NewLine);
            updated = true;
          }
          else
          {
            Console.Write(" NO CHANGE REQUIRED" + Environment.NewLine);
          }
          #endregion 1.1.0.5 - [park] Document_Park Command

          #region 1.1.0.5 - [plu, enter] WorkingDocument_Recall Command
          String configCommandPluEnter = @"
    <command name=""plu, enter"" action-name=""WorkingDocument_Recall"" action-parameter="""" interpreter-state=""Normal"">
      <validation-pattern><![CDATA[^((W)[\w]{13})(\[plu\]|\[enter\])$]]></validation-pattern>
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
          XElement xmlConfigCommandPluEnter = XElement.Parse(configCommandPluEnter);
          var cfg_CPluEnter = from obj in xroot.Elements().ElementAt(2).Elements()
                          where (String)obj.Attribute("name") == "plu, enter" && (String)obj.Attribute("action-name") == "WorkingDocument_Recall"
                          select obj;
          Console.Write("  |- Add [plu, enter] WorkingDocument_Recall Command ...");
          if (cfg_CPluEnter.Count() == 0)
          {
            XElement wked_command = null;
            foreach (XElement el in xroot.Elements().ElementAt(2).Elements())
            {
              if ((String)el.Attribute("name") == "plu, enter" && (String)el.Attribute("action-name") == "Foreign_Document")
              {
                wked_command = el;
                break;
              }
            }
            if (wked_command != null)
              wked_command.AddBeforeSelf(xmlConfigCommandPluEnter);
            else
              xroot.Elements().ElementAt(2).Add(xmlConfigCommandPluEnter);
            Log.WriteLog("Add [plu, enter] WorkingDocument_Recall Command - OK");
            Console.Write(" DONE" + Environment.NewLine);
            updated = true;
          }
          else
          {
            Console.Write(" NO CHANGE REQUIRED" + Environment.NewLine);
          }
          #endregion 1.1.0.5 - [plu, enter] WorkingDocument_Recall Command

          #region 1.1.0.53 - Parse DocType
          //Update the doctype commmand
          XElement validationPattern = new XElement("validation-pattern",
                                                    new XCData(@"^((\w+)?(\[number\]))?(\d{0,3})(\[subtype\])?(\[doctype\])$"));

          IEnumerable<XElement> cfg_DocType = from obj in xroot.Elements().ElementAt(2).Elements()
                                              where (String)obj.Attribute("name") == "doctype" & (String)obj.Attribute("action-name") == "DocumentType"
                                              select obj;
          Console.Write("  |- Update DocumentType validation-pattern ...");
          if (cfg_DocType.Count() == 1)
          { 
            if(!cfg_DocType.ElementAt(0).Element("validation-pattern").Value.Equals(validationPattern.Value))
            {
              cfg_DocType.ElementAt(0).Element("validation-pattern").Remove();
              Log.WriteLog("Remove DocumentType/validation-pattern - OK");
              Console.Write(" REMOVE,");
              cfg_DocType.ElementAt(0).AddFirst(validationPattern);
              Log.WriteLog("Add DocumentType/validation-pattern - OK");
              Console.Write(" ADD,");
              Console.Write(" DONE" + Environment.NewLine);
              updated = true;
            }
            else
              Console.Write(" NO CHANGE REQUIRED" + Environment.NewLine);
	        }
	        else
          {
            Console.Write(" NO DocumentType WAS FOUND" + Environment.NewLine);
          }
          #endregion 

          if (updated) xroot.Save(configFile + SupportFilename);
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
