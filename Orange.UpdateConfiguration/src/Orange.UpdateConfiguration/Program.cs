/*
 * Takes two version numbers from the command line, reads the configuration of Orange.exe in this
 * executable's directory, and runs the ConfigController update step or steps registered for that
 * exact pair of versions. Main parses the arguments, gets the nhibernate connection string through
 * GetNameValueCollectionSection and takes the appSettings collection, then passes both to a new
 * ConfigController. After that it dispatches on a "from_to" key. Log.init runs before anything
 * writes to the log. Each failure path writes a message to the console and to Log and ends the
 * process with exit code -1; a matched update that completes simply returns.
 */
namespace Orange.UpdateConfiguration
{
    using System;
    using System.Collections.Specialized;
    using System.Configuration;
    using System.IO;
    using System.Reflection;
    using System.Xml;

    public class Program
    {
        public static void Main(string[] args)
        {
            try
            {
                Log.init();

                // Exactly two arguments are expected: the installed version first, the target
                // version second. Any other count goes to the else branch and exits.
                if (args.Length == 2)
                {
                    Version version;
                    Version versionInfo;
                    // Both strings must parse as System.Version, meaning two to four numeric
                    // components. Otherwise the constructor throws and the program exits here
                    // without touching any configuration.
                    try
                    {
                        version = new Version(args[0]);
                        versionInfo = new Version(args[1]);
                    }
                    catch (Exception ex)
                    {
                        Console.Write("Parametri non validi!");

                        Log.WriteLog(new Exception("Parametri non validi!", ex));

                        // Environment.Exit ends the process, so the return after it is not
                        // reached; the same holds for the other exit paths below.
                        Environment.Exit(-1);
                        return;
                    }

                    // The connection string stays empty if the nhibernate section cannot be read
                    // or lacks the key, and ConfigController still receives that empty value.
                    string connectionString = "";
                    KeyValueConfigurationCollection appSettings = null;

                    var rootDirectory = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location) + "\\";
                    try
                    {
                        // OpenExeConfiguration is given the path of Orange.exe, not this program's
                        // own path, so the settings read and later updated are the main
                        // application's.
                        var config = ConfigurationManager.OpenExeConfiguration(rootDirectory + "\\Orange.exe");
                        // The helper catches its own errors and returns an empty or partial
                        // collection. A missing or malformed nhibernate section therefore does not
                        // reach the catch below.
                        var sectionNameValueCollection = GetNameValueCollectionSection("nhibernate", config);
                        // A NameValueCollection indexer returns null for an absent key, which this
                        // check relies on to keep the empty default.
                        if (sectionNameValueCollection["hibernate.connection.connection_string"] != null)
                        {
                            connectionString = sectionNameValueCollection["hibernate.connection.connection_string"];
                        }

                        appSettings = config.AppSettings.Settings;
                    }
                    catch (Exception ex)
                    {
                        Console.Write("Errore durante il caricamento della configurazione di Orange.exe - " + rootDirectory + "\\Orange.exe");

                        Log.WriteLog(new Exception("Errore durante il caricamento della configurazione di Orange.exe", ex));

                        Environment.Exit(-1);
                        return;
                    }

                    var cc = new ConfigController(connectionString, appSettings);

                    var versionNumber = version.ToString() + '_' + versionInfo.ToString();
                    switch (versionNumber)
                    {
                        case "1.0.1.0_1.0.1.1": cc.UpdateConfigurationFiles_1_0_1_0_to_1_0_1_1(); break;
                        case "1.0.3.21_1.0.4.0": cc.UpdateConfigurationFiles_1_0_3_21_to_1_0_4_0(); break;
                        case "1.0.4.1_1.0.4.2": cc.UpdateConfigurationFiles_1_0_4_1_to_1_0_4_2(); break;
                        case "1.0.4.5_1.0.4.6": cc.UpdateConfigurationFiles_1_0_4_5_to_1_0_4_6(); break;
                        case "1.0.4.8_1.0.4.9": cc.UpdateConfigurationFiles_1_0_4_8_to_1_0_4_9(); break;
                        case "1.0.4.8_1.0.5.0": cc.UpdateConfigurationFiles_1_0_4_8_to_1_0_5_0(); break;
                        case "1.0.4.9_1.0.5.0": cc.UpdateConfigurationFiles_1_0_4_9_to_1_0_5_0(); break;
                        case "1.0.5.4_1.0.6.0": cc.UpdateConfigurationFiles_1_0_5_4_to_1_0_6_0(); break;
                        case "1.0.6.3_1.0.7.0": cc.UpdateConfigurationFiles_1_0_6_3_to_1_0_7_0(); break;
                        case "1.0.7.1_1.0.7.2": cc.UpdateConfigurationFiles_1_0_7_1_to_1_0_7_2(); break;
                        case "1.0.7.2_1.0.8.0": cc.UpdateConfigurationFiles_1_0_7_2_to_1_0_8_0(); break;
                        case "1.0.8.3_1.0.8.4": cc.UpdateConfigurationFiles_1_0_8_3_to_1_0_8_4(); break;
                        case "1.0.8.4_1.0.8.5": cc.UpdateConfigurationFiles_1_0_8_4_to_1_0_8_5(); break;
                        case "1.0.8.5_1.0.8.7": cc.UpdateConfigurationFiles_1_0_8_5_to_1_0_8_7(); break;
                        case "1.0.8.7_1.0.8.9": cc.UpdateConfigurationFiles_1_0_8_7_to_1_0_8_9(); break;
                        case "1.0.8.8_1.0.8.9": cc.UpdateConfigurationFiles_1_0_8_8_to_1_0_8_9(); break;
                        case "1.0.8.9_1.0.8.10": cc.UpdateConfigurationFiles_1_0_8_9_to_1_0_8_10(); break;
                        case "1.0.8.11_1.0.8.12": cc.UpdateConfigurationFiles_1_0_8_11_to_1_0_8_12(); break;
                        case "1.0.8.10_1.0.9.0": cc.UpdateConfigurationFiles_1_0_8_10_to_1_0_9_0(); break;
                        case "1.0.9.0_1.0.9.1": cc.UpdateConfigurationFiles_1_0_9_0_to_1_0_9_1(); break;
                        case "1.0.9.1_1.0.9.2": cc.UpdateConfigurationFiles_1_0_9_1_to_1_0_9_2(); break;
                        case "1.0.9.2_1.0.9.3": cc.UpdateConfigurationFiles_1_0_9_2_to_1_0_9_3(); break;
                        case "1.0.9.2_1.0.9.4": cc.UpdateConfigurationFiles_1_0_9_2_to_1_0_9_4(); break;
                        case "1.0.9.4_1.0.9.5": cc.UpdateConfigurationFiles_1_0_9_4_to_1_0_9_5(); break;
                        case "1.0.8.15_1.0.9.5": cc.UpdateConfigurationFiles_1_0_8_15_to_1_0_9_5(); break;
                        case "1.0.9.5_1.0.9.6": cc.UpdateConfigurationFiles_1_0_9_5_to_1_0_9_6(); break;
                        case "1.0.9.6_1.1.0.1": cc.UpdateConfigurationFiles_1_0_9_6_to_1_1_0_1(); break;
                        case "1.1.0.1_1.1.0.2": cc.UpdateConfigurationFiles_1_1_0_1_to_1_1_0_2(); break;
                        case "1.1.0.2_1.1.0.3": cc.UpdateConfigurationFiles_1_1_0_2_to_1_1_0_3(); break;
                        case "1.0.9.7_1.1.0.1": cc.UpdateConfigurationFiles_1_0_9_7_to_1_1_0_1(); break;
                        case "1.1.0.3_1.1.0.4": cc.UpdateConfigurationFiles_1_1_0_3_to_1_1_0_4(); break;
                        case "1.1.0.4_1.1.0.5": cc.UpdateConfigurationFiles_1_1_0_4_to_1_1_0_5(); break;
                        case "1.1.0.5_1.1.0.6": cc.UpdateConfigurationFiles_1_1_0_5_to_1_1_0_6(); break;
                        case "1.1.0.6_1.1.0.7": cc.UpdateConfigurationFiles_1_1_0_6_to_1_1_0_7(); break;
                        case "1.1.0.7_1.2.0.1": cc.UpdateConfigurationFiles_1_1_0_7_to_1_2_0_1(); break;
                        case "1.2.0.2_1.2.0.3": cc.UpdateConfigurationFiles_1_2_0_2_to_1_2_0_3(); break;
                        case "1.2.0.3_1.2.0.4": cc.UpdateConfigurationFiles_1_2_0_3_to_1_2_0_4(); break;
                        case "1.2.0.4_1.2.0.5": cc.UpdateConfigurationFiles_1_2_0_4_to_1_2_0_5(); break;
                        case "1.2.0.5_1.2.0.6": cc.UpdateConfigurationFiles_1_2_0_5_to_1_2_0_6(); break;
                        case "1.2.0.6_1.2.0.7": cc.UpdateConfigurationFiles_1_2_0_6_to_1_2_0_7(); break;
                        case "1.2.0.7_1.2.0.8": cc.UpdateConfigurationFiles_1_2_0_7_to_1_2_0_8(); break;
                        case "1.2.0.8_1.2.0.9": cc.UpdateConfigurationFiles_1_2_0_8_to_1_2_0_9(); break;
                        case "1.2.0.9_1.2.0.10": cc.UpdateConfigurationFiles_1_2_0_9_to_1_2_0_10(); break;
                        case "1.2.0.10_1.2.0.11": cc.UpdateConfigurationFiles_1_2_0_10_to_1_2_0_11(); break;
                        case "1.2.0.11_1.2.0.12": cc.UpdateConfigurationFiles_1_2_0_11_to_1_2_0_12(); break;
                        case "1.2.0.12_1.2.0.14": cc.UpdateConfigurationFiles_1_2_0_12_to_1_2_0_14(); break;
                        case "1.2.0.12_1.2.0.15": cc.UpdateConfigurationFiles_1_2_0_12_to_1_2_0_15(); break;
                        // This pair runs two steps in sequence, 14 to 15 and then 15 to 16. The
                        // second step therefore starts from what the first one produced, and
                        // swapping them would apply the later step to the older layout.
                        case "1.2.0.14_1.2.0.16":
                            cc.UpdateConfigurationFiles_1_2_0_14_to_1_2_0_15();
                            cc.UpdateConfigurationFiles_1_2_0_15_to_1_2_0_16();
                            break;
                        case "1.2.0.15_1.2.0.16": cc.UpdateConfigurationFiles_1_2_0_15_to_1_2_0_16(); break;
                        case "1.2.0.16_1.2.0.18": cc.UpdateConfigurationFiles_1_2_0_16_to_1_2_0_18(); break;
                        case "1.2.0.18_1.2.0.19": cc.UpdateConfigurationFiles_1_2_0_18_to_1_2_0_19(); break;
                        case "1.2.0.19_1.2.0.20": cc.UpdateConfigurationFiles_1_2_0_19_to_1_2_0_20(); break;
                        case "1.2.0.18_1.2.0.20": cc.UpdateConfigurationFiles_1_2_0_18_to_1_2_0_20(); break;
                        case "1.2.0.20_1.2.0.21": cc.UpdateConfigurationFiles_1_2_0_20_to_1_2_0_21(); break;
                        case "1.2.0.20_1.2.0.22": cc.UpdateConfigurationFiles_1_2_0_20_to_1_2_0_22(); break;
                        case "1.2.0.21_1.2.0.22": cc.UpdateConfigurationFiles_1_2_0_21_to_1_2_0_22(); break;
                        case "1.2.0.21_1.2.0.23": cc.UpdateConfigurationFiles_1_2_0_21_to_1_2_0_23(); break;
                        case "1.2.0.22_1.2.0.23": cc.UpdateConfigurationFiles_1_2_0_22_to_1_2_0_23(); break;
                        case "1.2.0.24_1.2.0.25": cc.UpdateConfigurationFiles_1_2_0_24_to_1_2_0_25(); break;
                        case "1.2.0.25_1.2.0.26": cc.UpdateConfigurationFiles_1_2_0_25_to_1_2_0_26(); break;
                        case "1.2.0.26_1.2.0.27": cc.UpdateConfigurationFiles_1_2_0_26_to_1_2_0_27(); break;
                        case "1.2.0.27_1.2.0.28": cc.UpdateConfigurationFiles_1_2_0_27_to_1_2_0_28(); break;
                        case "1.2.0.28_1.2.0.29": cc.UpdateConfigurationFiles_1_2_0_28_to_1_2_0_29(); break;
                        case "1.2.0.32_1.2.0.33": cc.UpdateConfigurationFiles_1_2_0_32_to_1_2_0_33(); break;
                        case "1.2.0.33_1.2.0.34": cc.UpdateConfigurationFiles_1_2_0_33_to_1_2_0_34(); break;
                        case "1.2.0.34_1.2.0.35": cc.UpdateConfigurationFiles_1_2_0_34_to_1_2_0_35(); break;
                        // An unlisted pair calls no update method, logs the key it looked for, and
                        // exits with -1.
                        default: Console.Write("Nessun aggiornamento gestito per " + versionNumber); Log.WriteLog(new Exception("Nessun aggiornamento gestito per " + versionNumber)); Environment.Exit(-1); return;
                    }
                }
                else
                {
                    // The argument count was not two.
                    Console.Write("Parametri mancanti!");

                    Log.WriteLog(new Exception("Parametri mancanti!"));

                    Environment.Exit(-1);
                    return;
                }
            }
            catch (Exception ex)
            {
                // This catch receives anything thrown outside the inner handlers, including
                // exceptions from the ConfigController constructor or from the selected update
                // method. It logs the full exception and exits with -1.
                Console.Write(ex);

                Log.WriteLog(ex);

                Environment.Exit(-1);
            }
        }

