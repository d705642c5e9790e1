using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Xml.Linq;
using System.IO;

namespace Orange.UpdateConfiguration {
    public partial class ConfigController {

        

        #region hide UpdateConfigurationFiles_1_2_0_18_to_1_2_0_19
        public void UpdateConfigurationFiles_1_2_0_18_to_1_2_0_19() {
            try {
                Console.WriteLine("UpdateConfigurationFiles_1_2_0_18_to_1_2_0_19()");
                Log.WriteLog("UpdateConfigurationFiles_1_2_0_18_to_1_2_0_19()");
                string pathExec = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location) + "\\";
                #region clientConfiguration.config
                string folder = pathExec;
                string configName = "clientConfiguration.config";
                bool updated = false;
                folder = pathExec;
                configName = "clientConfiguration.config";
                updated = false;
                if (File.Exists(folder + configName)) {

                    Console.WriteLine("");
                    Console.WriteLine(" [+] Aggiorno " + configName);

                    BackUpConfiguration(folder, "1.2.0.18", configName);

                    XDocument xDocument = XDocument.Load(folder + configName);

                    XElement xElement = XElement.Parse(xDocument.ToString());

                    XNamespace ns = xElement.GetDefaultNamespace();

                    #region SelfReciptCodeRegex di clientConfiguration.config
                    XElement addScale = new XElement("add",
                        new XAttribute("key", "SelfReciptCodeRegex"),
                        new XAttribute("value", "^129\\d{10}"));

                    IEnumerable<XElement> addKeySelfScale = from obj in xElement.Elements()
                                                            where (string)obj.Attribute("key") == "SelfReciptCodeRegex"
                                                            select obj;

                    Console.Write("  |- Add/Modify key SelfReciptCodeRegex ...");
                    if (addKeySelfScale.Count() == 0) {

                        XElement last = null;
                        foreach (XElement item in xElement.Elements()) {
                            if ((string)item.Attribute("key") == "ScaleReciptCodeRegex") {
                                last = item;
                                break;
                            }
                        }

                        if (last != null) {
                            last.AddAfterSelf(addScale);
                        } else {
                            xElement.Add(addScale);
                        }
                        Log.WriteLog("Add key SelfReciptCodeRegex - OK");
                        Console.Write(" DONE" + Environment.NewLine);
                        updated = true;
                    } else {
                        bool modify = false;
                        foreach (XAttribute attribute in addKeySelfScale.Attributes()) {
                            if (attribute.Name == "value" && attribute.Value != "^129\\d{10}") {
                                modify = true;
                                attribute.Value = "^129\\d{10}";
                                Log.WriteLog("Modify key SelfReciptCodeRegex - OK");
                                Console.Write(" DONE" + Environment.NewLine);
                                updated = true;
                                break;
                            }
                        }

                        if (!modify) {
                            Console.Write(" NO CHANGE REQUIRED" + Environment.NewLine);
                        }
                    }

                    if (updated) {
                        xElement.Save(folder + configName);
                    }
                }
                #endregion
                #endregion

                #region engine.config
                folder = pathExec;
                configName = "engine.config";
                updated = false;
                
                #region engine.config SelfReceipt per DocumentController
                if (File.Exists(folder + configName)) {

                    Console.WriteLine("");
                    Console.WriteLine(" [+] Aggiorno " + configName);

                    BackUpConfiguration(folder, "1.2.0.18", configName);

                    XDocument xDocument = XDocument.Load(folder + configName);

                    XElement xElement = XElement.Parse(xDocument.ToString());

                    XNamespace ns = xElement.GetDefaultNamespace();

                    XElement addDocumentController = new XElement(ns + "entry",
                        new XAttribute("key", "SelfReceipt"),
                        new XAttribute("value-ref", "SelfReceipt"));

                    IEnumerable<XElement> docEngine = from DocumentController in xElement.Elements()
                            where (string)DocumentController.Attribute("name") == "DocumentController"
                            select DocumentController;

                    Console.Write("  |- Add object SelfReceipt ...");
                    if (docEngine.Count() == 1) {
                        IEnumerable<XElement> requester = from x in docEngine.ElementAt(0).Elements()
                                where (string)x.Attribute("name") == "RequesterMap"
                                select x;
                        
                        if (requester.Count() == 1) {
                           IEnumerable<XElement> rqx = from x in requester.ElementAt(0).Elements().ElementAt(0).Elements()
                                   where (string)x.Attribute("key") == "SelfReceipt"
                                   select x;
                           
                            if (rqx.Count() == 0) {

                                requester.ElementAt(0).Elements().ElementAt(0).Add(addDocumentController);
                                Log.WriteLog("Add entry SelfReceipt - OK");
                                Console.Write(" DONE" + Environment.NewLine);
                                updated = true;
                            } else {
                                Console.Write(" NO CHANGE REQUIRED" + Environment.NewLine);
                            }
                        } else {
                            Console.Write(" NO DocumentTypeEmitterMap WAS FOUND" + Environment.NewLine);
                        }
                    } else {
                        Console.Write(" NO DocumentController WAS FOUND" + Environment.NewLine);
                    }
                    

                    //object SelfReceipt XML
                    //attenzione, non si puo eliminare il primo RETURN cosi come l'ultimo.
                    string aggiungi = @"
  <object name =""SelfReceipt"" type=""Orange.Base.Engine.Documents.Requester.SelfReceiptRequester, Orange.Base.Engine"">
    <constructor-arg name=""selfReceiptDAO"" ref=""WSScaleReceiptDAO""/>
    <constructor-arg name=""itemService"" ref=""ItemService""/>
    <property name=""UpdatePrice"" value=""false""/>
    <property name=""IgnoreDetailPromotion"" value=""false""/>
  </object>

    ";
                    XElement newObject = XElement.Load(new StringReader(aggiungi));
                    foreach (XElement item in newObject.DescendantsAndSelf()) {
                        item.Name = ns + item.Name.LocalName;
                    }
                    //object SelfReceipt XML

                    
                    IEnumerable<XElement> objSelfReceiptRequester = from x in xElement.Elements()
                            where (string)x.Attribute("name") == "SelfReceipt"
                            select x;

                    Console.Write("  |- Add object SelfReceipt ...");
                    if (objSelfReceiptRequester.Count() == 0) {

                        XElement last = null;
                        foreach (XElement item in xElement.Elements()) {
                            if ((string)item.Attribute("name") == "SelfReceipt") {
                                last = item;
                                break;
                            }
                        }

                        if (last != null) {
                            last.AddAfterSelf(newObject);
                        } else {
                            xElement.Add(newObject);
                        }
                        Log.WriteLog("Add object SelfReceipt - OK");
                        Console.Write(" DONE" + Environment.NewLine);
                        updated = true;
                    } else {
                        Console.Write(" NO CHANGE REQUIRED" + Environment.NewLine);
                    }

                    if (updated) {
                        xElement.Save(folder + configName);
                    }
                }
                #endregion
                #endregion

                #region services.config
                folder = pathExec;
                configName = "services.config";
                updated = false;
                #region services.config WSScaleReceiptDAO
                if (File.Exists(folder + configName)) {

                    Console.WriteLine("");
                    Console.WriteLine(" [+] Aggiorno " + configName);

                    BackUpConfiguration(folder, "1.2.0.18", configName);

                    XDocument xDocument = XDocument.Load(folder + configName);

                    XElement xElement = XElement.Parse(xDocument.ToString());

                    XNamespace ns = xElement.GetDefaultNamespace();

                    //services WSScaleReceiptDAO XML
                    string aggiungi = @"
  <object name=""WSScaleReceiptDAO"" type=""Orange.Base.Engine.DAO.WSScaleReceiptDAO, Orange.Base.Engine.DAO"">
    <property name=""ConnectionObject"" ref=""ScaleReceiptConnection"" />
  </object>

    ";
                    XElement newObject = XElement.Load(new StringReader(aggiungi));
                    foreach (XElement item in newObject.DescendantsAndSelf()) {
                        item.Name = ns + item.Name.LocalName;
                    }
                    //services WSScaleReceiptDAO XML
                    
                    IEnumerable<XElement> objSelfReceiptRequester = from x in xElement.Elements()
                            where (string)x.Attribute("name") == "WSScaleReceiptDAO"
                            select x;

                    Console.Write("  |- Add object WSScaleReceiptDAO ...");
                    if (objSelfReceiptRequester.Count() == 0) {

                        XElement last = null;
                        foreach (XElement item in xElement.Elements()) {
                            if ((string)item.Attribute("name") == "WSScaleReceiptDAO") {
                                last = item;
                                break;
                            }
                        }

                        if (last != null) {
                            last.AddAfterSelf(newObject);
                        } else {
                            xElement.Add(newObject);
                        }
                        Log.WriteLog("Add object WSScaleReceiptDAO - OK");
                        Console.Write(" DONE" + Environment.NewLine);
                        updated = true;
                    } else {
                        Console.Write(" NO CHANGE REQUIRED" + Environment.NewLine);
                    }
                    #endregion

                    #region services ScaleReceiptConnection
                    //object ScaleReceiptConnection XML
                    aggiungi = @"
  <object name=""ScaleReceiptConnection"" type=""Orange.Core.Engine.Factories.WebServiceClientFactory, Orange.Core"">
    <property name=""ServiceUri"" value=""http://#{ServerAddress}/ScaleGateway.Services/ScaleGateway.asmx""/>
    <property name=""ServiceInterface"" value=""BaseScaleGateway.Interface.IWSScaleGateway, BaseScaleGateway""/>
    <property name=""WebServicesInitializer"" ref=""WebServicesInitializer"" />
    <property name=""Timeout"" value=""20000"" />
  </object>


    ";
                    newObject = XElement.Load(new StringReader(aggiungi));
                    foreach (XElement item in newObject.DescendantsAndSelf()) {
                        item.Name = ns + item.Name.LocalName;
                    }
                    //object ScaleReceiptConnection XML

                    
                    objSelfReceiptRequester = from x in xElement.Elements()
                                                  where (string)x.Attribute("name") == "ScaleReceiptConnection"
                                                  select x;

                    Console.Write("  |- Add object ScaleReceiptConnection ...");
                    if (objSelfReceiptRequester.Count() == 0) {

                        XElement last = null;
                        foreach (XElement item in xElement.Elements()) {
                            if ((string)item.Attribute("name") == "ScaleReceiptConnection") {
                                last = item;
                                break;
                            }
                        }

                        if (last != null) {
                            last.AddAfterSelf(newObject);
                        } else {
                            xElement.Add(newObject);
                        }
                        Log.WriteLog("Add object ScaleReceiptConnection - OK");
                        Console.Write(" DONE" + Environment.NewLine);
                        updated = true;
                    } else {
                        Console.Write(" NO CHANGE REQUIRED" + Environment.NewLine);
                    }
                    #endregion

                    if (updated) {
                        xElement.Save(folder + configName);
                    }
                }
                #endregion

            } catch (Exception ex) {
                Log.WriteLog(ex);
                throw ex;
            }
        }
        #endregion

    }
}
