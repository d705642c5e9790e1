namespace Orange.UpdateConfiguration
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;
    using System.Reflection;
    using System.Xml.Linq;

    public partial class ConfigController
    {
        public void UpdateConfigurationFiles_1_2_0_32_to_1_2_0_33()
        {
            try
            {
                Console.WriteLine("UpdateConfigurationFiles_1_2_0_32_to_1_2_0_33()");
                Log.WriteLog("UpdateConfigurationFiles_1_2_0_32_to_1_2_0_33()");
                #region GUI
                string basepath = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location) + "\\";
                string path = basepath;
                string file = "";
                bool modificato = false;
                path = basepath;
                file = "GUI\\skin.config";
                modificato = false;
                if (File.Exists(path + file))
                {
                    Console.WriteLine("");
                    Console.WriteLine(" [+] Aggiorno GUI\\skin.config");
                    BackUpConfiguration(path, "1.2.0.32", file);
                    XDocument config = XDocument.Load(path + file);
                    XElement element = XElement.Parse(config.ToString());
                    XNamespace ns = element.GetDefaultNamespace();
                    string textToAdd = @"
  <object name=""RowTemplate_ItemFullText_StockPlace"" type=""Orange.Base.Engine.GUI.Grids.Row, Orange.Base.Engine"" singleton=""false"">
    <property name=""Dock"" value=""Bottom""/>
    <property name=""BackColor"" value=""Transparent""/>
    <property name=""Height"" value=""36""/>
    <property name=""Width"" value=""633""/>
    <property name=""IsSelectable"" value=""false""/>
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
    <property name=""ColumnCount"" value=""4""/>
    <property name=""RowCount"" value=""1""/>
    <property name=""ColumnStyles"">
      <list>
        <object type=""System.Windows.Forms.ColumnStyle, System.Windows.Forms"" singleton=""false"">
          <constructor-arg name=""sizeType"" value=""Absolute""/>
          <constructor-arg name=""width"" type=""float"" value=""32""/>
        </object>
        <object type=""System.Windows.Forms.ColumnStyle, System.Windows.Forms"" singleton=""false"">
          <constructor-arg name=""sizeType"" value=""Absolute""/>
          <constructor-arg name=""width"" type=""float"" value=""1""/>
        </object>
        <object type=""System.Windows.Forms.ColumnStyle, System.Windows.Forms"" singleton=""false"">
          <constructor-arg name=""sizeType"" value=""Absolute""/>
          <constructor-arg name=""width"" type=""float"" value=""500""/>
        </object>
        <object type=""System.Windows.Forms.ColumnStyle, System.Windows.Forms"" singleton=""false"">
          <constructor-arg name=""sizeType"" value=""Absolute""/>
          <constructor-arg name=""width"" type=""float"" value=""100""/>
        </object>
      </list>
    </property>
    <property name=""RowStyles"">
      <list>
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
          <property name=""BackColorRGB"" value=""229;242;255""/>
          <property name=""Height"" value=""36""/>
          <property name=""Dock"" value=""Fill""/>
          <property name=""TextAlign"" value=""MiddleLeft""/>
          <property name=""TemplateText"">
            <value></value>
          </property>
          <property name=""Font"" ref=""DefaultFont12italic""/>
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
          <property name=""BackColorRGB"" value=""203;227;255""/>
          <property name=""Height"" value=""36""/>
          <property name=""Dock"" value=""Fill""/>
          <property name=""TextAlign"" value=""MiddleLeft""/>
          <property name=""TemplateText"">
            <value></value>
          </property>
          <property name=""Font"" ref=""DefaultFont12italic""/>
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
          <property name=""Height"" value=""36""/>
          <property name=""Dock"" value=""Fill""/>
          <property name=""TextAlign"" value=""MiddleLeft""/>
          <property name=""TemplateText"">
            <value>${FullDescription}</value>
          </property>
          <property name=""Font"" ref=""DefaultFont12italic""/>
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
          <property name=""Height"" value=""36""/>
          <property name=""Dock"" value=""Fill""/>
          <property name=""TextAlign"" value=""MiddleRight""/>
          <property name=""TemplateText"">
            <value>${FullQuantity}</value>
          </property>
          <property name=""Font"" ref=""DefaultFont12italic""/>
          <property name=""ForeColor"" value=""DarkBlue""/>
        </object>
      </list>
    </property>
  </object>
";
                    XElement textToAddXelement = XElement.Load(new StringReader(textToAdd));
                    foreach (XElement el in textToAddXelement.DescendantsAndSelf())
                    {
                        el.Name = ns + el.Name.LocalName;
                    }
                    Console.Write("  |- Add template RowTemplate_ItemFullText_StockPlace ...");
                    var results = from obj in element.Elements()
                                  where (string)obj.Attribute("name") == "RowTemplate_ItemFullText_StockPlace"
                                  select obj;
                    if (results.Count() == 0)
                    {
                        element.Add(textToAddXelement);
                        Log.WriteLog("Add template RowTemplate_ItemFullText_StockPlace - OK");
                        Console.Write(" DONE" + Environment.NewLine);
                        modificato = true;
                    }
                    else
                    {
                        Console.Write(" NO CHANGE REQUIRED" + Environment.NewLine);
                    }
                    if (modificato)
                    {
                        element.Save(path + file);
                    }
                }
                #endregion
                #region Devices
                path = basepath;
                file = "services.config";
                modificato = false;
                if (File.Exists(path + file))
                {
                    Console.WriteLine("");
                    Console.WriteLine(" [+] Aggiorno services.config");
                    BackUpConfiguration(path, "1.2.0.32", file);
                    XDocument config = XDocument.Load(path + file);
                    XElement element = XElement.Parse(config.ToString());
                    XNamespace ns = element.GetDefaultNamespace();
                    XElement textToAddXelement = new XElement(ns + "property", new XAttribute("name", "StockServiceUrl"), new XAttribute("value", "http://#{ServerAddress}/OrangeBox/api/custom/"));
                    var results = from obj in element.Elements()
                                  where (string)obj.Attribute("name") == "ItemService"
                                  select obj;
                    Console.Write("  |- Add entry StockServiceUrl ...");
                    if (results.Count() == 1)
                    {
                        var results2 = from obj in results.Elements()
                                       where (string)obj.Attribute("name") == "StockServiceUrl"
                                       select obj;
                        if (results2.Count() == 0)
                        {
                            results.ElementAt(0).Add(textToAddXelement);
                            Log.WriteLog("Add entry StockServiceUrl - OK");
                            Console.Write(" DONE" + Environment.NewLine);
                            modificato = true;
                        }
                        else
                        {
                            Console.Write(" NO CHANGE REQUIRED" + Environment.NewLine);
                        }
                    }
                    else
                    {
                        Console.Write(" NO ItemService WAS FOUND" + Environment.NewLine);
                    }
                    if (modificato)
                    {
                        element.Save(path + file);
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
        public void UpdateConfigurationFiles_1_2_0_28_to_1_2_0_29()
        {
            try
            {
                Console.WriteLine("UpdateConfigurationFiles_1_2_0_28_to_1_2_0_29()");
                Log.WriteLog("UpdateConfigurationFiles_1_2_0_28_to_1_2_0_29()");
                #region Devices
                string basepath = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location) + "\\";
                string path = basepath;
                string file = "clientConfiguration.config";
                bool modificato = false;
                path = basepath;
                file = "devices.config";
                modificato = false;
                if (File.Exists(path + file))
                {
                    Console.WriteLine("");
                    Console.WriteLine(" [+] Aggiorno " + file);
                    BackUpConfiguration(path, "1.2.0.28", file);
                    XDocument config = XDocument.Load(path + file);
                    XElement element = XElement.Parse(config.ToString());
                    XNamespace ns = element.GetDefaultNamespace();
                    string textToAdd = @"
    <property name=""VatTable"">
        <dictionary key-type=""string"" value-type=""int"">
            <entry key=""22"" value=""1"" />
            <entry key=""10"" value=""2"" />
            <entry key=""04"" value=""3"" />
            <entry key=""05"" value=""4"" />
            <entry key=""N4"" value=""0"" />
            <entry key=""N1"" value=""10"" />
            <entry key=""N2"" value=""11"" />
            <entry key=""N3"" value=""12"" />
            <entry key=""N5"" value=""13"" />
            <entry key=""N6"" value=""14"" />
        </dictionary>
    </property>
    ";
                    XElement textToAddXelement = XElement.Parse(textToAdd);
                    foreach (XElement el in textToAddXelement.DescendantsAndSelf())
                    {
                        el.Name = ns + el.Name.LocalName;
                    }
                    IList<XElement> fiscalPrintersDevices = (from obj in element.Elements()
                                                             where (string)obj.Attribute("name") == "FiscalPrinterDevice"
                                                             select obj).ToList();
                    if (fiscalPrintersDevices.Count() == 1)
                    {
                        var results = from obj in fiscalPrintersDevices.ElementAt(0).Elements()
                                      where (string)obj.Attribute("name") == "VatTable"
                                      select obj;
                        Console.Write("  |- Update VatTable ...");
                        if (results.Count() == 0)
                        {
                            var resultSendVat = from obj in fiscalPrintersDevices.ElementAt(0).Elements()
                                                where (string)obj.Attribute("name") == "SendVat"
                                                select obj;
                            if (resultSendVat.Count() == 1)
                            {
                                resultSendVat.ElementAt(0).AddAfterSelf(textToAddXelement);
                            }
                            else
                            {
                                fiscalPrintersDevices.ElementAt(0).Add(textToAddXelement);
                            }
                            Log.WriteLog("Add VatTable - OK");
                            Console.Write(" DONE" + Environment.NewLine);
                            modificato = true;
                        }
                        else
                        {
                            results.ElementAt(0).Remove();
                            Log.WriteLog("Remove VatTable - OK");
                            Console.Write(" REMOVE,");
                            var resultSendVat = from obj in fiscalPrintersDevices.ElementAt(0).Elements()
                                                where (string)obj.Attribute("name") == "SendVat"
                                                select obj;
                            if (resultSendVat.Count() == 1)
                            {
                                resultSendVat.ElementAt(0).AddAfterSelf(textToAddXelement);
                            }
                            else
                            {
                                fiscalPrintersDevices.ElementAt(0).Add(textToAddXelement);
                            }
                            Log.WriteLog("Add VatTable - OK");
                            Console.Write(" ADD,");
                            Console.Write(" DONE" + Environment.NewLine);
                            modificato = true;
                        }
                    }
                    else
                    {
                        Console.WriteLine(" NO FiscalPrinterDevice WAS FOUND" + Environment.NewLine);
                    }
                    if (modificato)
                    {
                        element.Save(path + file);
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
        public void UpdateConfigurationFiles_1_2_0_27_to_1_2_0_28()
        {
            Console.WriteLine("UpdateConfigurationFiles_1_2_0_27_to_1_2_0_28()");
            Log.WriteLog("UpdateConfigurationFiles_1_2_0_27_to_1_2_0_28()");
        }
    }
}
