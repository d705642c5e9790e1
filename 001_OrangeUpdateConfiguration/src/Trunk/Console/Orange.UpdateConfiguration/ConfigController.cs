using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Xml.Linq;
using System.Reflection;

namespace Orange.UpdateConfiguration
{
    public partial class ConfigController
    {
        public void UpdateConfigurationFiles_1_2_0_34_to_1_2_0_35()
        {
            try
            {
                Console.WriteLine("UpdateConfigurationFiles_1_2_0_34_to_1_2_0_35()");
                Log.WriteLog("UpdateConfigurationFiles_1_2_0_34_to_1_2_0_35()");
				
                string directory = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location) + "\\";
                string currentDir = directory;
	            string filename = "";

                bool update = false;
	
	            // ****************************************************************************
                // ****************************************************************************
                // ****************************************************************************
                // UPDATE gui\\skin.config
                currentDir = directory;
                filename = "GUI\\skin.config";
                update = false;

                if (File.Exists(currentDir + filename))
                {
                    Console.WriteLine("");
                    Console.WriteLine(" [+] Aggiorno GUI\\skin.config");

                    BackUpConfiguration(currentDir, "1.2.0.34", filename);

                    XDocument XmlDoc = XDocument.Load(currentDir + filename);
                    XElement root = XElement.Parse(XmlDoc.ToString());
                    XNamespace nms = root.GetDefaultNamespace();

                    string xmlString = @"
              <object type=""Orange.Base.Engine.GUI.Controls.LedState, Orange.Base.Engine"" singleton=""false"">
                <constructor-arg name=""activeImgPath"" value=""GUIRes\DisplayLight\MesDocumentInProgressRefund.png""/>
                <constructor-arg name=""exp"" value=""#StateDocument=='InProgress' and #StateDocumentHeaderType=='RTRefundReceipt'""/>
              </object>
";

                    XElement e = XElement.Load(new StringReader(xmlString));

                    foreach (var d in e.DescendantsAndSelf())
                    {
                        d.Name = nms + d.Name.LocalName;
                    }

                    Console.Write("  |- Add DocumentInProgressRefund LED ...");
                    var iccs = root.Elements().Where(obj => (string)obj.Attribute("name") == "FormDisplayDevice");
                    if (iccs.Count() == 1)
                    {
                        var ElementsIcc = iccs.ElementAt(0).Elements().Where(obj => (string)obj.Attribute("name") == "Leds");
                        if (ElementsIcc.Count() == 1)
                        {
                            XElement currentLedDocument = null;
                            foreach (XElement el in ElementsIcc.ElementAt(0).Elements().ElementAt(0).Elements())
                            {
                                var ElementsIccFound = el.Elements().Where(obj => (string)obj.Attribute("name") == "OffImagePath" && (string)obj.Attribute("value") == "GUIRes\\DisplayLight\\MesDocumentInProgressOFF.png");
                                if (ElementsIccFound.Count() == 1)
                                {
                                    currentLedDocument = el;
                                    break;
                                }
                            }

                            if (currentLedDocument != null)
                            {
                                //CONTROLLO SE VA AGGIUNTO O AGGIORNATO
                                var stateList = currentLedDocument.Elements().Where(obj => (string)obj.Attribute("name") == "StateList");
                                if (stateList.Count() == 1)
                                {
                                    XElement ledDocumentInProgressRefundFound = null;
                                    int indexDocumentInProgress = 0;
                                    foreach (XElement el in stateList.ElementAt(0).Elements().ElementAt(0).Elements())
                                    {
                                        var ledDocInProgRefund = el.Elements().Where(obj => (string)obj.Attribute("name") == "activeImgPath" && (string)obj.Attribute("value") == @"GUIRes\DisplayLight\MesDocumentInProgressRefund.png");
                                        if (ledDocInProgRefund.Count() == 1)
                                        {
                                            ledDocumentInProgressRefundFound = el;
                                            break;
                                        }
                                        indexDocumentInProgress++;
                                    }
                                    if (ledDocumentInProgressRefundFound == null)
                                    {
                                        //ADD
                                        XElement ledDocumentInProgressFound = null;
                                        int indexledDocumentInProgress = 0;
                                        foreach (XElement el in stateList.ElementAt(0).Elements().ElementAt(0).Elements())
                                        {
                                            var ledDocInProg = el.Elements().Where(obj => (string)obj.Attribute("name") == "activeImgPath" && (string)obj.Attribute("value") == @"GUIRes\DisplayLight\MesDocumentInProgressON.png");
                                            if (ledDocInProg.Count() == 1)
                                            {
                                                ledDocumentInProgressFound = el;
                                                break;
                                            }
                                            indexledDocumentInProgress++;
                                        }
                                        if (ledDocumentInProgressFound != null)
                                        {
                                            ledDocumentInProgressFound.AddBeforeSelf(e);
                                            Log.WriteLog("Add DocumentInProgressRefund LED before MesDocumentInProgressON - OK");
                                            Console.Write(" DONE" + Environment.NewLine);
                                            update = true;
                                        }
                                        else
                                        {
                                            stateList.ElementAt(0).Elements().ElementAt(0).Add(e);
                                            Log.WriteLog("Add DocumentInProgressRefund LED - OK");
                                            Console.Write(" DONE" + Environment.NewLine);
                                            update = true;
                                        }
                                    }
                                    else
                                    {
                                        //CHECK indexDocumentInProgress
                                        XElement ledDocumentInProgressFound = null;
                                        int indexledDocumentInProgress = 0;
                                        foreach (XElement el in stateList.ElementAt(0).Elements().ElementAt(0).Elements())
                                        {
                                            var ledDocInProg = el.Elements().Where(obj => (string)obj.Attribute("name") == "activeImgPath" && (string)obj.Attribute("value") == @"GUIRes\DisplayLight\MesDocumentInProgressON.png");
                                            if (ledDocInProg.Count() == 1)
                                            {
                                                ledDocumentInProgressFound = el;
                                                break;
                                            }
                                            indexledDocumentInProgress++;
                                        }
                                        if (ledDocumentInProgressFound != null && indexDocumentInProgress != indexledDocumentInProgress - 1)
                                        {
                                            ledDocumentInProgressRefundFound.Remove();
                                            Log.WriteLog("Remove old DocumentInProgressRefund LED - OK");
                                            ledDocumentInProgressFound.AddBeforeSelf(e);
                                            Log.WriteLog("Add DocumentInProgressRefund LED before MesDocumentInProgressON - OK");
                                            Console.Write(" UPDATE DONE" + Environment.NewLine);
                                            update = true;
                                        }
                                        else
                                        {
                                            Console.Write(" NO CHANGE REQUIRED" + Environment.NewLine);
                                        }
                                    }
                                }
                                else
                                {
                                    Console.Write(" NO StateList WAS FOUND" + Environment.NewLine);
                                }
                            }
                            else
                            {
                                Console.Write(" NO Led Document WAS FOUND" + Environment.NewLine);
                            }
                        }
                        else
                        {
                            Console.Write(" NO Leds WAS FOUND" + Environment.NewLine);
                        }
                    }
                    else
                    {
                        Console.Write(" NO FormDisplayDevice WAS FOUND" + Environment.NewLine);
                    }

                    if (update)
                    {
                        root.Save(currentDir + filename);
                    }
                }
	
	            // ****************************************************************************
                // ****************************************************************************
                // ****************************************************************************
                // UPDATE engine.config
                currentDir = directory;
	            filename = "engine.config";
                update = false;

                if (File.Exists(currentDir + filename))
                {
                    Console.WriteLine("");
                    Console.WriteLine(" [+] Aggiorno engine.config");

                    BackUpConfiguration(currentDir, "1.2.0.34", filename);

                    XDocument XmlDoc = XDocument.Load(currentDir + filename);
                    XElement root = XElement.Parse(XmlDoc.ToString());
                    XNamespace nms = root.GetDefaultNamespace();

                    string xmlString = @"
    <property name=""RefundValidatorMap"">
        <dictionary key-type=""String"" value-type=""Orange.Core.Engine.IValidatorRequester, Orange.Core"">
            <entry key=""RefundPayment"" value-ref=""RefundPaymentRequester""/>
        </dictionary>
    </property>";

                    XElement e = XElement.Parse(xmlString);
                    foreach (var d in e.DescendantsAndSelf())
                    {
                        d.Name = nms + d.Name.LocalName;
                    }
                    var dataProviders = root.Elements().Where(obj => (string)obj.Attribute("name") == "DocumentController");
                    Console.Write("  |- Add property RefundValidatorMap ...");
                    var dataProvidersList = dataProviders.ToList();
                    if (dataProvidersList.Count() == 1)
                    {
                        var elRv = dataProvidersList.ElementAt(0).Elements().Where(obj => (string)obj.Attribute("name") == "RefundValidatorMap");
                        if (!elRv.Any())
                        {
                            //ADD
                            dataProvidersList.ElementAt(0).Add(e);
                            Log.WriteLog("Add entry RefundValidatorMap - OK");
                            Console.Write(" DONE" + Environment.NewLine);

                            update = true;
                        }
                        else
                        {
                            Console.Write(" NO CHANGE REQUIRED" + Environment.NewLine);
                        }
                    }
                    else
                    {
                        Console.Write(" NO DocumentController WAS FOUND" + Environment.NewLine);
                    }

                    string xmlString2 = @"
<object name=""RefundPaymentRequester"" type=""Orange.Base.Engine.Documents.Requester.RefundPaymentRequester, Orange.Base.Engine"">    
    <property name=""PaymentCode"" value=""REFUND""/>   
</object>";

                    XElement e2 = XElement.Parse(xmlString2);
                    foreach (var d in e2.DescendantsAndSelf())
                    {
                        d.Name = nms + d.Name.LocalName;
                    }
                    var pmnr = root.Elements().Where(obj => (string)obj.Attribute("name") == "RefundPaymentRequester");
                    Console.Write("  |- Add object RefundPaymentRequester ...");
                    if (!pmnr.Any())
                    {
                        //ADD
                        root.Add(e2);
                        Log.WriteLog("Add entry RefundPaymentRequester - OK");
                        Console.Write(" DONE" + Environment.NewLine);

                        update = true;
                    }
                    else
                    {
                        Console.Write(" NO CHANGE REQUIRED" + Environment.NewLine);
                    }
                    

                    if (update)
                    {
                        root.Save(currentDir + filename);
                    }
                }

                // ****************************************************************************
                // ****************************************************************************
                // ****************************************************************************
                // UPDATE EngineConfiguration.config
                currentDir = directory;
                filename = "engineConfiguration.config";
                update = false;

                if (File.Exists(currentDir + filename))
                {
                    Console.WriteLine("");
                    Console.WriteLine(" [+] Aggiorno engineConfiguration.config");
                    
                    BackUpConfiguration(currentDir, "1.2.0.34", filename);

                    XDocument XmlDoc = XDocument.Load(currentDir + filename);
                    XElement root = XElement.Parse(XmlDoc.ToString());
                    XNamespace nms = root.GetDefaultNamespace();

                    //ACTION

                    string xmlString1 = @"
    <action name=""PaymentDocumentRTRefund"" type=""Orange.Base.Engine.Action.DocumentRTRefundAction, Orange.Base.Engine, Version=1.0.0.0, Culture=neutral, PublicKeyToken=null"" roles=""*"" permissions=""*"">
	    <properties>
		    <property>
			    <name>ViewDelayTime</name>
			    <value>1500</value>
		    </property>
	    </properties>
	    <forward ucname=""Document"" viewname=""frmDocumentPayments""/>
	    <postforward>
		    <state variable=""StateDocumentType"" value=""Item""/>
		    <state variable=""StateItemDocument"" value=""Payment""/>
	    </postforward>
    </action>
";
                    XElement zRT = XElement.Parse(xmlString1);
                    var zpRT = root.Elements().ElementAt(1).Elements().Where(obj => (string)obj.Attribute("name") == "PaymentDocumentRTRefund");
                    Console.Write("  |- Add action PaymentDocumentRTRefund ...");
                    if (zpRT.Count() == 0)
                    {
                        root.Elements().ElementAt(1).Add(zRT);
                        Log.WriteLog("Add action PaymentDocumentRTRefund - OK");
                        Console.Write(" DONE" + Environment.NewLine);

                        update = true;
                    }
                    else
                    {
                        Console.Write(" NO CHANGE REQUIRED" + Environment.NewLine);
                    }


                    //COMMAND

                    string xmlString2 = @"
    <command name=""enter"" action-name=""PaymentDocumentRTRefund"" action-parameter="""" interpreter-state=""Normal"">
        <validation-pattern><![CDATA[^(\[paymentrtfiscalnumber\])((\w+)\s(\w+)\s(\w+)\s(\w+))?(\[enter\])$]]></validation-pattern>
        <preconditions>
            <precondition>
                <state variable=""StateUser"" value=""Declared""></state>
            </precondition>
            <precondition>
                <state variable=""StateDocument"" value=""Empty""></state>
                <state variable=""StateDocumentType"" value=""Item""></state>
            </precondition>
        </preconditions>
    </command>
";
                    XElement zRTC = XElement.Parse(xmlString2);
                    var zpRTC = root.Elements().ElementAt(2).Elements().Where(obj => (string)obj.Attribute("action-name") == "PaymentDocumentRTRefund");
                    Console.Write("  |- Add PaymentDocumentRTRefund Command ...");
                    if (zpRTC.Count() == 0)
                    {
                        root.Elements().ElementAt(2).Add(zRTC);
                        Log.WriteLog("Add PaymentDocumentRTRefund Command - OK");
                        Console.Write(" DONE" + Environment.NewLine);

                        update = true;
                    }
                    else
                    {
                        Console.Write(" NO CHANGE REQUIRED" + Environment.NewLine);
                    }

                    if (update)
                    {
                        root.Save(currentDir + filename);
                    }
                }

                // ****************************************************************************
                // ****************************************************************************
                // ****************************************************************************
                // UPDATE gui\\frmDocumentJournal.config
                currentDir = directory;
                filename = "GUI\\frmDocumentJournal.config";
                update = false;

                if (File.Exists(currentDir + filename))
                {
                    Console.WriteLine("");
                    Console.WriteLine(" [+] Aggiorno GUI\\frmDocumentJournal.config");

                    BackUpConfiguration(currentDir, "1.2.0.34", filename);

                    XDocument XmlDoc = XDocument.Load(currentDir + filename);
                    XElement root = XElement.Parse(XmlDoc.ToString());
                    XNamespace nms = root.GetDefaultNamespace();

                    string xmlString = @"
        <entry key=""SelectedDHRTFiscalNumber"">
	        <value></value>
        </entry>
";

                    XElement e = XElement.Parse(xmlString);
                    foreach (var d in e.DescendantsAndSelf())
                    {
                        d.Name = nms + d.Name.LocalName;
                    }
                    var EntriesStateObjects = root.Elements().Where(obj => (string)obj.Attribute("name") == "DocumentLogContainer");
                    Console.Write("  |- Add entry SelectedDHRTFiscalNumber on StateObjects ...");
                    if (EntriesStateObjects.Count() == 1)
                    {
                        var stateObjectsFound = EntriesStateObjects.ElementAt(0).Elements().Where(obj => (string)obj.Attribute("name") == "StateObjects");
                        if (stateObjectsFound.Count() == 1)
                        {
                            var elAc = stateObjectsFound.ElementAt(0).Elements().ElementAt(0).Elements()
                                .Where(obj => (string)obj.Attribute("key") == "SelectedDHRTFiscalNumber");
                            if (elAc.Count() == 0)
                            {
                                //ADD
                                stateObjectsFound.ElementAt(0).Elements().ElementAt(0).Add(e);
                                Log.WriteLog("Add entry SelectedDHRTFiscalNumber - OK");
                                Console.Write(" DONE" + Environment.NewLine);

                                update = true;
                            }
                            else
                            {
                                Console.Write(" NO CHANGE REQUIRED" + Environment.NewLine);
                            }
                        }
                        else
                        {
                            Console.Write(" NO StateObjects WAS FOUND" + Environment.NewLine);
                        }
                    }
                    else
                    {
                        Console.Write(" NO DocumentLogContainer WAS FOUND" + Environment.NewLine);
                    }

                    if (update) {
                        root.Save(currentDir + filename);
                    }
                }
            }
            catch (Exception exc)
            {
                Log.WriteLog(exc);
                throw exc;
            }
        }
    }
}
