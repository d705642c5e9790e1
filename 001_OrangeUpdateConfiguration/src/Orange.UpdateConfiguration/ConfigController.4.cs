using System;
using System.Linq;
using System.Xml.Linq;
using System.IO;
using System.Reflection;
using System.Collections.Generic;

namespace Orange.UpdateConfiguration {
  public partial class ConfigController {
    public void UpdateConfigurationFiles_1_0_9_4_to_1_0_9_5() {
      XDocument config;
      XElement docRoot, element;
      bool wasChanged;
      string path, file;

      try {
        Console.WriteLine("UpdateConfigurationFiles_1_0_9_4_to_1_0_9_5()");
        Log.WriteLog("UpdateConfigurationFiles_1_0_9_4_to_1_0_9_5()");

        path = System.IO.Path.GetDirectoryName (System.Reflection.Assembly.GetExecutingAssembly().Location) + Path.DirectorySeparatorChar;

        #region modifiche engineConfiguration.config
        file = "engineConfiguration.config";
        wasChanged = false;

        if (File.Exists(path + file)) {
          Console.WriteLine(String.Empty);
          Console.WriteLine(String.Format(" [+] Aggiorno {0}", file));
          BackUpConfiguration(path, "1.0.9.4", file);

          config = XDocument.Load(path + file);
          docRoot = XElement.Parse(config.ToString());

          IEnumerable<XElement> removeWrongValidationPattern_1 = docRoot.Elements().ElementAt(2).Elements().Where(obj => (string)obj.Attribute("name") == "smartbipservice" & (string)obj.Attribute("action-name") == "SmartBipService");
          XElement removeWrongValidationPattern_2 = removeWrongValidationPattern_1.Count() == 1 ? removeWrongValidationPattern_1.ElementAt(0) : null;

          XElement removeWrongValidationPattern = new XElement("validation-pattern", new XCData("^(\\[control\\]|())(\\[smartbipservice\\])$"));

          Console.Write(String.Format("  |- Update SmartBipService validation-pattern ..."));
          if (removeWrongValidationPattern_2 != null) {
            if (!removeWrongValidationPattern_2.Element("validation-pattern").Value.Equals(removeWrongValidationPattern.Value)) {
              removeWrongValidationPattern_2.Element("validation-pattern").Remove();
              Log.WriteLog("Remove SmartBipService/validation-pattern - OK");
              Console.Write(" REMOVE,");

              removeWrongValidationPattern_2.AddFirst(removeWrongValidationPattern);
              Log.WriteLog("Add SmartBipService/validation-pattern - OK");
              Console.Write(" ADD,");

              Console.Write(" DONE" + Environment.NewLine);
              wasChanged = true;
            } else {
              Console.Write(" NO CHANGE REQUIRED" + Environment.NewLine);
            }
          } else {
            Console.Write(" NO SmartBipService WAS FOUND" + Environment.NewLine);
          }

          XElement serviceEnter = new XElement("validation-pattern", new XCData("^(\\[giftcardservice\\]|(\\d*\\[price\\])|())(01\\d{14}21\\d{20}(\\[enter\\]))$"));

          IEnumerable<XElement> cardServices = docRoot.Elements().ElementAt(2).Elements().Where(obj => (string)obj.Attribute("name") == "enter" & (string)obj.Attribute("action-name") == "CardService");
          element = cardServices.Count() == 1 ? cardServices.ElementAt(0) : null;

          Console.Write(String.Format("  |- Update CardService validation-pattern ..."));
          if (element != null) {
            if (!element.Element("validation-pattern").Value.Equals(serviceEnter.Value)) {
              element.Element("validation-pattern").Remove();
              Log.WriteLog("Remove CardService/validation-pattern - OK");
              Console.Write(" REMOVE,");

              element.AddFirst(serviceEnter);
              Log.WriteLog("Add CardService/validation-pattern - OK");
              Console.Write(" ADD,");

              Console.Write(" DONE" + Environment.NewLine);
              wasChanged = true;
            } else {
              Console.Write(" NO CHANGE REQUIRED" + Environment.NewLine);
            }
          } else {
            Console.Write(" NO CardService WAS FOUND" + Environment.NewLine);
          }

          if (wasChanged) {
            docRoot.Save(path + file);
          }
        }
        #endregion

        #region frmItemFullText.config
        file = "GUI\\frmItemFullText.config";
        wasChanged = false;

        if (File.Exists(path + file)) {
          Console.WriteLine(String.Empty);
          Console.WriteLine(String.Format(" [+] Aggiorno {0}", file));
          BackUpConfiguration(path, "1.0.9.4", file);

          config = XDocument.Load(path + file);
          docRoot = XElement.Parse(config.ToString());
          XNamespace nameSpace = docRoot.GetDefaultNamespace();

          string addEntry = @"
            <entry key=""Orange.Core.Data.Store.Item.PLULine"">
              <value>RowTemplate_ItemFullText_PLULine</value>
            </entry>
";

          XElement addRowTemplateEntry = XElement.Parse(addEntry);

          foreach (XElement element_tmp in addRowTemplateEntry.DescendantsAndSelf()) {
            element_tmp.Name = nameSpace + element_tmp.Name.LocalName;
          }

          Console.Write(String.Format("  |- Add entry template PLULine ..."));
          IEnumerable<XElement> obj_1 = (docRoot.Elements ().Where (obj => (string)obj.Attribute ("name") == "ItemFullTextContainer"));
          if (obj_1.Count() == 1) {
            IEnumerable<XElement> obj_2 = (obj_1.ElementAt(0).Elements().Where(obj => (string)obj.Attribute("name") == "Grid"));
            if (obj_2.Count() == 1) {
              IEnumerable<XElement> obj_3 = (obj_2.ElementAt(0).Elements().Where(obj => (string)obj.Attribute("name") == "ResultGrid"));
              if (obj_3.Count() == 1) {
                IEnumerable<XElement> obj_4 = (obj_3.ElementAt(0).Elements().Where(obj => (string)obj.Attribute("name") == "RowTemplates"));
                if (obj_4.Count() == 1) {
                  IEnumerable<XElement> obj_5 = obj_4.ElementAt(0).Elements().ElementAt(0).Elements().Where(obj => (string)obj.Attribute("key") == "Orange.Core.Data.Store.Item.PLULine");
                  if (obj_5.Count() == 0) {
                    obj_4.ElementAt(0).Elements().ElementAt(0).RemoveAll();
                    obj_4.ElementAt(0).Elements().ElementAt(0).Add(addRowTemplateEntry);

                    Log.WriteLog("Add entry PLULine - OK");
                    Console.Write(" DONE" + Environment.NewLine);
                    wasChanged = true;
                  } else {
                    Console.Write(" NO CHANGE REQUIRED" + Environment.NewLine);
                  }
                } else {
                  Console.Write(" NO ResultGrid WAS FOUND" + Environment.NewLine);
                }
              } else {
                Console.Write(" NO ResultGrid WAS FOUND" + Environment.NewLine);
              }
            } else {
              Console.Write(" NO Grid WAS FOUND" + Environment.NewLine);
            }
          } else {
            Console.Write(" NO ItemFullTextContainer WAS FOUND" + Environment.NewLine);
          }

          if (wasChanged) {
            docRoot.Save(path + file);
          }
        }
        #endregion

        #region skin.config
        file = "GUI\\skin.config";
        wasChanged = false;

        if (File.Exists(path + file)) {
          Console.WriteLine(String.Empty);
          Console.WriteLine(String.Format(" [+] Aggiorno {0}", file));
          BackUpConfiguration(path, "1.0.9.4", file);

          config = XDocument.Load(path + file);
          docRoot = XElement.Parse(config.ToString());
          XNamespace nameSpace = docRoot.GetDefaultNamespace();

          string addTemplate = @"
  <!-- ItemFullText -->
  <object name=""RowTemplate_ItemFullText_PLULine"" type=""Orange.Base.Engine.GUI.Grids.Row, Orange.Base.Engine"" singleton=""false"">
    <property name=""Dock"" value=""Bottom""/>
    <property name=""BackColor"" value=""Transparent""/>
    <property name=""Height"" value=""36""/>
    <property name=""Width"" value=""633""/>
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
    <property name=""ColumnCount"" value=""3""/>
    <property name=""RowCount"" value=""1""/>
    <property name=""ColumnStyles"">
      <list>
        <object type=""System.Windows.Forms.ColumnStyle, System.Windows.Forms"" singleton=""false"">
          <constructor-arg name=""sizeType"" value=""Percent""/>
          <constructor-arg name=""width"" type=""float"" value=""50""/>
        </object>
        <object type=""System.Windows.Forms.ColumnStyle, System.Windows.Forms"" singleton=""false"">
          <constructor-arg name=""sizeType"" value=""Percent""/>
          <constructor-arg name=""width"" type=""float"" value=""35""/>
        </object>
        <object type=""System.Windows.Forms.ColumnStyle, System.Windows.Forms"" singleton=""false"">
          <constructor-arg name=""sizeType"" value=""Percent""/>
          <constructor-arg name=""width"" type=""float"" value=""15""/>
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
          <property name=""Height"" value=""36""/>
          <property name=""Dock"" value=""Fill""/>
          <property name=""TextAlign"" value=""MiddleLeft""/>
          <property name=""TemplateText"">
            <value>${Description}</value>
          </property>
          <property name=""Font"" ref=""DefaultFont12""/>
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
            <value>Cod. ${CodeItem} ${CodePlu != null ? ' - PLU ' + CodePlu : ''}</value>
          </property>
          <property name=""Font"" ref=""DefaultFont12""/>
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
            <value>${Price[[{0:€ 0.00}]]}</value>
          </property>
          <property name=""Font"" ref=""DefaultFont12""/>
          <property name=""ForeColor"" value=""DarkBlue""/>
        </object>
      </list>
    </property>
  </object>
";

          XElement addRowTemplate = XElement.Load(new StringReader(addTemplate));

          foreach (XElement element_tmp in addRowTemplate.DescendantsAndSelf()) {
            element_tmp.Name = nameSpace + element_tmp.Name.LocalName;
          }

          Console.Write(String.Format("  |- Add template RowTemplate_ItemFullText_PLULine ..."));
          IEnumerable<XElement> obj_1 = docRoot.Elements().Where(obj => (string)obj.Attribute ("name") == "RowTemplate_ItemFullText_PLULine");
          if (obj_1.Count() == 0) {
            docRoot.Add(addRowTemplate);

            Log.WriteLog("Add template RowTemplate_ItemFullText_PLULine - OK");
            Console.Write(" DONE" + Environment.NewLine);
            wasChanged = true;
          } else {
            Console.Write(" NO CHANGE REQUIRED" + Environment.NewLine);
          }

          if (wasChanged) {
            docRoot.Save(path + file);
          }
        }
        #endregion

      } catch(Exception ex) {
        Log.WriteLog(ex);
        throw ex;
      }
    }
  }
}
