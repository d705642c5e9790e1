using System;
using System.IO;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Xml.Linq;

namespace Orange.UpdateConfiguration
{
    /// <summary>This class contains all configurations updates.</summary>
    public partial class ConfigController
    {
        #region Aggiornamento dalla 1.1.0.3 alla 1.1.0.4

        public void UpdateConfigurationFiles_1_1_0_3_to_1_1_0_4()
        {
            try
            {
                Console.WriteLine("UpdateConfigurationFiles_1_1_0_3_to_1_1_0_4()");
                Log.WriteLog("UpdateConfigurationFiles_1_1_0_3_to_1_1_0_4()");

                String source_folder = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location) + @"\";
                string source = source_folder;
                String fileName = "engine.config";
                Boolean required_save = false;
                if (File.Exists(source + fileName))
                {
                    Console.WriteLine("");
                    Console.WriteLine(" [+] Aggiorno " + fileName);

                    //BK
                    BackUpConfiguration(source, "1.1.0.3", fileName);

                    XDocument doc = XDocument.Load(source + fileName);
                    XElement parsedElement = XElement.Parse(doc.ToString());

                    XNamespace xmlns = parsedElement.GetDefaultNamespace();
                    XElement element = new XElement(xmlns + "property"
                                           , new XAttribute("name", "ServerAddress"), new XAttribute("value", "#{ServerAddress}"));

                    var query1 = from obj in parsedElement.Elements()
                                 where (string)obj.Attribute("name") == "ApplicationController"
                                 select obj;

                    Console.Write("  |- Add property ServerAddress ...");
                    if (query1.Count() == 1)
                    {

                        var query2 = from obj in query1.ElementAt(0).Elements()
                                     where (string)obj.Attribute("name") == "ServerAddress"
                                     select obj;
                        if (query2.Count() == 0)
                        {
                            var query3 = from obj in query1.ElementAt(0).Elements()
                                         where (string)obj.Attribute("name") == "Devices"
                                         select obj;
                            if (query3.Count() == 1)
                            {
                                query3.ElementAt(0).AddBeforeSelf(element);    
                            }
                            else
                            { 
                                query1.ElementAt(0).Add(element); 
                            }

                            Log.WriteLog("Add property ServerAddress - OK");
                            Console.Write(" DONE" + Environment.NewLine);
                            required_save = true;
                        }
                        else { Console.Write(" NO CHANGE REQUIRED" + Environment.NewLine); }
                    }
                    else { Console.Write(" NO ApplicationController WAS FOUND" + Environment.NewLine); }

                    if (required_save) { parsedElement.Save(source + fileName); }
                }
            }
            catch (Exception ex)
            {
                Log.WriteLog(ex);
                throw ex;
            }
        }

        #endregion

        #region Aggiornamento dalla 1.1.0.2 alla 1.1.0.3

