using System;
using System.Collections.Generic;
using System.Linq;

namespace Orange.UpdateConfiguration
{
    public partial class ConfigController
    {
        public void UpdateConfigurationFiles_1_1_0_6_to_1_1_0_7()
        {
            try
            {
                System.Console.WriteLine("UpdateConfigurationFiles_1_1_0_6_to_1_1_0_7()");
                Log.WriteLog("UpdateConfigurationFiles_1_1_0_6_to_1_1_0_7()");

                string m_AssemblyDirectory = System.IO.Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().Location) + "\\";
                string configPath = m_AssemblyDirectory;
                string exeFile = "engineConfiguration.config";

                bool isReplaced = false;


                if (System.IO.File.Exists(configPath + exeFile))
                {
                    System.Console.WriteLine("");
                    System.Console.WriteLine(" [+] Aggiorno " + "engineConfiguration.config");

                    BackUpConfiguration(configPath, "1.1.0.6", exeFile);

                    var xDoc = System.Xml.Linq.XDocument.Load(configPath + exeFile);

                    System.Xml.Linq.XElement xE = System.Xml.Linq.XElement.Parse(xDoc.ToString()); ;

                    System.Xml.Linq.XNamespace aw = xE.GetDefaultNamespace();

                    System.Xml.Linq.XElement newValue;

                    //------------------------------------------------------------
                    // << Update Exit_Windows validation-pattern [Core]
                    //------------------------------------------------------------

                    newValue = new System.Xml.Linq.XElement("validation-pattern", new System.Xml.Linq.XCData(@"^((true|false)\[force\])?(\w*\[username\])(\w*\[password\])(LogOff|PowerOff|Reboot|ShutDown|Suspend|Hibernate)?(\[exitwindows\])$"));

                    var entityCS = from obj in xE.Elements().ElementAt(2).Elements()
                                   where (string)obj.Attribute("name") == "exitwindows" &
                                         (string)obj.Attribute("action-name") == "Exit_Windows"
                                   select obj;

                    Console.Write("  |- Update Exit_Windows validation-pattern ...");

                    if (entityCS.Count() == 1)
                    {
                        if (!entityCS.ElementAt(0).Element("validation-pattern").Value.Equals(newValue.Value))
                        {
                            entityCS.ElementAt(0).Element("validation-pattern").Remove();
                            Log.WriteLog("Remove Exit_Windows/validation-pattern - OK");
                            Console.Write(" REMOVE,");
                            entityCS.ElementAt(0).AddFirst(newValue);
                            Log.WriteLog("Add Exit_Windows/validation-pattern - OK");
                            Console.Write(" ADD,");						

                            Console.Write(" DONE" + Environment.NewLine);
                            isReplaced = true;
                        }
                        else
                        {
                            Console.Write(" NO CHANGE REQUIRED" + Environment.NewLine);
                        }
                    }
                    else
                    {
                        Console.Write(" NO Exit_Windows WAS FOUND" + Environment.NewLine);
                    }

                    //------------------------------------------------------------
                    // << Update Item_Code validation-pattern [Core]
                    //------------------------------------------------------------

                    newValue = new System.Xml.Linq.XElement("validation-pattern", new System.Xml.Linq.XCData(@"^(\d+\[phone\])?(\[shift\])?(((\d+[,.]?\d*)?\[tare\])|(\w+\[vat\])|(\d+[,.]?\d*\[X\])|(\d+[,.]?\d*\[price\])|(.*\[description\])|(.*\[serialbatch\]))*\w+(\[plu\]|\[enter\])$"));

                    var ic = from obj in xE.Elements().ElementAt(2).Elements()
                                   where (string)obj.Attribute("name") == "plu, enter" &
                                         (string)obj.Attribute("action-name") == "Item_Code"
                                   select obj;

                    Console.Write("  |- Update Item_Code validation-pattern ...");

                    if (ic.Count() == 1)
                    {
                        if (!ic.ElementAt(0).Element("validation-pattern").Value.Equals(newValue.Value))
                        {
                            ic.ElementAt(0).Element("validation-pattern").Remove();
                            Log.WriteLog("Remove Item_Code/validation-pattern - OK");
                            Console.Write(" REMOVE,");

                            ic.ElementAt(0).AddFirst(newValue);
                            Log.WriteLog("Add Item_Code/validation-pattern - OK");
                            Console.Write(" ADD,");						

                            Console.Write(" DONE" + Environment.NewLine);
                            isReplaced = true;
                        }
                        else
                        {
                            Console.Write(" NO CHANGE REQUIRED" + Environment.NewLine);
                        }
                    }
                    else
                    {
                        Console.Write(" NO Item_Code WAS FOUND" + Environment.NewLine);
                    }

                    //------------------------------------------------------------
                    // << Update Item_Coupon validation-pattern [Core]
                    //------------------------------------------------------------

                    newValue = new System.Xml.Linq.XElement("validation-pattern", new System.Xml.Linq.XCData(@"^(99{1}((6|7|8)(\d{10}|\d{15})|(90|91|92)(\d{9}|\d{14})))(\[plu\]|\[enter\])$"));

                    var ic2 = from obj in xE.Elements().ElementAt(2).Elements()
                                   where (string)obj.Attribute("name") == "plu, enter" &
                                         (string)obj.Attribute("action-name") == "Item_Coupon"
                                   select obj;

                    Console.Write("  |- Update Item_Coupon validation-pattern ...");

                    if (ic2.Count() == 1)
                    {
                        if (!ic2.ElementAt(0).Element("validation-pattern").Value.Equals(newValue.Value))
                        {
                            ic2.ElementAt(0).Element("validation-pattern").Remove();
                            Log.WriteLog("Remove Item_Coupon/validation-pattern - OK");
                            Console.Write(" REMOVE,");

                            ic2.ElementAt(0).AddFirst(newValue);
                            Log.WriteLog("Add Item_Coupon/validation-pattern - OK");
                            Console.Write(" ADD,");						

                            Console.Write(" DONE" + Environment.NewLine);
                            isReplaced = true;
                        }
                        else
                        {
                            Console.Write(" NO CHANGE REQUIRED" + Environment.NewLine);
                        }
                    }
                    else
                    {
                        Console.Write(" NO Item_Coupon WAS FOUND" + Environment.NewLine);
                    }

                    if (isReplaced)
                    {
                        xE.Save(configPath + exeFile);
                    }
                }				
            }
            catch (Exception ex)
            {
                Log.WriteLog(ex);
                throw ex;
            }
        }

