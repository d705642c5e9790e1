using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Reflection;
using System.Data.SqlClient;
using System.Xml.Linq;

namespace Orange.UpdateConfiguration
{
    public partial class ConfigController
    {
        public void UpdateConfigurationFiles_1_0_9_1_to_1_0_9_2()
        {
            try
            {
                Console.WriteLine("UpdateConfigurationFiles_1_0_9_1_to_1_0_9_2()");
                Log.WriteLog("UpdateConfigurationFiles_1_0_9_1_to_1_0_9_2()");
                string folder = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location) + "\\";
                string filename = "engineConfiguration.config";
                bool toSave = false;


                if (File.Exists(folder + filename))
                {
                    Console.WriteLine("");
                    Console.WriteLine(" [+] Aggiorno engineConfiguration.config");
                    BackUpConfiguration(folder, "1.0.9.1", filename);

                    XDocument xDoc = XDocument.Load(folder + filename);
                    XElement root = XElement.Parse(xDoc.ToString());

                    root.GetDefaultNamespace();

                    XElement el = new XElement("validation-pattern", new XCData("^(\\d{1,14}|\\d{0})(\\[customer\\])$"));                    

                    var oblist = from obj in root.Elements().ElementAt(2).Elements()
                                where ((string)obj.Attribute("name") == "customer"
                                & (string)obj.Attribute("action-name") == "Customer_Code"
                                ) 
                                select obj;

                    Console.Write("  |- Update Customer_Code validation-pattern ...");

                    if (oblist.Count() == 1)
                    {
                        if (!oblist.ElementAt(0).Element("validation-pattern").Value.Equals(el.Value))
                        {
                            oblist.ElementAt(0).Element("validation-pattern").Remove();

                            Log.WriteLog("Remove Customer_Code/validation-pattern - OK");
                            Console.Write(" REMOVE,");


                            oblist.ElementAt(0).AddFirst(el);

                            Log.WriteLog("Add Customer_Code/validation-pattern - OK");
                            Console.Write(" ADD,");

                            Console.Write(" DONE" + Environment.NewLine); 
                            toSave = true;

                        }else
                        {
                            Console.Write(" NO CHANGE REQUIRED" + Environment.NewLine);
                        }
                        
                    }
                    else
                    {
                        Console.Write(" NO Customer_Code WAS FOUND" + Environment.NewLine);
                    }

                    if(toSave == true)
                        root.Save(folder + filename);
                }
            }
            catch (Exception ex)
            {
                Log.WriteLog(ex);
                throw ex;
            }
        }