        public void UpdateConfigurationFiles_1_1_0_2_to_1_1_0_3()
        {
            try
            {
                Console.WriteLine("UpdateConfigurationFiles_1_1_0_2_to_1_1_0_3()");
                Log.WriteLog("UpdateConfigurationFiles_1_1_0_2_to_1_1_0_3()");

                String source_folder = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location) + @"\";

                #region TRONCHETTO DI CODICE CON CUI SI MODIFICA engineConfiguration.config

                string source = source_folder;
                String fileName = "engineConfiguration.config";
                Boolean required_save = false;
                if (File.Exists(source + fileName))
                {
                    Console.WriteLine("");
                    Console.WriteLine(" [+] Aggiorno " + fileName);

                    //BK
                    BackUpConfiguration(source, "1.1.0.2", fileName);

                    XDocument doc = XDocument.Load(source + fileName);
                    XElement parsedElement = XElement.Parse(doc.ToString());

                    XNamespace xmlns = parsedElement.GetDefaultNamespace();
                    string inner = "\r\n        <property>\r\n          <name>BufDocSess</name>\r\n          <value>#{BufDocSess}</value>\r\n        </property>\r\n";
                    XElement element = XElement.Parse(inner);

                    var query1 = from obj in parsedElement.Elements().ElementAt(1).Elements()
                                where (string)obj.Attribute("name") == "Document_Close"
                                select obj;

                    Console.Write("  |- Update Document_Close Action ...");
                    if (query1.Count() == 1)
                    {
                        bool required = false;
                        XElement last_property = null;
                        foreach (XElement property in query1.DescendantsAndSelf("property"))
                        {
                            last_property = property;
                            if (property.Element("name").Value.Contains("BufDocSess")) { required = true; }
                        }

                        
                        if (required == false)
                        {
                            if (last_property != null)
                            {
                                last_property.AddAfterSelf(element);
                                Log.WriteLog("Update Document_Close Action - OK");
                                Console.Write(" DONE" + Environment.NewLine);
                                required_save = true;
                            }
                            else { Console.Write(" NO properties WAS FOUND" + Environment.NewLine); }
                        }
                        else { Console.Write(" NO CHANGE REQUIRED" + Environment.NewLine); }
                    }
                    else { Console.Write(" NO Document_Close WAS FOUND" + Environment.NewLine); }

                    if (required_save) { parsedElement.Save(source + fileName); }
                }

                #endregion


                #region TRONCHETTO DI CODICE CON CUI SI MODIFICA clientConfiguration.config

                source = source_folder;
                fileName = "clientConfiguration.config";
                required_save = false;
                if (File.Exists(source + fileName))
                {
                    Console.WriteLine("");
                    Console.WriteLine(" [+] Aggiorno " + fileName);

                    //BK
                    BackUpConfiguration(source, "1.1.0.2", fileName);

                    XDocument doc = XDocument.Load(source + fileName);
                    XElement parsedElement = XElement.Parse(doc.ToString());

                    XNamespace xmlns = parsedElement.GetDefaultNamespace();
                    XElement add_key = new XElement("add", new XAttribute("key", "BufDocSess"), new XAttribute("value", "10"));

                    var query1 = from obj in parsedElement.Elements()
                                 where (string)obj.Attribute("key") == "BufDocSess"
                                 select obj;

                    Console.Write("  |- Add key BufDocSess ...");
                    if (query1.Count() == 0) { parsedElement.Add(add_key); required_save = true;
                        Log.WriteLog("Add key BufDocSess - OK");
                        Console.Write(" DONE" + Environment.NewLine); }
                    else { Console.Write(" NO CHANGE REQUIRED" + Environment.NewLine); }

                    if (required_save) { parsedElement.Save(source + fileName); }
                }

                #endregion
            }

