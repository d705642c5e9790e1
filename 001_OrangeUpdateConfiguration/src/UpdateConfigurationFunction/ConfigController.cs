using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using System.IO;
using System.Reflection;
using System.Data;



namespace Orange.UpdateConfiguration
{
    public partial class ConfigController
    {
        public void UpdateConfigurationFiles_1_0_6_3_to_1_0_7_0()
        {
            try
            {
                Console.WriteLine("UpdateConfigurationFiles_1_0_6_3_to_1_0_7_0");
                string filePath = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location) + "\\";
                Log.WriteLog("UpdateConfigurationFiles_1_0_6_3_to_1_0_7_0");

                filePath = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location) + "\\";
                string file = "engineConfiguration.config";
                bool modificato = false;

                if (File.Exists(filePath + file))
                {
                    Console.WriteLine("");
                    Console.WriteLine(" [+] Aggiorno engineConfiguration.config");
                    BackUpConfiguration(filePath, "1.0.6.3", file);

                    var projectDoc = XDocument.Load(filePath + file);
                    XElement xmlElement = XElement.Parse(projectDoc.ToString());
                    XNamespace ns1 = xmlElement.GetDefaultNamespace();

                    var cdataValue = new XCData("^(((S|E)[ \\w]{13}|[ \\w]{17}))(\\[plu\\]|\\[enter\\])$");

                    XElement newDocumentRecall = new XElement("validation-pattern", cdataValue);
                    var doc = xmlElement.Elements().ElementAt(2).Elements().Where(obj => (string)obj.Attribute("name") == "plu, enter" & (string)obj.Attribute("action-name") == "Document_Recall");
                    Console.Write("  |- Update Document_Recall validation-pattern ...");
                    if (doc.Count() == 1)
                    {
                        if (!doc.ElementAt(0).Element("validation-pattern").Value.Equals(newDocumentRecall.Value))
                        {
                            //elimino il vecchio
                            doc.ElementAt(0).Element("validation-pattern").Remove();
                            Log.WriteLog("Remove Document_Recall/validation-pattern - OK");
                            Console.Write(" REMOVE,");
                            //aggiungo il nuovo
                            doc.ElementAt(0).AddFirst(newDocumentRecall);
                            Log.WriteLog("Add Document_Recall/validation-pattern - OK");
                            Console.Write(" ADD,");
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
                        Console.Write(" NO documentreport WAS FOUND" + Environment.NewLine);
                    }

                    string newCommandRecall = @"
<command name=""plu, enter"" action-name=""Document_Search"" action-parameter="""" interpreter-state=""Normal"">
    <validation-pattern><![CDATA[^(([A-Z][ \w]{13}))(\[plu\]|\[enter\])$]]></validation-pattern>
    <preconditions>
        <precondition>
            <state variable=""StateUser"" value=""Declared""></state>
        </precondition> 
    </preconditions>
</command>";
                    XElement newCommandRecallElement = XElement.Parse(newCommandRecall);
                    var commandRecall = xmlElement.Elements().ElementAt(2).Elements().Where(obj => (string)obj.Attribute("name") == "plu, enter" & (string)obj.Attribute("action-name") == "Document_Search");
                    Console.Write("  |- Add command [plu, enter] Document_Search ...");
                    if (commandRecall.Any() == false)
                    {
                        XElement mydoc = null;

                        foreach (XElement tmpElement in xmlElement.Elements().ElementAt(2).Elements())
                        {
                            if ((string)tmpElement.Attribute("action-name") == "Document_Recall" && (string)tmpElement.Attribute("name") == "plu, enter")
                            {
                                mydoc = tmpElement;
                                break;
                            }
                        }

                        if (mydoc != null)
                            mydoc.AddAfterSelf(newCommandRecallElement);
                        else
                            xmlElement.Elements().ElementAt(2).Add(newCommandRecallElement);

                        Log.WriteLog("Add command [plu, enter] Document_Search - OK");
                        Console.Write(" DONE" + Environment.NewLine);
                        modificato = true;
                    }
                    else
                    {
                        Console.Write(" NO CHANGE REQUIRED" + Environment.NewLine);
                    }

                    string newDocActionSearch = @"
<action name=""Document_Search"" type=""Orange.Base.Engine.Action.DocumentSearchAction, Orange.Base.Engine, Version=1.0.0.0, Culture=neutral, PublicKeyToken=null"" roles=""POSOperator"" permissions=""*"">
    <properties>
        <property>
            <name>DocumentCodeParser</name>
            <value>DocumentCodeParser</value>
        </property>
    </properties>
    <navigate ucname=""Document"" viewname=""frmDocumentJournal""/>
</action>
";
                    XElement newDocActionSearchElement = XElement.Parse(newDocActionSearch);
                    var docActionSearch = xmlElement.Elements().ElementAt(1).Elements().Where(obj => (string)obj.Attribute("name") == "Document_Search");
                    Console.Write("  |- Add action Document_Search ...");
                    if (docActionSearch.Count() == 0)
                    {
                        XElement mydoc = null;

                        foreach (XElement tmpElement in xmlElement.Elements().ElementAt(1).Elements())
                        {
                            if ((string)tmpElement.Attribute("name") == "Document_Recall")
                            {
                                mydoc = tmpElement;
                                break;
                            }
                        }

                        if (mydoc != null)
                            mydoc.AddBeforeSelf(newDocActionSearchElement);
                        else
                            xmlElement.Elements().ElementAt(1).Add(newDocActionSearchElement);

                        Log.WriteLog("Add action Document_Search - OK");
                        Console.Write(" DONE" + Environment.NewLine);
                        modificato = true;
                    }
                    else
                    {
                        Console.Write(" NO CHANGE REQUIRED" + Environment.NewLine);
                    }

                    string newCardServiceAction = @"
<action name=""CardService"" type=""Orange.Base.Engine.Action.CardServiceAction, Orange.Base.Engine, Version=1.0.0.0, Culture=neutral, PublicKeyToken=null"" roles=""*"" permissions=""*""/>
";
                    XElement newCardServiceActionElement = XElement.Parse(newCardServiceAction);
                    var cardServiceAction = xmlElement.Elements().ElementAt(1).Elements().Where(obj => (string)obj.Attribute("name") == "CardService");
                    Console.Write("  |- Add action CardService ...");
                    if (cardServiceAction.Any() == false)
                    {
                        XElement mydoc = null;

                        foreach (XElement tmpElement in xmlElement.Elements().ElementAt(1).Elements())
                        {
                            if ((string)tmpElement.Attribute("name") == "EFT")
                            {
                                mydoc = tmpElement;
                                break;
                            }
                        }

                        if (mydoc != null)
                            mydoc.AddBeforeSelf(newCardServiceActionElement);
                        else
                            xmlElement.Elements().ElementAt(1).Add(newCardServiceActionElement);

                        Log.WriteLog("Add action CardService - OK");
                        Console.Write(" DONE" + Environment.NewLine);
                        modificato = true;
                    }
                    else
                    {
                        Console.Write(" NO CHANGE REQUIRED" + Environment.NewLine);
                    }

                    string newEnterCommand = @"
                    <command name=""enter"" action-name=""CardService"" action-parameter="""" interpreter-state=""Normal"">
      <validation-pattern><![CDATA[^(\[giftcardservice\]|())(01\d{14}21\d{20}(\[enter\]))$]]></validation-pattern>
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
                    XElement newEnterCommandElement = XElement.Parse(newEnterCommand);
                    var enterCommand = xmlElement.Elements().ElementAt(2).Elements().Where(obj => (string)obj.Attribute("name") == "enter" & (string)obj.Attribute("action-name") == "CardService");
                    Console.Write("  |- Add command [enter] CardService ...");
                    if (enterCommand.Any() == false)
                    {
                        XElement mydoc = null;

                        bool foundNew = false;
                        foreach (XElement tmpElement in xmlElement.Elements().ElementAt(2).Elements())
                        {
                            if ((string)tmpElement.Attribute("action-name") == "TicketMeal")
                            {
                                mydoc = tmpElement;
                                foundNew = true;
                                break;
                            }
                        }
                        if (!foundNew)
                        {
                            foreach (XElement tmpElement in xmlElement.Elements().ElementAt(2).Elements())
                            {
                                if ((string)tmpElement.Attribute("name") == "frmlogin" && (string)tmpElement.Attribute("action-name") == "frmLoginAction")
                                {
                                    mydoc = tmpElement;
                                    break;
                                }
                            }
                        }

                        if (mydoc != null)
                            mydoc.AddBeforeSelf(newEnterCommandElement);
                        else
                            xmlElement.Elements().ElementAt(2).Add(newEnterCommandElement);

                        Log.WriteLog("Add command [enter] CardService - OK");
                        Console.Write(" DONE" + Environment.NewLine);
                        modificato = true;
                    }
                    else
                    {
                        Console.Write(" NO CHANGE REQUIRED" + Environment.NewLine);
                    }

                    if (modificato)
                    {
                        xmlElement.Save(filePath + file);
                    }
                }

                //engine.config
                filePath = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location) + "\\"; ;
                file = "engine.config";
                modificato = false;

