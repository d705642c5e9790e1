using System;
using System.Configuration;
using System.Linq;
using System.Reflection;
using System.Xml.Linq;
using System.IO;

namespace Orange.UpdateConfiguration
{
    // *******************************************************    
    //  Programmatically Updating the Configuration File
    // *******************************************************
    // Some changes will require an update of the XML configuration
    // files. This is an example of how an XML file could be updated
    // in your installer code. Although you could perform file manipulation
    // by reading through the file with a stream reader, doing it this
    // way means that this can be completely automated and carried out
    // very simply from within your .NET installer code.
    public partial class ConfigController
    {
        public void UpdateConfigurationFiles_1_0_4_1_to_1_0_4_2()
        {
            try
            {
                Console.WriteLine("UpdateConfigurationFiles_1_0_4_1_to_1_0_4_2");
                Log.WriteLog("UpdateConfigurationFiles_1_0_4_1_to_1_0_4_2");

                string basePath = System.IO.Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
                basePath += @"\";

                bool isActiveDayTurnDrawer = false;

                #region Trovo la configurazione proveniente dal framework per determinare se il DayTurnDrawer è attivo 
                string configDirectoryPath = basePath;

                string configFileName = "clientConfiguration.config";

                bool isUpdateRequire = false;

                if (File.Exists(configDirectoryPath + configFileName))
                {
                    Console.WriteLine("");
                    Console.WriteLine(" [+] Verifico clientConfiguration.config");

                    XDocument doc = XDocument.Load(configDirectoryPath + configFileName);

                    XElement root = XElement.Parse(doc.ToString());
                    
                    XNamespace xNs = root.GetDefaultNamespace();

                    // clientConfiguration.config
                    var queryUserCentralizeManagement = from obj in root.Elements()
                            where (string)obj.Attribute("key") == "UserCentralizeManagement"
                            select obj;

                    Console.Write("  |- Check key UserCentralizeManagement ...");
                    if (queryUserCentralizeManagement.Count() == 1)
                    {
                        if ( queryUserCentralizeManagement.First().Attribute("value") != null && queryUserCentralizeManagement.First().Attribute("value").Value.ToLower().Trim() == "true")
                        {
                            isActiveDayTurnDrawer = true;

                            Log.WriteLog("Check key UserCentralizeManagement - OK");
                            Console.Write(" DONE" + Environment.NewLine);
                        }
                        else
                        {
                            isActiveDayTurnDrawer = false;

                            Console.Write(" NO CHANGE REQUIRED" + Environment.NewLine);
                        }
                    }
                    else
                    {
                        isActiveDayTurnDrawer = false;

                        Console.Write(" NO KEY WAS FOUND" + Environment.NewLine);
                    }
                }

                #endregion
                

                #region Se il DayTurnDrawer è attivo aggiorno la configurazione delle dipendenze andando a creare e settare gli oggetti richiesti
                if (isActiveDayTurnDrawer)
                {
                    //Creo le nuove chiavi e settaggi
                    /*
                    
                    1. File Framework\Client.WinForm\ClientConfiguration\services.config

                    ELENCO SERVIZI E DAO DA UTILIZZARE PER LA TEST APP:

	                    1. Servizio "DayTurnDrawerReportService" e Dao "WSDayTurnDrawerReportDAO"
		                    <object name="DayTurnDrawerReportService" type="Orange.Base.Engine.Service.DayTurnDrawerReportService, Orange.Base.Engine.Service">
			                <property name="DaoTable">
			                  <dictionary key-type="string" value-type="Orange.Core.Engine.DAO.IDAO, Orange.Core">
				                <entry key="ReportDAO" value-ref="WSDayTurnDrawerReportDAO" />
			                  </dictionary>
			                </property>
		                  </object>
		                
		                  <object name="WSDayTurnDrawerReportDAO" type="Orange.Base.Engine.DAO.WSDayTurnDrawerReportDAO, Orange.Base.Engine.DAO">
			                <property name="ConnectionObject" ref="DayTurnDrawer"/>
			                <property name="HasToLoad" value="#{UserCentralizeManagement}"/>
		                  </object>
                
                    */

                    configFileName = "services.config";

                    isUpdateRequire = false;
                    if (File.Exists(configDirectoryPath + configFileName))
                    {
                        Console.WriteLine("");
                        Console.WriteLine(" [+] Aggiorno services.config");

                        BackUpConfiguration(configDirectoryPath, @"1.0.4.1", configFileName);

                        XDocument doc = XDocument.Load(configDirectoryPath + configFileName);

                        XElement root = XElement.Parse(doc.ToString());

                        // get default namespace
                        XNamespace xNs = root.GetDefaultNamespace();

                        // Creo le nuove chiavi e settaggi
                        XElement newDayTurnDrawerReportService = new XElement("{" + xNs.NamespaceName + "}object",
                                                                                new XAttribute("name", "DayTurnDrawerReportService"),
                                                                                new XAttribute("type", "Orange.Base.Engine.Service.DayTurnDrawerReportService, Orange.Base.Engine.Service"),
                                                                                new XElement("{" + xNs.NamespaceName + "}property",
                                                                                    new XAttribute("name", "DaoTable"),
                                                                                        new XElement("{" + xNs.NamespaceName + "}dictionary",
                                                                                            new XAttribute("key-type", "string"),
                                                                                            new XAttribute("value-type", @"Orange.Core.Engine.DAO.IDAO, Orange.Core"),
                                                                                                new XElement("{" + xNs.NamespaceName + "}entry",
                                                                                                    new XAttribute("key", "ReportDAO"),
                                                                                                    new XAttribute("value-ref", "WSDayTurnDrawerReportDAO")
                                                                                                )
                                                                                        )
                                                                                 )
                                                                );

                        XElement newWSDayTurnDrawerReportDAO = new XElement("{" + xNs.NamespaceName + "}object",
                                                                            new XAttribute("name", "WSDayTurnDrawerReportDAO"),
                                                                            new XAttribute("type", "Orange.Base.Engine.DAO.WSDayTurnDrawerReportDAO, Orange.Base.Engine.DAO"),
                                                                                new XElement("{" + xNs.NamespaceName + "}property",
                                                                                    new XAttribute("name", "ConnectionObject"),
                                                                                    new XAttribute("ref", "DayTurnDrawer")
                                                                                    ),
                                                                                new XElement("{" + xNs.NamespaceName + "}property",
                                                                                    new XAttribute("name", "HasToLoad"),
                                                                                    new XAttribute("value", "#{UserCentralizeManagement}")
                                                                                    )
                                                                            );
                                                                            


                        // services.config
                        var queryDayTurndDrawerReportService = from obj in root.Elements()
                                where (string)obj.Attribute("name") == "DayTurnDrawerReportService"
                                select obj;

                        Console.Write("  |- Add object DayTurnDrawerReportService ...");
                        if (queryDayTurndDrawerReportService.Count() == 0)
                        {
                            root.Add(newDayTurnDrawerReportService);

                            Log.WriteLog("Add object DayTurnDrawerReportService - OK");
                            Console.Write(" DONE" + Environment.NewLine);

                            isUpdateRequire = true;
                        }
                        else
                        {
                            Console.Write(" NO CHANGE REQUIRED" + Environment.NewLine);
                        }

                        // services.config
                        var queryWSDayTurnDrawerReportDAO = from obj in root.Elements()
                                where (string)obj.Attribute("name") == "WSDayTurnDrawerReportDAO"
                                select obj;

                        Console.Write("  |- Add object WSDayTurnDrawerReportDAO ...");
                        if (queryWSDayTurnDrawerReportDAO.Count() == 0)
                        {
                            root.Add(newWSDayTurnDrawerReportDAO);

                            Log.WriteLog("Add object WSDayTurnDrawerReportDAO - OK");
                            Console.Write(" DONE" + Environment.NewLine);

                            isUpdateRequire = true;
                        }
                        else
                        {
                            Console.Write(" NO CHANGE REQUIRED" + Environment.NewLine);
                        }

                        // Save new file configuration

                        if (isUpdateRequire)
                        {
                            root.Save(configDirectoryPath + configFileName);
                        }
                    }
                }
                #endregion
            }
            catch (Exception exc)
            {
                Log.WriteLog(exc);
                throw exc;
            }
        }