            catch (Exception ex)
            {
                Log.WriteLog(ex);
                throw ex;
            }
        }

        #endregion

        #region Aggiornamento dalla 1.1.0.1 alla 1.1.0.2

        public void UpdateConfigurationFiles_1_1_0_1_to_1_1_0_2()
        {
            try
            {
                Console.WriteLine("UpdateConfigurationFiles_1_1_0_1_to_1_1_0_2()");
                Log.WriteLog("UpdateConfigurationFiles_1_1_0_1_to_1_1_0_2()");

                String source_folder = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location) + @"\";
                string source = source_folder;
                String fileName = "engineConfiguration.config";
                Boolean required_save = false;
                if (File.Exists(source + fileName))
                {
                    Console.WriteLine("");
                    Console.WriteLine(" [+] Aggiorno " + fileName);

                    //BK
                    BackUpConfiguration(source, "1.1.0.1", fileName);

                    XDocument doc = XDocument.Load(source + fileName);
                    XElement parsedElement = XElement.Parse(doc.ToString());

                    XNamespace xmlns = parsedElement.GetDefaultNamespace();
                    XElement add = new XElement("validation-pattern", new XCData(@"^(.*(\[img\]))?.*(\[msg\])$"));

                    var query1 = from obj in parsedElement.Elements().ElementAt(2).Elements()
                                where (string)obj.Attribute("name") == "msg" &
                                (string)obj.Attribute("action-name") == "Message_Displayed"
                                select obj;

                    Console.Write("  |- Update Message_Displayed validation-pattern ...");
                    if (query1.Count() == 1)
                    {
                        if (!query1.ElementAt(0).Element("validation-pattern").Value.Equals(add.Value))
                        {
                            query1.ElementAt(0).Element("validation-pattern").Remove();
                            Log.WriteLog("Remove Message_Displayed/validation-pattern - OK");
                            Console.Write(" REMOVE,");
                            query1.ElementAt(0).AddFirst(add);
                            Log.WriteLog("Add Message_Displayed/validation-pattern - OK");
                            Console.Write(" ADD,");
                            Console.Write(" DONE" + Environment.NewLine);
                            required_save = true;
                        }
                        else { Console.Write(" NO CHANGE REQUIRED" + Environment.NewLine); }
                    }
                    else { Console.Write(" NO Message_Displayed WAS FOUND" + Environment.NewLine); }

                    if (required_save) { parsedElement.Save(source + fileName); }
                }
            }

            catch (Exception ex)
            {
                Log.WriteLog(ex);
                throw ex;
            }
        }

        #endregion

        #region Aggiornamento dalla 1.0.9.6 alla 1.1.0.1

        public void UpdateConfigurationFiles_1_0_9_6_to_1_1_0_1()
        {
            try
            {
                Console.WriteLine("UpdateConfigurationFiles_1_0_9_6_to_1_1_0_1()");
                Log.WriteLog("UpdateConfigurationFiles_1_0_9_6_to_1_1_0_1()");

                String source_folder = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location) + @"\";
                string source = source_folder;
                String fileName = "engineConfiguration.config";
                Boolean required_save = false;
                if (File.Exists(source + fileName))
                {
                    Console.WriteLine("");
                    Console.WriteLine(" [+] Aggiorno " + fileName);

                    //BK
                    BackUpConfiguration(source, "1.0.9.6", fileName);

                    XDocument doc = XDocument.Load(source + fileName);
                    XElement parsedElement = XElement.Parse(doc.ToString());

                    XNamespace xmlns = parsedElement.GetDefaultNamespace();
                    XElement add = new XElement("validation-pattern", new XCData(@"^((\w{17,}(\[ticketmeal\]|\[enter\]))|(\[connectd\]\w{14,}\[enter\]))$"));

                    var query1 = from obj in parsedElement.Elements().ElementAt(2).Elements()
                                 where (string)obj.Attribute("name") == "ticketmeal, enter" &
                                 (string)obj.Attribute("action-name") == "TicketMeal"
                                 select obj;

                    Console.Write("  |- Update TicketMeal validation-pattern ...");
                    if (query1.Count() == 1)
                    {
                        if (!query1.ElementAt(0).Element("validation-pattern").Value.Equals(add.Value))
                        {
                            query1.ElementAt(0).Element("validation-pattern").Remove();
                            Log.WriteLog("Remove TicketMeal/validation-pattern - OK");
                            Console.Write(" REMOVE,");
                            query1.ElementAt(0).AddFirst(add);
                            Log.WriteLog("Add TicketMeal/validation-pattern - OK");
                            Console.Write(" ADD,");
                            Console.Write(" DONE" + Environment.NewLine);
                            required_save = true;
                        }

                        else { Console.Write(" NO CHANGE REQUIRED" + Environment.NewLine); }
                    }
                    else { Console.Write(" NO TicketMeal WAS FOUND" + Environment.NewLine); }

                    if (required_save) { parsedElement.Save(source + fileName); }
                }

                #region Update "DeleteAfterDays" property to 40

                source = source_folder;
                fileName = "engine.config";
                required_save = false;
                if (File.Exists(source + fileName))
                {
                    Console.WriteLine("");
                    Console.WriteLine(" [+] Aggiorno " + fileName);

                    //BK
                    BackUpConfiguration(source, "1.0.9.6", fileName);

                    XDocument doc = XDocument.Load(source + fileName);
                    XElement parsedElement = XElement.Parse(doc.ToString());
                    XNamespace xmlns = parsedElement.GetDefaultNamespace();
                    String value = "40";

                    var query1 = from obj in parsedElement.Elements()
                                 where (string)obj.Attribute("name") == "DayTurnDrawerController"
                                 select obj;

                    Console.Write("  |- Update property DeleteAfterDays ...");
                    if (query1.Count() == 1)
                    {
                        var query2 = from obj in query1.ElementAt(0).Elements()
                                     where (string)obj.Attribute("name") == "DeleteAfterDays"
                                     select obj;

                        if (query2.Count() == 1)
                        {
                            if ((query2.ElementAt(0).Attribute("value") != null) && (query2.ElementAt(0).Attribute("value").Value != value))
                            {
                                query2.ElementAt(0).Attribute("value").Value = value;
                                Log.WriteLog("Update property DeleteAfterDays - OK");
                                Console.Write(" DONE" + Environment.NewLine);
                                required_save = true;
                            }
                            else { Console.Write(" NO CHANGE REQUIRED" + Environment.NewLine); }
                        }
                        else { Console.Write(" NO DeleteAfterDays WAS FOUND" + Environment.NewLine); }
                    }
                    else { Console.Write(" NO DayTurnDrawerController WAS FOUND" + Environment.NewLine); }

                    if (required_save) { parsedElement.Save(source + fileName); }
                }

                #endregion
            }
            catch (Exception ex)
            {
                Log.WriteLog(ex);
                throw ex;
            }
        }

        #endregion

        #region Aggiornamento dalla 1.0.9.7 alla 1.1.0.1

        public void UpdateConfigurationFiles_1_0_9_7_to_1_1_0_1()
        {
            try
            {
                Console.WriteLine("UpdateConfigurationFiles_1_0_9_7_to_1_1_0_1()");
                Log.WriteLog("UpdateConfigurationFiles_1_0_9_7_to_1_1_0_1()");

                String source_folder = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location) + @"\";
                string source = source_folder;
                String fileName = "engineConfiguration.config";
                Boolean required_save = false;
                if (File.Exists(source + fileName))
                {
                    Console.WriteLine("");
                    Console.WriteLine(" [+] Aggiorno " + fileName);

                    //BK
                    BackUpConfiguration(source, "1.0.9.7", fileName);

                    XDocument doc = XDocument.Load(source + fileName);
                    XElement parsedElement = XElement.Parse(doc.ToString());

                    XNamespace xmlns = parsedElement.GetDefaultNamespace();
                    XElement add = new XElement("validation-pattern", new XCData(@"^((\w{17,}(\[ticketmeal\]|\[enter\]))|(\[connectd\]\w{14,}\[enter\]))$"));

                    var query1 = from obj in parsedElement.Elements().ElementAt(2).Elements()
                                 where (string)obj.Attribute("name") == "ticketmeal, enter" &
                                 (string)obj.Attribute("action-name") == "TicketMeal"
                                 select obj;

                    Console.Write("  |- Update TicketMeal validation-pattern ...");
                    if (query1.Count() == 1)
                    {
                        if (!query1.ElementAt(0).Element("validation-pattern").Value.Equals(add.Value))
                        {
                            query1.ElementAt(0).Element("validation-pattern").Remove();
                            Log.WriteLog("Remove TicketMeal/validation-pattern - OK");
                            Console.Write(" REMOVE,");
                            query1.ElementAt(0).AddFirst(add);
                            Log.WriteLog("Add TicketMeal/validation-pattern - OK");
                            Console.Write(" ADD,");
                            Console.Write(" DONE" + Environment.NewLine);
                            required_save = true;
                        }

                        else { Console.Write(" NO CHANGE REQUIRED" + Environment.NewLine); }
                    }
                    else { Console.Write(" NO TicketMeal WAS FOUND" + Environment.NewLine); }

                    if (required_save) { parsedElement.Save(source + fileName); }
                }

                #region Update "DeleteAfterDays" property to 40

                source = source_folder;
                fileName = "engine.config";
                required_save = false;
                if (File.Exists(source + fileName))
                {
                    Console.WriteLine("");
                    Console.WriteLine(" [+] Aggiorno " + fileName);

                    //BK
                    BackUpConfiguration(source, "1.0.9.7", fileName);

                    XDocument doc = XDocument.Load(source + fileName);
                    XElement parsedElement = XElement.Parse(doc.ToString());
                    XNamespace xmlns = parsedElement.GetDefaultNamespace();
                    String value = "40";

                    var query1 = from obj in parsedElement.Elements()
                                 where (string)obj.Attribute("name") == "DayTurnDrawerController"
                                 select obj;

                    Console.Write("  |- Update property DeleteAfterDays ...");
                    if (query1.Count() == 1)
                    {
                        var query2 = from obj in query1.ElementAt(0).Elements()
                                     where (string)obj.Attribute("name") == "DeleteAfterDays"
                                     select obj;

                        if (query2.Count() == 1)
                        {
                            if ((query2.ElementAt(0).Attribute("value") != null) && (query2.ElementAt(0).Attribute("value").Value != value))
                            {
                                query2.ElementAt(0).Attribute("value").Value = value;
                                Log.WriteLog("Update property DeleteAfterDays - OK");
                                Console.Write(" DONE" + Environment.NewLine);
                                required_save = true;
                            }
                            else { Console.Write(" NO CHANGE REQUIRED" + Environment.NewLine); }
                        }
                        else { Console.Write(" NO DeleteAfterDays WAS FOUND" + Environment.NewLine); }
                    }
                    else { Console.Write(" NO DayTurnDrawerController WAS FOUND" + Environment.NewLine); }

                    if (required_save) { parsedElement.Save(source + fileName); }
                }

                #endregion
            }
            catch (Exception ex)
            {
                Log.WriteLog(ex);
                throw ex;
            }
        }

        #endregion

        #region Aggiornamento dalla 1.0.9.5 alla 1.0.9.6

        public void UpdateConfigurationFiles_1_0_9_5_to_1_0_9_6()
        {
            try
            {
                Console.WriteLine("UpdateConfigurationFiles_1_0_9_5_to_1_0_9_6()");
                Log.WriteLog("UpdateConfigurationFiles_1_0_9_5_to_1_0_9_6()");

                String source_folder = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location) + @"\";
                string source = source_folder;
                String fileName = "engineConfiguration.config";
                Boolean required_save = false;
                if (File.Exists(source + fileName))
                {
                    Console.WriteLine("");
                    Console.WriteLine(" [+] Aggiorno " + fileName);

                    //BK
                    BackUpConfiguration(source, "1.0.9.5", fileName);

                    XDocument doc = XDocument.Load(source + fileName);
                    XElement parsedElement = XElement.Parse(doc.ToString());

                    XNamespace xmlns = parsedElement.GetDefaultNamespace();
                    string inner = "\r\n" +
                        "<command name=\"bpe\" action-name=\"BuonoPastoElettronico\" action-parameter=\"\" interpreter-state=\"Normal\">\r\n" +
                            "<validation-pattern><![CDATA[^(\\[bpe\\])$]]></validation-pattern>\r\n" +
                            "<preconditions>\r\n" +
                                "<precondition>\r\n" +
                                    "<state variable=\"StateUser\" value=\"Declared\"></state>\r\n" +
                                "</precondition>\r\n" +
                                "<precondition>\r\n" +
                                    "<state variable=\"StateDocument\" value=\"InProgress\"></state>\r\n" +
                                "</precondition>\r\n" +
                                "<precondition>\r\n" +
                                    "<state variable=\"StateDocumentType\" value=\"Item\"></state>\r\n" +
                                "</precondition>\r\n" +
                                "<precondition>\r\n" +
                                    "<state variable=\"StateDocumentDetail\" value=\"Append\"></state>\r\n" +
                                "</precondition>\r\n" +
                                "<precondition>\r\n" +
                                "<state variable=\"StateDocumentPayment\" value=\"Append\"></state>\r\n" +
                                "</precondition>\r\n" +
                            "</preconditions>\r\n" +
                        "</command>\r\n";

                    XElement element = XElement.Parse(inner);

                    var query1 = from obj in parsedElement.Elements().ElementAt(2).Elements()
                                 where (string)obj.Attribute("name") == "bpe" &
                                 (string)obj.Attribute("action-name") == "BuonoPastoElettronico"
                                 select obj;

                    Console.Write("  |- Add command [bpe] BuonoPastoElettronico ...");
                    if (query1.Count() == 0)
                    { 
                        parsedElement.Elements().ElementAt(2).Add(element); 
                        Log.WriteLog("Add command [bpe] BuonoPastoElettronico - OK");
                        Console.Write(" DONE" + Environment.NewLine); 
                        required_save = true;
                    }
                    else { Console.Write(" NO CHANGE REQUIRED" + Environment.NewLine); }

                    string action = "\r\n" +
                        "               <action name=\"BuonoPastoElettronico\" type=\"Orange.Base.Engine.Action.BPEAction, Orange.Base.Engine, Version=1.0.0.0, Culture=neutral, PublicKeyToken=null\" roles=\"*\" permissions=\"*\">\r\n" +
                        "                    <properties>\r\n" +
                        "                        <property>\r\n" +
                        "                            <name>ViewDelayTime</name>\r\n" +
                        "                            <value>1500</value>\r\n" +
                        "                        </property>\r\n" +
                        "                    </properties>\r\n" +
                        "                </action>\r\n";

                    XElement element_action = XElement.Parse(action);

                    var query2 = from obj in parsedElement.Elements().ElementAt(1).Elements()
                                   where (string)obj.Attribute("name") == "BuonoPastoElettronico"
                                   select obj;

                    Console.Write("  |- Add action BuonoPastoElettronico ...");
                    if (query2.Count() == 0)
                    {
                        parsedElement.Elements().ElementAt(1).Add(element_action);
                        Log.WriteLog("Add action BuonoPastoElettronico - OK");
                        Console.Write(" DONE" + Environment.NewLine);
                        required_save = true;
                    }
                    else { Console.Write(" NO CHANGE REQUIRED" + Environment.NewLine); }



                    if (required_save) { parsedElement.Save(source + fileName); }
                }
            }
            catch (Exception ex)
            {
                Log.WriteLog(ex);
                throw ex;
            }
        }

        #endregion
    }
   
}
