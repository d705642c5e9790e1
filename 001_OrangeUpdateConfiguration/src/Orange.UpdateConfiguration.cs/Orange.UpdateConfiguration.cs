using System;
using System.Linq;

using System.Configuration;

using System.IO;

using System.Reflection;

using System.Xml.Linq;
using System.Xml.XPath;


namespace Orange.UpdateConfiguration
{
    public partial class ConfigController
    {

        public void UpdateConfigurationFiles_1_2_0_21_to_1_2_0_23()
        {
            try
            {
                // CARICO NEL CODICE LE CONFIGURAZIONI


                Console.WriteLine("UpdateConfigurationFiles_1_2_0_21_to_1_2_0_23()");
                Log.WriteLog("UpdateConfigurationFiles_1_2_0_21_to_1_2_0_23()");


                
                string pathFile = Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().Location) + "\\";

                pathFile = Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().Location) + "\\";

                string fileName = "clientConfiguration.config";

                bool saveFile = false;
                string StoreCode = "";
                string WorkstationCode = "";

                // ***************************************************
                // UPDATE FILE CONFIGURAZIONE CLIENTCONFIGURATION.CONFIG
                // versioneAttuale 1.2.0.21 --> versione 1.2.0.23 
                // FILE.....: clientConfiguration.config
                // SEZIONE..: appSettings
                // CHIAVE...: SelfReciptCodeRegex - modificare ^1700000\d{6}
                // CHIAVE...: TicketMealServiceType - aggiungere sezione e valore assegnato BuonoChiaro
                // ***************************************************


                pathFile = Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().Location) + "\\";

                fileName = "clientConfiguration.config";


                saveFile = false;

