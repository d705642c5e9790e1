using System;
using System.Xml;
using System.Xml.Linq;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Linq;

namespace Orange.UpdateConfiguration
{
  public partial class ConfigController
  {

    public void UpdateConfigurationFiles_1_1_0_7_to_1_2_0_1()
    {
      try
      {
        Console.WriteLine("UpdateConfigurationFiles_1_1_0_7_to_1_2_0_1()");
        Log.WriteLog("UpdateConfigurationFiles_1_1_0_7_to_1_2_0_1()");
        
        //Path configurazioni
        string _configFileFolder = Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().Location) + "\\";


        #region engineConfiguration.config

        string fileName = "engineConfiguration.config";
        string configFile = _configFileFolder + fileName;

        bool changed = false;

        if (File.Exists(configFile))
        {

          Console.WriteLine("");
          Console.WriteLine(" [+] Aggiorno engineConfiguration.config");
          BackUpConfiguration(_configFileFolder, "1.1.0.7", fileName);

          // Load the file.
          System.Xml.Linq.XDocument doc = System.Xml.Linq.XDocument.Load(_configFileFolder + fileName);

          //parse so we can recreate the XML
          System.Xml.Linq.XElement root = System.Xml.Linq.XElement.Parse(doc.ToString());
          
          XNamespace ns = root.GetDefaultNamespace();

          #region 1 - DocumentDetail_DeleteLastLine.deleteLastLine.SaveItemAborted
          //----[ 01 ]------------------------------------------------------
          string to_insert1 =
            "\r\n" +
            "        <property>\r\n" +
            "          <name>SaveItemAborted</name>\r\n" +
            "          <value>#{SaveItemAborted}</value>\r\n" +
            "        </property>\r\n";
          XElement element_to_insert1 = XElement.Parse(to_insert1);

          var targetElement1 =
            from obj in root.Elements().ElementAt(1).Elements()
            where (string)obj.Attribute("name") == "DocumentDetail_DeleteLastLine"
            select obj;

          Console.Write("  |- Update DocumentDetail_DeleteLastLine Action ...");
          
          if (targetElement1.Count() == 1)
          {
            var property_list =
              from obj in targetElement1.Elements()
              where obj.Name == "properties"
              select obj;

            if (property_list.Count() == 0)
            {
              XElement properties = XElement.Parse("<properties></properties>");
              properties.Add(element_to_insert1);
              targetElement1.Elements().ElementAt(0).AddBeforeSelf(properties);

              Log.WriteLog("Update DocumentDetail_DeleteLastLine Action - OK");
              Console.Write(" DONE" + Environment.NewLine);

              changed = true;
            }
            else
            {
              var dataBaseFindFlag = false;
              XElement lastprop = null;
              foreach (var property in property_list.DescendantsAndSelf("property"))
              {
                lastprop = property;
                if (property.Element("name").Value.Contains("SaveItemAborted"))
                  dataBaseFindFlag = true;
              }
              if (!dataBaseFindFlag)
              {
                if (lastprop != null)
                  lastprop.AddAfterSelf(element_to_insert1);
                else
                  property_list.Single().Add(element_to_insert1);

                Log.WriteLog("Update DocumentDetail_DeleteLastLine Action - OK");
                Console.Write(" DONE" + Environment.NewLine);

                changed = true;
              }
              else
              {
                Console.Write(" NO CHANGE REQUIRED" + Environment.NewLine);
              }
            }
          }
          else
          {
            Console.Write(" NO DocumentDetail_DeleteLastLine WAS FOUND" + Environment.NewLine);
          }
          //------------------------------------------------------
          #endregion

          #region 02 - DocumentDetail_DeleteCurrentLine.deleteCurrentLine.SaveItemAborted
          //----[ 02 ]------------------------------------------------------
          var targetElement2 =
            from obj in root.Elements().ElementAt(1).Elements()
            where (string)obj.Attribute("name") == "DocumentDetail_DeleteCurrentLine"
            select obj;

          Console.Write("  |- Update DocumentDetail_DeleteCurrentLine Action ...");
          
          if (targetElement2.Count() == 1)
          {
            var property_list =
              from obj in targetElement2.Elements()
              where obj.Name == "properties"
              select obj;

            if (property_list.Count() == 0)
            {
              XElement properties = XElement.Parse("<properties></properties>");
              properties.Add(element_to_insert1);
              targetElement2.Elements().ElementAt(0).AddBeforeSelf(properties);

              Log.WriteLog("Update DocumentDetail_DeleteCurrentLine Action - OK");
              Console.Write(" DONE" + Environment.NewLine);

              changed = true;
            }
            else
            {
              var dataBaseFindFlag = false;
              XElement lastprop = null;
              foreach (var property in property_list.DescendantsAndSelf("property"))
              {
                lastprop = property;
                if (property.Element("name").Value.Contains("SaveItemAborted"))
                  dataBaseFindFlag = true;
              }
              if (!dataBaseFindFlag)
              {
                if (lastprop != null)
                  lastprop.AddAfterSelf(element_to_insert1);
                else
                  property_list.Single().Add(element_to_insert1);

                Log.WriteLog("Update DocumentDetail_DeleteCurrentLine Action - OK");
                Console.Write(" DONE" + Environment.NewLine);

                changed = true;
              }
              else
              {
                Console.Write(" NO CHANGE REQUIRED" + Environment.NewLine);
              }
            }
          }
          else
          {
            Console.Write(" NO DocumentDetail_DeleteCurrentLine WAS FOUND" + Environment.NewLine);
          }
          //------------------------------------------------------
          #endregion

          #region 3 - DepartmentItemNotRecognized.Item_Code
          //----[ 03 ]------------------------------------------------------
          string to_insert3 =
            "\r\n" +
            "        <property>\r\n" +
            "          <name>DepartmentItemNotRecognized</name>\r\n" +
            "          <value>#{DepartmentItemNotRecognized}</value>\r\n" +
            "        </property>\r\n";
          XElement element_to_insert3 = XElement.Parse(to_insert3);

          var targetElement3 =
            from obj in root.Elements().ElementAt(1).Elements()
            where (string)obj.Attribute("name") == "Item_Code"
            select obj;

          Console.Write("  |- Update Item_Code Action ...");

          if (targetElement3.Count() == 1)
          {
            var property_list =
              from obj in targetElement3.Elements()
              where obj.Name == "properties"
              select obj;

            if (property_list.Count() == 0)
            {
              XElement properties = XElement.Parse("<properties></properties>");
              properties.Add(element_to_insert3);
              targetElement3.Elements().ElementAt(0).AddBeforeSelf(properties);

              Log.WriteLog("Update Item_Code Action - OK");
              Console.Write(" DONE" + Environment.NewLine);

              changed = true;
            }
            else
            {
              var dataBaseFindFlag = false;
              XElement lastprop = null;
              foreach (var property in property_list.DescendantsAndSelf("property"))
              {
                lastprop = property;
                if (property.Element("name").Value.Contains("DepartmentItemNotRecognized"))
                  dataBaseFindFlag = true;
              }
              if (!dataBaseFindFlag)
              {
                if (lastprop != null)
                  lastprop.AddAfterSelf(element_to_insert3);
                else
                  property_list.Single().Add(element_to_insert3);

                Log.WriteLog("Update Item_Code Action - OK");
                Console.Write(" DONE" + Environment.NewLine);

                changed = true;
              }
              else
              {
                Console.Write(" NO CHANGE REQUIRED" + Environment.NewLine);
              }
            }
          }
          else
          {
            Console.Write(" NO Item_Code WAS FOUND" + Environment.NewLine);
          }
          //------------------------------------------------------
          #endregion

          #region 4 - Reinitialize.validation-pattern
          //----[ 04 ]------------------------------------------------------
  
          var node_to_compare =
            new XElement("validation-pattern",
              new XCData(@"^(\[packet\])?(\[reinitialize\])$"));
          
          var targetElement4 =
            from obj in root.Elements().ElementAt(2).Elements()
            where (string)obj.Attribute("name") == "reinitialize" & (string)obj.Attribute("action-name") == "Reinitialize"
            select obj;

          Console.Write("  |- Update Reinitialize validation-pattern ...");

          if (targetElement4.Count() == 1)
          {
            if (!targetElement4.ElementAt(0).Element("validation-pattern").Value.Equals(node_to_compare.Value))
            {
              targetElement4.ElementAt(0).Element("validation-pattern").Remove();
              Log.WriteLog("Remove Reinitialize/validation-pattern - OK");
              Console.Write(" REMOVE,");

              targetElement4.ElementAt(0).AddFirst(node_to_compare);
              Log.WriteLog("Add Reinitialize/validation-pattern - OK");
              Console.Write(" ADD,");

              Console.Write(" DONE" + Environment.NewLine);

              changed = true;
            }
            else
            {
              Console.Write(" NO CHANGE REQUIRED" + Environment.NewLine);
            }
          }
          else
          {
            Console.Write(" NO Reinitialize WAS FOUND" + Environment.NewLine);
          }

          //------------------------------------------------------
          #endregion

          if (changed)
            root.Save(_configFileFolder + fileName);

        }
        #endregion

        #region clientConfiguration.config

        _configFileFolder = Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().Location) + "\\";
        fileName = "clientConfiguration.config";

