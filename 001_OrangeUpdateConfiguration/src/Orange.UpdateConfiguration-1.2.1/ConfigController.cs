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
        
        public void UpdateConfigurationFiles_1_2_0_8_to_1_2_0_9() 
        {
            try
            {
                System.Console.WriteLine("UpdateConfigurationFiles_1_2_0_8_to_1_2_0_9()");
                Log.WriteLog("UpdateConfigurationFiles_1_2_0_8_to_1_2_0_9()");

                String strDirectory = System.IO.Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location) + "\\";


                #region UPDATE engineConfiguration.config

                strDirectory = strDirectory;
                string FileName = "engineConfiguration.config";
                bool newEntryAdded = false;
                if (File.Exists(strDirectory + FileName))
                {
                    System.Console.WriteLine("");
                    System.Console.WriteLine(" [+] Aggiorno engineConfiguration.config");

                    BackUpConfiguration(strDirectory, "1.2.0.8", FileName);

                    XDocument xd = XDocument.Load(strDirectory + FileName);
                    XElement xEl = XElement.Parse(xd.ToString());
                    XNamespace xmlNS = xEl.GetDefaultNamespace();

                    string strAICAction = "\r\n" +
                    "                <action name = \"AIC\" type = \"Orange.Base.Engine.Action.AICAction, Orange.Base.Engine, Version=1.0.0.0, Culture=neutral, PublicKeyToken=null\" roles = \"*\" permissions = \"Note\" >\r\n"
                    + "                    <navigate ucname = \"Document\" viewname = \"frmDocument\" />\r\n"
                    + "                        <postnavigate>\r\n"
                    + "                            <state variable = \"StateDocumentType\" value = \"Item\" />\r\n"
                    + "                            <state variable = \"StateItemDocument\" value = \"Detail\" />\r\n"
                    + "                        </postnavigate>\r\n"
                    + "                        <postforward>\r\n"
                    + "                            <state variable = \"StateDeleteDetail\" value = \"None\" />\r\n"
                    + "                        </postforward>\r\n"
                    + "                </action>\r\n";

                    XElement xElToAdd = XElement.Parse(strAICAction);

                    IEnumerable<XElement> elementAction;
                    elementAction = xEl.Elements().ElementAt(1).Elements().Where(obj => (string)obj.Attribute("name") == "AIC");

                    Console.Write("  |- Add action AIC Action ...");
                    if (elementAction.Count() == 0)
                    {
                        xEl.Elements().ElementAt(1).Add(xElToAdd);
                        Log.WriteLog("Add action AIC - OK");
                        Console.Write(" DONE" + Environment.NewLine);
                        newEntryAdded = true;
                    }
                    else
                    {
                        Console.Write(" NO CHANGE REQUIRED" + Environment.NewLine);
                    }

                #endregion


                #region UPDATE engineConfiguration.config

                string strCancelCardServiceAction = "\r\n" +
                    "                        <action name=\"CancelCardService\" type=\"Orange.Base.Engine.Action.CardServiceCancelAction, Orange.Base.Engine, Version=1.0.0.0, Culture=neutral, PublicKeyToken=null\" roles=\"Supervisor\" permissions=\"*\"/>\r\n";

                XElement xElToAdd2 = XElement.Parse(strCancelCardServiceAction);

                IEnumerable<XElement> elementAction2;
                elementAction2 = xEl.Elements().ElementAt(1).Elements().Where(obj => (string)obj.Attribute("name") == "CancelCardService");

                Console.Write("  |- Add action CancelCardService Action ...");
                if (elementAction2.Count() == 0)
                {
                    XElement elToReplace=null;
                    foreach (XElement element in xEl.Elements().ElementAt(1).Elements())
                    {
                        if ((string)element.Attribute("name") == "CardService")
                        {
                            elToReplace = element;
                            break;
                        }
                    }

                    if (elToReplace!=null)
                    {
                        elToReplace.AddAfterSelf(xElToAdd2);
                    }
                    else
                    {
                        xEl.Elements().ElementAt(1).Add(xElToAdd2);
                    }

                    Log.WriteLog("Add action 'CancelCardService' - OK");
                    Console.Write(" DONE" + Environment.NewLine);
                    newEntryAdded = true;
                }
                else
                {
                    Console.Write(" NO CHANGE REQUIRED" + Environment.NewLine);
                }


                string strRestartAction = "\r\n" +
                    "                        <action name=\"Restart_Device\" type=\"Orange.Base.Engine.Action.RestartDeviceAction, Orange.Base.Engine, Version=1.0.0.0, Culture=neutral, PublicKeyToken=null\" roles=\"*\" permissions=\"*\"/>\r\n" +
                    "                    ";

                XElement xElToAdd3 = XElement.Parse(strRestartAction);

                IEnumerable<XElement> elementAction3;
                elementAction3 = xEl.Elements().ElementAt(1).Elements().Where(obj => (string)obj.Attribute("name") == "Restart_Device");

                Console.Write("  |- Add action Restart_Device Action ...");
                if (elementAction3.Count() == 0)
                {
                    xEl.Elements().ElementAt(1).Add(xElToAdd3);
                    Log.WriteLog("Add action 'RestartDevice' - OK");
                    Console.Write(" DONE" + Environment.NewLine);
                    newEntryAdded = true;
                }
                else
                {
                    Console.Write(" NO CHANGE REQUIRED" + Environment.NewLine);
                }

                #endregion


                #region UPDATE engineConfiguration.config

                string strAICCommand = "\r\n" +
                "                        <command name=\"aic, enter\" action-name=\"AIC\" action-parameter=\"\" interpreter-state=\"Normal\">\r\n" +
                "                          <validation-pattern><![CDATA[^(\\[AIC\\])\\d{9}(\\[enter\\])$]]></validation-pattern>\r\n" +
                "                          <preconditions>\r\n" +
                "                            <precondition>\r\n" +
                "                              <state variable=\"StateUser\" value=\"Declared\"></state>\r\n" +
                "                            </precondition>\r\n" +
                "                            <precondition>\r\n" +
                "                              <state variable=\"StateDocument\" value=\"InProgress\"></state>\r\n" +
                "                            </precondition>\r\n" +
                "                            <precondition>\r\n" +
                "                              <state variable=\"StateDocumentType\" value=\"Item\"></state>\r\n" +
                "                            </precondition>\r\n" +
                "                            <precondition>\r\n" +
                "                              <state variable=\"StateItemDocument\" value=\"Detail\"></state>\r\n" +
                "                            </precondition>\r\n" +
                "                            <precondition>\r\n" +
                "                              <state variable=\"StateDocumentDetail\" value=\"Append\"></state>\r\n" +
                "                            </precondition>\r\n" +
                "                          </preconditions>\r\n" +
                "                        </command>\r\n" +
                "                    ";

                XElement xElToAdd4 = XElement.Parse(strAICCommand);

                IEnumerable<XElement> elementCommand;
                elementCommand
                    = xEl.Elements().ElementAt(2)
                    .Elements().Where(obj => (string)obj.Attribute("name") == "aic, enter" && (string)obj.Attribute("action-name") == "AIC");

                Console.Write("  |- Add 'aic' Command ...");
                if (elementCommand.Count() == 0)
                {
                    XElement elToReplace2=null;
                    foreach (XElement element in xEl.Elements().ElementAt(2).Elements())
                    {
                        if ((string)element.Attribute("name") == "note, enter" && (string)element.Attribute("action-name") == "Note")
                        {
                            elToReplace2 = element;
                            break;
                        }
                    }

                    if (elToReplace2 != null)
                    {
                        elToReplace2.AddAfterSelf(xElToAdd4);
                    }
                    else
                    {
                        xEl.Elements().ElementAt(2).Add(xElToAdd4);
                    }
                    
                    Log.WriteLog("Add 'aic' Command - OK");
                    Console.Write(" DONE" + Environment.NewLine);
                    newEntryAdded = true;
                }
                else
                {
                    Console.Write(" NO CHANGE REQUIRED" + Environment.NewLine);
                }

                XElement xe = new XElement("validation-pattern",
                        new XCData("^(\\[giftcardemvquery\\]|(\\d*\\[giftcardemvservice\\])|\\[giftcardservice\\]|(\\d*\\[price\\])|())(01\\d{14}21\\d{19,}(\\[enter\\]))$"));

                IEnumerable<XElement> elementValidationPattern;
                elementValidationPattern = xEl.Elements().ElementAt(2).Elements().Where(obj => (string)obj.Attribute("name") == "enter" & (string)obj.Attribute("action-name") == "CardService");
                Console.Write("  |- Update CardService validation-pattern ...");
                if (elementValidationPattern.Count() == 1)
                {
                    if (!elementValidationPattern.ElementAt(0).Element("validation-pattern").Value.Equals(xe.Value))
                    {
                        elementValidationPattern.ElementAt(0).Element("validation-pattern").Remove();
                        Log.WriteLog("Remove CardService/validation-pattern - OK");
                        Console.Write(" REMOVE,");

                        elementValidationPattern.ElementAt(0).AddFirst(xe);
                        Log.WriteLog("Add CardService/validation-pattern - OK");
                        Console.Write(" ADD,");

                        Console.Write(" DONE" + Environment.NewLine);
                        newEntryAdded = true;
                    }
                    else
                    {
                        Console.Write(" NO CHANGE REQUIRED" + Environment.NewLine);
                    }
                }
                else
                {
                    Console.Write(" NO CardService WAS FOUND" + Environment.NewLine);
                }


                string strCancelCardServiceCommand = "\r\n" +
               "                       <command name=\"enter\" action-name=\"CancelCardService\" action-parameter=\"\" interpreter-state=\"Normal\">\r\n" +
               "		                  <validation-pattern><![CDATA[^(\\d*\\[giftcardpayamount\\])(\\d*\\[giftcardemvcancel\\])(01\\d{14}21\\d{19,}(\\[enter\\]))$]]></validation-pattern>\r\n" +
               "		                  <preconditions>\r\n" +
               "			                <precondition>\r\n" +
               "			                  <state variable=\"StateUser\" value=\"Declared\"></state>\r\n" +
               "			                </precondition>\r\n" +
               "			                <precondition>\r\n" +
               "			                  <state variable=\"StateDocumentType\" value=\"Item\"></state>\r\n" +
               "			                </precondition>\r\n" +
               "		                  </preconditions>\r\n" +
               "		                </command>\r\n" +
               "                    ";

                XElement xElToAdd5 = XElement.Parse(strCancelCardServiceCommand);

                IEnumerable<XElement> elementCommand2;
                elementCommand2
                    = xEl.Elements().ElementAt(2)
                    .Elements().Where(obj => (string)obj.Attribute("name") == "enter" && (string)obj.Attribute("action-name") == "CancelCardService");

                Console.Write("  |- Add 'cancelcardservice' Command ...");
                if (elementCommand2.Count() == 0)
                {
                    XElement elToReplace=null;
                    foreach (XElement element in xEl.Elements().ElementAt(2).Elements())
                    {
                        if ((string)element.Attribute("name") == "enter" && (string)element.Attribute("action-name") == "CardService")
                        {
                            elToReplace = element;
                            break;
                        }
                    }

                    if (elToReplace!=null)
                    {
                        elToReplace.AddAfterSelf(xElToAdd5);
                    }
                    else
                    {
                        xEl.Elements().ElementAt(2).Add(xElToAdd5);
                    }

                    Log.WriteLog("Add CancelcardService Command - OK");
                    Console.Write(" DONE" + Environment.NewLine);
                    newEntryAdded = true;
                }
                else
                {
                    Console.Write(" NO CHANGE REQUIRED" + Environment.NewLine);
                }

                string strRestartDeviceCommand = "\r\n" +
                "                     <command name=\"restartdevice\" action-name=\"Restart_Device\" action-parameter=\"\" interpreter-state=\"Normal\">\r\n" +
                "                          <validation-pattern><![CDATA[^((\\w*\\[name\\])|(\\w*\\[type\\])|(\\w*\\[typedevice\\]))(\\[restartdevice\\])$]]></validation-pattern>\r\n" +
                "                     </command>\r\n" +
                "                    ";

                XElement xElToAdd6 = XElement.Parse(strRestartDeviceCommand);

                IEnumerable<XElement> elementCommand3;
                elementCommand3
                    = xEl.Elements().ElementAt(2)
                    .Elements().Where(obj => (string)obj.Attribute("name") == "restartdevice" && (string)obj.Attribute("action-name") == "Restart_Device");

                Console.Write("  |- Add 'restart device' Command ...");
                if (elementCommand3.Count() == 0)
                {
                    xEl.Elements().ElementAt(2).Add(xElToAdd6);
                    Log.WriteLog("Add 'restart device' Command - OK");
                    Console.Write(" DONE" + Environment.NewLine);
                    newEntryAdded = true;
                }
                else
                {
                    Console.Write(" NO CHANGE REQUIRED" + Environment.NewLine);
                }

                string strGenericConfirmCommand = "\r\n" +
                "        <command name=\"genericconfirm\" action-name=\"GenericConfirm\" action-parameter=\"\" interpreter-state=\"Normal\">\r\n" +
                "            <validation-pattern><![CDATA[^(\\d*[,.]?\\d*\\[X\\])*((\\d*[,.]?\\d*\\[amount\\])|(\\d*[,.]?\\d*\\[piece\\]))*\\w+(\\[payment\\])(\\[genericconfirm\\])$]]></validation-pattern>\r\n" +
                "            <preconditions>\r\n" +
                "            <precondition>\r\n" +
                "                <state variable=\"StateUser\" value=\"Declared\"></state>\r\n" +
                "            </precondition>\r\n" +
                "            <precondition>\r\n" +
                "                <state variable=\"StateDocument\" value=\"InProgress\"></state>\r\n" +
                "            </precondition>\r\n" +
                "            <precondition>\r\n" +
                "                <state variable=\"StateDocumentType\" value=\"Item\"></state>\r\n" +
                "            </precondition>\r\n" +
                "            <precondition>\r\n" +
                "                <state variable=\"StateDocumentDetail\" value=\"Append\"></state>\r\n" +
                "            </precondition>\r\n" +
                "            <precondition>\r\n" +
                "                <state variable=\"StateDocumentPayment\" value=\"Append\"></state>\r\n" +
                "            </precondition>\r\n" +
                "            </preconditions>\r\n" +
                "        </command>\r\n";

                XElement xElToAdd7 = XElement.Parse(strGenericConfirmCommand);

                IEnumerable<XElement> elementCommand4;
                elementCommand4
                    = xEl.Elements().ElementAt(2)
                    .Elements().Where(obj => (string)obj.Attribute("name") == "genericconfirm" & (string)obj.Attribute("action-name") == "GenericConfirm");

                Console.Write("  |- Add command [genericconfirm] x PaymentCode ...");
                
                bool found = false;
                foreach (XElement item in elementCommand4)
                {
                    if (item.Value == "^(\\d*[,.]?\\d*\\[X\\])*((\\d*[,.]?\\d*\\[amount\\])|(\\d*[,.]?\\d*\\[piece\\]))*\\w+(\\[payment\\])(\\[genericconfirm\\])$")
                    {
                        found = true;
                    }
                }

                if (!found)
                {
                    XElement elToAddBefore=null;

                    foreach (XElement element in xEl.Elements().ElementAt(2).Elements())
                    {
                        if ((string)element.Attribute("name") == "payment" && (string)element.Attribute("action-name") == "Payment_Code")
                        {
                            elToAddBefore = element;
                            break;
                        }
                    }

                    if (elToAddBefore != null)
                    {
                        elToAddBefore.AddBeforeSelf(xElToAdd7);
                    }
                    else
                    {
                        Log.WriteLog("Add command [genericconfirm] for [payment_code] GenericConfirm - payment_code MISSING");
                    }

                    Log.WriteLog("Add command [genericconfirm] for [payment_code] GenericConfirm - OK");
                    Console.Write(" DONE" + Environment.NewLine);
                    newEntryAdded = true;
                }
                else
                {
                    Console.Write(" NO CHANGE REQUIRED" + Environment.NewLine);
                }

                if (newEntryAdded)
                {
                    xEl.Save(strDirectory + FileName);
                }
                }

                #endregion


                #region UPDATE services.config

                FileName = "services.config";
                newEntryAdded = false;
                if (File.Exists(strDirectory + FileName))
                {
                    System.Console.WriteLine("");
                    System.Console.WriteLine(" [+] Aggiorno services.config");

                    BackUpConfiguration(strDirectory, "1.2.0.8", FileName);

                    XDocument xd = XDocument.Load(strDirectory + FileName);
                    XElement xEl = XElement.Parse(xd.ToString());
                    XNamespace xmlNS = xEl.GetDefaultNamespace();

                    XElement xeFarmacodeTranslate = new XElement(xmlNS + "property",
                            new XAttribute("name", "FarmacodeTranslate"),
                            new XAttribute("value", "false"));

                    IEnumerable<XElement> elementItemService;
                    elementItemService = xEl.Elements().Where(obj => (string)obj.Attribute("name") == "ItemService");

                    Console.Write("  |- Add entry FarmacodeTranslate ...");
                    if (elementItemService.Count() == 1)
                    {
                        IEnumerable<XElement> elementProperty;
                        elementProperty = elementItemService.Elements().Where(obj => (string)obj.Attribute("name") == "FarmacodeTranslate");

                        if (elementProperty.Count() == 0)
                        {
                            elementItemService.ElementAt(0).Add(xeFarmacodeTranslate);
                            Log.WriteLog("Add entry FarmacodeTranslate - OK");
                            Console.Write(" DONE" + Environment.NewLine);
                            newEntryAdded = true;
                        }
                        else
                        {
                            Console.Write(" NO CHANGE REQUIRED" + Environment.NewLine);
                        }
                    }
                    else
                    {
                        Console.Write(" NO ItemService WAS FOUND" + Environment.NewLine);
                    }

                    if (newEntryAdded)
                    {
                        xEl.Save(strDirectory + FileName);
                    }
                }

                #endregion
            }
            catch (Exception ex)
            {
                Log.WriteLog(ex);

                throw ex;
            }
        }



        public void UpdateConfigurationFiles_1_2_0_7_to_1_2_0_8()
        {
            try
            {
                System.Console.WriteLine("UpdateConfigurationFiles_1_2_0_7_to_1_2_0_8()");
                Log.WriteLog("UpdateConfigurationFiles_1_2_0_7_to_1_2_0_8()");

                String strDirectory = System.IO.Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location) + "\\";


                #region UPDATE engineConfiguration.config

                strDirectory = strDirectory;
                string FileName = "engineConfiguration.config";
                bool newEntryAdded = false;
                if (File.Exists(strDirectory + FileName))
                {
                    System.Console.WriteLine("");
                    System.Console.WriteLine(" [+] Aggiorno engineConfiguration.config");

                    BackUpConfiguration(strDirectory, "1.2.0.7", FileName);

                    XDocument xd = XDocument.Load(strDirectory + FileName);
                    XElement xEl = XElement.Parse(xd.ToString());
                    XNamespace xmlNS = xEl.GetDefaultNamespace();

                    string strPipe = " <action name=\"Pipe\" type=\"Orange.Base.Engine.Action.PipeAction, Orange.Base.Engine, Version = 1.0.0.0, Culture = neutral, PublicKeyToken = null\" roles=\"*\" permissions=\"*\"/>";
                    XElement xElToAdd = XElement.Parse(strPipe);

                    IEnumerable<XElement> elementAction;
                    elementAction = xEl.Elements().ElementAt(1).Elements().Where(obj => (string)obj.Attribute("name") == "Pipe");

                    Console.Write("  |- Add action Pipe ...");
                    if (elementAction.Count() == 0)
                    {
                        xEl.Elements().ElementAt(1).Add(xElToAdd);
                        Log.WriteLog("Add action Pipe - OK");
                        Console.Write(" DONE" + Environment.NewLine);
                        newEntryAdded = true;
                    }
                    else
                    {
                        Console.Write(" NO CHANGE REQUIRED" + Environment.NewLine);
                    }

                    if (newEntryAdded)
                    {
                        xEl.Save(strDirectory + FileName);
                    }
                }
                #endregion
            }
            catch (Exception ex)
            {
                Log.WriteLog(ex);

                throw ex;
            }
        }

    }
}
