using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Reflection;
using System.Xml.Linq;

namespace Orange.UpdateConfiguration
{
    public partial class ConfigController
    {

        public void UpdateConfigurationFiles_1_0_8_9_to_1_0_8_10()
        {
            try
            {
                Console.WriteLine("UpdateConfigurationFiles_1_0_8_9_to_1_0_8_10()");
                Log.WriteLog("UpdateConfigurationFiles_1_0_8_9_to_1_0_8_10()");

                String assemblyPath = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location) + "\\";
                String path = assemblyPath;
                String filename;
                Boolean changed = false;

                //1
                filename = "engineConfiguration.config";

                changed = false;
                if (File.Exists(path + filename))
                {
                    Console.WriteLine("");
                    Console.WriteLine(" [+] Aggiorno engineConfiguration.config");

                    BackUpConfiguration(path, "1.0.8.9", filename);

                    var doc = XDocument.Load(path + filename);
                    var section = XElement.Parse(doc.ToString());
                    var ns = section.GetDefaultNamespace();

                    XElement newValidationPattern = new XElement("validation-pattern", new XCData(@"^(\d{14}|\d{0})(\[customer\])$"));

                    var xE = from obj in section.Elements().ElementAt(2).Elements()
                             where (String)obj.Attribute("name") == "customer" & (String)obj.Attribute("action-name") == "Customer_Code"
                             select obj;

                    Console.Write("  |- Update Customer_Code validation-pattern ...");
                    if (xE.Count() == 1)
                    {
                        if (!(xE.ElementAt(0).Element("validation-pattern").Value.Equals(newValidationPattern.Value)))
                        {
                            xE.ElementAt(0).Element("validation-pattern").Remove();
                            Log.WriteLog("Remove Customer_Code/validation-pattern - OK");
                            Console.Write(" REMOVE,");

                            xE.ElementAt(0).AddFirst(newValidationPattern);
                            Log.WriteLog("Add Customer_Code/validation-pattern - OK");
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
                        Console.Write(" NO Customer_Code WAS FOUND" + Environment.NewLine);
                    }

                    if (changed)
                        section.Save(path + filename);
                }
            }
            catch (Exception ex)
            {
                Log.WriteLog(ex);
                throw ex;
            }
        }

        /// <summary>
        /// Per aggiornare la versione 1.0.8.8 alla versione 1.0.8.9
        /// </summary>
        public void UpdateConfigurationFiles_1_0_8_8_to_1_0_8_9()
        {
            UpdateConfigurationFiles_1_0_8_7_or_1_0_8_8_to_1_0_8_9("1.0.8.8");
        }

        /// <summary>
        /// Per aggiornare la versione 1.0.8.7 alla versione 1.0.8.9
        /// </summary>        
        public void UpdateConfigurationFiles_1_0_8_7_to_1_0_8_9()
        {
            UpdateConfigurationFiles_1_0_8_7_or_1_0_8_8_to_1_0_8_9("1.0.8.7");
        }

