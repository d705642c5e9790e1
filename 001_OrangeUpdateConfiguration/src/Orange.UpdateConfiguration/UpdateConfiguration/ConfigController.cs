using System;
using System.IO;
using System.Reflection;

namespace Orange.UpdateConfiguration
{
    public partial class ConfigController
    {
        public void UpdateConfigurationFiles_1_2_0_21_to_1_2_0_22()
        {
            try
            {
                Console.WriteLine("UpdateConfigurationFiles_1_2_0_21_to_1_2_0_22()");
                Log.WriteLog("UpdateConfigurationFiles_1_2_0_21_to_1_2_0_22()");

                string ApplicationFolder = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location) + "\\";
            }
            catch (Exception e)
            {
                Log.WriteLog(e);
                throw e;
            }
        }
    }
}