        public void UpdateConfigurationFiles_1_1_0_5_to_1_1_0_6()
        {         
            try
            {
                System.Console.WriteLine("UpdateConfigurationFiles_1_1_0_5_to_1_1_0_6()");
                Log.WriteLog("UpdateConfigurationFiles_1_1_0_5_to_1_1_0_6()");

                string m_AssemblyDirectory = System.IO.Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().Location) + "\\";
                string configPath = m_AssemblyDirectory;
                string exeFile = "engineConfiguration.config";

                bool isReplaced = false;


                if (System.IO.File.Exists(configPath + exeFile))
                {
                    System.Console.WriteLine("");
                    System.Console.WriteLine(" [+] Aggiorno " + "engineConfiguration.config");

                    BackUpConfiguration(configPath, "1.1.0.5", exeFile);

                    var xDoc = System.Xml.Linq.XDocument.Load(configPath + exeFile);

                    System.Xml.Linq.XElement xE = System.Xml.Linq.XElement.Parse(xDoc.ToString()); ;

                    System.Xml.Linq.XNamespace aw = xE.GetDefaultNamespace();

                    System.Xml.Linq.XElement newValue;

                    //------------------------------------------------------------
                    // << Update Item_Coupon validation-pattern [Core]
                    //------------------------------------------------------------

                    newValue = new System.Xml.Linq.XElement("validation-pattern", new System.Xml.Linq.XCData(@"^(?:(99{1}((6|7|8)(\d{10}|\d{15})|(90|91|92)(\d{9}|\d{14})))|(9780201379617)|(9780201379624)|(9780201379631))(\[plu\]|\[enter\])$"));

                    var entityCS = from obj in xE.Elements().ElementAt(2).Elements()
                                   where (string)obj.Attribute("name") == "plu, enter" &
                                         (string)obj.Attribute("action-name") == "Item_Coupon"
                                   select obj;

                    Console.Write("  |- Update Item_Coupon validation-pattern ...");

                    if (entityCS.Count() == 1)
                    {
                        if (!entityCS.ElementAt(0).Element("validation-pattern").Value.Equals(newValue.Value))
                        {
                            entityCS.ElementAt(0).Element("validation-pattern").Remove();
                            Log.WriteLog("Remove Item_Coupon/validation-pattern - OK");
                            Console.Write(" REMOVE,");
                            entityCS.ElementAt(0).AddFirst(newValue);
                            Log.WriteLog("Add Item_Coupon/validation-pattern - OK");
                            Console.Write(" ADD,");						

                            Console.Write(" DONE" + Environment.NewLine);
                            isReplaced = true;
                        }
                        else
                        {
                            Console.Write(" NO CHANGE REQUIRED" + Environment.NewLine);
                        }
                    }
                    else
                    {
                        Console.Write(" NO Item_Coupon WAS FOUND" + Environment.NewLine);
                    }

                    if (isReplaced)
                    {
                        xE.Save(configPath + exeFile);
                    }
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