        private void UpdateConfigurationFiles_1_0_8_7_or_1_0_8_8_to_1_0_8_9(String currentVersion)
        {
            try
            {
                Console.WriteLine("UpdateConfigurationFiles_1_0_8_7_or_1_0_8_8_to_1_0_8_9(" + currentVersion + ")");
                Log.WriteLog("UpdateConfigurationFiles_1_0_8_7_or_1_0_8_8_to_1_0_8_9(" + currentVersion + ")");

                String assemblyPath = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location) + "\\";
                String path = assemblyPath;
                String filename;
                Boolean changed = false;

                //1
                path = assemblyPath;
                filename = "engineConfiguration.config";

                changed = false;
                if (File.Exists(path + filename))
                {
                    Console.WriteLine("");
                    Console.WriteLine(" [+] Aggiorno engineConfiguration.config");

                    BackUpConfiguration(path, currentVersion, filename);

                    var doc = XDocument.Load(path + filename);
                    var section = XElement.Parse(doc.ToString());
                    var ns = section.GetDefaultNamespace();

                    XElement newValidationPattern = new XElement("validation-pattern", new XCData(@"^(\d{14}|\d{0})(\[customer\])$"));

                    var xE = from obj in section.Elements().ElementAt(2).Elements()
                             where (String)obj.Attribute("name") == "customer" & (String)obj.Attribute("action-name") == "Customer_Code"
                             select obj;

                    Console.Write("  |- Update Customer_Code validation-pattern ...");
                    if (xE.Count() == 1)
                    {
                        if (!(xE.ElementAt(0).Element("validation-pattern").Value.Equals(newValidationPattern.Value)))
                        {
                            xE.ElementAt(0).Element("validation-pattern").Remove();
                            Log.WriteLog("Remove Customer_Code/validation-pattern - OK");
                            Console.Write(" REMOVE,");

                            xE.ElementAt(0).AddFirst(newValidationPattern);
                            Log.WriteLog("Add Customer_Code/validation-pattern - OK");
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
                        Console.Write(" NO Customer_Code WAS FOUND" + Environment.NewLine);
                    }

                    if (changed)
                        section.Save(path + filename);
                }


                //2
                path = assemblyPath;
                filename = "GUI\\skin.config";

                changed = false;
                if (File.Exists(path + filename))
                {
                    Console.WriteLine("");
                    Console.WriteLine(" [+] Aggiorno GUI\\skin.config");

                    BackUpConfiguration(path, currentVersion, filename);

                    XDocument doc = XDocument.Load(path + filename);
                    XElement section = XElement.Parse(doc.ToString());
                    XNamespace ns = section.GetDefaultNamespace();

                    String searchTerm = @"PromotionType=='ContextualPremiumPickUpPromotion'";
                    String replaceTerm = @"(PromotionType=='ContextualPremiumPickUpPromotion' or PromotionType=='BookingOrContextualPremiumPickUpPromotion')";

                    var xE = from i in section.DescendantsAndSelf(ns + "property")
                             where (i.Attribute("name").Value.Equals("DynamicTemplateText")) &&
                                  (i.HasElements) && (i.Elements(ns + "value").Count() > 0) &&
                                  (i.Element(ns + "value").Value.Contains(searchTerm)) &&
                                  (!i.Element(ns + "value").Value.Contains(replaceTerm))
                             select i;

                    foreach (var i in xE)
                    {
                        Console.Write("  |- Replace PromotionType in DynamicTemplateText ...");

                        i.Element(ns + "value").Value = i.Element(ns + "value").Value.Replace(searchTerm, replaceTerm);
                        Log.WriteLog("Replace PromotionType in DynamicTemplateText - OK");

                        Console.Write(" DONE" + Environment.NewLine);
                        changed = true;
                    }

                    if (!changed)
                    {
                        Console.Write(" NO CHANGE REQUIRED" + Environment.NewLine);
                    }

                    if (changed)
                        section.Save(path + filename);
                }

                //3
                path = assemblyPath;
                filename = "engine.config";

                changed = false;
                if (File.Exists(path + filename))
                {
                    Console.WriteLine("");
                    Console.WriteLine(" [+] Aggiorno engine.config");

                    BackUpConfiguration(path, currentVersion, filename);

                    XDocument doc = XDocument.Load(path + filename);
                    XElement section = XElement.Parse(doc.ToString());
                    XNamespace ns = section.GetDefaultNamespace();

                    String searchTerm = @"PromotionType=='ContextualPremiumPickUpPromotion'";
                    String replaceTerm = @"(PromotionType=='ContextualPremiumPickUpPromotion' or PromotionType=='BookingOrContextualPremiumPickUpPromotion')";

                    var xE = from i in section.DescendantsAndSelf(ns + "entry")
                             where (i.HasElements) && (i.Elements(ns + "value").Count() > 0) &&
                                    (i.Element(ns + "value").Value.Contains(searchTerm)) &&
                                    (!i.Element(ns + "value").Value.Contains(replaceTerm))
                             select i;

                    String xKey = "";
                    String subValue = "";

                    foreach (var i in xE)
                    {
                        if ((i.HasAttributes) && (i.Attributes("key").Count() > 0))
                        {
                            xKey = " in " + i.Attribute("key").Value;
                        }
                        else
                        {
                            xKey = "";
                        }

                        Console.Write("  |- Replace PromotionType" + xKey + " ...");

                        subValue = i.Element(ns + "value").Value.Replace(searchTerm, replaceTerm);
                        i.Element(ns + "value").Value = "";
                        i.Element(ns + "value").AddFirst(new XCData(subValue));

                        Log.WriteLog("Replace PromotionType" + xKey + " - OK");

                        Console.Write(" DONE" + Environment.NewLine);
                        changed = true;
                    }

                    if (!changed)
                    {
                        Console.Write(" NO CHANGE REQUIRED" + Environment.NewLine);
                    }

                    if (changed)
                        section.Save(path + filename);
                }
            }
            catch (Exception ex)
            {
                Log.WriteLog(ex);
                throw ex;
            }
        }


