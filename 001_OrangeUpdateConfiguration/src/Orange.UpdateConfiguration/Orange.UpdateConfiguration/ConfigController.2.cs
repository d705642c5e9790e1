using System;
using System.Linq;
using System.Xml.Serialization;
using System.IO;
using System.Xml.Linq;
using System.Reflection;

namespace Orange.UpdateConfiguration 
{
    public partial class ConfigController
    {
        #region Private Methods

        
        /// <summary>
        /// Update Devices.config 1.2.0.24
        /// Add PaymentDocType in FiscalPrinterDevice and TestFiscalPrinterDevice:
        /// </summary>
        private void UpdateDevicesConfig(string configurationPath, string filename)
        {
            bool isDirty = false;
            if (File.Exists(configurationPath + filename))
            {
                Console.WriteLine("");
                Console.WriteLine(" [+] Aggiorno " + filename + ".config");
                this.BackUpConfiguration(configurationPath, "1.2.0.24",filename);


                XDocument doc = XDocument.Load(configurationPath + filename);

                XElement xRoot = XElement.Parse(doc.ToString());
                XNamespace ns = xRoot.GetDefaultNamespace();


                
                string myXmlBlock =
                    "\r\n    <entry key=\"PaymentDocType\">" +
			        "\r\n\t\t<dictionary key-type=\"string\" value-type=\"string\">" +
				    "\r\n\t\t<entry key=\"TemplateFileName\">" +
				    "\r\n\t\t\t<value>PaymentDocTypeReport.vm</value>" +
				    "\r\n\t\t</entry>" +
				    "\r\n\t\t<entry key=\"TemplateType\">" +
				    "\r\n\t\t\t<value>xml</value>" +
				    "\r\n\t\t</entry>" +
				    "\r\n\t\t<entry key=\"PreviewTemplateFileName\">" +
				    "\r\n\t\t\t<value>PaymentDocTypeReportPreview.vm</value>" +
				    "\r\n\t\t</entry>" +
				    "\r\n\t\t<entry key=\"StyleSheet\">" +
				    "\r\n\t\t\t<value>Template\\CSS\\ReportTemplate.css</value>" +
				    "\r\n\t\t</entry>" +
				    "\r\n\t\t<entry key=\"Preview\">" +
				    "\r\n\t\t\t<value>true</value>" +
				    "\r\n\t\t</entry>" +
				    "\r\n\t\t<entry key=\"NumberOfCopies\">" +
				    "\r\n\t\t\t<value>1</value>" +
				    "\r\n\t\t</entry>" +
				    "\r\n\t\t</dictionary>" +
				    "\r\n\t</entry>" + "\r\n    ";

                XElement addElement = XElement.Parse(myXmlBlock);
                
                foreach (var el in addElement.DescendantsAndSelf())
                {
                    el.Name = ns + el.Name.LocalName;
                }


                var FiscalPrinterDevice =
                     from obj in xRoot.Elements()
                     where (string)obj.Attribute("name") == "FiscalPrinterDevice"
                     select obj;

                Console.Write("  |- Modify entry PaymentDocType on FiscalPrinterDevice ...");
                
                var FiscalPrinterDevice_Count = FiscalPrinterDevice.Count();
                if (FiscalPrinterDevice_Count==1)
                {
                    var DocumentTypeTemplateMap =
                    from obj in FiscalPrinterDevice.ElementAt(0).Elements()
                    where (string)obj.Attribute("name") == "DocumentTypeTemplateMap"
                    select obj;

                    int DocumentTypeTemplateMap_Count = DocumentTypeTemplateMap.Count();
                    if (DocumentTypeTemplateMap_Count == 1)
                    {
                        var check =
                         from obj in DocumentTypeTemplateMap.ElementAt(0).Elements().ElementAt(0).Elements()
                         where (string)obj.Attribute("key") == "PaymentDocType"
                         select obj;

                        if (!check.Any())
                        { 
                        DocumentTypeTemplateMap.ElementAt(0).Elements().ElementAt(0).Add(addElement);
                         Log.WriteLog("Add entry PaymentDocType on FiscalPrinterDevice - OK");
                            Console.Write(" DONE" + Environment.NewLine);
                            isDirty = true;
                        }
                        else 
                        {
                            Console.Write(" no action PaymentDocType required" + Environment.NewLine);
                        }                        
                    }
                    else
                    {
                        Console.WriteLine(" NO DocumentTypeTemplateMap WAS FOUND" + Environment.NewLine);
                    }
                }
                else
                {
                    Console.WriteLine(" NO FiscalPrinterDevice WAS FOUND" + Environment.NewLine);
                }



                myXmlBlock =
                    "\r\n    <entry key=\"PaymentDocType\">" +
		             "\r\n\t\t<dictionary key-type=\"string\" value-type=\"string\">" +
				     "\r\n\t\t<entry key=\"TemplateFileName\">" +
				     "\r\n\t\t\t<value>PaymentDocTypeReport.vm</value>" +
				     "\r\n\t\t</entry>" +
				     "\r\n\t\t<entry key=\"TemplateType\">" +
                     "\r\n\t\t\t<value>html</value>" +
				     "\r\n\t\t</entry>" +
				     "\r\n\t\t<entry key=\"PreviewTemplateFileName\">" +
				     "\r\n\t\t\t<value>PaymentDocTypeReportPreview.vm</value>" +
				     "\r\n\t\t</entry>" +
				     "\r\n\t\t<entry key=\"StyleSheet\">" +
				     "\r\n\t\t\t<value>Template\\CSS\\ReportTemplate.css</value>" +
				     "\r\n\t\t</entry>" +
				     "\r\n\t\t<entry key=\"Preview\">" +
				     "\r\n\t\t\t<value>true</value>" +
				     "\r\n\t\t</entry>" +
				     "\r\n\t\t<entry key=\"NumberOfCopies\">" +
				     "\r\n\t\t\t<value>1</value>" +
				     "\r\n\t\t</entry>" +
				     "\r\n\t\t</dictionary>" +
				     "\r\n\t</entry>" + "\r\n    ";

                addElement = XElement.Parse(myXmlBlock);
                
                foreach (var el in addElement.DescendantsAndSelf())
                {
                    el.Name = ns + el.Name.LocalName;
                }


                var TestFiscalPrinterDevice =
                     from obj in xRoot.Elements()
                     where (string)obj.Attribute("name") == "TestFiscalPrinterDevice"
                     select obj;

                Console.Write("  |- Modify entry PaymentDocType on TestFiscalPrinterDevice ...");
                
                var TestFiscalPrinterDevice_Count = TestFiscalPrinterDevice.Count();
                if (TestFiscalPrinterDevice_Count==1)
                {
                    var DocumentTypeTemplateMap =
                    from obj in TestFiscalPrinterDevice.ElementAt(0).Elements()
                               where (string)obj.Attribute("name") == "DocumentTypeTemplateMap"
                    select obj;

                    int DocumentTypeTemplateMap_Count = DocumentTypeTemplateMap.Count();
                    if (DocumentTypeTemplateMap_Count == 1)
                    {
                        var check =
                         from obj in DocumentTypeTemplateMap.ElementAt(0).Elements().ElementAt(0).Elements()
                                    where (string)obj.Attribute("key") == "PaymentDocType"
                         select obj;

                        if (!check.Any())
                        { 
                        DocumentTypeTemplateMap.ElementAt(0).Elements().ElementAt(0).Add(addElement);
                        Log.WriteLog("Add entry PaymentDocType on TestFiscalPrinterDevice - OK");
                            Console.Write(" DONE" + Environment.NewLine);
                            isDirty = true;
                        }
                        else 
                        {
                            Console.Write(" no action PaymentDocType required" + Environment.NewLine);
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

                if (isDirty) xRoot.Save(configurationPath + filename);
            }
        }
        #endregion

        #region Approssimazione

        public void UpdateConfigurationFiles_1_2_0_23_to_1_2_0_24()
        {
            try
            {
                Console.WriteLine("UpdateConfigurationFiles_1_2_0_23_to_1_2_0_24()");
                Log.WriteLog("UpdateConfigurationFiles_1_2_0_23_to_1_2_0_24()");

                String configurationPath = System.IO.Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().Location) + "\\";

            }
            catch (Exception err)
            {
                Log.WriteLog(err);
                throw err;
            }
        }
        #endregion

        public void UpdateConfigurationFiles_1_2_0_22_to_1_2_0_23()
        {
            try
            {
                Console.WriteLine("UpdateConfigurationFiles_1_2_0_22_to_1_2_0_23()");
                Log.WriteLog("UpdateConfigurationFiles_1_2_0_22_to_1_2_0_23()");

            }
            catch (Exception err)
            {
                Log.WriteLog(err);
                throw err;
            }
        }
    }
}