        public void UpdateConfigurationFiles_1_0_3_21_to_1_0_4_0()
        {
            try
            {
                Console.WriteLine("UpdateConfigurationFiles_1_0_3_21_to_1_0_4_0");
                Log.WriteLog("UpdateConfigurationFiles_1_0_3_21_to_1_0_4_0");

                string basePath = System.IO.Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
                basePath += @"\";

                // ---------------------------
                string configDirectoryPath = basePath;

                string configFileName = "engineConfiguration.config";

                bool isUpdateRequire = false;
                if (File.Exists(configDirectoryPath + configFileName))
                {
                    Console.WriteLine("");
                    Console.WriteLine(" [+] Aggiorno engineConfiguration.config");

                    BackUpConfiguration(configDirectoryPath, @"1.0.3.21", configFileName);

                    XDocument doc = XDocument.Load(configDirectoryPath + configFileName);

                    XElement root = XElement.Parse(doc.ToString());

                    XNamespace xNs = root.GetDefaultNamespace();

                    XElement newProperty = new XElement("property",
                                                            new XElement("name", "DeleteSuspendDocumentOnRecover"),
                                                            new XElement("value", "#{DeleteSuspendDocumentOnRecover}")
                                           );
                       

                    // engineConfiguration.config
                    // Document_Recall_Error exists?
                    var query = from obj in root.Elements().ElementAt(1).Elements()
                            where  (string)obj.Attribute("name") == "Document_Recall_Error"
                            select obj;

                    Console.Write("  |- Add property DeleteSuspendDocumentOnRecover ...");
                    if (query.Count() == 1)
                    {
                        // DeleteSuspendDocumentOnRecover exists?
                        var queryEngineConfiguration = from obj in query.ElementAt(0).Elements().ElementAt(0).Elements()
                            where obj.Element("name").Value.Equals("DeleteSuspendDocumentOnRecover")
                            select obj;

                        if (queryEngineConfiguration.Count() == 0)
                        {
                            query.ElementAt(0).Elements().ElementAt(0).Add(newProperty);

                            Log.WriteLog("Add property DeleteSuspendDocumentOnRecover - OK");
                            Console.Write(" DONE" + Environment.NewLine);

                            isUpdateRequire = true;
                        }
                        else
                        {
                            Console.Write(" NO CHANGE REQUIRED" + Environment.NewLine);
                        }
                    }
                    else
                    {
                        Console.Write(" NO ACTION WAS FOUND" + Environment.NewLine);
                    }

                    if (isUpdateRequire)
                    {
                        root.Save(configDirectoryPath + configFileName);
                    }
                }


                // ---------------------------
                configDirectoryPath = basePath;

                configFileName = "devicesPOS11.config";

                isUpdateRequire = false;
                if (File.Exists(configDirectoryPath + configFileName))
                {
                    Console.WriteLine("");
                    Console.WriteLine(" [+] Aggiorno devicesPOS11.config");

                    BackUpConfiguration(configDirectoryPath, @"1.0.3.21", configFileName);

                    XDocument doc = XDocument.Load(configDirectoryPath + configFileName);

                    XElement root = XElement.Parse(doc.ToString());

                    XNamespace xNs = root.GetDefaultNamespace();

                    XElement newEntryOnTestFiscalPrinter = new XElement("{" + xNs.NamespaceName + "}entry",
                                            new XAttribute("key", "DuplicatedReceipt"),
                                                new XElement("{" + xNs.NamespaceName + "}dictionary",
                                                   new XAttribute("key-type", "string"),
                                                   new XAttribute("value-type", "string"),
                                                        new XElement("{" + xNs.NamespaceName + "}entry",
                                                            new XAttribute("key", "TemplateFileName"),
                                                            new XElement("{" + xNs.NamespaceName + "}value", "DuplicatedReceipt.vm")
                                                        ),

                                                        new XElement("{" + xNs.NamespaceName + "}entry",
                                                            new XAttribute("key", "TemplateType"),
                                                            new XElement("{" + xNs.NamespaceName + "}value", "xml")
                                                        ),

                                                        new XElement("{" + xNs.NamespaceName + "}entry",
                                                            new XAttribute("key", "PreviewTemplateFileName"),
                                                            new XElement("{" + xNs.NamespaceName + "}value", "DuplicatedReceipt.vm")
                                                        ),

                                                        new XElement("{" + xNs.NamespaceName + "}entry",
                                                            new XAttribute("key", "Preview"),
                                                            new XElement("{" + xNs.NamespaceName + "}value", "true")
                                                        ),

                                                        new XElement("{" + xNs.NamespaceName + "}entry",
                                                            new XAttribute("key", "NumberOfCopies"),
                                                            new XElement("{" + xNs.NamespaceName + "}value", "1")
                                                        ),

                                                        new XElement("{" + xNs.NamespaceName + "}entry",
                                                            new XAttribute("key", "AddContext"),
                                                            new XElement("{" + xNs.NamespaceName + "}value", "HighContext")
                                                        )
                                                   )
                                           );

                    var query = from obj in root.Elements()
                            where (string)obj.Attribute("name") == "TestFiscalPrinterDevice"
                            select obj;

                    Console.Write("  |- Add entry DuplicatedReceipt Template on TestFiscalPrinter ...");
                    if (query.Count() == 1)
                    {
                        var queryChild = from obj in query.ElementAt(0).Elements()
                                         where (string)obj.Attribute("name") == "DocumentTypeTemplateMap"
                                select obj;

                        if (queryChild.Count() == 1)
                        {
                            var queryChild2 = from obj in queryChild.ElementAt(0).Elements().ElementAt(0).Elements()
                                              where (string)obj.Attribute("key") == "DuplicatedReceipt"
                                              select obj;

                            if (queryChild2.Count() == 0)
                            {
                                queryChild.ElementAt(0).Elements().ElementAt(0).Add(newEntryOnTestFiscalPrinter);

                                Log.WriteLog("Add entry DuplicatedReceipt Template on TestFiscalPrinter - OK");
                                Console.Write(" DONE" + Environment.NewLine);

                                isUpdateRequire = true;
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
                        Console.Write(" NO TestFiscalPrinterDevice WAS FOUND" + Environment.NewLine);
                    }

                    if (isUpdateRequire)
                    {
                        root.Save(configDirectoryPath + configFileName);
                    }
                }
                


                // ---------------------------
                configDirectoryPath = basePath;

                configFileName = "devices.config";

                isUpdateRequire = false;
                if (File.Exists(configDirectoryPath + configFileName))
                {
                    Console.WriteLine("");
                    Console.WriteLine(" [+] Aggiorno devices.config");

                    BackUpConfiguration(configDirectoryPath, @"1.0.3.21", configFileName);

                    XDocument doc = XDocument.Load(configDirectoryPath + configFileName);

                    XElement root = XElement.Parse(doc.ToString());

                    XNamespace xNs = root.GetDefaultNamespace();

                    XElement newEntryOnTestFiscalPrinter = new XElement("{" + xNs.NamespaceName + "}entry",
                                            new XAttribute("key", "DuplicatedReceipt"),
                                                new XElement("{" + xNs.NamespaceName + "}dictionary",
                                                   new XAttribute("key-type", "string"),
                                                   new XAttribute("value-type", "string"),
                                                        new XElement("{" + xNs.NamespaceName + "}entry",
                                                            new XAttribute("key", "TemplateFileName"),
                                                            new XElement("{" + xNs.NamespaceName + "}value", "DuplicatedReceipt.vm")
                                                        ),

                                                        new XElement("{" + xNs.NamespaceName + "}entry",
                                                            new XAttribute("key", "TemplateType"),
                                                            new XElement("{" + xNs.NamespaceName + "}value", "xml")
                                                        ),

                                                        new XElement("{" + xNs.NamespaceName + "}entry",
                                                            new XAttribute("key", "PreviewTemplateFileName"),
                                                            new XElement("{" + xNs.NamespaceName + "}value", "DuplicatedReceipt.vm")
                                                        ),

                                                        new XElement("{" + xNs.NamespaceName + "}entry",
                                                            new XAttribute("key", "Preview"),
                                                            new XElement("{" + xNs.NamespaceName + "}value", "true")
                                                        ),

                                                        new XElement("{" + xNs.NamespaceName + "}entry",
                                                            new XAttribute("key", "NumberOfCopies"),
                                                            new XElement("{" + xNs.NamespaceName + "}value", "1")
                                                        ),

                                                        new XElement("{" + xNs.NamespaceName + "}entry",
                                                            new XAttribute("key", "AddContext"),
                                                            new XElement("{" + xNs.NamespaceName + "}value", "HighContext")
                                                        )
                                                   )
                                           );

                    var query = from obj in root.Elements()
                                where (string)obj.Attribute("name") == "TestFiscalPrinterDevice"
                                select obj;

                    Console.Write("  |- Add entry DuplicatedReceipt Template on TestFiscalPrinter ...");
                    if (query.Count() == 1)
                    {
                        var queryChild = from obj in query.ElementAt(0).Elements()
                                         where (string)obj.Attribute("name") == "DocumentTypeTemplateMap"
                                         select obj;

                        if (queryChild.Count() == 1)
                        {
                            var queryChild2 = from obj in queryChild.ElementAt(0).Elements().ElementAt(0).Elements()
                                              where (string)obj.Attribute("key") == "DuplicatedReceipt"
                                              select obj;

                            if (queryChild2.Count() == 0)
                            {
                                queryChild.ElementAt(0).Elements().ElementAt(0).Add(newEntryOnTestFiscalPrinter);

                                Log.WriteLog("Add entry DuplicatedReceipt Template on TestFiscalPrinter - OK");
                                Console.Write(" DONE" + Environment.NewLine);

                                isUpdateRequire = true;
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
                        Console.Write(" NO TestFiscalPrinterDevice WAS FOUND" + Environment.NewLine);
                    }

                    if (isUpdateRequire)
                    {
                        root.Save(configDirectoryPath + configFileName);
                    }
                }
            }
            catch (Exception exc)
            {
                Log.WriteLog(exc);
                throw exc;
            }
        }

        public void UpdateConfigurationFiles_1_0_1_0_to_1_0_1_1()
        {
            try
            {
                Console.WriteLine("UpdateConfigurationFiles_1_0_1_0_to_1_0_1_1");
                Log.WriteLog("UpdateConfigurationFiles_1_0_1_0_to_1_0_1_1");
            }
            catch (Exception exc)
            {
                Log.WriteLog(exc);
                throw exc;
            }
        }

        private void BackUpConfiguration(string currentPath, string previousVersion, string FilePath)
        {
            if (!currentPath.EndsWith(@"\") && !currentPath.EndsWith("/"))
            {
                currentPath = currentPath + @"\";
            }

            string basePath = @currentPath;
            string backUpPath = @currentPath + @"_backup\" + previousVersion;

            // Ex. D:\SVILUPPO\1.0.3.21\Framework\Client.WinForm\Configurations\clientConfiguration.config
            string fileCfg = basePath + FilePath;

            // Ex. D:\SVILUPPO\1.0.3.21\Framework\Client.WinForm\Configurations\_backup\1.0.1.0\clientConfiguration.config
            string fileBak = backUpPath + @"\" + FilePath;

            if (File.Exists(fileCfg))
            {
                if (!Directory.Exists(Directory.GetParent(fileBak).FullName))
                {
                    Directory.CreateDirectory(Directory.GetParent(fileBak).FullName);
                }

                if (!File.Exists(fileBak))
                {
                    File.Copy(fileCfg, fileBak, false);

                    Log.WriteLog(string.Format("Backup {0} in {1}", fileCfg, fileBak));
                    Console.WriteLine(string.Format("  |- Backup {0} in {1}", fileCfg, fileBak));
                }
            }

            // Make sure the file is read/write
            FileInfo fileInfo = new FileInfo(fileCfg);
            if (fileInfo.IsReadOnly)
            {
                fileInfo.IsReadOnly = false;
            }
        }
    }
}