        /// <summary>
        /// Aggiorna engineConfiguration.config (validation-pattern di DocumentType)
        /// e aggiunge la risorsa GUI/panel.config a spring.config.
        /// </summary>
        public void UpdateConfigurationFiles_1_0_8_5_to_1_0_8_7()
        {
            try
            {
                Console.WriteLine("UpdateConfigurationFiles_1_0_8_5_to_1_0_8_7");

                String assemblyPath = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location) + "\\";
                Log.WriteLog("UpdateConfigurationFiles_1_0_8_5_to_1_0_8_7");

                String path = assemblyPath;
                String filename;

                Boolean changed = false;

                //1
                filename = "engineConfiguration.config";

                changed = false;
                if (File.Exists(path + filename))
                {
                    Console.WriteLine("");
                    Console.WriteLine(" [+] Aggiorno engineConfiguration.config");

                    BackUpConfiguration(path, "1.0.8.5", filename);

                    var doc = XDocument.Load(path + filename);
                    var section = XElement.Parse(doc.ToString());
                    var ns = section.GetDefaultNamespace();

                    XElement newValidationPattern = new XElement("validation-pattern", new XCData(@"^((\w+)?(\[number\]))?(\d{0,3})(\[doctype\])$"));

                    var xE = from obj in section.Elements().ElementAt(2).Elements()
                             where (String)obj.Attribute("name") == "doctype" & (String)obj.Attribute("action-name") == "DocumentType"
                             select obj;

                    Console.Write("  |- Update DocumentType validation-pattern ...");
                    if (xE.Count() == 1)
                    {
                        if (!(xE.ElementAt(0).Element("validation-pattern").Value.Equals(newValidationPattern.Value)))
                        {
                            xE.ElementAt(0).Element("validation-pattern").Remove();
                            Log.WriteLog("Remove DocumentType/validation-pattern - OK");
                            Console.Write(" REMOVE,");

                            xE.ElementAt(0).AddFirst(newValidationPattern);
                            Log.WriteLog("Add DocumentType/validation-pattern - OK");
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
                        Console.Write(" NO DocumentType WAS FOUND" + Environment.NewLine);
                    }

                    if (changed)
                        section.Save(path + filename);
                }


                //2
                path = assemblyPath;
                filename = "spring.config";

                changed = false;
                if (File.Exists(path + filename))
                {
                    Console.WriteLine("");
                    Console.WriteLine(" [+] Aggiorno spring.config");

                    BackUpConfiguration(path, "1.0.8.5", filename);

                    var doc = XDocument.Load(path + filename);
                    var section = XElement.Parse(doc.ToString());
                    var ns = section.GetDefaultNamespace();

                    XElement newResource = new XElement("resource");
                    newResource.SetAttributeValue("uri", @"file://GUI/panel.config");

                    var xE = from obj in section.Elements()
                             where (String)obj.Attribute("uri") == @"file://GUI/panel.config"
                             select obj;

                    Console.Write("  |- Add resource panel.config ...");
                    if (xE.Count() == 0)
                    {
                        //Find element with @"file://GUI/menu.config" to put the new resource right after.
                        XElement mySpotElement = null;
                        foreach (var i in section.Elements())
                        {
                            if ((String)i.Attribute("uri") == @"file://GUI/menu.config")
                            {
                                mySpotElement = i;
                                break;
                            }
                        }

                        if (mySpotElement != null)
                        {
                            mySpotElement.AddAfterSelf(newResource);
                        }
                        else
                        {
                            section.Add(newResource);
                        }


                        Log.WriteLog("Add resource panel.config - OK");

                        Console.Write(" DONE" + Environment.NewLine);
                        changed = true;
                    }
                    else
                    {
                        Console.Write(" NO CHANGE REQUIRED" + Environment.NewLine);
                    }

                    if (changed)
                        section.Save(path + filename);
                }
            }
            catch (Exception ex)
            {
                Log.WriteLog(ex);
                throw ex;
            }
        }

    }
}
