using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Xml.Linq;

namespace Orange.UpdateConfiguration
{
	public partial class ConfigController
	{
		/// <summary>
        /// Per trasferimenti unificati post installazione da v.v. <= 1.2.0.6 a 1.2.0.7
        /// </summary>
        public void UpdateConfigurationFiles_1_2_0_6_to_1_2_0_7()
        {
            try
            {
                Console.WriteLine("UpdateConfigurationFiles_1_2_0_6_to_1_2_0_7()");
                Log.WriteLog("UpdateConfigurationFiles_1_2_0_6_to_1_2_0_7()");

                string sCurrentBinFolder = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location) + @"\";

                const int engineConfig_Position_RegExReinitialize_Index = 2;

                string path1      = sCurrentBinFolder,
                       fileName1  = "engineConfiguration.config";
                bool additionalChangeFlag = false;

                if (File.Exists(path1+fileName1))
                {
                    Console.WriteLine("");
                    Console.WriteLine(" [+] Aggiorno engineConfiguration.config");
                    BackUpConfiguration(path1, "1.2.0.6", fileName1);

                    var xml = XDocument.Load(path1+fileName1);
                    XElement root = XElement.Parse(xml.ToString());
                    
                    XNamespace nameSpace = root.GetDefaultNamespace();

                    XElement newRegExReinitializeTag = new XElement("validation-pattern", new XCData("^(\\d*\\[packet\\])?(\\[reinitialize\\])$"));

                    var reinitializeAction = root.Elements().ElementAt(engineConfig_Position_RegExReinitialize_Index).Elements().Where(obj => (string)obj.Attribute("name") == "reinitialize" & (string)obj.Attribute("action-name") == "Reinitialize");

                    // Cerco la stringa Action Class per reinitialize per isolare il nodo dei parametri
                    Console.Write("  |- Update Reinitialize validation-pattern ...");
                    if (reinitializeAction.Count() == 1)
                    {
                        if (!reinitializeAction.ElementAt(0).Element("validation-pattern").Value.Equals(newRegExReinitializeTag.Value))
                        {
                            reinitializeAction.ElementAt(0).Element("validation-pattern").Remove();
                            Log.WriteLog("Remove Reinitialize/validation-pattern - OK");
                            Console.Write(" REMOVE,");

                            reinitializeAction.ElementAt(0).AddFirst(newRegExReinitializeTag);
                            Log.WriteLog("Add Reinitialize/validation-pattern - OK");
                            Console.Write(" ADD,");

                            Console.Write(" DONE" + Environment.NewLine);
                            additionalChangeFlag = true;
                        }
                        else
                            Console.Write(" NO CHANGE REQUIRED" + Environment.NewLine);
                    }
                    else
                        Console.Write(" NO Reinitialize WAS FOUND" + Environment.NewLine);

                    if(additionalChangeFlag)
                        root.Save(path1+fileName1);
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