        public void UpdateConfigurationFiles_1_0_9_0_to_1_0_9_1()
        {
            try
            {
                Console.WriteLine("UpdateConfigurationFiles_1_0_9_0_to_1_0_9_1()");
                Log.WriteLog("UpdateConfigurationFiles_1_0_9_0_to_1_0_9_1()");
                string folder = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location) + "\\";
                string filename = "engine.config";
                bool toSave = false;


                if (File.Exists(folder + filename))
                {
                    Console.WriteLine("");
                    Console.WriteLine(" [+] Aggiorno engine.config");
                    BackUpConfiguration(folder, "1.0.9.0", filename);

                    XDocument xDoc = XDocument.Load(folder + filename);
                    XElement root = XElement.Parse(xDoc.ToString());

                    var ns = root.GetDefaultNamespace();

                    XElement el = new XElement("{" + ns.NamespaceName + "}entry",
                        new XAttribute("key", "TpiScanBalance"),
                        new XAttribute("value-ref", "#{ReportPrinter}")
                        );


                    var oblist = from obj in root.Elements() where (string)obj.Attribute("name") == "ApplicationController" select obj;

                    Console.Write("  |- Add entry TpiScanBalance ...");


                    if (oblist.Count() == 1)
                    {
                        var orlist = from obj in oblist.ElementAt(0).Elements() where (string)obj.Attribute("name") == "ReportTypePrinterMap" select obj;
                        if (orlist.Count() == 1)
                        {
                            var addlist = from obj in orlist.ElementAt(0).Elements().ElementAt(0).Elements() where (string)obj.Attribute("key") == "TpiScanBalance" select obj;
                            if (addlist.Count() == 0)
                            {
                                orlist.ElementAt(0).Elements().ElementAt(0).Add(el);

                                Log.WriteLog("Add entry TpiScanBalance - OK");
                                Console.Write(" DONE" + Environment.NewLine);
                                toSave = true;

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

                    if (toSave == true)
                        root.Save(folder + filename);

                }




            }
            catch (Exception ex)
            {
                Log.WriteLog(ex);
                throw ex;
            }
        }	

        public void UpdateConfigurationFiles_1_0_8_11_to_1_0_8_12()
        {
            try
            {
                Console.WriteLine("UpdateConfigurationFiles_1_0_8_11_to_1_0_8_12()");
                Log.WriteLog("UpdateConfigurationFiles_1_0_8_11_to_1_0_8_12()");
                string folder = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location) + "\\";
                string filename = "engine.config";
                bool toSave = false;


                if (File.Exists(folder + filename))
                {
                    Console.WriteLine("");
                    Console.WriteLine(" [+] Aggiorno engine.config");
                    BackUpConfiguration(folder, "1.0.8.11", filename);

                    XDocument xDoc = XDocument.Load(folder + filename);
                    XElement root = XElement.Parse(xDoc.ToString());

                    var ns = root.GetDefaultNamespace();

                    XElement el = new XElement("{" + ns.NamespaceName + "}entry",
                        new XAttribute("key", "RestForAdvance"),
                        new XAttribute("value-ref", "#{ReportPrinter}")
                        );


                    var oblist = from obj in root.Elements() where (string)obj.Attribute("name") == "ApplicationController" select obj;

                    Console.Write("  |- Add entry RestForAdvance ...");

                    if (oblist.Count() == 1)
                    {
                        var orlist = from obj in oblist.ElementAt(0).Elements() where (string)obj.Attribute("name") == "ReportTypePrinterMap" select obj;
                        if (orlist.Count() == 1)
                        {
                            var addlist = from obj in orlist.ElementAt(0).Elements().ElementAt(0).Elements() where (string)obj.Attribute("key") == "RestForAdvance" select obj;
                            if (addlist.Count() == 0)
                            {
                                orlist.ElementAt(0).Elements().ElementAt(0).Add(el);

                                Log.WriteLog("Add entry RestForAdvance - OK");
                                Console.Write(" DONE" + Environment.NewLine);
                                toSave = true;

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

                    if (toSave == true)
                        root.Save(folder + filename);

                }










                folder = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location) + "\\";
                filename = "services.config";
                toSave = false;

                if (File.Exists(folder + filename))
                {
                    Console.WriteLine("");
                    Console.WriteLine(" [+] Aggiorno services.config");
                    BackUpConfiguration(folder, "1.0.8.11", filename);

                    XDocument xDoc = XDocument.Load(folder + filename);
                    XElement root = XElement.Parse(xDoc.ToString());

                    var ns = root.GetDefaultNamespace();

                    XElement el = new XElement("{" + ns.NamespaceName + "}entry",
                        new XAttribute("key", "RestForAdvance"),
                        new XAttribute("value-ref", "FSCounterDAO")
                        );


                    var oblist = from obj in root.Elements() where (string)obj.Attribute("name") == "CounterService" select obj;

                    Console.Write("  |- Add entry RestForAdvance ...");
                    if (oblist.Count() == 1)
                    {
                        var orlist = from obj in oblist.ElementAt(0).Elements() where (string)obj.Attribute("name") == "DaoTable" select obj;
                        if (orlist.Count() == 1)
                        {
                            var addlist = from obj in orlist.ElementAt(0).Elements().ElementAt(0).Elements() where (string)obj.Attribute("key") == "RestForAdvance" select obj;
                            if (addlist.Count() == 0)
                            {
                                orlist.ElementAt(0).Elements().ElementAt(0).Add(el);

                                Log.WriteLog("Add entry RestForAdvance - OK");
                                Console.Write(" DONE" + Environment.NewLine);
                                toSave = true;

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

                    if (toSave == true)
                        root.Save(folder + filename);
                }









                folder = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location) + "\\";
                filename = "dispatcher.config";
                toSave = false;

                if (File.Exists(folder + filename))
                {
                    Console.WriteLine("");
                    Console.WriteLine(" [+] Aggiorno dispatcher.config");
                    BackUpConfiguration(folder, "1.0.8.11", filename);

                    XDocument xDoc = XDocument.Load(folder + filename);
                    XElement root = XElement.Parse(xDoc.ToString());

                    var ns = root.GetDefaultNamespace();

                    string inputXML = @"<value>RestForAdvance</value>";

                    XElement el = XElement.Parse(inputXML);

                    foreach (XElement element in el.DescendantsAndSelf())
                    {
                        element.Name = ns + element.Name.LocalName;
                    }



                    var oblist = from obj in root.Elements() where (string)obj.Attribute("name") == "DocumentShipper" select obj;

                    Console.Write("  |- Add value RestForAdvance ...");
                    if (oblist.Count() == 1)
                    {
                        var orlist = from obj in oblist.ElementAt(0).Elements() where (string)obj.Attribute("name") == "DocumentNotToDispatch" select obj;
                        if (orlist.Count() == 1)
                        {
                            var addlist = from obj in orlist.ElementAt(0).Elements().ElementAt(0).Elements() where obj.Value.Equals("RestForAdvance") select obj;
                            if (addlist.Count() == 0)
                            {

                                orlist.ElementAt(0).Elements().ElementAt(0).Add(el);

                                Log.WriteLog("Add value RestForAdvance - OK");
                                Console.Write(" DONE" + Environment.NewLine);
                                toSave = true;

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

                    if (toSave == true)
                        root.Save(folder + filename);
                }








                folder = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location) + "\\";
                filename = "devices.config";
                toSave = false;


                if (File.Exists(folder + filename))
                {
                    Console.WriteLine("");
                    Console.WriteLine(" [+] Aggiorno devices.config");
                    BackUpConfiguration(folder, "1.0.8.11", filename);

                    XDocument xDoc = XDocument.Load(folder + filename);
                    XElement root = XElement.Parse(xDoc.ToString());

                    var ns = root.GetDefaultNamespace();

                    string inputXML = @"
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

                    XElement el = XElement.Parse(inputXML);

                    foreach (XElement element in el.DescendantsAndSelf())
                    {
                        element.Name = ns + element.Name.LocalName;
                    }


                    var oblist2 = from obj in root.Elements() where (string)obj.Attribute("name") == "FiscalPrinterDevice" select obj;

                    Console.Write("  |- Add entry RestForAdvance Template on FiscalPrinterDevice ...");
                    if (oblist2.Count() == 1)
                    {
                        var orlist = from obj in oblist2.ElementAt(0).Elements() where (string)obj.Attribute("name") == "DocumentTypeTemplateMap" select obj;
                        if (orlist.Count() == 1)
                        {
                            var addlist = from obj in orlist.ElementAt(0).Elements().ElementAt(0).Elements() where (string)obj.Attribute("key") == "RestForAdvance" select obj;
                            if (addlist.Count() == 0)
                            {

                                orlist.ElementAt(0).Elements().ElementAt(0).Add(el);

                                Log.WriteLog("Add entry RestForAdvance Template on FiscalPrinterDevice - OK");
                                Console.Write(" DONE" + Environment.NewLine);
                                toSave = true;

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

                    if (toSave == true)
                        root.Save(folder + filename);

                }





            }
            catch(Exception ex)
            {
                Log.WriteLog(ex);
                throw ex;
            }
        }
    }
}
