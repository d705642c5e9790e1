using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Xml.Linq;

namespace Orange.UpdateConfiguration
{
    public partial class ConfigController
    {
        public void UpdateConfigurationFiles_1_2_0_12_to_1_2_0_14()
        {
            try
            {
                Console.WriteLine("UpdateConfigurationFiles_1_2_0_12_to_1_2_0_14()");
                Log.WriteLog("UpdateConfigurationFiles_1_2_0_12_to_1_2_0_14()");

                string exeFolder = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location) + "\\";

                string FileName = string.Empty;
                XDocument XDocumentToSave;
                XElement XDocumentRoot;
                bool changeDetected;

                FileName = "engineConfiguration.config";
                changeDetected = false;
                #region FileName == "engineConfiguration.config"
                if (File.Exists(exeFolder + FileName))
                {
                    Console.WriteLine("");
                    Console.WriteLine(" [+] Aggiorno " + FileName);

                    BackUpConfiguration(exeFolder, "1.2.0.12", FileName);

                    XDocumentToSave = XDocument.Load(exeFolder + FileName);
                    XDocumentRoot = XElement.Parse(XDocumentToSave.ToString());
                    XNamespace defaultNamespace = XDocumentRoot.GetDefaultNamespace();

                    XElement newValidationPatternElement = new XElement("validation-pattern", new XCData(@"^(\[payment\]\[amoney\])?(\[bpe\])$"));

                    IEnumerable<XElement> elements;

                    elements =
                        from el in XDocumentRoot.Elements().ElementAt(2).Elements()
                        where
                            (string)el.Attribute("name") == "bpe" &&
                            (string)el.Attribute("action-name") == "BuonoPastoElettronico" &&
                            (string)el.Attribute("action-parameter") == ""
                        select el;

                    Console.Write("  |- Update BuonoPastoElettronico validation-pattern ...");

                    if (elements.Count() == 1)
                    {
                        if (!elements.ElementAt(0).Element("validation-pattern").Value.Equals(newValidationPatternElement.Value))
                        {
                            elements.ElementAt(0).Element("validation-pattern").Remove();

                            Log.WriteLog("Remove BuonoPastoElettronico/validation-pattern - OK");
                            Console.Write(" REMOVE,");

                            elements.ElementAt(0).AddFirst(newValidationPatternElement);

                            Log.WriteLog("Add BuonoPastoElettronico/validation-pattern - OK");
                            Console.Write(" ADD,");

                            Console.Write(" DONE" + Environment.NewLine);

                            changeDetected = true;
                        }
                        else
                        {
                            Console.Write(" NO CHANGE REQUIRED" + Environment.NewLine);
                        }
                    }
                    else
                    {
                        Console.Write(" NO BuonoPastoElettronico WAS FOUND" + Environment.NewLine);
                    }

                    string newElementContent = @"
<command name=""bpe"" action-name=""BuonoPastoElettronico"" action-parameter=""p1"" interpreter-state=""Normal"">
    <validation-pattern><![CDATA[^(\[balance\]|\[reprint\]|\[totals\]|\[close\])?(\[amoney\])?(\[bpe\])$]]></validation-pattern>
    <preconditions>
    <precondition>
        <state variable=""StateUser"" value=""Declared""></state>
    </precondition>
    </preconditions>
</command>
";

                    XElement newElement = XElement.Parse(newElementContent);

                    IEnumerable<XElement> elements2;

                    elements2 =
                        from el in XDocumentRoot.Elements().ElementAt(2).Elements()
                        where
                            (string)el.Attribute("name") == "bpe" &&
                            (string)el.Attribute("action-name") == "BuonoPastoElettronico" &&
                            (string)el.Attribute("action-parameter") == "p1"
                        select el;

                    Console.Write("  |- Add 'BPE2' Command ...");

                    if (elements2.Count() == 0)
                    {
                        if (elements.Count() == 1)
                        {
                            elements.ElementAt(0).AddBeforeSelf(newElement);
                        }
                        else
                        {
                            XDocumentRoot.Elements().ElementAt(2).Add(newElement);
                        }

                        Log.WriteLog("Add 'bpe2' Command - OK");
                        Console.Write(" DONE" + Environment.NewLine);

                        changeDetected = true;
                    }
                    else
                    {
                        Console.Write(" NO CHANGE REQUIRED" + Environment.NewLine);
                    }


                    if (changeDetected)
                    {
                        XDocumentRoot.Save(exeFolder + FileName);
                    }
                }
                #endregion

                FileName = "services.config";
                changeDetected = false;

                if (File.Exists(exeFolder + FileName))
                {
                    Console.WriteLine("");
                    Console.WriteLine(" [+] Aggiorno " + FileName);

                    BackUpConfiguration(exeFolder, "1.2.0.12", FileName);

                    XDocumentToSave = XDocument.Load(exeFolder + FileName);
                    XDocumentRoot = XElement.Parse(XDocumentToSave.ToString());
                    XNamespace defaultNamespace = XDocumentRoot.GetDefaultNamespace();

                    XElement newObject;
                    IEnumerable<XElement> elements;
                    IEnumerable<XElement> elements2;

                    newObject = new XElement(defaultNamespace + "entry", new XAttribute("key", "PremiumDetails"), new XAttribute("value-ref", "FSCounterDAO"));
                    elements = from el in XDocumentRoot.Elements()
                               where (string)el.Attribute("name") == "CounterService"
                               select el;

                    Console.Write("  |- Add entry PremiumDetails ...");

                    if (elements.Count() == 1)
                    {
                        elements2 = from el in elements.ElementAt(0).Elements()
                                    where (string)el.Attribute("name") == "DaoTable"
                                    select el;

                        if (elements2.Count() == 1)
                        {
                            IEnumerable<XElement> elements3 =
                                from el in elements2.ElementAt(0).Elements().ElementAt(0).Elements()
                                where (string)el.Attribute("key") == "PremiumDetails"
                                select el;

                            if (elements3.Count() == 0)
                            {
                                elements2.ElementAt(0).Elements().ElementAt(0).Add(newObject);

                                Log.WriteLog("Add entry PremiumDetails - OK");
                                Console.Write(" DONE" + Environment.NewLine);

                                changeDetected = true;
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

                    newObject = new XElement(

                        defaultNamespace + "entry",
                        new XAttribute("key", "AMoneyBPEProgressiveNumber"),
                        new XAttribute("value-ref", "FSCounterDAO")
                    );


                    Console.Write("  |- Add entry AMoneyBPEProgressiveNumber ...");

                    if (elements.Count() == 1)
                    {
                        IEnumerable<XElement> elements3 =
                            from el in elements.ElementAt(0).Elements()
                            where (string)el.Attribute("name") == "DaoTable"
                            select el;

                        if (elements3.Count() == 1)
                        {
                            IEnumerable<XElement> elements4 =
                                from el in elements3.ElementAt(0).Elements().ElementAt(0).Elements()
                                where (string)el.Attribute("key") == "AMoneyBPEProgressiveNumber"
                                select el;

                            if (elements4.Count() == 0)
                            {
                                elements3.ElementAt(0).Elements().ElementAt(0).Add(newObject);

                                Log.WriteLog("Add entry AMoneyBPEProgressiveNumber - OK");
                                Console.Write(" DONE" + Environment.NewLine);

                                changeDetected = true;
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

                    if (changeDetected)
                    {
                        XDocumentRoot.Save(exeFolder + FileName);
                    }
                }

                FileName = "engine.config";
                changeDetected = false;

                if (File.Exists(exeFolder + FileName))
                {
                    Console.WriteLine("");
                    Console.WriteLine(" [+] Aggiorno " + FileName);

                    BackUpConfiguration(exeFolder, "1.2.0.12", FileName);

                    XDocumentToSave = XDocument.Load(exeFolder + FileName);
                    XDocumentRoot = XElement.Parse(XDocumentToSave.ToString());
                    XNamespace defaultNamespace = XDocumentRoot.GetDefaultNamespace();

                    XElement newObject;
                    IEnumerable<XElement> elements;
                    IEnumerable<XElement> elements2;
                    IEnumerable<XElement> elements3;

                    newObject = new XElement(

                        defaultNamespace + "object",
                        new XAttribute("name", "GiftCardEMVServiceEmitter"),
                        new XAttribute("type", "Orange.Base.Engine.Documents.Emitter.GiftCardEMVServiceEmitter, Orange.Base.Engine")
                    );

                    elements =
                        from el in XDocumentRoot.Elements()
                        where (string)el.Attribute("name") == "DocumentController"
                        select el;

                    Console.Write("  |- Add object GiftCardEMVServiceEmitter ...");

                    if (elements.Count() == 1)
                    {
                        elements2 =
                            from el in elements.ElementAt(0).Elements()
                            where
                                (string)el.Attribute("name") == "DocumentTypeEmitterMap"
                            select el;

                        if (elements2.Count() == 1)
                        {
                            elements3 =
                                from el in elements2.ElementAt(0).Elements().ElementAt(0).Elements()
                                where
                                    (string)el.Attribute("key") == "Receipt"
                                select el;

                            if (elements3.Count() == 1)
                            {
                                IEnumerable<XElement> elements4 =
                                    from el in elements3.ElementAt(0).Elements().ElementAt(0).Elements()
                                    where
                                        (string)el.Attribute("name") == "GiftCardEMVServiceEmitter"
                                    select el;

                                if (elements4.Count() == 0)
                                {
                                    elements3.ElementAt(0).Elements().ElementAt(0).Add(newObject);

                                    Log.WriteLog("Add entry GiftCardEMVServiceEmitter - OK");
                                    Console.Write(" DONE" + Environment.NewLine);

                                    changeDetected = true;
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

                    newObject = new XElement(defaultNamespace + "entry", new XAttribute("key", "GiftCardEMVService"), new XAttribute("value-ref", "GiftCardEMVService"));
                    elements = from el in XDocumentRoot.Elements()
                               where (string)el.Attribute("name") == "DocumentController"
                               select el;

                    Console.Write("  |- Add object GiftCardEMVService ...");

                    if (elements.Count() == 1)
                    {
                        elements2 = from el in elements.ElementAt(0).Elements()
                                    where (string)el.Attribute("name") == "RequesterMap"
                                    select el;

                        if (elements2.Count() == 1)
                        {
                            elements3 = from el in elements2.ElementAt(0).Elements().ElementAt(0).Elements()
                                        where (string)el.Attribute("key") == "GiftCardEMVService"
                                        select el;

                            if (elements3.Count() == 0)
                            {
                                elements2.ElementAt(0).Elements().ElementAt(0).Add(newObject);

                                Log.WriteLog("Add entry GiftCardEMVService - OK");
                                Console.Write(" DONE" + Environment.NewLine);

                                changeDetected = true;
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
                    else
                    {
                        Console.Write(" NO DocumentController WAS FOUND" + Environment.NewLine);
                    }

                    string newElementContent = @"
 <object name=""GiftCardEMVService"" type=""Orange.Base.Engine.Documents.Requester.MoneticaEMV.GiftCardEMVRequester, Orange.Base.Engine.Documents.Requester.MoneticaEMV"">
    <property name=""ClearMessage"" value=""false"" />
    <property name=""PaymentCode"" value=""OGCS"" />
    <property name=""MaskPAN"" value=""true"" />
  </object>
";
                    XElement newElement = XElement.Load(new StringReader(newElementContent));


                    foreach (var node in newElement.DescendantsAndSelf())
                    {
                        node.Name = defaultNamespace + node.Name.LocalName;
                    }


                    {
                        IEnumerable<XElement> elements5 =
                            from el in XDocumentRoot.Elements()
                            where
                                (string)el.Attribute("name") == "GiftCardEMVService"
                            select el;

                        Console.Write("  |- Add object GiftCardEMVService ...");

                        if (elements5.Count() == 0)
                        {
                            XElement elementFound = null;

                            foreach (var el in XDocumentRoot.Elements())
                            {
                                if ((string)el.Attribute("name") == "GiftCardEMVService")
                                {
                                    elementFound = el;
                                    break;
                                }
                            }

                            if (elementFound != null)
                                elementFound.AddAfterSelf(newElement);
                            else
                                XDocumentRoot.Add(newElement);

                            Log.WriteLog("Add object GiftCardEMVService - OK");
                            Console.Write(" DONE" + Environment.NewLine);

                            changeDetected = true;
                        }
                        else
                        {
                            Console.Write(" NO CHANGE REQUIRED" + Environment.NewLine);
                        }

                        if (changeDetected)
                        {
                            XDocumentRoot.Save(exeFolder + FileName);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Log.WriteLog(ex);
                throw ex;
            }
        }

        private void Registar_Dlls(string filePath, bool unregister)
        {
            try
            {
                string arguments = "/s \"" + filePath + "\"";

                if (unregister)
                {
                    arguments = "/u " + arguments;
                }

                Process process = new Process();
                process.StartInfo.FileName = "regsvr32.exe";
                process.StartInfo.Arguments = arguments;
                process.StartInfo.UseShellExecute = false;
                process.StartInfo.CreateNoWindow = true;
                process.StartInfo.RedirectStandardOutput = true;
                process.Start();
                process.WaitForExit();
                int retVal = process.ExitCode;

                Log.WriteLog($"dir   : {arguments}");
                Log.WriteLog($"result: {retVal}");
                process.Close();
            }
            catch (Exception ex)
            {
                Log.WriteLog($"aggiornamento pagamento.dll {ex}");
            }
        }
    }
}