                if (File.Exists(pathFile + fileName))
                {

                    Console.WriteLine("");
                    Console.WriteLine(" [+] Aggiorno clientConfiguration.config");

                    BackUpConfiguration(pathFile, "1.2.0.21", fileName);

                    XDocument XMLfile = XDocument.Load(pathFile + fileName); // Read the XML document

                    XElement XMLfileDocument = XElement.Parse(XMLfile.ToString()); // eventuale servono perche' anche il file app.config potrebbe avere un namespace
                    XNamespace ns = XMLfileDocument.GetDefaultNamespace();


                    // ***************************************************
                    // SelfReciptCodeRegex
                    // ***************************************************

                    XElement keySelfReciptCodeRegex = new XElement("add",
                        new XAttribute("key", "SelfReciptCodeRegex"),
                        new XAttribute("value", @"^1700000\d{6}")
                        );

                    var SelfReciptCodeRegex = from obj in XMLfileDocument.Elements()
                                              where (string)obj.Attribute("key") == "SelfReciptCodeRegex"
                                              select obj;

                    Console.Write("  |- Add/Modify key SelfReciptCodeRegex ...");

                    if (SelfReciptCodeRegex.Count() == 0)
                    {

                        XElement key_ScaleReciptCodeRegex = null;
                        foreach (var obj in XMLfileDocument.Elements())
                        {

                            if ((string)obj.Attribute("key") == "ScaleReciptCodeRegex")
                            {
                                key_ScaleReciptCodeRegex = obj;
                                break;
                            }

                        }

                        if (key_ScaleReciptCodeRegex != null)
                        {
                            key_ScaleReciptCodeRegex.AddAfterSelf(keySelfReciptCodeRegex);
                        }
                        else
                        {
                            XMLfileDocument.Add(keySelfReciptCodeRegex);
                        }

                        Log.WriteLog("Add key SelfReciptCodeRegex - OK");
                        Console.Write(" DONE" + Environment.NewLine);
                        saveFile = true;

                    }
                    else
                    {
                        //si presuppone che essendo un dizionario (chiave-valore) ci sia un solo item quindi accede alla proprieta value e la cambio
                        bool objChanged = false;
                        foreach (var attr in SelfReciptCodeRegex.Attributes())
                        {


                            if (attr.Name == "value" && attr.Value != (@"^1700000\d{6}"))
                            {
                                objChanged = true;

                                attr.Value = @"^1700000\d{6}";

                                Log.WriteLog("Modify key SelfReciptCodeRegex - OK");
                                Console.Write(" DONE" + Environment.NewLine);
                                saveFile = true;
                                break;
                            }

                        }

                        if (!objChanged)
                        {
                            Console.Write(" NO CHANGE REQUIRED" + Environment.NewLine);
                        }


                    }
                    // ***************************************************
                    // TicketMealServiceType
                    // ***************************************************

                    XElement keyTicketMealServiceType = new XElement("add",
                        new XAttribute("key", "TicketMealServiceType"),
                        new XAttribute("value", "BuonoChiaro")
                        );

                    var keyTicketMealService = from obj in XMLfileDocument.Elements()
                                               where (string)obj.Attribute("key") == "TicketMealServiceType"
                                               select obj;

                    Console.Write("  |- Control key TicketMealServiceType ...");

                    if (keyTicketMealService.Count() == 0)
                    {


                        XMLfileDocument.Add(keyTicketMealServiceType);

                        Log.WriteLog("Add key TicketMealServiceType - OK");

                        Console.Write(" DONE" + Environment.NewLine);
                        saveFile = true;

                    }
                    else
                    {


                        // in questo caso si forza la sostituzione della chiave
                        keyTicketMealService.ElementAt(0).ReplaceWith(keyTicketMealServiceType);

                        Console.Write("Modify key TicketMealServiceType - OK" + Environment.NewLine);
                        Console.Write(" DONE" + Environment.NewLine);
                        saveFile = true;

                    }


                    if (saveFile)
                    {
                        XMLfileDocument.Save(pathFile + fileName);
                    }


                    // PER IL BUONOPASTO VIENE UTILIZZATO IL WORKSTATION CODE E LO STORECODE DA CLIENT-LEVEL - MODALITA' OFFLINE
                    // CARICO NELLA VARIABILE STORECODE LO STORECODE DA SETTINGS
                    var StoreCodeKey = from obj in XMLfileDocument.Elements()
                                       where (string)obj.Attribute("key") == "StoreCode"
                                       select obj;

                    //si presuppone che essendo un dizionario (chiave-valore) ci sia un solo item quindi accede alla proprieta value
                    if (StoreCodeKey.Count() == 1)
                    {
                        foreach (var attr in StoreCodeKey.Attributes())
                        {


                            if (attr.Name == "value")
                            {
                                StoreCode = attr.Value;

                                Log.WriteLog("STORECODE = " + StoreCode);

                                Console.Write(" DONE" + Environment.NewLine);

                                break;
                            }

                        }
                    }


                    // CARICO NELLA VARIABILE WORKSTATIONCODE  DA SETTINGS
                    var WorkstationCodeKey = from obj in XMLfileDocument.Elements()
                                             where (string)obj.Attribute("key") == "WorkstationCode"
                                             select obj;

                    //si presuppone che essendo un dizionario (chiave-valore) ci sia un solo item quindi accede alla proprieta value
                    if (WorkstationCodeKey.Count() == 1)
                    {
                        foreach (var attr in WorkstationCodeKey.Attributes())
                        {


                            if (attr.Name == "value")
                            {
                                WorkstationCode = attr.Value;

                                Log.WriteLog("WORKSTATIONCODE = " + WorkstationCode);

                                Console.Write(" DONE" + Environment.NewLine);

                                break;
                            }

                        }
                    }
                }



                // ***************************************************
                // UPDATE FILE CONFIGURAZIONE ENGINE.CONFIG
                // versioneAttuale 1.2.0.21 --> versione 1.2.0.23 - BUONOCHIARO
                // FILE.....: engine.config
                // SEZIONE..: DocumentController
                // CHIAVE...: BuonoChiaro
                //
                // FILE.....: engine.config
                // SEZIONE..: DocumentController
                // CHIAVE...: TicketMealValidatorMap - BuonoChiaro - PE
                // ***************************************************