        /// <summary>
        /// Reads a section as raw XML rather than as a typed section object. It takes each child of
        /// the section's root element that has attributes and adds its first attribute's value as
        /// the key and its second attribute's value as the value. Attribute order matters, not
        /// attribute names: &lt;add key="a" value="b"/&gt; and &lt;x foo="a" bar="b"/&gt; both add
        /// a → b.
        /// </summary>
        private static NameValueCollection GetNameValueCollectionSection(string sSection, Configuration config)
        {
            var sectionnvc = new NameValueCollection();
            var xmlDoc = new XmlDocument();

            try
            {
                // GetSection returns null for an undeclared section. The following dereference
                // then throws, and the catch below turns that into an empty result.
                var sXmlNode = config.GetSection(sSection).SectionInformation.GetRawXml();

                xmlDoc.LoadXml(sXmlNode);

                // The raw XML's first node is the section element itself, so its children are the
                // individual entries.
                var xmlNodeList = xmlDoc.ChildNodes[0];
                foreach (XmlNode node in xmlNodeList)
                {
                    // Text and comment nodes have no attribute collection and are skipped here.
                    if (node.Attributes != null)
                    {
                        // An element with fewer than two attributes throws at this index. The loop
                        // stops there, but the pairs added before it are kept and returned. A
                        // repeated key is not replaced: NameValueCollection keeps both values, and
                        // its indexer returns them joined with a comma.
                        sectionnvc.Add(node.Attributes[0].Value, node.Attributes[1].Value);
                    }
                }
            }
            catch (Exception e)
            {
                // The failure is logged and not rethrown, so callers receive whatever was
                // collected up to that point.
                Log.WriteLog(new Exception("Errore durante il caricamento della configurazione di Orange.exe - GetNameValueCollectionSection: ", e));
            }

            return sectionnvc;
        }
    }
}