                if (File.Exists(filePath + file))
                {
                    Console.WriteLine("");
                    Console.WriteLine(" [+] Aggiorno engine.config");
                    BackUpConfiguration(filePath, "1.0.6.3", file);

                    var projectDoc = XDocument.Load(filePath + file);
                    XElement xmlElement = XElement.Parse(projectDoc.ToString());
                    XNamespace ns1 = xmlElement.GetDefaultNamespace();

                    XElement entry = new XElement(ns1 + "entry", new XAttribute("key", "[giftcardservice]"), new XAttribute("value", "${resource.commandGiftCard}"));
                    IEnumerable<XElement> dict = from obj in xmlElement.Elements()
                                                 where (string)obj.Attribute("name") == "CommandLineBuffer"
                                                 select obj;

                    Console.Write("  |- Add entry giftcardservice ...");
                    if (dict.Count() == 1)
                    {
                        IEnumerable<XElement> txtMapperNodes = from objTxt in dict.ElementAt(0).Elements()
                                                               where (string)objTxt.Attribute("name") == "TextMapper"
                                                               select objTxt;

                        if (txtMapperNodes.Count() == 1)
                        {

                            IEnumerable<XElement> giftoken = from obj in txtMapperNodes.ElementAt(0).Elements().ElementAt(0).Elements()
                                                             where (string)obj.Attribute("key") == "[giftcardservice]"
                                                             select obj;

                            if (giftoken.Count() == 0)
                            {
                                txtMapperNodes.ElementAt(0).Elements().ElementAt(0).Add(entry);
                                Log.WriteLog("Add entry giftcardservice - OK");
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
                            Console.Write(" NO TextMapper WAS FOUND" + Environment.NewLine);
                        }
                    }
                    else
                    {
                        Console.Write(" NO CommandLineBuffer WAS FOUND" + Environment.NewLine);
                    }

                    if (modificato)
                    {
                        xmlElement.Save(filePath + file);
                    }
                }


                //\GUI\frmItemFullText.config
                filePath = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location) + "\\"; ;
                file = @"GUI\frmItemFullText.config";
                modificato = false;

