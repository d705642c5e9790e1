using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using System.IO;
using System.Reflection;

namespace Orange.UpdateConfiguration
{
    public partial class ConfigController
    {

        public void UpdateConfigurationFiles_1_0_9_2_to_1_0_9_4()
        {
            try
            {
                Console.WriteLine("UpdateConfigurationFiles_1_0_9_2_to_1_0_9_4()");


                Orange.UpdateConfiguration.Log.WriteLog("UpdateConfigurationFiles_1_0_9_2_to_1_0_9_4()");

                #region GESTIONE file di configurazioni

                bool bModified = false;
                string strPathConfigurazioni = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location) + "\\";
                string strPath = strPathConfigurazioni;

                #region ENGINE: gestione engineConfiguration.config
                strPath = strPathConfigurazioni;
                string strFileName = "engineConfiguration.config";
                bModified = false;
                if (File.Exists(strPath + strFileName) == true)
                {
                    Console.WriteLine("");
                    Console.WriteLine(" [+] Aggiorno engineConfiguration.config");

                    BackUpConfiguration(strPath, "1.0.9.2", strFileName);

                    XDocument xDocument = XDocument.Load(strPath + strFileName);
                    XElement xParentEle = XElement.Parse(xDocument.ToString());

                    // get parents element of file
                    XNamespace xNamespace = xParentEle.GetDefaultNamespace();

                    #region add require property to Item_RefundChange action

                    string newNodeOutString = "\r\n        <property>\r\n          <name>EuronetTID</name>\r\n          <value>#{EuronetTID}</value>\r\n        </property>\r\n";

                    XElement newNodeForLoginInput = XElement.Parse(newNodeOutString);
                    IEnumerable<XElement> queryActionGroup = xParentEle.Elements().ElementAt(1).Elements().Where(obj => (string)obj.Attribute("name") == "Item_RefundChange");

                    Console.Write("  |- Update Item_RefundChange Action ...");

                    if (queryActionGroup.Count() == 1)
                    {
                        IEnumerable<XElement> querElement = queryActionGroup;

                        bool flgPropertiesFounded = false;
                        XElement actionPropertyElement = null;
                        foreach (XElement actionPropertiesElement in querElement.DescendantsAndSelf("property"))
                        {
                            // memorizzo il primo Element esistente
                            if (actionPropertyElement == null)
                                actionPropertyElement = actionPropertiesElement;

                            if (actionPropertiesElement.Element("name").Value.Contains("EuronetTID"))
                            {
                                flgPropertiesFounded = true;
                            }
                        }

                        // se non trovo la configurazione per EuronetTID
                        if (flgPropertiesFounded == false)
                        {
                            if (actionPropertyElement != null)
                            {
                                actionPropertyElement.AddBeforeSelf(newNodeForLoginInput);

                                Orange.UpdateConfiguration.Log.WriteLog("Update Item_RefundChange Action - OK");

                                Console.Write(" DONE" + Environment.NewLine);
                                bModified = true;
                            } // Possibile Item_RefundChange non aveva nessuna properties collection
                            else
                            {
                                XElement newNodeForParamCollection = new XElement("properties");
                                ((XContainer)newNodeForParamCollection).AddFirst(newNodeForLoginInput);

                                queryActionGroup.ElementAt(0).AddFirst(newNodeForParamCollection);

                                Orange.UpdateConfiguration.Log.WriteLog("Update Item_RefundChange Action - OK");

                                Console.Write(" DONE" + Environment.NewLine);
                                bModified = true;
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
                    if (bModified == true)
                    {
                        xParentEle.Save(strPath + strFileName);
                    }
                    #endregion add require property to Item_RefundChange action
                }
                #endregion ENGINE: gestione engineConfiguration.config


                #region CLIENT: gestione clientConfiguration.config
                strPath = strPathConfigurazioni;
                strFileName = "clientConfiguration.config";
                bModified = false;
                if (File.Exists(strPath + strFileName) == true)
                {
                    Console.WriteLine("");
                    Console.WriteLine(" [+] Aggiorno clientConfiguration.config");

                    BackUpConfiguration(strPath, "1.0.9.2", strFileName);

                    XDocument xDocument = XDocument.Load(strPath + strFileName);
                    XElement xParentEle = XElement.Parse(xDocument.ToString());

                    // get parents element of file
                    XNamespace xNamespace = xParentEle.GetDefaultNamespace();

                    #region add add key EuronetTID
                    XElement newNodeForLoginCaption = new XElement("add", new XAttribute("key", "EuronetTID"), new XAttribute("value", "^@"));

                    IEnumerable<XElement> querElementEuronetTIDCaption = xParentEle.Elements().Where(obj => (string)obj.Attribute("key") == "EuronetTID");

                    Console.Write("  |- Add key EuronetTID ...");

                    if (querElementEuronetTIDCaption.Count() == 0)
                    {

                        // add node to
                        XElement actionPropertyElement = null;
                        foreach (XElement actionPropertiesElement in xParentEle.Elements())
                        {
                            // get element per position after
                            if ((string)actionPropertiesElement.Attribute("key") == "AdvancedCodeRegex")
                            {
                                actionPropertyElement = actionPropertiesElement;
                                break;
                            }
                        }
                        // se non trovo el posizione "AdvancedCodeRegex" - cerco "SelfReciptCodeRegex"
                        if (actionPropertyElement == null)
                        {
                            foreach (XElement actionPropertiesElement in xParentEle.Elements())
                            {
                                // get element per position after
                                if ((string)actionPropertiesElement.Attribute("key") == "SelfReciptCodeRegex")
                                {
                                    actionPropertyElement = actionPropertiesElement;
                                    break;
                                }
                            }
                        }

                        // Get element per position after
                        if (actionPropertyElement != null)
                        {
                            actionPropertyElement.AddAfterSelf(newNodeForLoginCaption);
                        }
                        else // get parent element
                        {
                            xParentEle.Add(newNodeForLoginCaption);
                        }


                        Orange.UpdateConfiguration.Log.WriteLog("Add key EuronetTID - OK");

                        Console.Write(" DONE" + Environment.NewLine);
                        bModified = true;

                    }
                    else
                    {
                        Console.Write(" NO CHANGE REQUIRED" + Environment.NewLine);
                    }

                    if (bModified == true)
                    {
                        xParentEle.Save(strPath + strFileName);
                    }

                    #endregion add add key EuronetTID
                }
                #endregion CLIENT: gestione clientConfiguration.config


                #region SERVICE: gestione dispatcher.config
                strPath = strPathConfigurazioni;
                strFileName = "dispatcher.config";
                bModified = false;
                if (File.Exists(strPath + strFileName) == true)
                {
                    Console.WriteLine("");
                    Console.WriteLine(" [+] Aggiorno dispatcher.config");

                    BackUpConfiguration(strPath, "1.0.9.2", strFileName);

                    XDocument xDocument = XDocument.Load(strPath + strFileName);
                    XElement xParentEle = XElement.Parse(xDocument.ToString());

                    // get parents element of file
                    XNamespace xNamespace = xParentEle.GetDefaultNamespace();

                    #region remove SynchronizerShipper
                    IEnumerable<XElement> querAppCont = xParentEle.Elements().Where(obj => (string)obj.Attribute("name") == "SynchronizerShipper");

                    Console.Write("  |- Remove SynchronizerShipper ...");

                    if (querAppCont.Count() > 0)
                    {
                        querAppCont.ElementAt(0).Remove();

                        Orange.UpdateConfiguration.Log.WriteLog("Remove SynchronizerShipper - OK");

                        Console.Write(" DONE" + Environment.NewLine);
                        bModified = true;
                    }
                    else
                    {
                        Console.Write(" NO CHANGE REQUIRED" + Environment.NewLine);
                    }
                    #endregion remove SynchronizerShipper

                    #region remove FullDBRestorer
                    IEnumerable<XElement> querFullDBRestorer = xParentEle.Elements().Where(obj => (string)obj.Attribute("name") == "FullDBRestorer");

                    Console.Write("  |- Remove FullDBRestorer ...");

                    if (querFullDBRestorer.Count() > 0)
                    {
                        querFullDBRestorer.ElementAt(0).Remove();

                        Orange.UpdateConfiguration.Log.WriteLog("Remove FullDBRestorer - OK");

                        Console.Write(" DONE" + Environment.NewLine);
                        bModified = true;
                    }
                    else
                    {
                        Console.Write(" NO CHANGE REQUIRED" + Environment.NewLine);
                    }
                    #endregion remove FullDBRestorer

                    #region remove LogDBRestorer
                    IEnumerable<XElement> querLogDBRestorer = xParentEle.Elements().Where(obj => (string)obj.Attribute("name") == "LogDBRestorer");

                    Console.Write("  |- Remove LogDBRestorer ...");

                    if (querLogDBRestorer.Count() > 0)
                    {
                        querLogDBRestorer.ElementAt(0).Remove();

                        Orange.UpdateConfiguration.Log.WriteLog("Remove LogDBRestorer - OK");

                        Console.Write(" DONE" + Environment.NewLine);
                        bModified = true;
                    }
                    else
                    {
                        Console.Write(" NO CHANGE REQUIRED" + Environment.NewLine);
                    }
                    #endregion remove LogDBRestorer

                    if (bModified == true)
                    {
                        xParentEle.Save(strPath + strFileName);
                    }

                }
                #endregion SERVICE: gestione dispatcher.config


                #region ENGINE: gestione engine.config
                strPath = strPathConfigurazioni;
                strFileName = "engine.config";
                bModified = false;
                if (File.Exists(strPath + strFileName) == true)
                {
                    Console.WriteLine("");
                    Console.WriteLine(" [+] Aggiorno engine.config");

                    BackUpConfiguration(strPath, "1.0.9.2", strFileName);

                    XDocument xDocument = XDocument.Load(strPath + strFileName);
                    XElement xParentEle = XElement.Parse(xDocument.ToString());

                    // get parents element of file
                    XNamespace xNamespace = xParentEle.GetDefaultNamespace();

                    #region add entry RestForAdvance
                    XElement newNodeForEntryRestForAdvance = new XElement(xNamespace + "entry", new XAttribute("key", "RestForAdvance"), new XAttribute("value-ref", "#{ReportPrinter}"));
                    
                    IEnumerable<XElement> queryEntryRestForAdvance_apps = xParentEle.Elements().Where(obj => (string)obj.Attribute("name") == "ApplicationController");

                    Console.Write("  |- Add entry RestForAdvance ...");

                    if (queryEntryRestForAdvance_apps.Count() == 1)
                    {
                        IEnumerable<XElement> queryEntryRestForAdvance_builder = queryEntryRestForAdvance_apps.ElementAt(0).Elements().Where(obj => (string)obj.Attribute("name") == "ReportTypePrinterMap");
                        if (queryEntryRestForAdvance_builder.Count() == 1)
                        {
                            IEnumerable<XElement> queryEntryRestForAdvance_FIC = queryEntryRestForAdvance_builder.ElementAt(0).Elements().ElementAt(0).Elements().Where(obj => (string)obj.Attribute("key") == "RestForAdvance");

                            if (queryEntryRestForAdvance_FIC.Count() == 0)
                            {
                                queryEntryRestForAdvance_builder.ElementAt(0).Elements().ElementAt(0).Add(newNodeForEntryRestForAdvance);

                                Orange.UpdateConfiguration.Log.WriteLog("Add entry RestForAdvance - OK");

                                Console.Write(" DONE" + Environment.NewLine);
                                bModified = true;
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
                    if (bModified == true)
                    {
                        xParentEle.Save(strPath + strFileName);
                    }
                    #endregion add entry RestForAdvance driver

                }
                #endregion ENGINE: gestione engine.config




                #region SERVICE: gestione services.config
                strPath = strPathConfigurazioni;
                strFileName = "services.config";
                bModified = false;
                if (File.Exists(strPath + strFileName) == true)
                {
                    Console.WriteLine("");
                    Console.WriteLine(" [+] Aggiorno services.config");

                    BackUpConfiguration(strPath, "1.0.9.2", strFileName);

                    XDocument xDocument = XDocument.Load(strPath + strFileName);
                    XElement xParentEle = XElement.Parse(xDocument.ToString());

                    // get parents element of file
                    XNamespace xNamespace = xParentEle.GetDefaultNamespace();

                    #region add entry RestForAdvance
                    XElement newNodeForEntryFScounterBuild = new XElement(xNamespace + "entry", new XAttribute("key", "RestForAdvance"), new XAttribute("value-ref", "FSCounterDAO"));



                    IEnumerable<XElement> queryEntryFScounterBuild_apps = xParentEle.Elements().Where(obj => (string)obj.Attribute("name") == "CounterService");

                    Console.Write("  |- Add entry RestForAdvance ...");

                    if (queryEntryFScounterBuild_apps.Count() == 1)
                    {
                        IEnumerable<XElement> queryEntryFScounterBuild_builder = queryEntryFScounterBuild_apps.ElementAt(0).Elements().Where(obj => (string)obj.Attribute("name") == "DaoTable");
                        if (queryEntryFScounterBuild_builder.Count() == 1)
                        {
                            IEnumerable<XElement> queryEntryFScounterBuildbuild = queryEntryFScounterBuild_builder.ElementAt(0).Elements().ElementAt(0).Elements().Where(obj => (string)obj.Attribute("key") == "RestForAdvance");

                            if (queryEntryFScounterBuildbuild.Count() == 0)
                            {
                                queryEntryFScounterBuild_builder.ElementAt(0).Elements().ElementAt(0).Add(newNodeForEntryFScounterBuild);

                                Orange.UpdateConfiguration.Log.WriteLog("Add entry RestForAdvance - OK");

                                Console.Write(" DONE" + Environment.NewLine);
                                bModified = true;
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
                    if (bModified == true)
                    {
                        xParentEle.Save(strPath + strFileName);
                    }
                    #endregion add entry RestForAdvance driver

                }
                #endregion SERVICE: gestione services.config



                #region SERVICE: gestione dispatcher.config
                strPath = strPathConfigurazioni;
                strFileName = "dispatcher.config";
                bModified = false;
                if (File.Exists(strPath + strFileName) == true)
                {
                    Console.WriteLine("");
                    Console.WriteLine(" [+] Aggiorno dispatcher.config");

                    BackUpConfiguration(strPath, "1.0.9.2", strFileName);

                    XDocument xDocument = XDocument.Load(strPath + strFileName);
                    XElement xParentEle = XElement.Parse(xDocument.ToString());

                    // get parents element of file
                    XNamespace xNamespace = xParentEle.GetDefaultNamespace();


                    #region add value RestForAdvance into DocumentShipper - DocumentNotToDispatch
                    string newNodeFICBylegalOutString = "<value>RestForAdvance</value>";

                    XElement newNodeActionEntry = XElement.Parse(newNodeFICBylegalOutString);
                    foreach (XElement el in newNodeActionEntry.DescendantsAndSelf())
                    {
                        el.Name = xNamespace + el.Name.LocalName;
                    }

                    IEnumerable<XElement> queryDocumentShipper_apps = xParentEle.Elements().Where(obj => (string)obj.Attribute("name") == "DocumentShipper");

                    Console.Write("  |- Add value RestForAdvance ...");

                    if (queryDocumentShipper_apps.Count() == 1)
                    {
                        IEnumerable<XElement> queryDocumentShipper_builder = queryDocumentShipper_apps.ElementAt(0).Elements().Where(obj => (string)obj.Attribute("name") == "DocumentNotToDispatch");
                        if (queryDocumentShipper_builder.Count() == 1)
                        {
                            IEnumerable<XElement> queryEntryFIC_FIC = queryDocumentShipper_builder.ElementAt(0).Elements().ElementAt(0).Elements().Where(obj => obj.Value.Equals("RestForAdvance"));

                            if (queryEntryFIC_FIC.Count() == 0)
                            {
                                queryDocumentShipper_builder.ElementAt(0).Elements().ElementAt(0).Add(newNodeActionEntry);

                                Orange.UpdateConfiguration.Log.WriteLog("Add value RestForAdvance - OK");

                                Console.Write(" DONE" + Environment.NewLine);
                                bModified = true;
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
                    if (bModified == true)
                    {
                        xParentEle.Save(strPath + strFileName);
                    }
                    #endregion add value RestForAdvance into DocumentShipper - DocumentNotToDispatch

                }
                #endregion SERVICE: gestione dispatcher.config



                #region DRIVER: gestione devices.config
                strPath = strPathConfigurazioni;
                strFileName = "devices.config";
                bModified = false;
                if (File.Exists(strPath + strFileName) == true)
                {
                    Console.WriteLine("");
                    Console.WriteLine(" [+] Aggiorno devices.config");

                    BackUpConfiguration(strPath, "1.0.9.2", strFileName);

                    XDocument xDocument = XDocument.Load(strPath + strFileName);
                    XElement xParentEle = XElement.Parse(xDocument.ToString());

                    // get parents element of file
                    XNamespace xNamespace = xParentEle.GetDefaultNamespace();

                    #region add action RestForAdvance
                    string newNodeInsertFICOutString = "\r\n                            <entry key=\"RestForAdvance\">\r\n                                <dictionary key-type=\"string\" value-type=\"string\">\r\n                                <entry key=\"TemplateFileName\">\r\n                                    <value>RestForAdvance.vm</value>\r\n                                </entry>\r\n                                <entry key=\"TemplateType\">\r\n                                    <value>xml</value>\r\n                                </entry>\r\n                                <entry key=\"Preview\">\r\n                                    <value>false</value>\r\n                                </entry>\r\n                                <entry key=\"NumberOfCopies\">\r\n                                    <value>1</value>\r\n                                </entry>\r\n                                <entry key=\"AddContext\">\r\n                                    <value>HighContext</value>\r\n                                </entry>\r\n                                </dictionary>\r\n                            </entry>";

                    XElement newNodeActionEntry = XElement.Parse(newNodeInsertFICOutString);
                    foreach (XElement el in newNodeActionEntry.DescendantsAndSelf())
                    {
                        el.Name = xNamespace + el.Name.LocalName;
                    }

                    IEnumerable<XElement> queryEntryRestForAdvance_apps = xParentEle.Elements().Where(obj => (string)obj.Attribute("name") == "FiscalPrinterDevice").ToList();

                    Console.Write("  |- Add entry RestForAdvance Template on FiscalPrinterDevice ...");

                    if (queryEntryRestForAdvance_apps.Count() == 1)
                    {
                        IEnumerable<XElement> queryEntryRestForAdvance_builder = queryEntryRestForAdvance_apps.ElementAt(0).Elements().Where(obj => (string)obj.Attribute("name") == "DocumentTypeTemplateMap").ToList();
                        if (queryEntryRestForAdvance_builder.Count() == 1)
                        {
                            IEnumerable<XElement> queryEntryRestForAdvance_TemplateFIleName = queryEntryRestForAdvance_builder.ElementAt(0).Elements().ElementAt(0).Elements().Where(obj => (string)obj.Attribute("key") == "RestForAdvance");
                            if (queryEntryRestForAdvance_TemplateFIleName.Any() == false)
                            {
                                queryEntryRestForAdvance_builder.ElementAt(0).Elements().ElementAt(0).Add(newNodeActionEntry);

                                Orange.UpdateConfiguration.Log.WriteLog("Add entry RestForAdvance Template on FiscalPrinterDevice - OK");

                                Console.Write(" DONE" + Environment.NewLine);
                                bModified = true;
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
                    if (bModified == true)
                    {
                        xParentEle.Save(strPath + strFileName);
                    }
                    #endregion add action RestForAdvance into builder

                }
                #endregion DRIVER: gestione devices.config


                #endregion GESTIONE file di configurazioni


            }
            catch (Exception ex)
            {
                Orange.UpdateConfiguration.Log.WriteLog(ex);
                throw ex;
            }
        }
    }
}
