using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Reflection;
using System.Xml.Linq;
using System.Xml.XPath;

namespace Orange.UpdateConfiguration
{
    public partial class ConfigController
    {
        #region Methods

        /// <summary>
        /// UpdateConfigurationFiles_1_0_9_2_to_1_0_9_3
        /// </summary>
        public void UpdateConfigurationFiles_1_0_9_2_to_1_0_9_3()
        {
            try
            {
                Console.WriteLine("UpdateConfigurationFiles_1_0_9_2_to_1_0_9_3()");
                Log.WriteLog($"UpdateConfigurationFiles_1_0_9_2_to_1_0_9_3()");
                string path = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location) + @"\";
                string pathName = path;
                string fileName = "engineConfiguration.config";
                bool execute = false;
                if (File.Exists(pathName + fileName))
                {
                    Console.WriteLine("");
                    Console.WriteLine(" [+] Aggiorno " + fileName);
                    BackUpConfiguration(pathName, "1.0.9.2", fileName);
                    var xmlDoc = XDocument.Load(pathName + fileName);
                    var xEle = XElement.Parse(xmlDoc.ToString());
                    var xNameSpace = xEle.GetDefaultNamespace(); // Namespace corrente !!! 

                    string xmlString = @"
        <property>
          <name>EuronetTID</name>
          <value>#{EuronetTID}</value>
        </property>
";
                    var xElemToAdd = XElement.Parse(xmlString);
                    var elements = xEle.Elements().ElementAt(1).Elements().Where(obj => (string)obj.Attribute("name") == "Item_RefundChange");
                    Console.Write(@"  |- Update Item_RefundChange Action ...");
                    if (elements.Count() == 1)
                    {
                        bool IsPresent = false;
                        XElement FirstEle = null;

                        foreach (var item in elements.DescendantsAndSelf("property"))
                        {
                            if (FirstEle == null)
                                FirstEle = item;

                            if (item.Element("name").Value.Contains("EuronetTID"))
                            {
                                IsPresent = true;
                            }
                        }

                        if (!IsPresent)
                        {
                            if (FirstEle != null)
                            {
                                FirstEle.AddBeforeSelf(xElemToAdd);

                                Log.WriteLog($"Update Item_RefundChange Action - OK");
                                Console.Write(" DONE" + Environment.NewLine);
                                execute = true;
                            }
                            else
                            {
                                var properties = new XElement("properties");
                                properties.AddFirst(xElemToAdd);
                                elements.ElementAt(0).AddFirst(properties);

                                Log.WriteLog($"Update Item_RefundChange Action - OK");
                                Console.Write(" DONE" + Environment.NewLine);
                                execute = true;
                            }

                        }
                        else
                        {
                            Console.Write(" NO CHANGE REQUIRED" + Environment.NewLine);
                        }
                    }
                    else
                    {
                        Console.Write(" NO Item_RefundChange WAS FOUND" + Environment.NewLine);
                    }

                    if (execute)
                        xEle.Save(pathName + fileName);
                }

                pathName = path;
                fileName = "clientConfiguration.config";
                execute = false;
                if (File.Exists(pathName + fileName))
                {
                    Console.WriteLine("");
                    Console.WriteLine(" [+] Aggiorno " + fileName);
                    BackUpConfiguration(pathName, "1.0.9.2", fileName);
                    var xmlDoc = XDocument.Load(pathName + fileName);
                    var xEle = XElement.Parse(xmlDoc.ToString());
                    var xNameSpace = xEle.GetDefaultNamespace(); // Namespace corrente !!! 

                    XElement xElemToAdd = new XElement("add",
                                                               new XAttribute("key", "EuronetTID"),
                                                               new XAttribute("value", "^@")
                                                               );
                    var elements = xEle.Elements().Where(obj => (string)obj.Attribute("key") == "EuronetTID");
                    Console.Write(@"  |- Add key EuronetTID ...");
                    if (elements.Count() == 0)
                    {
                        XElement FirstEle = null;

                        foreach (var item in xEle.Elements())
                        {
                            if((string)item.Attribute("key") == "AdvancedCodeRegex")
                            {
                                FirstEle = item;
                                break;
                            }
                        }

                        if(FirstEle == null)
                        {
                            foreach (var item in xEle.Elements())
                            {
                                if ((string)item.Attribute("key") == "SelfReciptCodeRegex")
                                {
                                    FirstEle = item;
                                    break;
                                }
                            }
                        }


                        if (FirstEle != null)
                        {
                            FirstEle.AddAfterSelf(xElemToAdd);
                        }
                        else
                        {
                            xEle.Add(xElemToAdd);
                        }

                        Log.WriteLog($"Add key EuronetTID - OK");
                        Console.Write(" DONE" + Environment.NewLine);
                        execute = true;
                    }
                    else
                    {
                        Console.Write(" NO CHANGE REQUIRED" + Environment.NewLine);
                    }
                    
                    if (execute)
                        xEle.Save(pathName + fileName);
                }

                pathName = path;
                fileName = "dispatcher.config";
                execute = false;
                if (File.Exists(pathName + fileName))
                {
                    Console.WriteLine("");
                    Console.WriteLine(" [+] Aggiorno " + fileName);
                    BackUpConfiguration(pathName, "1.0.9.2", fileName);
                    var xmlDoc = XDocument.Load(pathName + fileName);
                    var xEle = XElement.Parse(xmlDoc.ToString());
                    var xNameSpace = xEle.GetDefaultNamespace(); // Namespace corrente !!! 

                    var elements = xEle.Elements().Where(obj => (string)obj.Attribute("name") == "SynchronizerShipper");
                    Console.Write(@"  |- Remove SynchronizerShipper ...");
                    if (elements.Count() > 0)
                    {
                        elements.ElementAt(0).Remove();

                        Log.WriteLog($"Remove SynchronizerShipper - OK");
                        Console.Write(" DONE" + Environment.NewLine);
                        execute = true;
                    }
                    else
                    {
                        Console.Write(" NO CHANGE REQUIRED" + Environment.NewLine);
                    }

                    elements = xEle.Elements().Where(obj => (string)obj.Attribute("name") == "FullDBRestorer");
                    Console.Write(@"  |- Remove FullDBRestorer ...");
                    if (elements.Count() > 0)
                    {
                        elements.ElementAt(0).Remove();

                        Log.WriteLog($"Remove FullDBRestorer - OK");
                        Console.Write(" DONE" + Environment.NewLine);
                        execute = true;
                    }
                    else
                    {
                        Console.Write(" NO CHANGE REQUIRED" + Environment.NewLine);
                    }

                    elements = xEle.Elements().Where(obj => (string)obj.Attribute("name") == "LogDBRestorer");
                    Console.Write(@"  |- Remove LogDBRestorer ...");
                    if (elements.Count() > 0)
                    {
                        elements.ElementAt(0).Remove();

                        Log.WriteLog($"Remove LogDBRestorer - OK");
                        Console.Write(" DONE" + Environment.NewLine);
                        execute = true;
                    }
                    else
                    {
                        Console.Write(" NO CHANGE REQUIRED" + Environment.NewLine);
                    }

                    if (execute)
                        xEle.Save(pathName + fileName);
                }

                pathName = path;
                fileName = "engine.config";
                execute = false;
                if (File.Exists(pathName + fileName))
                {
                    Console.WriteLine("");
                    Console.WriteLine(" [+] Aggiorno " + fileName);
                    BackUpConfiguration(pathName, "1.0.9.2", fileName);
                    var xmlDoc = XDocument.Load(pathName + fileName);
                    var xEle = XElement.Parse(xmlDoc.ToString());
                    var xNameSpace = xEle.GetDefaultNamespace(); // Namespace corrente !!! 

                    XElement xElemToAdd = new XElement(xNameSpace + "entry",
                                                               new XAttribute("key", "RestForAdvance"),
                                                               new XAttribute("value-ref", "#{ReportPrinter}")
                                                               );
                    var elements = xEle.Elements().Where(obj => (string)obj.Attribute("name") == "ApplicationController");
                    Console.Write(@"  |- Add entry RestForAdvance ...");
                    if (elements.Count() == 1)
                    {
                        var element = elements.ElementAt(0).Elements().Where(obj => (string)obj.Attribute("name") == "ReportTypePrinterMap");
                        if (element.Count() == 1)
                        {
                            var elementExist = element.ElementAt(0).Elements().ElementAt(0).Elements().Where(obj => (string)obj.Attribute("key") == "RestForAdvance");
                            if (elementExist.Count() == 0)
                            {
                                element.ElementAt(0).Elements().ElementAt(0).Add(xElemToAdd);

                                Log.WriteLog($"Add entry RestForAdvance - OK");
                                Console.Write(" DONE" + Environment.NewLine);
                                execute = true;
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

                    if (execute)
                        xEle.Save(pathName + fileName);
                }

                pathName = path;
                fileName = "services.config";
                execute = false;
                if (File.Exists(pathName + fileName))
                {
                    Console.WriteLine("");
                    Console.WriteLine(" [+] Aggiorno " + fileName);
                    BackUpConfiguration(pathName, "1.0.9.2", fileName);
                    var xmlDoc = XDocument.Load(pathName + fileName);
                    var xEle = XElement.Parse(xmlDoc.ToString());
                    var xNameSpace = xEle.GetDefaultNamespace(); // Namespace corrente !!! 

                    XElement xElemToAdd = new XElement(xNameSpace + "entry",
                                                               new XAttribute("key", "RestForAdvance"),
                                                               new XAttribute("value-ref", "FSCounterDAO")
                                                               );
                    var elements = xEle.Elements().Where(obj => (string)obj.Attribute("name") == "CounterService");
                    Console.Write(@"  |- Add entry RestForAdvance ...");
                    if (elements.Count() == 1)
                    {
                        var element = elements.ElementAt(0).Elements().Where(obj => (string)obj.Attribute("name") == "DaoTable");
                        if (element.Count() == 1)
                        {
                            var elementExist = element.ElementAt(0).Elements().ElementAt(0).Elements().Where(obj => (string)obj.Attribute("key") == "RestForAdvance");
                            if (elementExist.Count() == 0)
                            {
                                element.ElementAt(0).Elements().ElementAt(0).Add(xElemToAdd);

                                Log.WriteLog($"Add entry RestForAdvance - OK");
                                Console.Write(" DONE" + Environment.NewLine);
                                execute = true;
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

                    if (execute)
                        xEle.Save(pathName + fileName);
                }

                pathName = path;
                fileName = "dispatcher.config";
                execute = false;
                if (File.Exists(pathName + fileName))
                {
                    Console.WriteLine("");
                    Console.WriteLine(" [+] Aggiorno " + fileName);
                    BackUpConfiguration(pathName, "1.0.9.2", fileName);
                    var xmlDoc = XDocument.Load(pathName + fileName);
                    var xEle = XElement.Parse(xmlDoc.ToString());
                    var xNameSpace = xEle.GetDefaultNamespace(); // Namespace corrente !!!

                    string xmlString = "<value>RestForAdvance</value>";
                    var xElemToAdd = XElement.Parse(xmlString);

                    foreach (XElement el in xElemToAdd.DescendantsAndSelf())
                    {
                        el.Name = xNameSpace + el.Name.LocalName;
                    }
                    var elements = xEle.Elements().Where(obj => (string)obj.Attribute("name") == "DocumentShipper");
                    Console.Write(@"  |- Add value RestForAdvance ...");
                    if (elements.Count() == 1)
                    {
                        var element = elements.ElementAt(0).Elements().Where(obj => (string)obj.Attribute("name") == "DocumentNotToDispatch");
                        if (element.Count() == 1)
                        {
                            var elementExist = element.ElementAt(0).Elements().ElementAt(0).Elements().Where(obj => obj.Value.Equals("RestForAdvance"));
                            if (elementExist.Count() == 0)
                            {
                                element.ElementAt(0).Elements().ElementAt(0).Add(xElemToAdd);

                                Log.WriteLog($"Add value RestForAdvance - OK");
                                Console.Write(" DONE" + Environment.NewLine);
                                execute = true;
                            }
                            else
                            {
                                Console.Write(" NO CHANGE REQUIRED" + Environment.NewLine);
                            }
                        }
                        else
                        {
                            Console.Write(" NO DocumentNotToDispatch WAS FOUND" + Environment.NewLine);
                        }
                    }

                    else
                    {
                        Console.Write(" NO DocumentShipper WAS FOUND" + Environment.NewLine);
                    }

                    if (execute)
                        xEle.Save(pathName + fileName);
                }

                pathName = path;
                fileName = "devices.config";
                execute = false;
                if (File.Exists(pathName + fileName))
                {
                    Console.WriteLine("");
                    Console.WriteLine(" [+] Aggiorno " + fileName);
                    BackUpConfiguration(pathName, "1.0.9.2", fileName);
                    var xmlDoc = XDocument.Load(pathName + fileName);
                    var xEle = XElement.Parse(xmlDoc.ToString());
                    var xNameSpace = xEle.GetDefaultNamespace(); // Namespace corrente !!! 

                    string xmlString = @"
                            <entry key=""RestForAdvance"">
                                <dictionary key-type=""string"" value-type=""string"">
                                <entry key=""TemplateFileName"">
                                    <value>RestForAdvance.vm</value>
                                </entry>
                                <entry key=""TemplateType"">
                                    <value>xml</value>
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
                            </entry>";
                    var xElemToAdd = XElement.Parse(xmlString);

                    foreach (XElement el in xElemToAdd.DescendantsAndSelf())
                    {
                        el.Name = xNameSpace + el.Name.LocalName;
                    }

                    var elements = xEle.Elements().Where(obj => (string)obj.Attribute("name") == "FiscalPrinterDevice");
                    Console.Write(@"  |- Add entry RestForAdvance Template on FiscalPrinterDevice ...");
                    IList<XElement> rdElements = elements as IList<XElement> ?? elements.ToList();
                    if (rdElements.Count() == 1)
                    {
                        var element = rdElements.ElementAt(0).Elements().Where(obj => (string)obj.Attribute("name") == "DocumentTypeTemplateMap");
                        IList<XElement> xElements = element as IList<XElement> ?? element.ToList();
                        if (xElements.Count() == 1)
                        {
                            var elementExist = xElements.ElementAt(0).Elements().ElementAt(0).Elements().Where(obj => (string)obj.Attribute("key") == "RestForAdvance");
                            if (!elementExist.Any())
                            {
                                xElements.ElementAt(0).Elements().ElementAt(0).Add(xElemToAdd);

                                Log.WriteLog($"Add entry RestForAdvance Template on FiscalPrinterDevice - OK");
                                Console.Write(" DONE" + Environment.NewLine);
                                execute = true;
                            }
                            else
                            {
                                Console.Write(" NO CHANGE REQUIRED" + Environment.NewLine);
                            }
                        }
                        else
                        {
                            Console.Write(" NO DocumentTypeTemplateMap WAS FOUND" + Environment.NewLine);
                        }
                    }
                    else
                    {
                        Console.Write(" NO FiscalPrinterDevice WAS FOUND" + Environment.NewLine);
                    }

                    if (execute)
                        xEle.Save(pathName + fileName);
                }
            }
            catch (Exception e)
            {
                Log.WriteLog(e);
                throw e;
            }

        }
        #endregion Methods
    }
}