        changed = false;

        if (File.Exists(_configFileFolder + fileName))
        {

          Console.WriteLine("");
          Console.WriteLine(" [+] Aggiorno clientConfiguration.config");

          BackUpConfiguration(_configFileFolder, "1.1.0.7", fileName);

          // Load the file.
          System.Xml.Linq.XDocument doc = System.Xml.Linq.XDocument.Load(_configFileFolder + fileName);

          //parse so we can recreate the XML
          System.Xml.Linq.XElement root = System.Xml.Linq.XElement.Parse(doc.ToString());

          XNamespace ns = root.GetDefaultNamespace();

          #region 08 - SaveItemAborted
          //----[ 08 ]------------------------------------------------------
          XElement element_to_insert_08 = new XElement("add",
                                        new XAttribute("key", "SaveItemAborted"),
                                        new XAttribute("value", "false"));

          var item_target_08 =
            from obj in root.Elements()
            where (string)obj.Attribute("key") == "SaveItemAborted"
            select obj;
          
          Console.Write("  |- Add key SaveItemAborted ...");

          if (item_target_08.Count() == 0)
          {
            // Aggiorno
            root.Add(element_to_insert_08);
			  
            Log.WriteLog("Add key SaveItemAborted - OK");
            Console.Write(" DONE" + Environment.NewLine);

            changed = true;
          }
          else
          {
            Console.Write(" NO CHANGE REQUIRED" + Environment.NewLine);
          }

          //------------------------------------------------------
          #endregion

          #region 09 - DepartmentItemNotRecognized
          //----[ 09 ]------------------------------------------------------
          XElement element_to_insert_09 = new XElement("add",
                                        new XAttribute("key", "DepartmentItemNotRecognized"),
                                        new XAttribute("value", ""));

          var item_target_09 =
            from obj in root.Elements()
            where (string)obj.Attribute("key") == "DepartmentItemNotRecognized"
            select obj;

          Console.Write("  |- Add key DepartmentItemNotRecognized ...");

          if (item_target_09.Count() == 0)
          {
            // Aggiorno
            root.Add(element_to_insert_09);
			  
            Log.WriteLog("Add key DepartmentItemNotRecognized - OK");
            Console.Write(" DONE" + Environment.NewLine);

            changed = true;
          }
          else
          {
            Console.Write(" NO CHANGE REQUIRED" + Environment.NewLine);
          }

          //------------------------------------------------------
          #endregion

          if (changed)
            root.Save(_configFileFolder + fileName);

        }
        #endregion

