namespace Orange.UpdateConfiguration
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;
    using System.Reflection;
    using System.Xml.Linq;

    public partial class ConfigController
    {
        public void UpdateConfigurationFiles_1_2_0_4_to_1_2_0_5()
        {
            try
            {
                Console.WriteLine("UpdateConfigurationFiles_1_2_0_4_to_1_2_0_5()");
                 Log.WriteLog("UpdateConfigurationFiles_1_2_0_4_to_1_2_0_5()");

                var dir = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location) + "\\";


                var directoryRoot = dir;
                var file = "engineConfiguration.config";
                var updateFile = false;

                if (File.Exists(directoryRoot + file))
                {
                    Console.WriteLine("");
                    Console.WriteLine(" [+] Aggiorno engineConfiguration.config");

                    this.BackUpConfiguration(directoryRoot, "1.2.0.4", file);

                    var xdoc = XDocument.Load(directoryRoot + file);
                    var doc = XElement.Parse(xdoc.ToString());
                    var xn = doc.GetDefaultNamespace();

                    var newActionDocumentClosingErrorMoneticaRetry = @"
    <action name=""DocumentClosingErrorMoneticaRetry"" type=""Orange.Base.Engine.Action.DocumentClosingErrorMoneticaRetryAction, Orange.Base.Engine, Version=1.0.0.0, Culture=neutral, PublicKeyToken=null"" roles=""POSOperator"" permissions=""*"">
    </action>
";
                    var newParserAction = XElement.Parse(newActionDocumentClosingErrorMoneticaRetry);
                    var documentClosingErrorMoneticaRetryActions =
                        from obj in doc.ElementAt(1).Elements()
                        where (string)obj.Attribute("name") == "DocumentClosingErrorMoneticaRetry"
                        select obj;

                    Console.Write("  |- Add DocumentClosingErrorMoneticaRetry Action ...");
                    if (documentClosingErrorMoneticaRetryActions.Count() == 0)
                    {
                        XElement actionToAddMoneticaRetryXElement = null;
                        foreach (var action in doc.ElementAt(1).Elements())
                        {
                            if ((string)action.Attribute("name") == "DocumentClosingErrorDispenseRestRetry")
                            {
                                actionToAddMoneticaRetryXElement = action;
                                break;
                            }
                        }
                        if (actionToAddMoneticaRetryXElement != null)
                        {
                            actionToAddMoneticaRetryXElement.AddAfterSelf(newParserAction);
                        }
                        else
                        {
                            doc.ElementAt(1).Add(newParserAction);
                        }

                        Log.WriteLog("Add DocumentClosingErrorMoneticaRetry Action - OK");
                        Console.Write(" DONE" + Environment.NewLine);

                        updateFile = true;
                    }
                    else
                    {
                        Console.Write(" NO CHANGE REQUIRED" + Environment.NewLine);
                    }


                    var newCommandClearEnterCorrectionWhenErrorMoneticaRetry = @"
    <command name=""clear, enter, correction"" action-name=""DocumentClosingErrorMoneticaRetry"" action-parameter="""" interpreter-state=""WaitConfirmErrorMessage"">
      <validation-pattern><![CDATA[^\[(clear|enter|correction)\]$]]></validation-pattern>
      <preconditions>
        <precondition>
          <state variable=""StateDocument"" value=""MoneticaOXRetry""></state>
        </precondition>
      </preconditions >
    </command>
";
                    var newCommandClearEnterCorrectionWhenErrorMonetica = XElement.Parse(newCommandClearEnterCorrectionWhenErrorMoneticaRetry);
                    var clearEnterCorrectionWhenErrorDispenseRestRetryCommand =
                        from obj in doc.ElementAt(2).Elements()
                        where (string)obj.Attribute("name") == "clear, enter, correction" && (string)obj.Attribute("action-name") == "DocumentClosingErrorMoneticaRetry"
                        select obj;

                    Console.Write("  |- Add [clear, enter, correction] DocumentClosingErrorMoneticaRetry Command ...");
                    if (clearEnterCorrectionWhenErrorDispenseRestRetryCommand.Count() == 0)
                    {
                        XElement commandToAddXElement = null;
                        foreach (var command in doc.ElementAt(2).Elements())
                        {
                            if ((string)command.Attribute("name") == "clear, enter, correction" && (string)command.Attribute("action-name") == "DocumentClosingErrorDispenseRestRetry")
                            {
                                commandToAddXElement = command;
                                break;
                            }
                        }
                        if (commandToAddXElement != null)
                        {
                            commandToAddXElement.AddAfterSelf(newCommandClearEnterCorrectionWhenErrorMonetica);
                        }
                        else
                        {
                            doc.ElementAt(2).Add(newCommandClearEnterCorrectionWhenErrorMonetica);
                        }

                        Log.WriteLog("Add [clear, enter, correction] DocumentClosingErrorDispenseRestRetry Command - OK");
                        Console.Write(" DONE" + Environment.NewLine);

                        updateFile = true;
                    }
                    else
                    {
                        Console.Write(" NO CHANGE REQUIRED" + Environment.NewLine);
                    }

                    if (updateFile)
                    {
                        doc.Save(directoryRoot + file);
                    }
                }


                var directoryRootE = dir;
                var fileE = "engine.config";
                var updateFileE = false;

                if (File.Exists(directoryRootE + fileE))
                {
                    Console.WriteLine("");
                    Console.WriteLine(" [+] Aggiorno engine.config");

                    this.BackUpConfiguration(directoryRootE, "1.2.0.4", fileE);

                    var xdoc = XDocument.Load(directoryRootE + fileE);
                    var doc = XElement.Parse(xdoc.ToString());
                    var xn = doc.GetDefaultNamespace();

                    var newCommandClearEnterCorrectionWhenErrorMoneticaRetry = @"
<value>MoneticaOXRetry</value>
";
                    var element = XElement.Parse(newCommandClearEnterCorrectionWhenErrorMoneticaRetry);

                    foreach (XElement el in element.DescendantsAndSelf())
                    {
                        el.Name = xn + el.Name.LocalName;
                    }

                    var valuesApplicationState =
                        from obj in doc.Elements()
                        where (string)obj.Attribute("name") == "ApplicationState"
                        select obj;

                    Console.Write("  |- Add value MoneticaOXRetry ...");
                    if (valuesApplicationState.Count() == 1)
                    {
                        var localVariablesDictionary =
                            from obj in valuesApplicationState.ElementAt(0).Elements()
                            where (string)obj.Attribute("name") == "LocalVariablesDictionary"
                            select obj;

                        if (localVariablesDictionary.Count() == 1)
                        {
                            var stateDocument =
                                from obj in localVariablesDictionary.ElementAt(0).Elements().ElementAt(0).Elements()
                                where (string)obj.Attribute("key") == "StateDocument"
                                select obj;

                            if (stateDocument.Count() == 1)
                            {
                                var valueWithValueActionBeforeMerchantCopy =
                                    from obj in stateDocument.ElementAt(0).Elements().ElementAt(0).Elements()
                                    where obj.Value.Equals("MoneticaOXRetry")
                                    select obj;

                                if (valueWithValueActionBeforeMerchantCopy.Count() == 0)
                                {
                                    stateDocument.ElementAt(0).Elements().ElementAt(0).Add(element);

                                    Log.WriteLog("Add value MoneticaOXRetry - OK");
                                    Console.Write(" DONE" + Environment.NewLine);

                                    updateFileE = true;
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

                    if (updateFileE)
                    {
                        doc.Save(directoryRootE + fileE);
                    }
                }
            }
            catch (Exception ex)
            {
                Log.WriteLog(ex);
                throw ex;
            }
        }


        public void UpdateConfigurationFiles_1_2_0_3_to_1_2_0_4()
        {
            try
            {
                Console.WriteLine("UpdateConfigurationFiles_1_2_0_3_to_1_2_0_4()");
                 Log.WriteLog("UpdateConfigurationFiles_1_2_0_3_to_1_2_0_4()");

                var dir = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location) + "\\";

                var directoryRoot = dir;
                var file = "engineConfiguration.config";
                var updateFile = false;

                if (File.Exists(directoryRoot + file))
                {
                    Console.WriteLine("");
                    Console.WriteLine(" [+] Aggiorno engineConfiguration.config");

                    this.BackUpConfiguration(directoryRoot, "1.2.0.3", file);

                    var xdoc = XDocument.Load(directoryRoot + file);
                    var doc = XElement.Parse(xdoc.ToString());
                    var xn = doc.GetDefaultNamespace();

                    var newValidationPattern = @"^((Only|Ever|None)\[preview\])?(\d*\[copies\])?((X|Z)\[reporttype\])?(\w+\[eftpos\])*(((EFTPos|UserReport|WorkstationReport|(\w*)GloryReport|(\w*)?GloryCharged|GunneboReport|UserSimplyReport|WorkstationSimplyReport)?\[codereport\])*|(\w*))(\[clientreport\])$";
                    var nodeToUpdate =
                        from obj in doc.ElementAt(2).Elements()
                        where (string)obj.Attribute("name") == "clientreport" & (string)obj.Attribute("action-name") == "ClientReport"
                        select obj;

                    Console.Write("  |- Update ClientReport validation-pattern ...");
                    if (nodeToUpdate.Count() == 1)
                    {
                        if (!nodeToUpdate.ElementAt(0).Element("validation-pattern").Value.Equals(newValidationPattern))
                        {
                            nodeToUpdate.ElementAt(0).Element("validation-pattern").Remove();
                            Log.WriteLog("Remove ClientReport/validation-pattern - OK");
                            Console.Write(" REMOVE,");

                            nodeToUpdate.ElementAt(0).AddFirst(new XElement("validation-pattern", new XCData(newValidationPattern)));
                            Log.WriteLog("Add ClientReport/validation-pattern - OK");
                            Console.Write(" ADD,");
                            Console.Write(" DONE" + Environment.NewLine);

                            updateFile = true;
                        }
                        else
                        {
                            Console.Write(" NO CHANGE REQUIRED" + Environment.NewLine);
                        }
                    }
                    else
                    {
                        Console.Write(" NO ClientReport WAS FOUND" + Environment.NewLine);
                    }

                    if (updateFile)
                    {
                        doc.Save(directoryRoot + file);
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
