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
        /// <summary>
        /// Aggiorna la configurazione della versione 1.0.4.5 alla versione 1.0.4.6
        /// </summary>
        public void UpdateConfigurationFiles_1_0_4_5_to_1_0_4_6()
        {
            try
            {
                Console.WriteLine("UpdateConfigurationFiles_1_0_4_5_to_1_0_4_6");
                Log.WriteLog("UpdateConfigurationFiles_1_0_4_5_to_1_0_4_6");

                #region clientConfiguration.config

                string applicationDirectory = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location) + "\\";
                string file = applicationDirectory;
                string name = "clientConfiguration.config";
                Boolean changeApplied = false;

                if (System.IO.File.Exists(file + name))
                {
                    Console.WriteLine("");
                    Console.WriteLine(" [+] Aggiorno " + name);

                    //Eseguo un backup del file di configurazione                    
                    BackUpConfiguration(file, "1.0.4.5", name);

                    XDocument document = XDocument.Load(file + name);
                    XElement xml = XElement.Parse(document.ToString());
                    string ns = xml.GetDefaultNamespace().ToString();

                    XElement add = new XElement("add",
                        new XAttribute("key", "SelfReciptCodeRegex"),
                        new XAttribute("value", "^@"));

                    var selfReciptCodeRegex = xml.Elements().Where(obj => (string)obj.Attribute("key") == "SelfReciptCodeRegex");
                    Console.Write("  |- Add key SelfReciptCodeRegex ...");
                    if (selfReciptCodeRegex.Count() == 0)
                    {
                        XElement child = null;

                        foreach (XElement item in xml.Elements())
                        {
                            if ((string)item.Attribute("key") == "ScaleReciptCodeRegex")
                            {
                                child = item;
                                break;
                            }
                        }

                        if (child != null)
                        {
                            child.AddAfterSelf(add);
                        }
                        else
                        {
                            xml.Add(add);
                        }

                        Log.WriteLog("Add key SelfReciptCodeRegex - OK");
                        Console.Write(" DONE" + Environment.NewLine);
                        changeApplied = true;
                    }
                    else
                    {
                        Console.Write(" NO CHANGE REQUIRED" + Environment.NewLine);
                    }

                    //Se la configurazione è stata correttamente aggiornata e il backup avvenuto senza nessun problema procedo
                    //al salvataggio del nuovo file di configurazione
                    if (changeApplied)
                    {                        
                        //Salvo le modifiche
                        xml.Save(file + name);
                    }
                }
                #endregion


                #region engineConfiguration.config
                file = applicationDirectory;
                name = "engineConfiguration.config";
                changeApplied = false;

                if (System.IO.File.Exists(file + name))
                {
                    Console.WriteLine("");
                    Console.WriteLine(" [+] Aggiorno " + name);

                    //Eseguo un backup del file di configurazione                    
                    BackUpConfiguration(file, "1.0.4.5", name);

                    XDocument document = XDocument.Load(file + name);
                    XElement xml = XElement.Parse(document.ToString());
                    string ns = xml.GetDefaultNamespace().ToString();

                    #region SelfReceipt action

                    XElement elementAction = new XElement("action",
                    new XAttribute("name", "SelfReceipt"),
                    new XAttribute("type", "Orange.Base.Engine.Action.SelfReceiptAction, Orange.Base.Engine, Version=1.0.0.0, Culture=neutral, PublicKeyToken=null"),
                    new XAttribute("roles", "*"),
                    new XAttribute("permissions", "*"),
                    new XElement("navigate", new XAttribute("ucname", "Document"),
                        new XAttribute("viewname", "frmDocument")),
                    new XElement("postnavigate",
                        new XElement("state", new XAttribute("variable", "StateDocumentType"),
                            new XAttribute("value", "Item")),
                        new XElement("state", new XAttribute("variable", "StateItemDocument"),
                            new XAttribute("value", "Detail"))),
                    new XElement("postforward", new XElement("state",
                        new XAttribute("variable", "StateDeleteDetail"),
                        new XAttribute("value", "None"))));

                    var action = xml.Elements().ElementAt(1).Elements().Where(obj => (string)obj.Attribute("name") == "SelfReceipt");
                    Console.Write("  |- Add action SelfReceipt ...");
                    if (action.Count() == 0)
                    {
                        XElement child = null;
                        foreach (XElement item in xml.Elements().ElementAt(1).Elements())
                        {
                            if ((string)item.Attribute("name") == "ScaleReceipt")
                            {
                                child = item;
                                break;
                            }
                        }

                        if (child != null)
                        {
                            child.AddAfterSelf(elementAction);
                        }
                        else
                        {
                            xml.Elements().ElementAt(1).Add(elementAction);
                        }
                        Log.WriteLog("Add action SelfReceipt - OK");
                        Console.Write(" DONE" + Environment.NewLine);
                        changeApplied = true;
                    }
                    else
                    {
                        Console.Write(" NO CHANGE REQUIRED" + Environment.NewLine);
                    }
                    #endregion

                    #region enter, plu command
                    XElement elementCommand = new XElement("command",
                        new XAttribute("name", "enter, plu"),
                        new XAttribute("action-name", "SelfReceipt"),
                        new XAttribute("action-parameter", ""),
                        new XAttribute("interpreter-state", "Normal"),
                        new XElement("validation-pattern", new XCData("#{SelfReciptCodeRegex}(\\[enter\\]|\\[plu\\])$")),
                        new XElement("preconditions",
                            new XElement("precondition", new XElement("state",
                                new XAttribute("variable", "StateUser"),
                                new XAttribute("value", "Declared"))),
                            new XElement("precondition", new XElement("state",
                                new XAttribute("variable", "StateDocumentType"),
                                new XAttribute("value", "Item"))),
                            new XElement("precondition", new XElement("state",
                                new XAttribute("variable", "StateDocumentDetail"),
                                new XAttribute("value", "Append"))),
                            new XElement("precondition", new XElement("state",
                                new XAttribute("variable", "StateDocumentPayment"),
                                new XAttribute("value", "Append")))));

                    var elements = xml.Elements().ElementAt(2).Elements().Where(obj => (string)obj.Attribute("name") == "enter, plu"
                        & (string)obj.Attribute("action-name") == "SelfReceipt");

                    Console.Write("  |- Add command [enter, plu] SelfReceipt ...");
                    if (elements.Count() == 0)
                    {
                        XElement child = null;
                        foreach (XElement item in xml.Elements().ElementAt(2).Elements())
                        {
                            if ((string)item.Attribute("name") == "enter, plu"
                                && (string)item.Attribute("action-name") == "ScaleReceipt")
                            {
                                child = item;
                                break;
                            }
                        }

                        if (child != null)
                        {
                            child.AddAfterSelf(elementCommand);
                        }
                        else
                        {
                            xml.Elements().ElementAt(2).Add(elementCommand);
                        }
                        Log.WriteLog("Add command enter, plu | SelfReceipt - OK");
                        Console.Write(" DONE" + Environment.NewLine);
                        changeApplied = true;
                    }
                    else
                    {
                        Console.Write(" NO CHANGE REQUIRED" + Environment.NewLine);
                    }
                    #endregion

                    #region selfReceipt command
                    elementCommand = new XElement("command",
                        new XAttribute("name", "selfReceipt"),
                        new XAttribute("action-name", "SelfReceipt"),
                        new XAttribute("action-parameter", ""),
                        new XAttribute("interpreter-state", "Normal"),
                        new XElement("validation-pattern", new XCData("^\\w+(\\[selfReceipt\\])$")),
                        new XElement("preconditions",
                            new XElement("precondition", new XElement("state",
                                new XAttribute("variable", "StateUser"),
                                new XAttribute("value", "Declared"))),
                            new XElement("precondition", new XElement("state",
                                new XAttribute("variable", "StateDocumentType"),
                                new XAttribute("value", "Item"))),
                            new XElement("precondition", new XElement("state",
                                new XAttribute("variable", "StateDocumentDetail"),
                                new XAttribute("value", "Append"))),
                            new XElement("precondition", new XElement("state",
                                new XAttribute("variable", "StateDocumentPayment"),
                                new XAttribute("value", "Append")))));

                    elements = xml.Elements().ElementAt(2).Elements().Where(obj => (string)obj.Attribute("name") == "selfReceipt"
                        & (string)obj.Attribute("action-name") == "SelfReceipt");
                    Console.Write("  |- Add command [selfReceipt] SelfReceipt ...");
                    if (elements.Count() == 0)
                    {
                        XElement child = null;
                        foreach (XElement item in xml.Elements().ElementAt(2).Elements())
                        {
                            if ((string)item.Attribute("name") == "scaleReceipt"
                                && (string)item.Attribute("action-name") == "ScaleReceipt")
                            {
                                child = item;
                                break;
                            }
                        }

                        if (child != null)
                        {
                            child.AddAfterSelf(elementCommand);
                        }
                        else
                        {
                            xml.Elements().ElementAt(2).Add(elementCommand);
                        }
                        Log.WriteLog("Add command selfReceipt | SelfReceipt - OK");
                        Console.Write(" DONE" + Environment.NewLine);
                        changeApplied = true;
                    }
                    else
                    {
                        Console.Write(" NO CHANGE REQUIRED" + Environment.NewLine);
                    }
                    #endregion

                    //Se la configurazione è stata correttamente aggiornata e il backup avvenuto senza nessun problema procedo
                    //al salvataggio del nuovo file di configurazione
                    if (changeApplied)
                    {                        
                        //Salvo le modifiche
                        xml.Save(file + name);
                    }
                }
                #endregion


                #region engine.config
                file = applicationDirectory;
                name = "engine.config";
                changeApplied = false;

                if (System.IO.File.Exists(file + name))
                {
                    Console.WriteLine("");
                    Console.WriteLine(" [+] Aggiorno " + name);

                    //Eseguo un backup del file di configurazione                    
                    BackUpConfiguration(file, "1.0.4.5", name);

                    XDocument document = XDocument.Load(file + name);
                    XElement xml = XElement.Parse(document.ToString());
                    var ns = xml.GetDefaultNamespace();

                    #region [selfreceipt] entry

                    XElement SelfReceiptEntry = new XElement(ns + "entry",
                        new XAttribute("key", "[selfreceipt]"),
                        new XAttribute("value", "${resource.commandSelfReceipt}"));

                    var entry = xml.Elements().Where(obj => (string)obj.Attribute("name") == "CommandLineBuffer");
                    Console.Write("  |- Add entry SelfReceipt ...");
                    if (entry.Count() == 1)
                    {
                        var commands = entry.ElementAt(0).Elements().Where(obj => (string)obj.Attribute("name") == "TextMapper");
                        if (commands.Count() == 1)
                        {
                            var commandLineBuffer = commands.ElementAt(0).Elements().ElementAt(0).Elements().Where(obj => (string)obj.Attribute("key") == "[selfreceipt]");
                            if (commandLineBuffer.Count() == 0)
                            {
                                commands.ElementAt(0).Elements().ElementAt(0).Add(SelfReceiptEntry);
                                Log.WriteLog("Add entry SelfReceipt - OK");
                                Console.Write(" DONE" + Environment.NewLine);
                                changeApplied = true;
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
                    #endregion

                    #region SelfDocumentDetail entry

                    XElement selfDocumentDetailEntry = new XElement(ns + "entry",
                        new XAttribute("key", "Orange.Core.Data.Document.SelfDocumentDetail:*"),
                        new XAttribute("value", "SelfDocumentDetail"));

                    XElement selfDocumentDetailDeletedEntry = new XElement(ns + "entry",
                        new XAttribute("key", "Orange.Core.Data.Document.SelfDocumentDetail:DeleteDetail"),
                        new XAttribute("value", "SelfDocumentDetailDeleted"));

                    entry = xml.Elements().Where(obj => (string)obj.Attribute("name") == "WindowsFormLineDisplayDevice");
                    Console.Write("  |- Add entry SelfDocumentDetail ...");
                    if (entry.Count() == 1)
                    {
                        var command = entry.ElementAt(0).Elements().Where(obj => (string)obj.Attribute("name") == "PatternsKey");
                        if (command.Count() == 1)
                        {
                            var commandPatternsKey = command.ElementAt(0).Elements().ElementAt(0).Elements().Where(obj => (string)obj.Attribute("key") == "Orange.Core.Data.Document.SelfDocumentDetail:*");
                            if (commandPatternsKey.Count() == 0)
                            {
                                command.ElementAt(0).Elements().ElementAt(0).Add(selfDocumentDetailEntry);
                                Log.WriteLog("Add entry SelfDocumentDetail - OK");
                                Console.Write(" DONE" + Environment.NewLine);
                                changeApplied = true;
                            }
                            else
                            {
                                Console.Write(" NO CHANGE REQUIRED" + Environment.NewLine);
                            }
                        }
                        else
                        {
                            Console.Write(" NO PatternsKey WAS FOUND" + Environment.NewLine);
                        }
                    }
                    else
                    {
                        Console.Write(" NO WindowsFormLineDisplayDevice WAS FOUND" + Environment.NewLine);
                    }

                    Console.Write("  |- Add entry SelfDocumentDetailDeleted ...");
                    if (entry.Count() == 1)
                    {
                        var command = entry.ElementAt(0).Elements().Where(obj => (string)obj.Attribute("name") == "PatternsKey");
                        if (command.Count() == 1)
                        {
                            var commandPatternsKey = command.ElementAt(0).Elements().ElementAt(0).Elements().Where(obj => (string)obj.Attribute("key") == "Orange.Core.Data.Document.SelfDocumentDetail:DeleteDetail");
                            if (commandPatternsKey.Count() == 0)
                            {
                                command.ElementAt(0).Elements().ElementAt(0).Add(selfDocumentDetailDeletedEntry);
                                Log.WriteLog("Add entry SelfDocumentDetailDeleted - OK");
                                Console.Write(" DONE" + Environment.NewLine);
                                changeApplied = true;
                            }
                            else
                            {
                                Console.Write(" NO CHANGE REQUIRED" + Environment.NewLine);
                            }
                        }
                        else
                        {
                            Console.Write(" NO PatternsKey WAS FOUND" + Environment.NewLine);
                        }
                    }
                    else
                    {
                        Console.Write(" NO WindowsFormLineDisplayDevice WAS FOUND" + Environment.NewLine);
                    }
                    #endregion

                    #region " %SelfDocumentDetail% | Pattern

                    XElement patternSelfDocumentDetailEntry = new XElement(ns + "entry",
                        new XAttribute("key", "SelfDocumentDetail"),
                        new XElement(ns + "value", new XCData(@"
                                <div class=""Descrizione"">
                                  ${Description}
                                </div>
                                <div class=""CodiceCoupon"">
                                  ${ReadedCode}
                                </div>
                                ")));
                    XElement patternSelfDocumentDetailDeletedEntry = new XElement(ns + "entry",
                        new XAttribute("key", "SelfDocumentDetailDeleted"),
                        new XElement(ns + "value", new XCData(@"
                                <div class=""Descrizione"" style=""text-decoration: line-through"">
                                  ${Description}
                                </div>
                                <div class=""CodiceCoupon""  style=""text-decoration: line-through"">
                                  ${ReadedCode}
                                </div>
                                ")));
                    #endregion

                    #region " %SelfDocumentDetail% | Pattern

                    entry = xml.Elements().Where(obj => (string)obj.Attribute("name") == "WindowsFormLineDisplayDevice");
                    Console.Write("  |- Add entry SelfDocumentDetail Pattern ...");
                    if (entry.Count() == 1)
                    {
                        var command = entry.ElementAt(0).Elements().Where(obj => (string)obj.Attribute("name") == "DisplayPatterns");
                        if (command.Count() == 1)
                        {
                            var commandPatternsKey = command.ElementAt(0).Elements().ElementAt(0).Elements().Where(obj => (string)obj.Attribute("key") == "SelfDocumentDetail");
                            if (commandPatternsKey.Count() == 0)
                            {
                                command.ElementAt(0).Elements().ElementAt(0).Add(patternSelfDocumentDetailEntry);
                                Log.WriteLog("Add entry SelfDocumentDetail Pattern - OK");
                                Console.Write(" DONE" + Environment.NewLine);
                                changeApplied = true;
                            }
                            else
                            {
                                Console.Write(" NO CHANGE REQUIRED" + Environment.NewLine);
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

                    Console.Write("  |- Add entry SelfDocumentDetailDeleted Pattern ...");
                    if (entry.Count() == 1)
                    {
                        var command = entry.ElementAt(0).Elements().Where(obj => (string)obj.Attribute("name") == "DisplayPatterns");
                        if (command.Count() == 1)
                        {
                            var commandPatternsKey = command.ElementAt(0).Elements().ElementAt(0).Elements().Where(obj => (string)obj.Attribute("key") == "SelfDocumentDetailDeleted");
                            if (commandPatternsKey.Count() == 0)
                            {
                                command.ElementAt(0).Elements().ElementAt(0).Add(patternSelfDocumentDetailDeletedEntry);
                                Log.WriteLog("Add entry SelfDocumentDetailDeleted Pattern - OK");
                                Console.Write(" DONE" + Environment.NewLine);
                                changeApplied = true;
                            }
                            else
                            {
                                Console.Write(" NO CHANGE REQUIRED" + Environment.NewLine);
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

                    //Se la configurazione è stata correttamente aggiornata e il backup avvenuto senza nessun problema procedo
                    //al salvataggio del nuovo file di configurazione
                    if (changeApplied)
                    {                        
                        //Salvo le modifiche
                        xml.Save(file + name);
                    }
                }
                #endregion


                #region devicesPOS11.config
                file = applicationDirectory;
                name = "devicesPOS11.config";
                changeApplied = false;

                if (System.IO.File.Exists(file + name))
                {
                    Console.WriteLine("");
                    Console.WriteLine(" [+] Aggiorno " + name);

                    //Eseguo un backup del file di configurazione                    
                    BackUpConfiguration(file, "1.0.4.5", name);

                    XDocument document = XDocument.Load(file + name);
                    XElement xml = XElement.Parse(document.ToString());
                    var ns = xml.GetDefaultNamespace();

                    #region " %SelfDocumentDetail% | Pattern

                    XElement patternSelfDocumentDetailEntry = new XElement(ns + "entry",
                        new XAttribute("key", "Orange.Core.Data.Document.SelfDocumentDetail:*"),
                        new XAttribute("value", "SelfDocumentDetail"));

                    XElement patternSelfDocumentDetailDeletedEntry = new XElement(ns + "entry",
                        new XAttribute("key", "Orange.Core.Data.Document.SelfDocumentDetail:DeleteDetail"),
                        new XAttribute("value", "SelfDocumentDetailDeleted"));
                    #endregion

                    var lineDisplayDevice = xml.Elements().Where(obj => (string)obj.Attribute("name") == "LineDisplayDevice");
                    Console.Write("  |- Add entry SelfDocumentDetail on LineDisplayDevice ...");
                    if (lineDisplayDevice.Count() == 1)
                    {
                        var patternsKey = lineDisplayDevice.ElementAt(0).Elements().Where(obj => (string)obj.Attribute("name") == "PatternsKey");
                        if (patternsKey.Count() == 1)
                        {
                            var commandPatternsKey = patternsKey.ElementAt(0).Elements().ElementAt(0).Elements().Where(obj => (string)obj.Attribute("key") == "Orange.Core.Data.Document.SelfDocumentDetail:*");
                            if (commandPatternsKey.Count() == 0)
                            {
                                patternsKey.ElementAt(0).Elements().ElementAt(0).Add(patternSelfDocumentDetailEntry);
                                Log.WriteLog("Add entry SelfDocumentDetail on LineDisplayDevice - OK");
                                Console.Write(" DONE" + Environment.NewLine);
                                changeApplied = true;
                            }
                            else
                            {
                                Console.Write(" NO CHANGE REQUIRED" + Environment.NewLine);
                            }
                        }
                        else
                        {
                            Console.Write(" NO PatternsKey WAS FOUND" + Environment.NewLine);
                        }
                    }
                    else
                    {
                        Console.Write(" NO LineDisplayDevice WAS FOUND" + Environment.NewLine);
                    }

                    Console.Write("  |- Add entry SelfDocumentDetailDeleted on LineDisplayDevice ...");
                    if (lineDisplayDevice.Count() == 1)
                    {
                        var patternsKey = lineDisplayDevice.ElementAt(0).Elements().Where(obj => (string)obj.Attribute("name") == "PatternsKey");
                        if (patternsKey.Count() == 1)
                        {
                            var commandPatternsKey = patternsKey.ElementAt(0).Elements().ElementAt(0).Elements().Where(obj => (string)obj.Attribute("key") == "Orange.Core.Data.Document.SelfDocumentDetail:DeleteDetail");
                            if (commandPatternsKey.Count() == 0)
                            {
                                patternsKey.ElementAt(0).Elements().ElementAt(0).Add(patternSelfDocumentDetailDeletedEntry);
                                Log.WriteLog("Add entry SelfDocumentDetailDeleted on LineDisplayDevice - OK");
                                Console.Write(" DONE" + Environment.NewLine);
                                changeApplied = true;
                            }
                            else
                            {
                                Console.Write(" NO CHANGE REQUIRED" + Environment.NewLine);
                            }
                        }
                        else
                        {
                            Console.Write(" NO PatternsKey WAS FOUND" + Environment.NewLine);
                        }
                    }
                    else
                    {
                        Console.Write(" NO LineDisplayDevice WAS FOUND" + Environment.NewLine);
                    }

                    #region " %SelfDocumentDetail% | Pattern

                    XElement selfDocumentDetailEntry = new XElement(ns + "entry",
                        new XAttribute("key", "SelfDocumentDetail"),
                        new XElement(ns + "value", new XCData(@"|${PosDescription.PadRight(40).Substring(0, 20)}${ReadedCode.PadRight(20).Substring(0, 20)}")));


                    XElement selfDocumentDetailDeletedEntry = new XElement(ns + "entry",
                        new XAttribute("key", "SelfDocumentDetailDeleted"),
                        new XElement(ns + "value", new XCData(@"| > > ANNULLATO < <  ${PosDescription.PadRight(20).Substring(0, 20)}")));
                    #endregion

                    lineDisplayDevice = xml.Elements().Where(obj => (string)obj.Attribute("name") == "LineDisplayDevice");
                    Console.Write("  |- Add entry SelfDocumentDetail Pattern on LineDisplayDevice ...");
                    if (lineDisplayDevice.Count() == 1)
                    {
                        var patternsKey = lineDisplayDevice.ElementAt(0).Elements().Where(obj => (string)obj.Attribute("name") == "DisplayPatterns");
                        if (patternsKey.Count() == 1)
                        {
                            var commandPatternsKey = patternsKey.ElementAt(0).Elements().ElementAt(0).Elements().Where(obj => (string)obj.Attribute("key") == "SelfDocumentDetail");
                            if (commandPatternsKey.Count() == 0)
                            {
                                patternsKey.ElementAt(0).Elements().ElementAt(0).Add(selfDocumentDetailEntry);
                                Log.WriteLog("Add entry SelfDocumentDetail Pattern on LineDisplayDevice - OK");
                                Console.Write(" DONE" + Environment.NewLine);
                                changeApplied = true;
                            }
                            else
                            {
                                Console.Write(" NO CHANGE REQUIRED" + Environment.NewLine);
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

                    Console.Write("  |- Add entry SelfDocumentDetailDeleted Pattern on LineDisplayDevice ...");
                    if (lineDisplayDevice.Count() == 1)
                    {
                        var patternsKey = lineDisplayDevice.ElementAt(0).Elements().Where(obj => (string)obj.Attribute("name") == "DisplayPatterns");
                        if (patternsKey.Count() == 1)
                        {
                            var commandPatternsKey = patternsKey.ElementAt(0).Elements().ElementAt(0).Elements().Where(obj => (string)obj.Attribute("key") == "SelfDocumentDetailDeleted");
                            if (commandPatternsKey.Count() == 0)
                            {
                                patternsKey.ElementAt(0).Elements().ElementAt(0).Add(selfDocumentDetailDeletedEntry);
                                Log.WriteLog("Add entry SelfDocumentDetailDeleted Pattern on LineDisplayDevice - OK");
                                Console.Write(" DONE" + Environment.NewLine);
                                changeApplied = true;
                            }
                            else
                            {
                                Console.Write(" NO CHANGE REQUIRED" + Environment.NewLine);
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

                    //Se la configurazione è stata correttamente aggiornata e il backup avvenuto senza nessun problema procedo
                    //al salvataggio del nuovo file di configurazione
                    if (changeApplied)
                    {                        
                        //Salvo le modifiche
                        xml.Save(file + name);
                    }
                }
                #endregion


                #region devices.config
                file = applicationDirectory;
                name = "devices.config";
                changeApplied = false;

                if (System.IO.File.Exists(file + name))
                {
                    Console.WriteLine("");
                    Console.WriteLine(" [+] Aggiorno " + name);

                    //Eseguo un backup del file di configurazione                    
                    BackUpConfiguration(file, "1.0.4.5", name);

                    XDocument document = XDocument.Load(file + name);
                    XElement xml = XElement.Parse(document.ToString());
                    var ns = xml.GetDefaultNamespace();

                    #region " %SelfDocumentDetail% | Pattern

                    XElement patternSelfDocumentDetailEntry = new XElement(ns + "entry",
                        new XAttribute("key", "Orange.Core.Data.Document.SelfDocumentDetail:*"),
                        new XAttribute("value", "SelfDocumentDetail"));

                    XElement patternSelfDocumentDetailDeletedEntry = new XElement(ns + "entry",
                        new XAttribute("key", "Orange.Core.Data.Document.SelfDocumentDetail:DeleteDetail"),
                        new XAttribute("value", "SelfDocumentDetailDeleted"));
                    #endregion

                    var lineDisplayDevice = xml.Elements().Where(obj => (string)obj.Attribute("name") == "LineDisplayDevice");
                    Console.Write("  |- Add entry SelfDocumentDetail on LineDisplayDevice ...");
                    if (lineDisplayDevice.Count() == 1)
                    {
                        var patternsKey = lineDisplayDevice.ElementAt(0).Elements().Where(obj => (string)obj.Attribute("name") == "PatternsKey");
                        if (patternsKey.Count() == 1)
                        {
                            var commandPatternsKey = patternsKey.ElementAt(0).Elements().ElementAt(0).Elements().Where(obj => (string)obj.Attribute("key") == "Orange.Core.Data.Document.SelfDocumentDetail:*");
                            if (commandPatternsKey.Count() == 0)
                            {
                                patternsKey.ElementAt(0).Elements().ElementAt(0).Add(patternSelfDocumentDetailEntry);
                                Log.WriteLog("Add entry SelfDocumentDetail on LineDisplayDevice - OK");
                                Console.Write(" DONE" + Environment.NewLine);
                                changeApplied = true;
                            }
                            else
                            {
                                Console.Write(" NO CHANGE REQUIRED" + Environment.NewLine);
                            }
                        }
                        else
                        {
                            Console.Write(" NO PatternsKey WAS FOUND" + Environment.NewLine);
                        }
                    }
                    else
                    {
                        Console.Write(" NO LineDisplayDevice WAS FOUND" + Environment.NewLine);
                    }

                    Console.Write("  |- Add entry SelfDocumentDetailDeleted on LineDisplayDevice ...");
                    if (lineDisplayDevice.Count() == 1)
                    {
                        var patternsKey = lineDisplayDevice.ElementAt(0).Elements().Where(obj => (string)obj.Attribute("name") == "PatternsKey");
                        if (patternsKey.Count() == 1)
                        {
                            var commandPatternsKey = patternsKey.ElementAt(0).Elements().ElementAt(0).Elements().Where(obj => (string)obj.Attribute("key") == "Orange.Core.Data.Document.SelfDocumentDetail:DeleteDetail");
                            if (commandPatternsKey.Count() == 0)
                            {
                                patternsKey.ElementAt(0).Elements().ElementAt(0).Add(patternSelfDocumentDetailDeletedEntry);
                                Log.WriteLog("Add entry SelfDocumentDetailDeleted on LineDisplayDevice - OK");
                                Console.Write(" DONE" + Environment.NewLine);
                                changeApplied = true;
                            }
                            else
                            {
                                Console.Write(" NO CHANGE REQUIRED" + Environment.NewLine);
                            }
                        }
                        else
                        {
                            Console.Write(" NO PatternsKey WAS FOUND" + Environment.NewLine);
                        }
                    }
                    else
                    {
                        Console.Write(" NO LineDisplayDevice WAS FOUND" + Environment.NewLine);
                    }

                    #region " %SelfDocumentDetail% | Pattern

                    XElement selfDocumentDetailEntry = new XElement(ns + "entry",
                        new XAttribute("key", "SelfDocumentDetail"),
                        new XElement(ns + "value", new XCData(@"|${PosDescription.PadRight(40).Substring(0, 20)}${ReadedCode.PadRight(20).Substring(0, 20)}")));


                    XElement selfDocumentDetailDeletedEntry = new XElement(ns + "entry",
                        new XAttribute("key", "SelfDocumentDetailDeleted"),
                        new XElement(ns + "value", new XCData(@"| > > ANNULLATO < <  ${PosDescription.PadRight(20).Substring(0, 20)}")));
                    #endregion

                    lineDisplayDevice = xml.Elements().Where(obj => (string)obj.Attribute("name") == "LineDisplayDevice");
                    Console.Write("  |- Add entry SelfDocumentDetail Pattern on LineDisplayDevice ...");
                    if (lineDisplayDevice.Count() == 1)
                    {
                        var patternsKey = lineDisplayDevice.ElementAt(0).Elements().Where(obj => (string)obj.Attribute("name") == "DisplayPatterns");
                        if (patternsKey.Count() == 1)
                        {
                            var commandPatternsKey = patternsKey.ElementAt(0).Elements().ElementAt(0).Elements().Where(obj => (string)obj.Attribute("key") == "SelfDocumentDetail");
                            if (commandPatternsKey.Count() == 0)
                            {
                                patternsKey.ElementAt(0).Elements().ElementAt(0).Add(selfDocumentDetailEntry);
                                Log.WriteLog("Add entry SelfDocumentDetail Pattern on LineDisplayDevice - OK");
                                Console.Write(" DONE" + Environment.NewLine);
                                changeApplied = true;
                            }
                            else
                            {
                                Console.Write(" NO CHANGE REQUIRED" + Environment.NewLine);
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

                    Console.Write("  |- Add entry SelfDocumentDetailDeleted Pattern on LineDisplayDevice ...");
                    if (lineDisplayDevice.Count() == 1)
                    {
                        var patternsKey = lineDisplayDevice.ElementAt(0).Elements().Where(obj => (string)obj.Attribute("name") == "DisplayPatterns");
                        if (patternsKey.Count() == 1)
                        {
                            var commandPatternsKey = patternsKey.ElementAt(0).Elements().ElementAt(0).Elements().Where(obj => (string)obj.Attribute("key") == "SelfDocumentDetailDeleted");
                            if (commandPatternsKey.Count() == 0)
                            {
                                patternsKey.ElementAt(0).Elements().ElementAt(0).Add(selfDocumentDetailDeletedEntry);
                                Log.WriteLog("Add entry SelfDocumentDetailDeleted Pattern on LineDisplayDevice - OK");
                                Console.Write(" DONE" + Environment.NewLine);
                                changeApplied = true;
                            }
                            else
                            {
                                Console.Write(" NO CHANGE REQUIRED" + Environment.NewLine);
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

                    //Se la configurazione è stata correttamente aggiornata e il backup avvenuto senza nessun problema procedo
                    //al salvataggio del nuovo file di configurazione
                    if (changeApplied)
                    {                        
                        //Salvo le modifiche
                        xml.Save(file + name);
                    }
                }
                #endregion

                #region GUI\skin.config
                file = applicationDirectory;
                name = "GUI\\skin.config";
                changeApplied = false;

                if (System.IO.File.Exists(file + name))
                {
                    Console.WriteLine("");
                    Console.WriteLine(" [+] Aggiorno " + name);

                    //Eseguo un backup del file di configurazione                    
                    BackUpConfiguration(file, "1.0.4.5", name);

                    XDocument document = XDocument.Load(file + name);
                    XElement xml = XElement.Parse(document.ToString());
                    XNamespace ns = xml.GetDefaultNamespace();

                    string row = @"
  <object name=""RowTemplate_DocumentLog_SelfDocumentDetail"" type=""Orange.Base.Engine.GUI.Grids.Row, Orange.Base.Engine"" singleton=""false"">
    <property name=""Dock"" value=""Bottom""/>
    <property name=""BackColor"" value=""Transparent""/>
    <property name=""Height"" value=""25""/>
    <property name=""Width"" value=""433""/>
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
    <property name=""ColumnCount"" value=""2""/>
    <property name=""RowCount"" value=""1""/>
    <property name=""ColumnStyles"">
      <list>
        <object type=""System.Windows.Forms.ColumnStyle, System.Windows.Forms"" singleton=""false"">
          <constructor-arg name=""sizeType"" value=""Absolute""/>
          <constructor-arg name=""width"" type=""float"" value=""353""/>
        </object>
        <object type=""System.Windows.Forms.ColumnStyle, System.Windows.Forms"" singleton=""false"">
          <constructor-arg name=""sizeType"" value=""Absolute""/>
          <constructor-arg name=""width"" type=""float"" value=""90""/>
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
          <property name=""Height"" value=""25""/>
          <property name=""Dock"" value=""Fill""/>
          <property name=""TextAlign"" value=""MiddleLeft""/>
          <property name=""TemplateText"">
            <value>${Description}</value>
          </property>
          <property name=""Font"" ref=""DefaultFont12""/>
          <property name=""ForeColor"" value=""DarkOrange""/>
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
          <property name=""Height"" value=""25""/>
          <property name=""Dock"" value=""Fill""/>
          <property name=""TextAlign"" value=""MiddleLeft""/>
          <property name=""TemplateText"">
            <value>${ReadedCode}</value>
          </property>
          <property name=""Font"" ref=""DefaultFont12""/>
          <property name=""ForeColor"" value=""DarkOrange""/>
        </object>
      </list>
    </property>
  </object>
";

                    XElement documentJournalObject = XElement.Load(new StringReader(row));
                    foreach (XElement elem in documentJournalObject.DescendantsAndSelf())
                    {
                        elem.Name = ns + elem.Name.LocalName;
                    }

                    var element = xml.Elements().Where(obj => (string)obj.Attribute("name") == "RowTemplate_DocumentLog_SelfDocumentDetail");
                    Console.Write("  |- Add object RowTemplate_DocumentLog_SelfDocumentDetail ...");
                    if (element.Count() == 0)
                    {
                        XElement child = null;
                        foreach (XElement item in xml.Elements())
                        {
                            if ((string)item.Attribute("name") == "RowTemplate_DocumentLog_ScaleDocumentDetail")
                            {
                                child = item;
                                break;
                            }
                        }

                        if (child != null)
                        {
                            child.AddAfterSelf(documentJournalObject);
                        }
                        else
                        {
                            xml.Add(documentJournalObject);
                        }

                        Log.WriteLog("Add object RowTemplate_DocumentLog_SelfDocumentDetail - OK");
                        Console.Write(" DONE" + Environment.NewLine);
                        changeApplied = true;
                    }
                    else
                    {
                        Console.Write(" NO CHANGE REQUIRED" + Environment.NewLine);
                    }

                    row = @"
<object name=""RowTemplate_SelfDocumentDetail"" type=""Orange.Base.Engine.GUI.Grids.Row, Orange.Base.Engine"" singleton=""false"">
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
    <property name=""ColumnCount"" value=""3""/>
    <property name=""RowCount"" value=""2""/>
    <property name=""ColumnStyles"">
      <list>
        <object type=""System.Windows.Forms.ColumnStyle, System.Windows.Forms"" singleton=""false"">
          <constructor-arg name=""sizeType"" value=""Percent""/>
          <constructor-arg name=""width"" type=""float"" value=""50""/>
        </object>
        <object type=""System.Windows.Forms.ColumnStyle, System.Windows.Forms"" singleton=""false"">
          <constructor-arg name=""sizeType"" value=""Percent""/>
          <constructor-arg name=""width"" type=""float"" value=""25""/>
        </object>
        <object type=""System.Windows.Forms.ColumnStyle, System.Windows.Forms"" singleton=""false"">
          <constructor-arg name=""sizeType"" value=""Percent""/>
          <constructor-arg name=""width"" type=""float"" value=""25""/>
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
          <property name=""ColumnSpan"" value=""3""/>
          <property name=""TemplateText"">
            <value>${Description}</value>
          </property>
          <property name=""Font"" ref=""DefaultFont12""/>
          <property name=""ForeColor"" value=""DarkOrange""/>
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
            <value>${ReadedCode}</value>
          </property>
          <property name=""Font"" ref=""DefaultFont12""/>
          <property name=""ForeColor"" value=""DarkOrange""/>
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
            <value>${NumberOfRows} righe</value>
          </property>
          <property name=""Font"" ref=""DefaultFont12""/>
          <property name=""ForeColor"" value=""DarkOrange""/>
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
            <value>${TotalPieces} Pz.</value>
          </property>
          <property name=""Font"" ref=""DefaultFont12""/>
          <property name=""ForeColor"" value=""DarkOrange""/>
        </object>
      </list>
    </property>
  </object>
";

                    XElement SelfDocumentDetailObject = XElement.Load(new StringReader(row));
                    foreach (XElement elem in SelfDocumentDetailObject.DescendantsAndSelf())
                    {
                        elem.Name = ns + elem.Name.LocalName;
                    }

                    element = xml.Elements().Where(obj => (string)obj.Attribute("name") == "RowTemplate_SelfDocumentDetail");
                    Console.Write("  |- Add object RowTemplate_SelfDocumentDetail ...");
                    if (element.Count() == 0)
                    {
                        XElement child = null;
                        foreach (XElement item in xml.Elements())
                        {
                            if ((string)item.Attribute("name") == "RowTemplate_ScaleDocumentDetail")
                            {
                                child = item;
                                break;
                            }
                        }

                        if (child != null)
                        {
                            child.AddAfterSelf(SelfDocumentDetailObject);
                        }
                        else
                        {
                            xml.Add(SelfDocumentDetailObject);
                        }

                        Log.WriteLog("Add object RowTemplate_SelfDocumentDetail - OK");
                        Console.Write(" DONE" + Environment.NewLine);
                        changeApplied = true;
                    }
                    else
                    {
                        Console.Write(" NO CHANGE REQUIRED" + Environment.NewLine);
                    }
                    
                    //Se la configurazione è stata correttamente aggiornata e il backup avvenuto senza nessun problema procedo
                    //al salvataggio del nuovo file di configurazione
                    if (changeApplied)
                    {                        
                        //Salvo le modifiche
                        xml.Save(file + name);
                    }
                }
                #endregion

                #region GUI\frmDocumentJournal.config
                file = applicationDirectory;
                name = "GUI\\frmDocumentJournal.config";
                changeApplied = false;

                if (System.IO.File.Exists(file + name))
                {
                    Console.WriteLine("");
                    Console.WriteLine(" [+] Aggiorno " + name);

                    //Eseguo un backup del file di configurazione                    
                    BackUpConfiguration(file, "1.0.4.5", name);

                    XDocument document = XDocument.Load(file + name);
                    XElement xml = XElement.Parse(document.ToString());
                    XNamespace ns = xml.GetDefaultNamespace();

                    string entryString = @"
            <entry key=""Orange.Core.Data.Document.SelfDocumentDetail"">
              <value>RowTemplate_DocumentLog_SelfDocumentDetail</value>
            </entry>
";

                    XElement entry = XElement.Parse(entryString);
                    foreach (XElement item in entry.DescendantsAndSelf())
                    {
                        item.Name = ns + item.Name.LocalName;
                    }

                    var command = xml.Elements().Where(obj => (string)obj.Attribute("name") == "DocumentLogContainer");
                    Console.Write("  |- Add entry SelfDocumentDetail ...");
                    if (command.Count() == 1)
                    {
                        var detailGrid = command.ElementAt(0).Elements().Where(obj => (string)obj.Attribute("name") == "DetailGrid");
                        if (detailGrid.Count() == 1)
                        {
                            var documentLogDetailGrid = detailGrid.ElementAt(0).Elements().Where(obj => (string)obj.Attribute("name") == "DocumentLogDetailGrid");
                            if (documentLogDetailGrid.Count() == 1)
                            {
                                var rowTemplates = documentLogDetailGrid.ElementAt(0).Elements().Where(obj => (string)obj.Attribute("name") == "RowTemplates");
                                if (rowTemplates.Count() == 1)
                                {
                                    var commandPatternsKey = rowTemplates.ElementAt(0).Elements().ElementAt(0).Elements().Where(obj => (string)obj.Attribute("key") == "Orange.Core.Data.Document.SelfDocumentDetail");
                                    if (commandPatternsKey.Count() == 0)
                                    {
                                        rowTemplates.ElementAt(0).Elements().ElementAt(0).Add(entry);
                                        Log.WriteLog("Add entry SelfDocumentDetail - OK");
                                        Console.Write(" DONE" + Environment.NewLine);
                                        changeApplied = true;
                                    }
                                    else
                                    {
                                        Console.Write(" NO CHANGE REQUIRED" + Environment.NewLine);
                                    }
                                }
                                else
                                {
                                    Console.Write(" NO RowTemplates WAS FOUND" + Environment.NewLine);
                                }
                            }
                            else
                            {
                                Console.Write(" NO DocumentLogDetailGrid WAS FOUND" + Environment.NewLine);
                            }
                        }
                        else
                        {
                            Console.Write(" NO DetailGrid WAS FOUND" + Environment.NewLine);
                        }
                    }
                    else
                    {
                        Console.Write(" NO DocumentLogContainer WAS FOUND" + Environment.NewLine);
                    }

                    //Se la configurazione è stata correttamente aggiornata e il backup avvenuto senza nessun problema procedo
                    //al salvataggio del nuovo file di configurazione
                    if (changeApplied)
                    {                        
                        //Salvo le modifiche
                        xml.Save(file + name);
                    }
                }
                #endregion

                #region GUI\frmDocument.config
                file = applicationDirectory;
                name = "GUI\\frmDocument.config";
                changeApplied = false;

                if (System.IO.File.Exists(file + name))
                {
                    Console.WriteLine("");
                    Console.WriteLine(" [+] Aggiorno " + name);

                    //Eseguo un backup del file di configurazione                    
                    BackUpConfiguration(file, "1.0.4.5", name);

                    XDocument document = XDocument.Load(file + name);
                    XElement xml = XElement.Parse(document.ToString());
                    XNamespace ns = xml.GetDefaultNamespace();

                    string entryString = @"
            <entry key=""Orange.Core.Data.Document.SelfDocumentDetail"">
              <value>RowTemplate_SelfDocumentDetail</value>
            </entry>
";

                    XElement entry = XElement.Parse(entryString);
                    foreach (XElement item in entry.DescendantsAndSelf())
                    {
                        item.Name = ns + item.Name.LocalName;
                    }

                    var command = xml.Elements().Where(obj => (string)obj.Attribute("name") == "DocumentGridContainer");
                    Console.Write("  |- Add entry SelfDocumentDetail ...");
                    if (command.Count() == 1)
                    {
                        var grid = command.ElementAt(0).Elements().Where(obj => (string)obj.Attribute("name") == "Grid");
                        if (grid.Count() == 1)
                        {
                            var documentGrid = grid.ElementAt(0).Elements().Where(obj => (string)obj.Attribute("name") == "DocumentGrid");
                            if (documentGrid.Count() == 1)
                            {
                                var rowTemplates = documentGrid.ElementAt(0).Elements().Where(obj => (string)obj.Attribute("name") == "RowTemplates");
                                if (rowTemplates.Count() == 1)
                                {
                                    var commandPatternsKey = rowTemplates.ElementAt(0).Elements().ElementAt(0).Elements().Where(obj => (string)obj.Attribute("key") == "Orange.Core.Data.Document.SelfDocumentDetail");
                                    if (commandPatternsKey.Count() == 0)
                                    {
                                        rowTemplates.ElementAt(0).Elements().ElementAt(0).Add(entry);
                                        Log.WriteLog("Add entry SelfDocumentDetail - OK");
                                        Console.Write(" DONE" + Environment.NewLine);
                                        changeApplied = true;
                                    }
                                    else
                                    {
                                        Console.Write(" NO CHANGE REQUIRED" + Environment.NewLine);
                                    }
                                }
                                else
                                {
                                    Console.Write(" NO RowTemplates WAS FOUND" + Environment.NewLine);
                                }
                            }
                            else
                            {
                                Console.Write(" NO DocumentGrid WAS FOUND" + Environment.NewLine);
                            }
                        }
                        else
                        {
                            Console.Write(" NO Grid WAS FOUND" + Environment.NewLine);
                        }
                    }
                    else
                    {
                        Console.Write(" NO DocumentGridContainer WAS FOUND" + Environment.NewLine);
                    }

                    //Se la configurazione è stata correttamente aggiornata e il backup avvenuto senza nessun problema procedo
                    //al salvataggio del nuovo file di configurazione
                    if (changeApplied)
                    {                        
                        //Salvo le modifiche
                        xml.Save(file + name);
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
    }
}