        #region GUI\\frmDocumentJournal.config

        _configFileFolder = Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().Location) + "\\";
        fileName = "GUI\\frmDocumentJournal.config";

        changed = false;

        if (File.Exists(_configFileFolder + fileName))
        {

          Console.WriteLine("");
          Console.WriteLine(" [+] Aggiorno GUI\\frmDocumentJournal.config");

          BackUpConfiguration(_configFileFolder, "1.1.0.7", fileName);

          XDocument xdoc = XDocument.Load(_configFileFolder + fileName);

          //parse so we can recreate the XML
          XElement xel = XElement.Parse(xdoc.ToString());

          XNamespace ns = xel.GetDefaultNamespace();

          #region 05 - DocumentLogContainer - SelectedItemRowAmount

          string to_insert = "\r\n" +
                             "        <entry key=\"SelectedItemRowAmount\">\r\n" +
                             "          <value></value>\r\n" +
                             "        </entry>\r\n";

          XElement element_to_insert = XElement.Parse(to_insert);
          foreach (XElement xe in element_to_insert.DescendantsAndSelf())
          {
            xe.Name = ns + xe.Name.LocalName;
          }

          var targetElement =
            from obj in xel.Elements()
            where (string)obj.Attribute("name") == "DocumentLogContainer"
            select obj;

          Console.Write("  |- Add entry SelectedItemRowAmount on StateObjects ...");


          if (targetElement.Count() == 1)
          {
            var elementStatusObjects =
              from obj in targetElement.ElementAt(0).Elements()
              where (string)obj.Attribute("name") == "StateObjects"
              select obj;

            if (elementStatusObjects.Count() == 1)
            {
              var element_entry_SelectedItemRowAmount =
                from obj in elementStatusObjects.ElementAt(0).Elements().ElementAt(0).Elements()
                where (string)obj.Attribute("key") == "SelectedItemRowAmount"
                select obj;

              if (element_entry_SelectedItemRowAmount.Count() == 0)
              {
                elementStatusObjects.ElementAt(0).Elements().ElementAt(0).Add(element_to_insert);
              
                Log.WriteLog("Add entry SelectedItemRowAmount - OK");
                Console.Write(" DONE" + Environment.NewLine);

                changed = true;
              }
              else
              {
                Console.Write(" NO CHANGE REQUIRED" + Environment.NewLine);
              }
            }
            else
            {
              Console.Write(" NO StateObjects WAS FOUND" + Environment.NewLine);
            }            
          }
          else
          {
            Console.Write(" NO DocumentLogContainer WAS FOUND" + Environment.NewLine);
          }

          #endregion

          #region 06 - DocumentLogContainer - SelectedItemFiscalQuantity

          to_insert = "\r\n" +
                             "        <entry key=\"SelectedItemFiscalQuantity\">\r\n" +
                             "          <value></value>\r\n" +
                             "        </entry>  \r\n";

          element_to_insert = XElement.Parse(to_insert);
          foreach (XElement xe in element_to_insert.DescendantsAndSelf())
          {
            xe.Name = ns + xe.Name.LocalName;
          }

          targetElement =
            from obj in xel.Elements()
            where (string)obj.Attribute("name") == "DocumentLogContainer"
            select obj;

          Console.Write("  |- Add entry SelectedItemFiscalQuantity on StateObjects ...");


          if (targetElement.Count() == 1)
          {
            var elementStatusObjects =
              from obj in targetElement.ElementAt(0).Elements()
              where (string)obj.Attribute("name") == "StateObjects"
              select obj;

            if (elementStatusObjects.Count() == 1)
            {
              var element_entry_SelectedItemRowAmount =
                from obj in elementStatusObjects.ElementAt(0).Elements().ElementAt(0).Elements()
                where (string)obj.Attribute("key") == "SelectedItemFiscalQuantity"
                select obj;

              if (element_entry_SelectedItemRowAmount.Count() == 0)
              {
                elementStatusObjects.ElementAt(0).Elements().ElementAt(0).Add(element_to_insert);
              
                Log.WriteLog("Add entry SelectedItemFiscalQuantity - OK");
                Console.Write(" DONE" + Environment.NewLine);

                changed = true;
              }
              else
              {
                Console.Write(" NO CHANGE REQUIRED" + Environment.NewLine);
              }
            }
            else
            {
              Console.Write(" NO StateObjects WAS FOUND" + Environment.NewLine);
            }
          }
          else
          {
            Console.Write(" NO DocumentLogContainer WAS FOUND" + Environment.NewLine);
          }

          #endregion

          #region 07 - CommandButton 'Reso'.commands

          Console.Write("  |- Update command of CommandButton 'Reso' ...");
          var element_command_Orange_Base_Engine_GUI_Buttons_CommandButton =
            from obj in xel.Descendants(ns + "object")
            where (string)obj.Attribute("type") == "Orange.Base.Engine.GUI.Buttons.CommandButton, Orange.Base.Engine"
            select obj;

          XElement from_edit_09 = null;
          foreach (var x in element_command_Orange_Base_Engine_GUI_Buttons_CommandButton.Elements())
          {
            if (x.Name.LocalName.Equals("property"))
            {
              if (x.Attribute("name") != null)
              {
                if (x.Attribute("name").Value.Equals("Commands"))
                {
                  if (x.Elements().Count() == 1)
                  {
                    if (x.Elements().First().Name.LocalName.Equals("list"))
                    {
                      if (x.Elements().First().Elements().Count() == 1)
                      {
                        if (x.Elements().First().Elements().First().Name.LocalName.Equals("value"))
                        {
                          if (x.Elements().First().Elements().First().Value.Equals("[refund]${SelectedItemPrice}[price]${SelectedItemCode}[enter]") ||
                            x.Elements().First().Elements().First().Value.Equals("[refund]${SelectedItemRowAmount}[rowamount]${SelectedItemFiscalQuantity}[X]${SelectedItemPrice}[price]${SelectedItemCode}[enter]"))
                          {
                            from_edit_09 = x;
                            break;
                          }
                        }
                      }
                    }
                  }
                }
              }
            }
          }

          if (from_edit_09 != null)
          {
            if (from_edit_09.Elements().First().Elements().First().Value.Equals("[refund]${SelectedItemPrice}[price]${SelectedItemCode}[enter]"))
            {
              from_edit_09.Elements().First().Elements().First().Value = "[refund]${SelectedItemRowAmount}[rowamount]${SelectedItemFiscalQuantity}[X]${SelectedItemPrice}[price]${SelectedItemCode}[enter]";
              
              Log.WriteLog("Update command of CommandButton 'Reso' - OK");
              Console.Write(" DONE" + Environment.NewLine);

              changed = true;
            }
            else
            {
              Console.Write(" NO CHANGE REQUIRED" + Environment.NewLine);
            }
          }
          else
          {
            Console.Write(" NO CommandButton 'Reso' WAS FOUND" + Environment.NewLine);
          }
          #endregion

          if (changed)
            xel.Save(_configFileFolder + fileName);

        }
        #endregion