                pathFile = Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().Location) + "\\";

                fileName = "engine.config";


                saveFile = false;

                if (File.Exists(pathFile + fileName))
                {

                    Console.WriteLine("");
                    Console.WriteLine(" [+] Aggiorno BuonoChiaro in engine.config");

                    BackUpConfiguration(pathFile, "1.2.0.21", fileName);

                    XDocument XMLfile = XDocument.Load(pathFile + fileName); // Read the XML document

                    XElement XMLfileDocument = XElement.Parse(XMLfile.ToString()); // eventuale servono perche' anche il file app.config potrebbe avere un namespace
                    XNamespace ns = XMLfileDocument.GetDefaultNamespace();
                    // ***************************************************
                    // BuonoChiaro
                    // ***************************************************

                    XElement objBuonoChiaroEmitter = new XElement(ns + "entry",
                        new XAttribute("key", "BuonoChiaro"),
                        new XAttribute("value-ref", "TM.BuonoChiaro")
                        );

                    var documentController = from obj in XMLfileDocument.Elements()
                                            where (string)obj.Attribute("name") == "DocumentController"
                                            select obj;

                    Console.Write("  |- Add object TM BuonoChiaro ...");

                    if (documentController.Count() == 1)
                    {

                        {
                            var objEmitterMap = from obj in documentController.ElementAt(0).Elements()
                                                where (string)obj.Attribute("name") == "RequesterMap"
                                                select obj;

                            if (objEmitterMap.Count() == 1)
                            {
                                var objBuonoChiaroStandardEmitter = from obj in objEmitterMap.ElementAt(0).Elements().ElementAt(0).Elements()
                                                                    where (string)obj.Attribute("key") == "BuonoChiaro"
                                                                    select obj;

                                if (objBuonoChiaroStandardEmitter.Count() == 0)
                                {
                                    objEmitterMap.ElementAt(0).Elements().ElementAt(0).Add(objBuonoChiaroEmitter);

                                    Log.WriteLog("Add entry BuonoChiaro - OK");

                                    Console.Write(" DONE" + Environment.NewLine);
                                    saveFile = true;
                                }
                                else
                                {
                                    Console.Write(" NO CHANGE REQUIRED" + Environment.NewLine);
                                }

                            }
                            else
                            {
                                Console.Write(" NO DocumentTypeEmitterMap WAS FOUND" + Environment.NewLine);
                            }
                        }

                    }
                    else
                    {
                        Console.Write(" NO DocumentController WAS FOUND" + Environment.NewLine);
                    }

                    string objNewList = @"
    <property name=""TicketMealValidatorMap"">
      <dictionary key-type=""String"" value-type=""Orange.Core.Engine.IValidatorRequester, Orange.Core"">        
        <entry key=""BuonoChiaro"" value-ref=""TM.BuonoChiaro""/>
      </dictionary>
    </property>
";
                    XElement objNewListXML = XElement.Parse(objNewList);

                    foreach (XElement el in objNewListXML.DescendantsAndSelf())
                    { el.Name = ns + el.Name.LocalName; }


                    string objNewItem = @"
        <entry key=""BuonoChiaro"" value-ref=""TM.BuonoChiaro""/>
";
                    XElement objNewItemXML = XElement.Parse(objNewItem);

                    foreach (XElement el in objNewItemXML.DescendantsAndSelf())
                    { el.Name = ns + el.Name.LocalName; }


                    var documentControllerList = from obj in XMLfileDocument.Elements()
                                                 where (string)obj.Attribute("name") == "DocumentController"
                                                 select obj;

                    Console.Write("  |- Add property TicketMealValidatorMap ...");

                    if (documentControllerList.Count() == 1)
                    {

                        var listTicketMealValidatorMap = from obj in documentControllerList.ElementAt(0).Elements()
                                                         where (string)obj.Attribute("name") == "TicketMealValidatorMap"
                                                         select obj;
                        if (listTicketMealValidatorMap.Count() == 0)
                        {
                            documentControllerList.ElementAt(0).Add(objNewListXML);

                            Log.WriteLog("Add entry TicketMealValidatorMap - OK");
                            Console.Write(" DONE" + Environment.NewLine);
                            saveFile = true;


                        }
                        else
                        {

                            var objBuonoChiaroListStandard = from obj in listTicketMealValidatorMap.ElementAt(0).Elements().ElementAt(0).Elements()
                                                             where (string)obj.Attribute("key") == "BuonoChiaro"
                                                             select obj;

                            if (objBuonoChiaroListStandard.Count() == 0)
                            {
                                listTicketMealValidatorMap.ElementAt(0).Elements().ElementAt(0).Add(objNewItemXML);

                                Log.WriteLog("Add entry BC Only - OK");
                                Console.Write(" DONE" + Environment.NewLine);
                                saveFile = true;


                            }
                            else
                            {
                                Console.Write(" NO CHANGE REQUIRED" + Environment.NewLine);

                            }

                        }


                    }
                    else
                    {
                        Console.Write(" NO DocumentController WAS FOUND !!!" + Environment.NewLine);
                    }
                    // ***************************************************
                    // TM.BuonoChiaro
                    // ***************************************************


                    string TillNumber = string.Empty;

                    string XMLtemplate = @"
<object name=""TM.BuonoChiaro"" type=""Orange.Base.Engine.Documents.Requester.BuonoChiaroRequester, Orange.Base.Engine.Documents.Requester.BuonoChiaro"">
    <property name=""LocalIpAddress"" value=""172.16.143.177"" />
    <property name=""ListeningServicePortNumber"" value=""4444"" />
    <property name=""IpAddress"" value=""https://203.0.113.10:11193/DBPosHandler"" />
    <property name=""PortNumber"" value=""11193"" />
    <property name=""TimeOut"" value=""7000"" />
    <property name=""IdentificationCode"" value=""BP1"" />
    <property name=""CorporateCode"" value=""$$$$"" />
    <!--Es.: StoreCode + WorkstationCode + Codice operatore (aggiunto a run-time) 
        ATTENZIONE!!! Questo valore non deve superare i 10 caratteri -->
    <property name=""TillNumber"" value=""^^^^"" />
    <property name=""PinCorporateCode"" value=""PIN_PLACEHOLDER"" />
    <property name=""TransactionCode"" value=""TLV"" />
    <property name=""OpenOperationType"" value=""APERTURASCONTRINO"" />
    <property name=""ValidationOperationType"" value=""VALIDAZIONE"" />
    <property name=""VoidOperationType"" value=""STORNO"" />
    <property name=""CloseOperationType"" value=""CHIUSURASCONTRINO"" />
    <property name=""PaymentMap"">
      <dictionary key-type=""string"" value-type=""string"">
        <entry key=""001"" value=""TTicketRestaurant"" />
        <entry key=""002"" value=""TDay"" />
        <entry key=""003"" value=""TSodexhoPass"" />
        <entry key=""004"" value=""TPellegriniCard"" />
      </dictionary>
    </property>
    <property name=""PaymentTypeCode"" value=""4"" />
  </object>
";

                    Log.WriteLog("to replace string TILLNUMBER : " + StoreCode + " -  " + WorkstationCode);

                    if (StoreCode.Length < 4)
                    {
                        StoreCode = StoreCode.PadLeft(4, '0');
                    }
                    if (StoreCode.Length > 4)
                    {
                        StoreCode = StoreCode.Substring(StoreCode.Length - 4, 4);
                    }

                    if (StoreCode.Length > 2)
                    {

                        TillNumber = "04640000" + StoreCode.Substring(StoreCode.Length - 2, 2);

                    }


                    if (WorkstationCode.Length < 3)
                    {
                        WorkstationCode = WorkstationCode.PadLeft(3, '0');
                    }
                    if (WorkstationCode.Length > 3)
                    {
                        WorkstationCode = WorkstationCode.Substring(WorkstationCode.Length - 3, 3);
                    }

                    XMLtemplate = XMLtemplate.Replace("^^^^", StoreCode + WorkstationCode);
                    XMLtemplate = XMLtemplate.Replace("$$$$", TillNumber);

                    Log.WriteLog("replaced string TILLNUMBER : " + StoreCode + WorkstationCode);
                    Log.WriteLog("replaced string CORPORATECODE : " + TillNumber);

                    XElement serviceConfigurationNew = XElement.Parse(XMLtemplate);

                    foreach (XElement el in serviceConfigurationNew.DescendantsAndSelf())
                    { el.Name = ns + el.Name.LocalName; }


                    var rootBuonoChiaro = from obj in XMLfileDocument.Elements()
                                          where (string)obj.Attribute("name") == "TM.BuonoChiaro"
                                          select obj;

                    Console.Write("  |- Add object TM.BuonoChiaro ...");

                    if (rootBuonoChiaro.Count() == 0)
                    {
                        XMLfileDocument.Add(serviceConfigurationNew);

                        Log.WriteLog("Add object TM.BuonoChiaro - OK");
                        Console.Write(" DONE" + Environment.NewLine);
                        saveFile = true;
                    }
                    else
                    {
                        {
                            Console.Write(" NO DocumentController WAS FOUND !!!" + Environment.NewLine);
                        }

                    }





                    // ***************************************************
                    // SelfReceipt
                    // ***************************************************

                    XElement objSelfReceiptEmitter = new XElement(ns + "entry",
                        new XAttribute("key", "SelfReceipt"),
                        new XAttribute("value-ref", "SelfReceipt")
                        );

                    Console.Write("  |- Add object SelfReceipt ...");

                    if (documentController.Count() == 1)
                    {

                        {


                            var objEmitterMap = from obj in documentController.ElementAt(0).Elements()
                                                where (string)obj.Attribute("name") == "RequesterMap"
                                                select obj;

                            if (objEmitterMap.Count() == 1)
                            {


                                var objSelfReceiptStandardEmitter = from obj in objEmitterMap.ElementAt(0).Elements().ElementAt(0).Elements()
                                                                    where (string)obj.Attribute("key") == "SelfReceipt"
                                                                    select obj;

                                if (objSelfReceiptStandardEmitter.Count() == 0)
                                {
                                    objEmitterMap.ElementAt(0).Elements().ElementAt(0).Add(objSelfReceiptEmitter);

                                    Log.WriteLog("Add entry SelfReceipt - OK");

                                    Console.Write(" DONE" + Environment.NewLine);
                                    saveFile = true;
                                }
                                else
                                {
                                    Console.Write(" NO CHANGE REQUIRED" + Environment.NewLine);
                                }

                            }
                            else
                            {
                                Console.Write(" NO DocumentTypeEmitterMap WAS FOUND" + Environment.NewLine);
                            }
                        }

                    }
                    else
                    {
                        Console.Write(" NO DocumentController WAS FOUND" + Environment.NewLine);
                    }


                    string objTMSelfReceipt = @"
  <object name =""SelfReceipt"" type=""Orange.Base.Engine.Documents.Requester.SelfReceiptRequester, Orange.Base.Engine"">
    <constructor-arg name=""selfReceiptDAO"" ref=""WSScaleReceiptDAO""/>
    <constructor-arg name=""itemService"" ref=""ItemService""/>
    <property name=""UpdatePrice"" value=""false""/>
    <property name=""IgnoreDetailPromotion"" value=""false""/>
  </object>

    ";

                    XElement objTMSelfReceiptXML = XElement.Load(new StringReader(objTMSelfReceipt));

                    foreach (XElement el in objTMSelfReceiptXML.DescendantsAndSelf())
                    { el.Name = ns + el.Name.LocalName; }


                    var rootSelfReceipt = from obj in XMLfileDocument.Elements()
                                          where (string)obj.Attribute("name") == "SelfReceipt"
                                          select obj;

                    Console.Write("  |- Add object SelfReceipt ...");

                    if (rootSelfReceipt.Count() == 0)
                    {
                        XElement objTMSelfReceipt_ = null;
                        foreach (var obj in XMLfileDocument.Elements())
                        {

                            if ((string)obj.Attribute("name") == "SelfReceipt")
                            {
                                objTMSelfReceipt_ = obj;
                                break;
                            }

                        }

                        if (objTMSelfReceipt_ != null)
                        {
                            objTMSelfReceipt_.AddAfterSelf(objTMSelfReceiptXML);
                        }
                        else
                        {
                            XMLfileDocument.Add(objTMSelfReceiptXML);
                        }

                        Log.WriteLog("Add object SelfReceipt - OK");
                        Console.Write(" DONE" + Environment.NewLine);
                        saveFile = true;
                    }
                    else
                    {
                        Console.Write(" NO CHANGE REQUIRED" + Environment.NewLine);
                    }





                    if (saveFile)
                    {
                        XMLfileDocument.Save(pathFile + fileName);
                    }

                }

                // ***************************************************
                // UPDATE FILE CONFIGURAZIONE SERVICES.CONFIG
                // versioneAttuale 1.2.0.21 --> versione 1.2.0.23 
                // FILE.....: Services.config
                // SEZIONE..: ScaleReceiptConnection-Configuration
                // CHIAVE...: ScaleReceiptConnection - WSScaleReceiptDAO - PE
                // chiave...: ScaleReceiptConnection e WSScaleReceiptDAO - CHECK / ADD DONE
                // ***************************************************

                pathFile = Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().Location) + "\\";

                fileName = "services.config";


                saveFile = false;

                if (File.Exists(pathFile + fileName))
                {

                    Console.WriteLine("");
                    Console.WriteLine(" [+] Aggiorno services.config");

                    BackUpConfiguration(pathFile, "1.2.0.21", fileName);

                    XDocument XMLfile = XDocument.Load(pathFile + fileName); // Read the XML document

                    XElement XMLfileDocument = XElement.Parse(XMLfile.ToString()); // eventuale servono perche' anche il file app.config potrebbe avere un namespace
                    XNamespace ns = XMLfileDocument.GetDefaultNamespace();

                    // ***************************************************
                    // WSScaleReceiptDAO
                    // ***************************************************


                    string objWSScaleReceipt = @"
  <object name=""WSScaleReceiptDAO"" type=""Orange.Base.Engine.DAO.WSScaleReceiptDAO, Orange.Base.Engine.DAO"">
    <property name=""ConnectionObject"" ref=""ScaleReceiptConnection"" />
  </object>

    ";

                    XElement objWSScaleReceiptXML = XElement.Load(new StringReader(objWSScaleReceipt));

                    foreach (XElement el in objWSScaleReceiptXML.DescendantsAndSelf())
                    { el.Name = ns + el.Name.LocalName; }


                    var rootWSScaleReceiptDAO = from obj in XMLfileDocument.Elements()
                                                where (string)obj.Attribute("name") == "WSScaleReceiptDAO"
                                                select obj;

                    Console.Write("  |- Add object WSScaleReceiptDAO ...");

                    if (rootWSScaleReceiptDAO.Count() == 0)
                    {
                        XElement objWSScaleReceiptStandard = null;
                        foreach (var obj in XMLfileDocument.Elements())
                        {

                            if ((string)obj.Attribute("name") == "WSScaleReceiptDAO")
                            {
                                objWSScaleReceiptStandard = obj;
                                break;
                            }

                        }

                        if (objWSScaleReceiptStandard != null)
                        {
                            objWSScaleReceiptStandard.AddAfterSelf(objWSScaleReceiptXML);
                        }
                        else
                        {
                            XMLfileDocument.Add(objWSScaleReceiptXML);
                        }

                        Log.WriteLog("Add object WSScaleReceiptDAO - OK");
                        Console.Write(" DONE" + Environment.NewLine);
                        saveFile = true;
                    }
                    else
                    {
                        Console.Write(" NO CHANGE REQUIRED" + Environment.NewLine);
                    }

                    // ***************************************************
                    // ScaleReceiptConnection
                    // ***************************************************


                    string objScaleReceiptConnection = @"
  <object name=""ScaleReceiptConnection"" type=""Orange.Core.Engine.Factories.WebServiceClientFactory, Orange.Core"">
    <property name=""ServiceUri"" value=""http://#{ServerAddress}/ScaleGateway.Services/ScaleGateway.asmx""/>
    <property name=""ServiceInterface"" value=""BaseScaleGateway.Interface.IWSScaleGateway, BaseScaleGateway""/>
    <property name=""WebServicesInitializer"" ref=""WebServicesInitializer"" />
    <property name=""Timeout"" value=""20000"" />
  </object>


    ";

                    XElement objScaleReceiptConnectionXML = XElement.Load(new StringReader(objScaleReceiptConnection));

                    foreach (XElement el in objScaleReceiptConnectionXML.DescendantsAndSelf())
                    { el.Name = ns + el.Name.LocalName; }


                    var ScaleReceiptConnectionRoot = from obj in XMLfileDocument.Elements()
                                                     where (string)obj.Attribute("name") == "ScaleReceiptConnection"
                                                     select obj;

                    Console.Write("  |- Add object ScaleReceiptConnection ...");

                    if (ScaleReceiptConnectionRoot.Count() == 0)
                    {
                        XElement objScaleReceiptConnectionStandard = null;
                        foreach (var obj in XMLfileDocument.Elements())
                        {

                            if ((string)obj.Attribute("name") == "ScaleReceiptConnection")
                            {
                                objScaleReceiptConnectionStandard = obj;
                                break;
                            }

                        }

                        if (objScaleReceiptConnectionStandard != null)
                        {
                            objScaleReceiptConnectionStandard.AddAfterSelf(objScaleReceiptConnectionXML);
                        }
                        else
                        {
                            XMLfileDocument.Add(objScaleReceiptConnectionXML);
                        }

                        Log.WriteLog("Add object ScaleReceiptConnection - OK");
                        Console.Write(" DONE" + Environment.NewLine);
                        saveFile = true;
                    }
                    else
                    {
                        Console.Write(" NO CHANGE REQUIRED" + Environment.NewLine);
                    }


                    if (saveFile)
                    {
                        XMLfileDocument.Save(pathFile + fileName);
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
