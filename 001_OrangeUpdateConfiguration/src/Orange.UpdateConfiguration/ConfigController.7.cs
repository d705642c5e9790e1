using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using System.Xml.Schema;
using System.Xml.XPath;

namespace Orange.UpdateConfiguration
{
	public partial class ConfigController
	{
		public void UpdateConfigurationFiles_1_0_8_10_to_1_0_9_0()
		{
			try
			{
                Console.WriteLine("UpdateConfigurationFiles_1_0_8_10_to_1_0_9_0()");
				Log.WriteLog("UpdateConfigurationFiles_1_0_8_10_to_1_0_9_0()");
                string appPath = Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().Location) + "\\";
                string path = appPath;
                string config = "engineConfiguration.config";
				bool needToBeSaved = false;
				if (File.Exists(path + config))
				{
                    Console.WriteLine("");
                    Console.WriteLine(" [+] Aggiorno engineConfiguration.config");
					BackUpConfiguration(path, "1.0.8.10", config);
					XDocument xdoc = XDocument.Load(path + config);
					XElement root = XElement.Parse(xdoc.ToString());
					XNamespace ns = root.GetDefaultNamespace();						
					#region validation-pattern
					XElement expectedValue = new XElement("validation-pattern",
							new XCData("^(\\d{14}|\\d{0})(\\[customer\\])$"));						
					var InObjs = root.Elements().ElementAt(2).Elements()
						.Where(obj => (string)obj.Attribute("name") == "customer"
								   & (string)obj.Attribute("action-name") == "Customer_Code");
                    Console.Write("  |- Update Customer_Code validation-pattern ...");  
					if (InObjs.Count() == 1)
					{
						if(!( InObjs.ElementAt(0).Element("validation-pattern").Value.Equals(expectedValue.Value) ) )
						{							
							InObjs.ElementAt(0).Element("validation-pattern").Remove();
							Log.WriteLog("Remove Customer_Code/validation-pattern - OK");							
							Console.Write(" REMOVE,");						

							InObjs.ElementAt(0).AddFirst(expectedValue);
							Log.WriteLog("Add Customer_Code/validation-pattern - OK");							
							Console.Write(" ADD,");
							
							Console.Write(" DONE" + Environment.NewLine);
							needToBeSaved = true;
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
					#endregion
					#region AdvancedCodeRegex					
					string addProperty = @"
        <property>
          <name>AdvancedCodeRegex</name>
          <value>#{AdvancedCodeRegex}</value>
        </property>
";
                    XElement expectedValue1 = XElement.Parse(addProperty);
					var InObjs1 = root.Elements().ElementAt(1).Elements().Where(
						obj => (string)obj.Attribute("name") == "Item_RefundChange");
                    Console.Write("  |- Update Item_RefundChange Action ...");  
					if (InObjs1.Count() == 1)
					{
						bool found = false;
						XElement firstProperty = null;
						foreach (var childNode in InObjs1.DescendantsAndSelf("property"))
						{
							if (firstProperty == null)
							{
								firstProperty = childNode;
							}
							if (childNode.Element("name").Value.Contains("AdvancedCodeRegex"))
							{
								found = true;
							}
						}
						if (!found)
						{
							if (firstProperty != null)
							{
								firstProperty.AddBeforeSelf(expectedValue1);
								Log.WriteLog("Update Item_RefundChange Action - OK");							
								Console.Write(" DONE" + Environment.NewLine);
								needToBeSaved = true;
							}
							else
							{
								XElement property = new XElement("properties");
								property.AddFirst(expectedValue1);
								InObjs1.ElementAt(0).AddFirst(property);
								Log.WriteLog("Update Item_RefundChange Action - OK");							
								Console.Write(" DONE" + Environment.NewLine);
								needToBeSaved = true;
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
					#endregion
					#region validation-pattern
					XElement expectedValue2 = new XElement("validation-pattern",
							new XCData(
							@"^((Only|Ever|None)\[preview\])?(((0[1-9]|[12][0-9]|3[01])([- /.])(0[1-9]|1[012])([- /.])(19|20|21)\d\d)\[begindate\])?(((0[1-9]|[12][0-9]|3[01])([- /.])(0[1-9]|1[012])([- /.])(19|20|21)\d\d)\[enddate\])?((Store|Workstation|User)\[groupby\])?(\d*\[copies\])?(VAT|VATDep|Departments|Payment|Amount|TimeBands|DepTimeBands|Advance|AdvanceNotRedempted)(\[documentreport\])$$"));						
					var InObjs2 = root.Elements().ElementAt(2).Elements()
						.Where(obj => (string)obj.Attribute("name") == "documentreport"
								   & (string)obj.Attribute("action-name") == "DocumentReport");
                    Console.Write("  |- Update DocumentReport validation-pattern ...");  
					if (InObjs2.Count() == 1)
					{
						if(!( InObjs2.ElementAt(0).Element("validation-pattern").Value.Equals(expectedValue2.Value) ) )
						{							
							InObjs2.ElementAt(0).Element("validation-pattern").Remove();
							Log.WriteLog("Remove DocumentReport/validation-pattern - OK");							
							Console.Write(" REMOVE,");						

							InObjs2.ElementAt(0).AddFirst(expectedValue2);
							Log.WriteLog("Add DocumentReport/validation-pattern - OK");							
							Console.Write(" ADD,");
							
							Console.Write(" DONE" + Environment.NewLine);
							needToBeSaved = true;
						}
						else
						{
							Console.Write(" NO CHANGE REQUIRED" + Environment.NewLine);
						}
					}				
					else
                    {                        
                        Console.Write(" NO DocumentReport WAS FOUND" + Environment.NewLine); 
                    }                  				
					#endregion
					#region Commands: DocumentClosingErrorDispenseRestRetry					
					string commandStr3 = @"
    <command name=""clear, enter, correction"" action-name=""DocumentClosingErrorDispenseRestRetry"" action-parameter="""" interpreter-state=""WaitConfirmErrorMessage"">
      <validation-pattern><![CDATA[^\[(clear|enter|correction)\]$]]></validation-pattern>
      <preconditions>
        <precondition>
          <state variable=""StateDocument"" value=""ClosingErrorMissingDispenseRestRetry""></state>
        </precondition>
      </preconditions >
    </command>";
                    XElement commandElement3 = XElement.Parse(commandStr3);
					var InObjs3 = root.Elements().ElementAt(2).Elements().Where(
						obj => (string)obj.Attribute("name") == "clear, enter, correction"						
							& (string)obj.Attribute("action-name") == "DocumentClosingErrorDispenseRestRetry");				
                    Console.Write("  |- Add command [clear, enter, correction] DocumentClosingErrorDispenseRestRetry ...");  
					if (InObjs3.Count() == 0)
					{
						XElement InObj = null;
						foreach (var childNode in root.Elements().ElementAt(2).Elements())
						{
							if ((string)childNode.Attribute("action-name") == "Generic_AbortChange")
							{
								InObj = childNode;
								break;
							}							
						}
						if (InObj != null)
						{
							InObj.AddBeforeSelf(commandElement3);
						}
						else
						{
							root.Elements().ElementAt(2).Add(commandElement3);
						}
						Log.WriteLog("Add command [clear, enter, correction] DocumentClosingErrorDispenseRestRetry - OK");							
                    	Console.Write(" DONE" + Environment.NewLine);
						needToBeSaved = true;
					}
					else
					{
						Console.Write(" NO CHANGE REQUIRED" + Environment.NewLine);
					}
					#endregion
					#region
					string actionDocClosingErrorDispenseRestRetry = @"
    <action name=""DocumentClosingErrorDispenseRestRetry"" type=""Orange.Base.Engine.Action.DocumentClosingErrorDispenseRestRetryAction, Orange.Base.Engine, Version=1.0.0.0, Culture=neutral, PublicKeyToken=null"" roles=""POSOperator"" permissions=""*"">
      <forward ucname=""Document"" viewname=""frmDocument""/>
      <postforward>
        <state variable=""StateDocumentType"" value=""Item""/>
        <state variable=""StateItemDocument"" value=""Detail""/>
        <state variable=""StateCustomer"" value=""Empty""/>
        <state variable=""StateFidelityCustomer"" value=""Empty""/>
        <state variable=""StateDeleteDetail"" value=""None""/>
        <state variable=""StateDeletePayment"" value=""None""/>
      </postforward>
    </action>
";
                    XElement actionElement = XElement.Parse(actionDocClosingErrorDispenseRestRetry);
					var InObjs4 = root.Elements().ElementAt(1).Elements().Where(
						obj => (string)obj.Attribute("name") == "DocumentClosingErrorDispenseRestRetry");
                    Console.Write("  |- Add action DocumentClosingErrorDispenseRestRetry ...");  
					if (InObjs4.Count() == 0)
					{
						XElement InObj = null;
						foreach (var childNode in root.Elements().ElementAt(1).Elements())
						{
							if ((string)childNode.Attribute("name") == "DocumentClosingErrorGetData")
							{
								InObj = childNode;
								break;
							}							
						}
						if (InObj != null)
						{
							InObj.AddBeforeSelf(actionElement);
						}
						else
						{
							root.Elements().ElementAt(1).Add(actionElement);
						}
						Log.WriteLog("Add action DocumentClosingErrorDispenseRestRetry - OK");							
                    	Console.Write(" DONE" + Environment.NewLine);
						needToBeSaved = true;
					}
					else
					{
						Console.Write(" NO CHANGE REQUIRED" + Environment.NewLine);
					}
					#endregion
					#region exception .. CashChargerDispenseRestException						
					string exceptionStr = @"
        <exception>
          <type>Orange.Core.Engine.Exceptions.CashChargerDispenseRestException, Orange.Core</type>
          <action-name>WaitConfirmHandler</action-name>
          <error-code>00201</error-code>
        </exception>
";
                    XElement exceptionElement = XElement.Parse(exceptionStr);
					var InObjs5 = root.Elements().ElementAt(1).Elements().Where(
					obj => (string)obj.Attribute("name") == "Document_Close");				
                    Console.Write("  |- Update Document_Close Action ...");  
					if (InObjs5.Count() == 1)
					{
						bool found = false;
						XElement firstException = null;
						foreach (var childNode in InObjs5.DescendantsAndSelf("exception"))
						{
							if (firstException == null)
							{
								firstException = childNode;
							}
							if (childNode.Element("type").Value.Contains("Orange.Core.Engine.Exceptions.CashChargerDispenseRestException"))
							{
								found = true;
							}
						}
						if (!found)
						{
							if (firstException != null)
							{
								firstException.AddBeforeSelf(exceptionElement);
								Log.WriteLog("Update Document_Close Action - OK");							
								Console.Write(" DONE" + Environment.NewLine);
								needToBeSaved = true;
							}
							else
							{
								Console.Write(" NO Exceptions WAS FOUND" + Environment.NewLine);                     									
							}							
						}
						else
						{
							Console.Write(" NO CHANGE REQUIRED" + Environment.NewLine);
						}
					}				
					else
                    {                        
                        Console.Write(" NO Document_Close WAS FOUND" + Environment.NewLine); 
                    }		
					var InObjs6 = root.Elements().ElementAt(1).Elements().Where(
					obj => (string)obj.Attribute("name") == "Document_AutoClose");				
                    Console.Write("  |- Update Document_AutoClose Action ...");  
					if (InObjs6.Count() == 1)
					{
						bool found = false;
						XElement firstException = null;
						foreach (var childNode in InObjs6.DescendantsAndSelf("exception"))
						{
							if (firstException == null)
							{
								firstException = childNode;
							}
							if (childNode.Element("type").Value.Contains("Orange.Core.Engine.Exceptions.CashChargerDispenseRestException"))
							{
								found = true;
							}
						}
						if (!found)
						{
							if (firstException != null)
							{
								firstException.AddBeforeSelf(exceptionElement);
								Log.WriteLog("Update Document_AutoClose Action - OK");							
								Console.Write(" DONE" + Environment.NewLine);
								needToBeSaved = true;
							}
							else
							{
								Console.Write(" NO Exceptions WAS FOUND" + Environment.NewLine);                     													
							}	
						}
						else
						{
							Console.Write(" NO CHANGE REQUIRED" + Environment.NewLine);
						}
					}				
					else
                    {                        
                        Console.Write(" NO Document_AutoClose WAS FOUND" + Environment.NewLine); 
                    }							
					#endregion
					#region
					string actionSmartBipService = @"
    <action name=""SmartBipService"" type=""Orange.Base.Engine.Action.SmartBipServiceAction, Orange.Base.Engine, Version=1.0.0.0, Culture=neutral, PublicKeyToken=null"" roles=""*"" permissions=""*""/>
";
                    XElement actionElement1 = XElement.Parse(actionSmartBipService);
					var InObjs0 = root.Elements().ElementAt(1).Elements().Where(
						obj => (string)obj.Attribute("name") == "SmartBipService");
                    Console.Write("  |- Add SmartBipService Action ...");  
					if (InObjs0.Count() == 0)
					{
						XElement InObj = null;
						foreach (var childNode in root.Elements().ElementAt(1).Elements())
						{
							if ((string)childNode.Attribute("name") == "CardService")
							{
								InObj = childNode;
								break;
							}							
						}
						if (InObj != null)
						{
							InObj.AddAfterSelf(actionElement1);
						}
						else
						{
							root.Elements().ElementAt(1).Add(actionElement1);
						}
						Log.WriteLog("Add SmartBipService Action - OK");							
                    	Console.Write(" DONE" + Environment.NewLine);
						needToBeSaved = true;
					}
					else
					{
						Console.Write(" NO CHANGE REQUIRED" + Environment.NewLine);
					}
					#endregion
					#region
					string commandStr = @"
    <command name=""smartbipservice"" action-name=""SmartBipService"" action-parameter="""" interpreter-state=""Normal"">
      <validation-pattern><![CDATA[^(\[smartbipservice\])$]]></validation-pattern>
      <preconditions>
        <precondition>
          <state variable=""StateUser"" value=""Declared""></state>
        </precondition>
        <precondition>
          <state variable=""StateDocumentType"" value=""Item""></state>
        </precondition>
        <precondition>
          <state variable=""StateDocumentDetail"" value=""Append""></state>
        </precondition>
        <precondition>
          <state variable=""StateDocumentPayment"" value=""Append""></state>
        </precondition>
      </preconditions>
    </command>
";
                    XElement commandElementSmartBip = XElement.Parse(commandStr);
					var InObjs7 = root.Elements().ElementAt(2).Elements().Where(
						obj => (string)obj.Attribute("name") == "smartbipservice" 
							&& (string)obj.Attribute("action-name") == "SmartBipService");
                    Console.Write("  |- Add [smartbipservice] SmartBipService Command ...");  
					if (InObjs7.Count() == 0)
					{
						XElement InObj = null;
						foreach (var childNode in root.Elements().ElementAt(2).Elements())
						{
							if ((string)childNode.Attribute("name") == "enter" 
							&& (string)childNode.Attribute("action-name") == "CardService")
							{
								InObj = childNode;
								break;
							}							
						}
						if (InObj != null)
						{
							InObj.AddAfterSelf(commandElementSmartBip);
						}
						else
						{
							root.Elements().ElementAt(2).Add(commandElementSmartBip);
						}
						Log.WriteLog("Add [smartbipservice] SmartBipService Command - OK");							
                    	Console.Write(" DONE" + Environment.NewLine);
						needToBeSaved = true;
					}
					else
					{
						Console.Write(" NO CHANGE REQUIRED" + Environment.NewLine);
					}
					#endregion
					if (needToBeSaved)
					{
						root.Save(path + config);
					}
				}
				/////////////////////////////
				path = appPath;
				config = "engine.config";
				needToBeSaved = false;
				if (File.Exists(path + config))
				{
                    Console.WriteLine("");
                    Console.WriteLine(" [+] Aggiorno engine.config");
					BackUpConfiguration(path, "1.0.8.10", config);
					XDocument xdoc = XDocument.Load(path + config);
					XElement root = XElement.Parse(xdoc.ToString());
					XNamespace ns = root.GetDefaultNamespace();	
					#region add ReportTypePrinterMap Advance
					var entry = new XElement(ns + "entry", 
										new XAttribute("key", "Advance"), 
										new XAttribute("value-ref", "#{ReportPrinter}"));	
					var entry1 = new XElement(ns + "entry", 
										new XAttribute("key", "AdvanceNotRedempted"), 
										new XAttribute("value-ref", "#{ReportPrinter}"));																					
					var appControllerObj1 = root.Elements().Where(
						obj => (string)obj.Attribute("name") == "ApplicationController");						
                    Console.Write("  |- Add entry Advance ...");  
					if (appControllerObj1.Count() == 1)
					{
						var reportTypePrinterMapObj = appControllerObj1.ElementAt(0).Elements().Where(
							obj => (string)obj.Attribute("name") == "ReportTypePrinterMap");
						if (reportTypePrinterMapObj.Count() == 1)
						{
							var objListAdvance = reportTypePrinterMapObj.ElementAt(0).Elements().ElementAt(0).Elements().Where(
								obj => (string)obj.Attribute("key") == "Advance"
							);						
							if (objListAdvance.Count() == 0)
							{
								reportTypePrinterMapObj.ElementAt(0).Elements().ElementAt(0).Add(entry);
								Log.WriteLog("Add entry Advance - OK");							
                    			Console.Write(" DONE" + Environment.NewLine);
								needToBeSaved = true;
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
					Console.Write("  |- Add entry AdvanceNotRedempted ...");  
					if (appControllerObj1.Count() == 1)
					{
						var reportTypePrinterMapObj = appControllerObj1.ElementAt(0).Elements().Where(
							obj => (string)obj.Attribute("name") == "ReportTypePrinterMap");
						if (reportTypePrinterMapObj.Count() == 1)
						{
							var objListAdvance = reportTypePrinterMapObj.ElementAt(0).Elements().ElementAt(0).Elements().Where(
								obj => (string)obj.Attribute("key") == "AdvanceNotRedempted"
							);						
							if (objListAdvance.Count() == 0)
							{
								reportTypePrinterMapObj.ElementAt(0).Elements().ElementAt(0).Add(entry1);
								Log.WriteLog("Add entry AdvanceNotRedempted - OK");							
                    			Console.Write(" DONE" + Environment.NewLine);
								needToBeSaved = true;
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
					#endregion
					#region add DocumentTypeEmitterMap
					var objElement1 = new XElement(ns + "object", 
										new XAttribute("name", "AdvanceEmitter"), 
										new XAttribute("type", "Orange.Base.Engine.Documents.Emitter.AdvanceEmitter, Orange.Base.Engine"));
					var docCtrlObj1 = root.Elements().Where(
						obj => (string)obj.Attribute("name") == "DocumentController");						
                    Console.Write("  |- Add object AdvanceEmitter ...");  
					if (docCtrlObj1.Count() == 1)
					{
						var docEmitterMapObj = docCtrlObj1.ElementAt(0).Elements().Where(
							obj => (string)obj.Attribute("name") == "DocumentTypeEmitterMap");
						if (docEmitterMapObj.Count() == 1)
						{
							var objListReceipt = docEmitterMapObj.ElementAt(0).Elements().ElementAt(0).Elements().Where(
								obj => (string)obj.Attribute("key") == "Receipt"
							);						
							if (objListReceipt.Count() == 1)
							{
								var objAdvance = objListReceipt.ElementAt(0).Elements().ElementAt(0).Elements().Where(
									obj => (string)obj.Attribute("name") == "AdvanceEmitter");										
								if (objAdvance.Count() == 0)
								{
									objListReceipt.ElementAt(0).Elements().ElementAt(0).Add(objElement1);
									Log.WriteLog("Add entry AdvanceEmitter - OK");							
                    				Console.Write(" DONE" + Environment.NewLine);
									needToBeSaved = true;
								}
								else
								{
									Console.Write(" NO CHANGE REQUIRED" + Environment.NewLine);
								}
							}
							else
							{
								Console.Write(" NO Receipt WAS FOUND" + Environment.NewLine);
							}
						}
						else
						{
							Console.Write(" NO DocumentTypeEmitterMap WAS FOUND" + Environment.NewLine);
						}
					}
					else
					{
						Console.Write(" NO DocumentController WAS FOUND" + Environment.NewLine);
					}
					#endregion
					#region ClosingErrorMissingDispenseRestRetry					
					string stateDocStr = @"
<value>ClosingErrorMissingDispenseRestRetry</value>
";
                    XElement stateDocElement = XElement.Parse(stateDocStr);
					foreach (XElement element1 in stateDocElement.DescendantsAndSelf())
					{						
						element1.Name = ns + element1.Name.LocalName;						
					}							
					var appStateObj = root.Elements().Where(
						obj => (string)obj.Attribute("name") == "ApplicationState");			
                    Console.Write("  |- Add value ClosingErrorMissingDispenseRestRetry ...");  
					if (appStateObj.Count() == 1)
					{
						var localVarDictObj = appStateObj.ElementAt(0).Elements().Where(
							obj => (string)obj.Attribute("name") == "LocalVariablesDictionary");
						if (localVarDictObj.Count() == 1)
						{
							var stateDocObj = localVarDictObj.ElementAt(0).Elements().ElementAt(0).Elements().Where(
								obj => (string)obj.Attribute("key") == "StateDocument"
							);					
							if (stateDocObj.Count() == 1)
							{								
								var objListValues = stateDocObj.ElementAt(0).Elements().ElementAt(0).Elements().Where(
									obj => obj.Value.Equals("ClosingErrorMissingDispenseRestRetry")
								);												
								if (objListValues.Count() == 0)
								{
									stateDocObj.ElementAt(0).Elements().ElementAt(0).Add(stateDocElement);
									Log.WriteLog("Add value ClosingErrorMissingDispenseRestRetry - OK");							
                    				Console.Write(" DONE" + Environment.NewLine);
									needToBeSaved = true;
								}
								else
								{
									Console.Write(" NO CHANGE REQUIRED" + Environment.NewLine);
								}
							}
							else
							{
								Console.Write(" NO StateDocument WAS FOUND" + Environment.NewLine);
							}
						}
						else
						{
							Console.Write(" NO LocalVariablesDictionary WAS FOUND" + Environment.NewLine);
						}
					}
					else
					{
						Console.Write(" NO ApplicationState WAS FOUND" + Environment.NewLine);
					}
					#endregion
					#region ServiceRequesterMap					
					string propertyStr = @"
    <property name=""ServiceRequesterMap"">
      <dictionary key-type=""String"" value-type=""Orange.Core.Engine.IRequester, Orange.Core"">
      </dictionary>
    </property>
";
                    XElement propertyElement = XElement.Parse(propertyStr);
					foreach (XElement element1 in propertyElement.DescendantsAndSelf())
					{						
						element1.Name = ns + element1.Name.LocalName;						
					}							
					var InObjs2 = root.Elements().Where(
						obj => (string)obj.Attribute("name") == "DocumentController");				
                    Console.Write("  |- Add property ServiceRequesterMap ...");  
					if (InObjs2.Count() == 1)
					{
						var InObjs3 = InObjs2.ElementAt(0).Elements().Where(
							obj => (string)obj.Attribute("name") == "ServiceRequesterMap");
						if (InObjs3.Count() == 0)
						{
							InObjs2.ElementAt(0).Add(propertyElement);
							Log.WriteLog("Add entry ServiceRequesterMap - OK");							
                    		Console.Write(" DONE" + Environment.NewLine);
							needToBeSaved = true;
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
					#endregion		
					if (needToBeSaved)
					{
						root.Save(path + config);
					}
				}
				/////////////////////////////
				path = appPath;
				config = "clientConfiguration.config";
				needToBeSaved = false;
				if (File.Exists(path + config))
				{
                    Console.WriteLine("");
                    Console.WriteLine(" [+] Aggiorno clientConfiguration.config");
					BackUpConfiguration(path, "1.0.8.10", config);
					XDocument xdoc = XDocument.Load(path + config);
					XElement root = XElement.Parse(xdoc.ToString());
					root.GetDefaultNamespace();	
					#region					
					var entry = new XElement("add", 
										new XAttribute("key", "AdvancedCodeRegex"), 
										new XAttribute("value", @"^((V)[\w]{12})"));									
                    var InObjs = root.Elements().Where(
						obj => (string)obj.Attribute("key") == "AdvancedCodeRegex");
                    Console.Write("  |- Add key AdvancedCodeRegex ...");  
					if (InObjs.Count() == 0)
					{
						XElement InObj = null;
						foreach (var childNode in root.Elements())
						{
							if ((string)childNode.Attribute("key") == "SelfReciptCodeRegex")
							{
								InObj = childNode;
								break;
							}							
						}
						if (InObj != null)
						{							
							InObj.AddAfterSelf(entry);
						}
						else
						{							
							root.Add(entry);
						}
						Log.WriteLog("Add key AdvancedCodeRegex - OK");							
                    	Console.Write(" DONE" + Environment.NewLine);
						needToBeSaved = true;
					}
					else
					{
						Console.Write(" NO CHANGE REQUIRED" + Environment.NewLine);
					}					
					#endregion	
					if (needToBeSaved)
					{
						root.Save(path + config);
					}
				}
				/////////////////////////////
				path = appPath;
				config = "devices.config";
				needToBeSaved = false;
                /////////////////////////////////////////////                            
                if (File.Exists(path + config))
                {
                    Console.WriteLine("");
                    Console.WriteLine(" [+] Aggiorno devices.config");
                    BackUpConfiguration(path, "1.0.8.10", config);
                    XDocument xdoc = XDocument.Load(path + config);
                    XElement root = XElement.Parse(xdoc.ToString());
                    XNamespace ns = root.GetDefaultNamespace();					
                    string documentTypeTemplateMap = @"
<entry key=""Advance"">
    <dictionary key-type=""string"" value-type=""string"">
        <entry key=""TemplateFileName"">
            <value>AdvanceReport.vm</value>
        </entry>
        <entry key=""TemplateType"">
            <value>xml</value>
        </entry>
        <entry key=""PreviewTemplateFileName"">
            <value>AdvanceReportPreview.vm</value>
        </entry>
        <entry key=""StyleSheet"">
            <value>Template\CSS\ReportTemplate.css</value>
        </entry>
        <entry key=""Preview"">
            <value>true</value>
        </entry>
        <entry key=""NumberOfCopies"">
            <value>1</value>
        </entry>
    </dictionary>
</entry>
    ";
                    string templateEntry = @"
<entry key=""AdvanceNotRedempted"">
    <dictionary key-type=""string"" value-type=""string"">
    <entry key=""TemplateFileName"">
        <value>AdvanceReport.vm</value>
    </entry>
    <entry key=""TemplateType"">
        <value>xml</value>
    </entry>
    <entry key=""PreviewTemplateFileName"">
        <value>AdvanceReportPreview.vm</value>
    </entry>
    <entry key=""StyleSheet"">
        <value>Template\CSS\ReportTemplate.css</value>
    </entry>
    <entry key=""Preview"">
        <value>true</value>
    </entry>
    <entry key=""NumberOfCopies"">
        <value>1</value>
    </entry>
    </dictionary>
</entry>
    ";
                    XElement documentTypeTemplateMapElement = XElement.Parse(documentTypeTemplateMap);
                    XElement templateEntryElement = XElement.Parse(templateEntry);
                    foreach (XElement element1 in documentTypeTemplateMapElement.DescendantsAndSelf())
                    {
                        element1.Name = ns + element1.Name.LocalName;
                    }         
                    foreach (XElement element1 in templateEntryElement.DescendantsAndSelf())
                    {
                        element1.Name = ns + element1.Name.LocalName;
                    }     
                    var InObjs = root.Elements().Where(
                        obj => (string)obj.Attribute("name") == "TestFiscalPrinterDevice");
                    Console.WriteLine("  |- Add entries Advance and AdvanceNotRedempted Templates on TestFiscalPrinterDevice:");  
                    if (InObjs.Count() == 1)
                    {
                        var InObjs1 = InObjs.ElementAt(0).Elements().Where(
                            obj => (string)obj.Attribute("name") == "DocumentTypeTemplateMap");
                        if (InObjs1.Count() == 1)
                        {
                            Console.Write("  |- Add entry Advance Templates on TestFiscalPrinterDevice ...");  
                            var InObjs2 = InObjs1.ElementAt(0).Elements().ElementAt(0).Elements().Where(
                                obj => (string)obj.Attribute("key") == "Advance"
                            );
                            if (!InObjs2.Any())
                            {
                                InObjs1.ElementAt(0).Elements().ElementAt(0).Add(documentTypeTemplateMapElement);
                                Log.WriteLog("Add entry Advance Template on TestFiscalPrinterDevice - OK");                            
                                Console.Write(" DONE" + Environment.NewLine);                                
                                needToBeSaved = true;
                            }
                            else
                            {
                                Console.Write(" NO CHANGE REQUIRED" + Environment.NewLine);
                            }
                            Console.Write("  |- Add entry AdvanceNotRedempted Templates on TestFiscalPrinterDevice ...");
                            var InObjs3 = InObjs1.ElementAt(0).Elements().ElementAt(0).Elements().Where(
                                obj => (string)obj.Attribute("key") == "AdvanceNotRedempted"
                            );
                            if (!InObjs3.Any())
                            {
                                InObjs1.ElementAt(0).Elements().ElementAt(0).Add(templateEntryElement);
                                Log.WriteLog("Add entry AdvanceNotRedempted Template on TestFiscalPrinter - OK");
                                Console.Write(" DONE" + Environment.NewLine);                                
                                needToBeSaved = true;
                            }
                            else
                            {
                                Console.Write(" NO CHANGE REQUIRED" + Environment.NewLine);
                            }
                        }
                        else
                        {
                            Console.WriteLine(" NO DocumentTypeTemplateMap WAS FOUND" + Environment.NewLine);
                        }
                    }
                    else
                    {
                        Console.WriteLine(" NO TestFiscalPrinterDevice WAS FOUND" + Environment.NewLine);
                    }
                    var InObjs4 = root.Elements().Where(
                        obj => (string)obj.Attribute("name") == "FiscalPrinterDevice");
                    Console.WriteLine("  |- Add entries Advance and AdvanceNotRedempted Templates on FiscalPrinterDevice:");  
                    if (InObjs4.Count() == 1)
                    {
                        var InObjs5 = InObjs4.ElementAt(0).Elements().Where(
                            obj => (string)obj.Attribute("name") == "DocumentTypeTemplateMap");                        
                        if (InObjs5.Count() == 1)
                        {
                            Console.Write("  |- Add entry Advance Templates on FiscalPrinterDevice ...");  
                            
                            var InObjs6 = InObjs5.ElementAt(0).Elements().ElementAt(0).Elements().Where(
                                obj => (string)obj.Attribute("key") == "Advance"
                            );
                            if (!InObjs6.Any())
                            {
                                InObjs5.ElementAt(0).Elements().ElementAt(0).Add(documentTypeTemplateMapElement);
                                Log.WriteLog("Add entry Advance Template on FiscalPrinterDevice - OK");
                                Console.Write(" DONE" + Environment.NewLine);
                                needToBeSaved = true;
                            }
                            else
                            {
                                Console.Write(" NO CHANGE REQUIRED" + Environment.NewLine);
                            }
                            Console.Write("  |- Add entry AdvanceNotRedempted Templates on FiscalPrinterDevice ...");
                            var InObjs7 = InObjs5.ElementAt(0).Elements().ElementAt(0).Elements().Where(
                                obj => (string)obj.Attribute("key") == "AdvanceNotRedempted"
                            );
                            if (!InObjs7.Any())
                            {
                                InObjs5.ElementAt(0).Elements().ElementAt(0).Add(templateEntryElement);
                                Log.WriteLog("Add entry AdvanceNotRedempted Template on FiscalPrinterDevice - OK");
                                Console.Write(" DONE" + Environment.NewLine);
                                needToBeSaved = true;
                            }
                            else
                            {
                                Console.Write(" NO CHANGE REQUIRED" + Environment.NewLine);
                            }
                        }
                        else
                        {
                            Console.WriteLine(" NO DocumentTypeTemplateMap WAS FOUND" + Environment.NewLine);
                        }
                    }
                    else
                    {
                        Console.WriteLine(" NO TestFiscalPrinterDevice WAS FOUND" + Environment.NewLine);
                    }

					if (needToBeSaved)
                    {
                        root.Save(path + config);
                    }
                }				
				/////////////////////////////
				path = appPath;
				config = "services.config";
				needToBeSaved = false;
				if (File.Exists(path + config))
				{
                    Console.WriteLine("");
                    Console.WriteLine(" [+] Aggiorno services.config");
					BackUpConfiguration(path, "1.0.8.10", config);
					XDocument xdoc = XDocument.Load(path + config);
					XElement root = XElement.Parse(xdoc.ToString());
					XNamespace ns = root.GetDefaultNamespace();	
					#region
					var entry = new XElement(ns + "entry", 
										new XAttribute("key", "Advance"), 
										new XAttribute("value-ref", "WSDocumentCounterDAO"));	
											
					var contObj = root.Elements().Where(
						obj => (string)obj.Attribute("name") == "CounterService");						
                    Console.Write("  |- Add entry Advance on CounterService ...");  
					if (contObj.Count() > 0)
					{
						var daoObj = contObj.Elements().Where(
							obj => (string)obj.Attribute("name") == "DaoTable");
						if (daoObj.Count() > 0)
						{
							var objListPayment = daoObj.Elements().ElementAt(0).Elements().Where(
								obj => (string)obj.Attribute("key") == "Advance"
							);						
							if (objListPayment.Count() == 0)
							{
								daoObj.Elements().ElementAt(0).Add(entry);
								Log.WriteLog("Add entry Advance on CounterService - OK");							
                    			Console.Write(" DONE" + Environment.NewLine);
								needToBeSaved = true;
							}
							else
							{
								Console.Write(" NO CHANGE REQUIRED" + Environment.NewLine);
							}
						}
						else
						{
							Console.WriteLine(" NO DaoTable WAS FOUND" + Environment.NewLine);
						}
					}
					else
					{
						Console.WriteLine(" NO CounterService WAS FOUND" + Environment.NewLine);
					}
					#endregion
					if (needToBeSaved)
					{
						root.Save(path + config);
					}
				}
				/////////////////////////////
				path = appPath;
				config = "dispatcher.config";
				needToBeSaved = false;
				if (File.Exists(path + config))
				{
                    Console.WriteLine("");
                    Console.WriteLine(" [+] Aggiorno dispatcher.config");
					BackUpConfiguration(path, "1.0.8.10", config);
					XDocument xdoc = XDocument.Load(path + config);
					XElement root = XElement.Parse(xdoc.ToString());
					XNamespace ns = root.GetDefaultNamespace();	
					#region
					string importedElementShipper = @"
  <object name=""ServiceShipper"" type=""Orange.Base.Engine.Shipper.ServiceShipper, Orange.Base.Engine.Shipper"">
    <property name=""ShipperPath"" value =""C:\Orange\Documents\ServiceDispatch""/>
    <property name=""Requesters"">
      <list element-type=""Orange.Core.Engine.IServiceRequester, Orange.Core"">
      </list>
    </property>
    <property name=""XmlSerialization"" value=""true"" />
  </object>
                    ";
                    XElement elementShipper = XElement.Parse(importedElementShipper);
					foreach (XElement element1 in elementShipper.DescendantsAndSelf())
					{						
						element1.Name = ns + element1.Name.LocalName;						
					}					
					var InObjs7 = root.Elements().Where(
						obj => (string)obj.Attribute("name") == "ServiceShipper");
					Console.Write("  |- Add ServiceShipper ...");  
					if (InObjs7.Count() == 0)
					{
						root.Add(elementShipper);
						Log.WriteLog("Add ServiceShipper - OK");						
                    	Console.Write(" DONE" + Environment.NewLine);
						needToBeSaved = true;
					}
					else
					{
						Console.Write(" NO CHANGE REQUIRED" + Environment.NewLine);
					}
					#endregion
					if (needToBeSaved)
					{
						root.Save(path + config);
					}
				}
				/////////////////////////////
				path = appPath;
				config = @"GUI\skin.config";
				needToBeSaved = false;
				if (File.Exists(path + config))
				{
                    Console.WriteLine("");
                    Console.WriteLine(" [+] Aggiorno GUI\\skin.config");
					BackUpConfiguration(path, "1.0.8.10", config);
					XDocument xdoc = XDocument.Load(path + config);
					XElement root = XElement.Parse(xdoc.ToString());
					XNamespace ns = root.GetDefaultNamespace();	
                    string propertyWrapMe = @"
  <property name=""WrapMe"" value=""true""/>
";
                    XElement elementColumn = XElement.Load(new System.IO.StringReader(propertyWrapMe));
					foreach (XElement element1 in elementColumn.DescendantsAndSelf())
					{						
						element1.Name = ns + element1.Name.LocalName;						
					}
					Console.WriteLine("  |- Update RowTemplate_LogEntry:");  
					var InObjs1 = root.Elements().Where(
						obj => (string)obj.Attribute("name") == "RowTemplate_LogEntry");
					if (InObjs1.Count() > 0)
					{
						Console.Write("  |- Update ColumnCount ...");
						var InObjs2 = InObjs1.Elements().Where(
							obj => (string)obj.Attribute("name") == "ColumnCount");
						if (InObjs2.Count() > 0)
						{
							if (InObjs2.ElementAt(0).Attribute("value") != null && (string)InObjs2.ElementAt(0).Attribute("value") == "4")
							{
								InObjs2.ElementAt(0).Attribute("value").Value = "3";
								Log.WriteLog("Update ColumnCount - OK");
								Console.Write(" DONE" + Environment.NewLine);
								needToBeSaved = true;
							}
							else
							{
								Console.Write(" NO CHANGE REQUIRED" + Environment.NewLine);
							}
						}
						else
						{
							Console.Write(" NO ColumnCount WAS FOUND" + Environment.NewLine);
						}
						Console.Write("  |- Add property WrapMe on Column (Index=3) ...");
						var InObjs4 = InObjs1.Elements().Where(
							obj => (string)obj.Attribute("name") == "Columns");										
						if (InObjs4.Count() > 0)
						{
							if (InObjs4.ElementAt(0).Elements().ElementAt(0).Elements().Count() == 4)
							{
								var InObjs5 = InObjs4.ElementAt(0).Elements().ElementAt(0).Elements().ElementAt(3).Elements().Where(
									obj => (string)obj.Attribute("name") == "WrapMe");						
								if (InObjs5.Count() == 0)
								{
									InObjs4.ElementAt(0).Elements().ElementAt(0).Elements().ElementAt(3).Add(elementColumn);
									Log.WriteLog("Add property WrapMe - OK");
									Console.Write(" DONE" + Environment.NewLine);
									needToBeSaved = true;
								}
								else
								{
									Console.Write(" NO CHANGE REQUIRED" + Environment.NewLine);
								}
							}
							else
							{
								Console.Write(" NO CHANGE REQUIRED" + Environment.NewLine);
							}                            
						}
						else
						{
							Console.Write(" NO Columns WAS FOUND" + Environment.NewLine);
						}  
						Console.Write("  |- Remove Column (Index=1) ...");
						var InObjs6 = InObjs1.Elements().Where(
							obj => (string)obj.Attribute("name") == "Columns");										
						if (InObjs6.Count() > 0)
						{
							if (InObjs6.ElementAt(0).Elements().ElementAt(0).Elements().Count() == 4)
							{
								InObjs6.ElementAt(0).Elements().ElementAt(0).Elements().ElementAt(1).Remove();
								Log.WriteLog("Remove Column - OK");
								Console.Write(" DONE" + Environment.NewLine);
								needToBeSaved = true;
							}
							else
							{
								Console.Write(" NO CHANGE REQUIRED" + Environment.NewLine);
							}
						}
						else
						{
							Console.Write(" NO Columns WAS FOUND" + Environment.NewLine);
						}                       
					}
					else
					{
						Console.WriteLine(" NO RowTemplate_LogEntry WAS FOUND" + Environment.NewLine);
					}
					if (needToBeSaved)
					{
						root.Save(path + config);
					}
				}
			}
			catch (Exception ex)
			{
				Log.WriteLog(ex);
				throw(ex);
			}					
		} 		
	}
}