        #region dispatcher.config

        _configFileFolder = Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().Location) + "\\";
        fileName = "dispatcher.config";

        changed = false;

        if (File.Exists(_configFileFolder + fileName))
        {

          Console.WriteLine("");
          Console.WriteLine(" [+] Aggiorno dispatcher.config");

          BackUpConfiguration(_configFileFolder, "1.1.0.7", fileName);

          System.Xml.Linq.XDocument doc = System.Xml.Linq.XDocument.Load(_configFileFolder + fileName);

          //parse so we can recreate the XML
          System.Xml.Linq.XElement root = System.Xml.Linq.XElement.Parse(doc.ToString());
          XNamespace ns = root.GetDefaultNamespace();

          #region 10 - ServiceShipper - Senders
          string to_insert_10 = "\r\n" +
                        "    <property name=\"Senders\">\r\n" +
                        "      <list element-type=\"Orange.Core.Engine.Sender.IServiceSender, Orange.Core\">\r\n" +
                        "       <!-- <ref object=\"OrangeBoxSender\"/> -->\r\n" +
                        "      </list>\r\n" +
                        "    </property>\r\n" +
                        "                    ";
          XElement element_to_insert_10 = XElement.Parse(to_insert_10);
          foreach (XElement xe in element_to_insert_10.DescendantsAndSelf())
          {
            xe.Name = ns + xe.Name.LocalName;
          }

          var node_where_to_insert_10 =
            from obj in root.Elements()
            where (string)obj.Attribute("name") == "ServiceShipper"
            select obj;
          
          Console.Write("  |- Add property Senders to ServiceShipper ...");

          if (node_where_to_insert_10.Count() == 1)
          {

            var prop_source_10 =
            from obj in node_where_to_insert_10.ElementAt(0).Elements()
            where (string)obj.Attribute("name") == "Senders"
            select obj;

            if (prop_source_10.Count() == 0)
            {
              node_where_to_insert_10.ElementAt(0).Add(element_to_insert_10);
			        Log.WriteLog("Add property Senders to ServiceShipper - OK");
              Console.Write(" DONE" + Environment.NewLine);
              changed = true;
            }
            else
            {
              Console.Write(" NO CHANGE REQUIRED" + Environment.NewLine);
            }
          }
          else
          {
            Console.Write(" NO ServiceShipper WAS FOUND" + Environment.NewLine);
          }
          //------------------------------------------------------
          #endregion

          if (changed)
            root.Save(_configFileFolder + fileName);
        }

        #endregion
      }
      catch (Exception e)
      {
        Log.WriteLog(e);
        throw e;
      }
    }

  }
}