                if (File.Exists(filePath + file))
                {
                    Console.WriteLine("");
                    Console.WriteLine(" [+] Aggiorno GUI\\frmItemFullText.config");
                    BackUpConfiguration(filePath, "1.0.6.3", file);
                    var projectDoc = XDocument.Load(filePath + file);
                    XElement xmlElement = XElement.Parse(projectDoc.ToString());
                    XNamespace ns1 = xmlElement.GetDefaultNamespace();

                    string txtnew = @"
        <object type=""Orange.Base.Engine.GUI.Buttons.CommandButton, Orange.Base.Engine"" singleton=""false"">
          <constructor-arg name=""skin"" ref=""BaseButton100x50giallo""/>
          <property name=""Name"" value=""cmdSelectRefund""/>
          <property name=""Text"" value=""Aggiungi come Reso""/>
          <property name=""Font"" ref=""DefaultFont12""/>
          <property name=""Enabled"" value=""false""/>
          <property name=""Commands"">
            <list element-type=""string"">
              <value>[refund]${SelectedItemCode}[plu]</value>
            </list>
          </property>
        </object>
";
                    XElement newElement = XElement.Parse(txtnew);

                    foreach (XElement el in newElement.DescendantsAndSelf())
                        el.Name = ns1 + el.Name.LocalName;

                    Console.Write("  |- Add button AggiungiReso ...");
                    IEnumerable<XElement> node = from obj in xmlElement.Descendants(ns1 + "object")
                                                 where (string)obj.Attribute("type") == "Orange.Base.Engine.GUI.Buttons.CommandButton, Orange.Base.Engine"
                                                 select obj;

                    Boolean exists = false;
                    foreach (XElement tmp in node.Elements())
                    {
                        if (tmp.Name.LocalName.Equals("property") && (tmp.Attribute("name") != null) && (tmp.Attribute("value") != null))
                        {
                            if (tmp.Attribute("name").Value.Equals("Name") && tmp.Attribute("value").Value.Equals("cmdSelectRefund"))
                            {
                                exists = true;
                                break;
                            }
                        }
                    }

                    if (!exists)
                    {
                        IEnumerable<XElement> mynode = from obj in xmlElement.Descendants(ns1 + "object")
                                                       where (string)obj.Attribute("type") == "Orange.Base.Engine.GUI.Controls.InputTextControl, Orange.Base.Engine"
                                                       select obj;

                        XElement mydoc = null;
                        foreach (XElement tmp in mynode.Elements())
                        {
                            if (tmp.Name.LocalName.Equals("property") && (tmp.Attribute("name") != null) && (tmp.Attribute("value") != null))
                            {
                                if (tmp.Attribute("name").Value.Equals("Name") && tmp.Attribute("value").Value.Equals("txtNoteField"))
                                {
                                    mydoc = tmp.Parent;
                                    break;
                                }
                            }
                        }

                        if (mydoc != null)
                        {
                            mydoc.AddAfterSelf(newElement);
                            Log.WriteLog("Add button AggiungiReso - OK");
                            Console.Write(" DONE" + Environment.NewLine);
                            modificato = true;
                        }
                        else
                        {
                            Console.Write(" NO txtNoteField WAS FOUND" + Environment.NewLine);
                        }
                    }
                    else
                    {
                        Console.Write(" NO CHANGE REQUIRED" + Environment.NewLine);
                    }

                    if (modificato)
                    {
                        xmlElement.Save(filePath + file);
                    }
                }
            }
            catch (Exception x)
            {
                Log.WriteLog(x);
                throw (x);
            }
        }
    }
}
