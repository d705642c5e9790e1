/*
 * Drives a small Windows Forms window that applies one or more update packages to the folder this
 * executable sits in, then relaunches the program named by OrangeEXE. The constructor builds every
 * working path from app settings, and the Load handler calls Start, which waits for that program
 * to exit and runs DoUpdate on a BackgroundWorker. DoUpdate chains LoadUpdate, UpdateRun (one
 * UpdatePackage per entry, restoring from PathBackup on failure) and UpdateCompleted. Worker code
 * writes only to _context, whose PropertyChanged handler moves each change onto the UI thread.
 * Each step is also reported to the endpoint in _updateInfo.OrangeBoxUrl through Send, and unsent
 * messages are written as JSON files into PathDispatch.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Configuration;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Net;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using ICSharpCode.SharpZipLib.Zip;
using Newtonsoft.Json;
using Orange.AutoUpdater.Properties;

namespace Orange.AutoUpdater
{
    public class frmMain : Form
    {
        #region Constants

        /// <summary>
        /// File name of the program that is versioned, backed up against and relaunched; joined to
        /// PathRoot wherever it is used.
        /// </summary>
        private const string OrangeEXE = "Orange.exe";

        /// <summary>
        /// Process name polled by Start; it must stay equal to OrangeEXE without its extension, or
        /// the wait loop will not see the running program.
        /// </summary>
        private const string OrangeProcessName = "Orange";

        private const string UpdateDirectory = "_update";

        private const string BackupDirectory = "_backup";

        private const string UpdateFileLock = "update.loc";

        private const string UpdateErrorFile = "updateError.dat";

        private const string FileVersion = "OrangeClient.version.dll";

        private const string UpdateInfoFile = "updateinfo.xml";

        /// <summary>
        /// Progress units given to each package, so ProgressMaximum is the package count times 350;
        /// for two packages that is 700, and package index 1 starts at 350.
        /// </summary>
        private const int PACKAGE_LENGTH = 350;

        /// <summary>
        /// Fixed progress step added at three points inside UpdatePackage (after unzip, after the
        /// scan, at the end); with the file-copy range ending at start + 300, the last step lands
        /// exactly on start + 350, the next package's start.
        /// </summary>
        private const int PACKAGE_GAP = 50;

        #endregion

        #region Fields

        /// <summary>
        /// Matches the PropertyChanged handler's signature so _context_PropertyChanged can re-post
        /// itself through BeginInvoke.
        /// </summary>
        private delegate void PropertyChangedDelegate(object sender, PropertyChangedEventArgs e);

        /// <summary>
        /// Model shared by both threads: the worker only sets its properties, and every change is
        /// shown on the form through _context_PropertyChanged.
        /// </summary>
        public MainModel _context = new MainModel();

        /// <summary>
        /// Relative paths, each starting with a separator, filled by RecursiveGetFiles; callers
        /// replace the list before each scan because the method only appends.
        /// </summary>
        private List<string> filesToCopy = new List<string>();

        /// <summary>
        /// Set by LoadUpdate and read by every Send* method; until it is set, those methods fail on
        /// it and only log the error.
        /// </summary>
        private UpdateInfo _updateInfo;

        /// <summary>
        /// HTTP timeout in milliseconds for Send; the constructor replaces the 6000 default only
        /// with a positive value from the Timeout app setting.
        /// </summary>
        private int Timeout = 6000;

        /// <summary>
        /// Serialises log appends, since the UI thread and the worker thread both write to the same
        /// file.
        /// </summary>
        private readonly object logLock = new object();

        private IContainer components;

        private ProgressBar progressUpdate;

        private Label lblNewVersion;

        private Panel panel1;

        private Label lblDescription;

        #endregion

        #region Properties

        /// <summary>
        /// Destination of every copied file and base of the lock, version and log paths; set from
        /// the directory of the executing assembly.
        /// </summary>
        private string PathRoot
        {
            get;
            set;
        } //la cartella fissa dove c'è il updater

        /// <summary>
        /// Folder from the UpdateDir setting; it holds the update info file and one From_To
        /// subfolder per package.
        /// </summary>
        private string PathUpdate
        {
            get;
            set;
        }

        /// <summary>
        /// Folder from the DispatchDir setting where Send* methods drop messages they could not
        /// deliver over HTTP.
        /// </summary>
        private string PathDispatch
        {
            get;
            set;
        }

        /// <summary>
        /// Backup target under the BackupDir setting; overwritten files keep their pre-update copy
        /// here and UpdateRun restores from it when a package fails.
        /// </summary>
        private string PathBackup
        {
            get;
            set;
        }

        /// <summary>
        /// Log file named after the entry assembly's file name plus ".log" in PathRoot; it is
        /// truncated once in the constructor.
        /// </summary>
        private string PathLogFile
        {
            get;
            set;
        }

        /// <summary>
        /// Lock file in PathRoot; this code only deletes it, on success in UpdateCompleted and on
        /// failure in UpdateFailed.
        /// </summary>
        private string PathFileLock
        {
            get;
            set;
        }

        /// <summary>
        /// Text file that UpdateCompleted rewrites with the installed program's file version.
        /// </summary>
        private string PathFileVersion
        {
            get;
            set;
        }

        /// <summary>
        /// Update description inside PathUpdate; LoadUpdate parses its text as JSON into
        /// UpdateInfo.
        /// </summary>
        private string PathFileUpdateInfo
        {
            get;
            set;
        }

        #endregion

        #region Constructors

        /// <summary>
        /// Builds the form, wires the model to the UI and fixes all paths before Load runs, so the
        /// app settings UpdateDir, DispatchDir and BackupDir must all exist, since ToString is
        /// called directly on each lookup.
        /// </summary>
        public frmMain()
        {
            InitializeComponent();

            _context.PropertyChanged += new PropertyChangedEventHandler(_context_PropertyChanged);

            //sistemo tutti i percorsi utili per l'aggiornamento
            var _root = Directory.GetParent(Assembly.GetExecutingAssembly().Location).FullName;

            // Any path built by string concatenation below relies on this value having no trailing
            // separator, which Directory.GetParent(...).FullName provides.
            PathRoot = _root; //la cartella fissa dove c'è il updater, Orange e le altre DLL
            
            PathUpdate = ConfigurationManager.AppSettings["UpdateDir"].ToString(); //Updater.exe è nella root del path di aggiornamento 

            PathDispatch = ConfigurationManager.AppSettings["DispatchDir"].ToString(); //path per il dispatch dei mesagi verso la OrangeBox in caso di problemi

            // First choice of backup folder, named by the current local time (for example
            // 2024-05-01-09-30-00); it is replaced below when the program's file version can be
            // read.
            PathBackup = Path.Combine(ConfigurationManager.AppSettings["BackupDir"].ToString(), DateTime.Now.ToString("yyyy-MM-dd-HH-mm-ss")); //cartella di backup DATE TIME

            // Log paths are built from the entry assembly while PathRoot comes from the executing
            // assembly; both point at this executable when it runs on its own.
            PathLogFile = _root + "\\" + Path.GetFileName(Assembly.GetEntryAssembly().Location) + ".log";

            PathFileLock = _root + "\\" + UpdateFileLock;

            PathFileVersion = _root + "\\" + FileVersion;

            PathFileUpdateInfo = PathUpdate + "\\" + UpdateInfoFile;

            // A missing, empty, unparsable, zero or negative Timeout setting leaves the 6000 ms
            // default, because TryParse yields 0 on failure and only values above 0 are applied.
            var timeout = 0;

            if (!string.IsNullOrEmpty(ConfigurationManager.AppSettings["Timeout"]))
            {
                int.TryParse(ConfigurationManager.AppSettings["Timeout"], out timeout);
            }

            if (timeout > 0)
            {
                Timeout = timeout;
            }

            // Recreating the file empties any log from an earlier run; failure is ignored and _log
            // will try to append later anyway.
            try
            {
                File.Create(PathLogFile).Close();
            }
            catch
            {
            }

            // Naming the backup folder by the installed version means a rerun over the same
            // version reuses the same folder, and files already backed up there are kept rather
            // than overwritten.
            try
            {
                //leggo la versione del EXE di Orange In esecuzione, per logica la cartella di riferimento deve cambiare
                var versionInfo = FileVersionInfo.GetVersionInfo(PathRoot + "\\" + OrangeEXE);
                PathBackup = Path.Combine(ConfigurationManager.AppSettings["BackupDir"].ToString(), versionInfo.FileVersion); //cartella di backup Version Number
            }
            catch (Exception ex)
            {
                LogDebug("Impossibile determinare versione Orange.exe - " + ex.Message);
            }
        }

        #endregion

        #region UI Calls

        /// <summary>
        /// Appends one line per call, opening and closing the file each time so nothing stays
        /// buffered if the process ends abruptly.
        /// </summary>
        private void _log(string message)
        {
            lock (logLock)
            {
                using (StreamWriter logFile = new StreamWriter(PathLogFile, true))
                {
                    logFile.WriteLine(message);
                }
            }
        }

        /// <summary>
        /// The three level helpers stamp each line with the current UTC time and a level tag before
        /// passing it to _log.
        /// </summary>
        private void LogError(string message)
        {
            _log(DateTime.Now.ToUniversalTime() + " - ERROR - " + message);
        }

        private void LogDebug(string message)
        {
            _log(DateTime.Now.ToUniversalTime() + " - DEBUG - " + message);
        }

        private void LogInfo(string message)
        {
            _log(DateTime.Now.ToUniversalTime() + " - INFO - " + message);
        }

        /// <summary>
        /// Single place where model changes reach the controls; calls from the worker thread are
        /// re-posted asynchronously to the UI thread, so the worker never waits on the form.
        /// </summary>
        private void _context_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            //uso il propertychanged per essere sicuro che il GUI si aggiorni nel thread del form
            if (this.InvokeRequired)
            {
                // BeginInvoke queues the same call on the form's thread and returns at once; the
                // early return keeps this thread from touching controls.
                this.BeginInvoke(new PropertyChangedDelegate(_context_PropertyChanged), new object[] {sender, e});
                return;
            }

            // Each case copies one model property into a control; Description and
            // InstallingVersion are also logged as INFO, and ErrorDescription is only logged, as
            // ERROR.
            switch (e.PropertyName)
            {
                case "AppName":
                    this.Text = _context.AppName;
                    break;

                case "Version":
                    this.lblNewVersion.Text = _context.InstallingVersion;
                    break;

                case "Description":
                    this.lblDescription.Text = _context.Description;
                    LogInfo(_context.Description);
                    break;

                case "InstallingVersion":
                    this.lblNewVersion.Text = _context.InstallingVersion;
                    LogInfo(_context.InstallingVersion);
                    break;

                case "ProgressMaximum":
                    this.progressUpdate.Maximum = _context.ProgressMaximum;
                    break;

                case "ProgressValue":
                    this.progressUpdate.Value = _context.ProgressValue;
                    break;

                case "ProgressForeground":
                    this.progressUpdate.ForeColor = _context.ProgressForeground;
                    break;

                case "ErrorDescription":
                    LogError(_context.ErrorDescription);
                    break;

            }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Seeds the model, which fills the title and labels through PropertyChanged, then starts
        /// the update right away on the UI thread.
        /// </summary>
        private void frmMain_Load(object sender, EventArgs e)
        {
            //lego le risorse in linea e setto alcune proprietà
            _context.AppName = Resources.AppName;

            //per start sono uguali alle proprietà in linea
            _context.Version = Assembly.GetExecutingAssembly().GetName().Version.ToString();
            _context.Description = Resources.lblDescriptionStarting;

            _context.ProgressForeground = Color.Green;
            _context.ProgressMaximum = 0;
            _context.ProgressValue = 0;

            // Start blocks the UI thread while it waits for the program to exit, before the form
            // has painted its progress.
            Start();
        }

        /// <summary>
        /// Only proceeds when PathUpdate exists; otherwise it logs and closes the form, so the
        /// program is not relaunched on that path.
        /// </summary>
        private void Start()
        {
            try
            {
                if (Directory.Exists(PathUpdate))
                {
                    //attendo lo stop di Orange, al massimo 10 sec
                    int i = 0;
                    // Polls once a second until no process with OrangeProcessName is left; once
                    // more than ten polls have passed, each further poll also shows the
                    // ProcessCheck warning, and the loop keeps waiting.
                    while (Process.GetProcessesByName(OrangeProcessName).Length > 0)
                    {
                        Thread.Sleep(1000);
                        i++;
                        if (i > 10)
                        {
                            MessageBox.Show(string.Format(Resources.ProcessCheck, OrangeEXE), _context.AppName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        }
                    }

                    // The cursor is restored to an arrow by RunWorkerCompleted, or by the catch
                    // below if starting the worker throws.
                    this.Cursor = Cursors.WaitCursor;

                    // All file work runs in DoWork on a pool thread; RunWorkerCompleted fires on
                    // the UI thread and closes the form, whether DoUpdate succeeded or caught its
                    // own failure.
                    BackgroundWorker _backgroundWorker = new BackgroundWorker();

                    _backgroundWorker.DoWork += new DoWorkEventHandler(_backgroundWorker_DoWork);
                    _backgroundWorker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(_backgroundWorker_RunWorkerCompleted);

                    _backgroundWorker.RunWorkerAsync(1000);
                }
                else
                {
                    var description = Resources.UpdateNotFound;

                    LogDebug(description);

                    Close();
                }
            }
            catch (Exception ex)
            {
                try
                {
                    UpdateFailed(ex);
                    this.Cursor = Cursors.Arrow;
                }
                catch
                {
                    
                }
            }
        }

        /// <summary>
        /// Common failure path: removes the lock, turns the bar red, logs the message through
        /// ErrorDescription and reports INSTALL_UPDATE_ERROR; it does not relaunch the program.
        /// </summary>
        private void UpdateFailed(Exception ex)
        {
            // Read-only is cleared first because FileInfo.Delete refuses read-only files; any
            // error here is ignored so reporting still happens.
            if (File.Exists(PathFileLock))
            {
                try
                {
                    FileInfo fileInfo = new FileInfo(PathFileLock);
                    if (fileInfo.IsReadOnly)
                    {
                        fileInfo.IsReadOnly = false;
                    }
                    fileInfo.Delete();
                }
                catch
                {
                }
            }

            var description = Resources.UpdateError;

            _context.Description = description;

            _context.ProgressForeground = Color.Red;

            _context.ErrorDescription = ex.Message;

            // If _updateInfo was never loaded, SendMessage's own catch only logs the failure.
            SendMessage(OrangeBoxOperationType.INSTALL_UPDATE_ERROR, _context.InstallingVersion, _context.Description, _context.ProgressMaximum, _context.ProgressValue);

            // The pause leaves the red bar and error text on screen before the worker finishes and
            // the form closes.
            Thread.Sleep(1000);
         }

        /// <summary>
        /// Runs on the UI thread once DoWork returns; closing the form ends the application.
        /// </summary>
        private void _backgroundWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            this.Cursor = Cursors.Arrow;
            Close();
        }

        private void _backgroundWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            DoUpdate();
        }

        /// <summary>
        /// Worker entry point; any exception from loading, installing or finishing goes to
        /// UpdateFailed, and the program is relaunched only on success or when there is nothing to
        /// install.
        /// </summary>
        private void DoUpdate()
        {
            try
            {
                //carico ed eseguo l'aggiornamento
                if (LoadUpdate())
                {
                    _context.Description = Resources.lblDescriptionStarting; 
                    _context.ProgressValue = 0;

                    SendMessage(OrangeBoxOperationType.INSTALL_UPDATE, "Start Installazione", Resources.lblDescriptionStarting, _context.ProgressMaximum, _context.ProgressValue);

                    UpdateRun();

                    UpdateCompleted();
                }
                else
                {
                    _context.Description = Resources.UpdateNotFound;
                    _context.ProgressMaximum = 1;
                    _context.ProgressValue = 1;

                    Thread.Sleep(1000);

                    // With nothing to install, the bar is shown full (1 of 1) and the program is
                    // started again so it is not left stopped.
                    RestartOrange();
                }
            }
            catch (Exception ex)
            {
                UpdateFailed(ex);
            }
        }

        /// <summary>
        /// Returns true only when the info file parses into an UpdateInfo with at least one update
        /// plus a non-empty OrangeBoxUrl and ClintKey; it also links each update to its folder and
        /// sizes the progress bar.
        /// </summary>
        private bool LoadUpdate()
        {
            _context.ProgressMaximum = 0;

            // ProgressMaximum was reset to 0 above, so each false return leaves an empty bar until
            // DoUpdate sets it to 1.
            if (Directory.Exists(PathUpdate) && File.Exists(PathFileUpdateInfo))
            {
                try
                {
                    //deserializzo il file updateinfo.json
                    var jsonData = File.ReadAllText(PathFileUpdateInfo);

                    if (!string.IsNullOrEmpty(jsonData))
                    {
                        // A parse error is caught below, logged, and ends in a false return like a
                        // missing file.
                        _updateInfo = JsonConvert.DeserializeObject(jsonData, typeof (UpdateInfo)) as UpdateInfo;

                        // Without OrangeBoxUrl and ClintKey the updates are not applied at all,
                        // because the reporting calls need both.
                        if (_updateInfo != null && _updateInfo.Updates.Count > 0)
                        {
                            //controlla che ci sia la url della OB
                            if (string.IsNullOrEmpty(_updateInfo.OrangeBoxUrl) || string.IsNullOrEmpty(_updateInfo.ClintKey))
                            {
                                LogError("OrangeBox non configurato.");
                                return false;
                            }

                            //controllo che le cartelle con gli updater esistano
                            foreach (var update in _updateInfo.Updates)
                            {
                                // Each package folder is expected at PathUpdate\From_To, for
                                // example PathUpdate\1.2_1.3 for From "1.2" and To "1.3".
                                var subdir = Path.Combine(PathUpdate, (update.Value.From + "_" + update.Value.To));

                                if (Directory.Exists(subdir))
                                {
                                    // When that folder is missing, Folder is left unchanged; if it
                                    // is empty, UpdatePackage throws for that package.
                                    update.Value.Folder = subdir;
                                }
                            }

                            // For three updates this gives 3 * 350 = 1050 progress units.
                            _context.ProgressMaximum = _updateInfo.Updates.Count * PACKAGE_LENGTH;

                            return true;
                        }
                    }
                }
                catch (Exception ex)
                {
                    LogError("Impossibile deserializzare il file updateinfo.xml - " + ex.Message);
                }
            }

            LogInfo("Non c'è niente da aggiornare");

            return false;
        }

        /// <summary>
        /// Walks subfolders first, then this folder's files, and stores each path with dirRoot's
        /// full path removed, so C:\x\Client\bin\a.dll under root C:\x\Client becomes \bin\a.dll,
        /// ready to append to another root.
        /// </summary>
        private void RecursiveGetFiles(DirectoryInfo dirInfo, DirectoryInfo dirRoot)
        {
            var dirs = dirInfo.GetDirectories();

            foreach (var dir in dirs)
            {
                RecursiveGetFiles(dir, dirRoot);
            }

            var files = dirInfo.GetFiles();

            foreach (var file in files)
            {
                // Replace removes every occurrence of the root text in the path; results are
                // appended to filesToCopy.
                filesToCopy.Add(file.FullName.Replace(dirRoot.FullName, ""));
            }
        }

        /// <summary>
        /// Installs packages in the collection's enumeration order; on the first failure it copies
        /// everything in PathBackup back over PathRoot, reports the outcome and rethrows so
        /// DoUpdate ends in UpdateFailed.
        /// </summary>
        private void UpdateRun()
        {
            try
            {
                int index = 0;
                foreach (var update in _updateInfo.Updates)
                {
                    // Puts the bar at the start of this package's 350-unit block, for example 700
                    // for the third package.
                    _context.ProgressValue = index * PACKAGE_LENGTH;

                    UpdatePackage(index, update.Value);

                    index++;
                }
            }
            catch (Exception ex)
            {
                LogError(ex.Message);

                // Restore runs once for the whole run, after any package fails, so files changed
                // by earlier successful packages are also rolled back to their backed-up copies.
                _context.Description = Resources.RestoreBackup;
                _context.ProgressForeground = Color.Red;

                SendMessage(OrangeBoxOperationType.INSTALL_UPDATE_ERROR, _context.InstallingVersion, _context.Description, _context.ProgressMaximum, _context.ProgressValue);

                Thread.Sleep(1000);
                //tento un recupero del backup
                try
                {
                    // A fresh list keeps paths from the failed package's scan out of the restore
                    // set.
                    filesToCopy = new List<string>();

                    // Walking PathBackup as its own root yields paths relative to it, which map
                    // one-to-one onto PathRoot; a missing backup folder throws here and ends in
                    // the RestoreBackupERR report.
                    RecursiveGetFiles(new DirectoryInfo(PathBackup), new DirectoryInfo(PathBackup));

                    foreach (var file in filesToCopy)
                    {
                        FileInfo sourceFile = new FileInfo(PathBackup + file);

                        // Overwrites the installed file with its saved copy; a failure part way
                        // stops the restore and also goes to the RestoreBackupERR branch.
                        sourceFile.CopyTo(PathRoot + file, true);
                    }
                    _context.Description = Resources.RestoreBackupOK;

                    SendMessage(OrangeBoxOperationType.INSTALL_UPDATE_ERROR, _context.InstallingVersion, _context.Description, _context.ProgressMaximum, _context.ProgressValue);

                    Thread.Sleep(1000);
                }
                catch (Exception ex2)
                {
                    LogError(ex2.Message);

                    _context.Description = Resources.RestoreBackupERR;

                    SendMessage(OrangeBoxOperationType.INSTALL_UPDATE_ERROR, _context.InstallingVersion, _context.Description, _context.ProgressMaximum, _context.ProgressValue);

                    Thread.Sleep(1000);
                }

                //mando la eccezione alla OrangeBox
                SendInstallationError();

                // Rethrowing keeps DoUpdate from calling UpdateCompleted and sends it to
                // UpdateFailed.
                throw ex;
            }
        }



        /// <summary>
        /// Installs one package: extracts Client.zip into Folder\Client, lists its files, backs up
        /// each file it will overwrite, copies the new files into PathRoot, and runs the
        /// configuration tool when the package carries one.
        /// </summary>
        private void UpdatePackage(int index, PackageInfo package)
        {
            LogDebug("UpdatePackage");

            _context.InstallingVersion = string.Format(Resources.lblNewVersion, package.From, package.To);
            _context.Description = "";

            SendMessage(OrangeBoxOperationType.INSTALL_UPDATE, _context.InstallingVersion, Resources.lblDescriptionStarting, _context.ProgressMaximum, _context.ProgressValue);
            
            // Each package starts with an empty list, so files from an earlier package are not
            // copied again.
            filesToCopy = new List<string>();

            Thread.Sleep(1000);
           
            try
            {
                if (package != null)
                {
                    LogDebug(string.Format("UpdatePackage package.PreviousVersion : {0}", package.From));
                    LogDebug(string.Format("UpdatePackage package.Version : {0}", package.To));
                }

                LogDebug(string.Format("UpdatePackage pathPackage : {0}", package.Folder));

                // Covers packages whose From_To folder was not found by LoadUpdate; the throw goes
                // to this method's catch and then to UpdateRun's restore.
                if (string.IsNullOrEmpty(package.Folder))
                {
                    throw new Exception("Cartella packetto non trovata.");
                }

                // An existing Client folder is reused as is and Client.zip is only extracted when
                // that folder is absent, which lets a rerun skip extraction.
                var unzipClient = Path.Combine(package.Folder, "Client");

                //descomprimento il file Client.zip
                if (!Directory.Exists(unzipClient))
                {
                    _context.Description = Resources.lblDescriptionUnzip;

                    SendMessage(OrangeBoxOperationType.INSTALL_UPDATE, _context.InstallingVersion, _context.Description, _context.ProgressMaximum, _context.ProgressValue);

                    Thread.Sleep(1000);

                    try
                    {
                        FastZip fastZip = new FastZip();

                        // SharpZipLib's FastZip extracts the whole archive; the empty string is
                        // the file filter argument.
                        fastZip.ExtractZip(Path.Combine(package.Folder, "Client.zip"), unzipClient, "");
                    }
                    catch (Exception exd)
                    {
                        LogError(exd.Message);
                        throw exd;
                    }
                }

                // First gap step: block start + 50, whether or not extraction was needed.
                _context.ProgressValue += PACKAGE_GAP;

                _context.Description = Resources.lblDescriptionChecking;

                SendMessage(OrangeBoxOperationType.INSTALL_UPDATE, _context.InstallingVersion, _context.Description, _context.ProgressMaximum, _context.ProgressValue);

                Thread.Sleep(1000);

                //carico il filetree della cartella
                if (Directory.Exists(unzipClient))
                {
                    // Fills filesToCopy with paths relative to the Client folder, each with a
                    // leading separator, for joining to PathRoot and PathBackup.
                    RecursiveGetFiles(new DirectoryInfo(unzipClient), new DirectoryInfo(unzipClient));

                    // An extracted folder with no files makes the package folder, Client folder
                    // included, be deleted, so the copy step below finds no folder and copies
                    // nothing.
                    if (filesToCopy.Count <= 0 && Directory.Exists(package.Folder))
                    {
                        Directory.Delete(package.Folder, true);
                    }
                }

                //backup files
                _context.ProgressValue += PACKAGE_GAP;

                // Set when a copied file's path contains Orange.UpdateConfiguration.exe, so that
                // tool is run only after all of this package's files are in place.
                bool updateConfigurationFile = false;

                if (Directory.Exists(unzipClient))
                {
                    _context.Description = Resources.lblDescriptionStartCopy;

                    SendMessage(OrangeBoxOperationType.INSTALL_UPDATE, _context.InstallingVersion, _context.Description, _context.ProgressMaximum, _context.ProgressValue);

                    Thread.Sleep(1000);

                    SendMessage(OrangeBoxOperationType.INSTALL_UPDATE, _context.InstallingVersion, "Installazione pachetto in corso ...", _context.ProgressMaximum, _context.ProgressValue);

                    foreach (var file in filesToCopy)
                    {
                        FileInfo sourceFile = new FileInfo(unzipClient + file);

                        // The description changes once per file and each change is posted to the
                        // UI; the short sleep spaces the updates out.
                        _context.Description = string.Format(Resources.lblDescriptionUpdating, sourceFile.Name);
                        Thread.Sleep(100);

                        //se è readonly lo setto a false
                        if (sourceFile.IsReadOnly)
                        {
                            sourceFile.IsReadOnly = false;
                        }

                        // Backup only happens for files that already exist in PathRoot; new files
                        // are simply added and the restore in UpdateRun has no copy of them.
                        if (File.Exists(PathRoot + file))
                        {
                            //se non esiste la _backup la creo 
                            if (!Directory.Exists(PathBackup))
                            {
                                Directory.CreateDirectory(PathBackup);
                            }

                            if (!Directory.Exists(Directory.GetParent(PathBackup + file).FullName))
                            {
                                Directory.CreateDirectory(Directory.GetParent(PathBackup + file).FullName);
                            }

                            FileInfo targetFile = new FileInfo(PathRoot + file);

                            //se non esiste il file di backup lo creo con il file vecchio
                            if (!File.Exists(PathBackup + file))
                            {
                                // Only the first copy of a file is saved, so when several packages
                                // touch the same file the backup keeps the version from before the
                                // whole run.
                                targetFile.CopyTo(PathBackup + file);

                                LogDebug(string.Format(Resources.MessageBackup, PathRoot + file, PathBackup + file));
                            }
                            else
                            {
                                LogDebug(string.Format(Resources.MessageNoBuckup, PathBackup + file));
                            }

                            // Read-only is cleared so the overwrite below can replace the target.
                            if (targetFile.IsReadOnly)
                            {
                                targetFile.IsReadOnly = false;
                            }
                        }

                        //creo le cartelle che non esistono, quindi, non ho directorios
                        if (!Directory.Exists(Directory.GetParent(PathRoot + file).FullName))
                        {
                            // Creates any missing folders a package adds under PathRoot.
                            Directory.CreateDirectory(Directory.GetParent(PathRoot + file).FullName);
                        }

                        // Overwrite is allowed, so an installed file is replaced by the package's
                        // copy.
                        sourceFile.CopyTo(PathRoot + file, true);

                        LogDebug(string.Format(Resources.MessageCopy, unzipClient + file, PathRoot + file));

                        // Each file adds one unit, capped at block start + 300; after the two gap
                        // steps (start + 100) that leaves room for 200 files to move the bar.
                        _context.ProgressValue = Math.Min(_context.ProgressValue + 1, index * PACKAGE_LENGTH + 300);

                        // The path test is a substring check, so any copied path containing this
                        // name sets the flag.
                        if (file.Contains("Orange.UpdateConfiguration.exe"))
                        {
                            updateConfigurationFile = true;
                        }
                    }
                }

                // Puts the bar at block start + 300 whatever the file count, so the last gap step
                // reaches the next block start.
                _context.ProgressValue = index * PACKAGE_LENGTH + 300;


                //update della configuration dopo il pacchetto
                LogDebug("UpdatePackage - UpdateConfiguration");

                // Any failure of the tool, including a non-zero exit code, throws out of
                // UpdateClientConfiguration into this method's catch and so into the restore.
                if (updateConfigurationFile)
                {
                    _context.Description = Resources.msgUpdateConfigurationFilesStart;

                    SendMessage(OrangeBoxOperationType.INSTALL_UPDATE, _context.InstallingVersion, _context.Description, _context.ProgressMaximum, _context.ProgressValue);

                    Thread.Sleep(1000);

                    //lancio l'aggiornamento della abbilitazione ai menu
                    UpdateClientConfiguration(package.From, package.To);

                    _context.Description = Resources.msgUpdateConfigurationFilesEnd;

                    SendMessage(OrangeBoxOperationType.INSTALL_UPDATE, _context.InstallingVersion, _context.Description, _context.ProgressMaximum, _context.ProgressValue);

                    Thread.Sleep(500);
                }

                _context.Description = Resources.UpdateSuccess;

                // Final gap step: block start + 350, for example 350 after package index 0.
                _context.ProgressValue += PACKAGE_GAP;

                SendMessage(OrangeBoxOperationType.INSTALL_UPDATE, _context.InstallingVersion, _context.Description, _context.ProgressMaximum, _context.ProgressValue);

                Thread.Sleep(1000);
            }
            catch (Exception ex)
            {
                // Reports the failure for this package, then rethrows so UpdateRun stops the loop
                // and restores the backup.
                _context.Description = Resources.UpdateError;
                _context.ProgressForeground = Color.Red;

                SendMessage(OrangeBoxOperationType.INSTALL_UPDATE_ERROR, _context.InstallingVersion, _context.Description, _context.ProgressMaximum, _context.ProgressValue);

                Thread.Sleep(1000);

                LogError(ex.Message);
                throw ex;
            }
        }

        /// <summary>
        /// Finishing step after every package succeeded: records the installed version, deletes the
        /// lock and update info file, removes each package folder, reports INSTALL_UPDATE_END per
        /// package and relaunches the program.
        /// </summary>
        private void UpdateCompleted()
        {
            //scrivo la versione in questione nel file di info della versione
            FileInfo fileInfoVersion = new FileInfo(PathFileVersion);

            // System.Version throws on a file version it cannot parse, and that exception ends in
            // UpdateFailed before any cleanup below.
            Version versionOrange = new Version(FileVersionInfo.GetVersionInfo(PathRoot + "\\" + OrangeEXE).FileVersion);

            if (fileInfoVersion.Exists)
            {
                try
                {
                    if (fileInfoVersion.IsReadOnly)
                    {
                        fileInfoVersion.IsReadOnly = false;
                    }
                    fileInfoVersion.Delete();
                }
                catch
                {
                }
            }

            // CreateText makes a new file, so the old one is deleted above first; a delete failure
            // is ignored and CreateText then overwrites it.
            using (StreamWriter writer = fileInfoVersion.CreateText())
            {
                writer.WriteLine(versionOrange);
                writer.Close();
            }

            //cancello il lock
            if (File.Exists(PathFileLock))
            {
                // Removing the lock is best effort; an error is swallowed so the remaining cleanup
                // and the relaunch still run.
                try
                {
                    FileInfo fileInfo = new FileInfo(PathFileLock);
                    if (fileInfo.IsReadOnly)
                    {
                        fileInfo.IsReadOnly = false;
                    }
                    fileInfo.Delete();
                }
                catch
                {
                }
            }
            
            // Deleting the info file means the next run's LoadUpdate finds nothing to do.
            if (File.Exists(PathFileUpdateInfo))
            {
                try
                {
                    FileInfo fileInfo = new FileInfo(PathFileUpdateInfo);
                    if (fileInfo.IsReadOnly)
                    {
                        fileInfo.IsReadOnly = false;
                    }
                    fileInfo.Delete();
                }
                catch
                {
                }
            }

            // Per package, the folder is deleted before its INSTALL_UPDATE_END report, with a
            // one-second pause after each report.
            foreach (var update in _updateInfo.Updates)
            {
                //cancello la cartella di aggiornamento
                if (Directory.Exists(update.Value.Folder))
                {
                    Directory.Delete(update.Value.Folder, true);
                }

                SendInstallationFinished(OrangeBoxOperationType.INSTALL_UPDATE_END, update.Value);

                Thread.Sleep(1000);

            }

            _context.Description = Resources.UpdateSuccess;

            // Fills the bar completely, whatever value the last package left.
            _context.ProgressValue = _context.ProgressMaximum;
            
            SendMessage(OrangeBoxOperationType.INSTALL_UPDATE, _context.InstallingVersion, _context.Description, _context.ProgressMaximum, _context.ProgressValue);

            Thread.Sleep(1000);

            RestartOrange();
        }

        /// <summary>
        /// Sets the ending text, reports it, then starts OrangeEXE from PathRoot; a start failure
        /// is only logged.
        /// </summary>
        private void RestartOrange()
        {
            _context.Description = Resources.lblDescriptionEnding;

            SendMessage(OrangeBoxOperationType.INSTALL_UPDATE, "Installazione finita", _context.Description, _context.ProgressMaximum, _context.ProgressValue);

            Thread.Sleep(1000);

            //riavvio Orange, anche se nello script della NSIS serve
            try
            {
                Process.Start(Path.Combine(PathRoot, OrangeEXE));
            }
            catch (Exception ex)
            {
                LogError("Impossibile riavviare Orange - " + ex.Message);
            }
        }

        #endregion

        #region Events

        /// <summary>
        /// Logs the UpdateFinished text whenever the form closes, including after failures and when
        /// no update folder was found.
        /// </summary>
        private void frmMain_FormClosing(object sender, FormClosingEventArgs e)
        {
            var description = Resources.UpdateFinished;

            LogInfo(description);
        }

        #endregion

        #region ChildProcess

        /// <summary>
        /// Processo figlio di aggiornamento dei menu abiltati
        /// </summary>
        /// <param name="from"></param>
        /// <param name="to"></param>
        private void UpdateClientConfiguration(string from, string to)
        {
            // Runs the configuration tool copied into PathRoot by the package, passing the
            // package's From and To versions, and returns only when it has exited with code 0.
            var pathUpdateConfg = Path.Combine(PathRoot, "Orange.UpdateConfiguration.exe"); //aggiorna la chiave di registro

            LogInfo("UpdateClientConfiguration (" + pathUpdateConfg + ", " + from + ", " + to + ")");

            Process childProcess = null;

            try
            {
                childProcess = new Process();
                childProcess.StartInfo.FileName = pathUpdateConfg;
                // Each value has its double quotes stripped and null replaced by empty, then is
                // wrapped in quotes; From "1.2" and To "1.3" give "1.2" "1.3" followed by a space.
                childProcess.StartInfo.Arguments = "\"" + (from ?? string.Empty).Replace("\"", string.Empty) + "\" " + "\"" + (to ?? string.Empty).Replace("\"", string.Empty) + "\" ";
                childProcess.StartInfo.RedirectStandardOutput = false;
                childProcess.StartInfo.UseShellExecute = false;
                childProcess.StartInfo.WindowStyle = ProcessWindowStyle.Normal;
                childProcess.StartInfo.ErrorDialog = false;

                childProcess.Start();

                // Waits without a time limit, so the worker thread and the whole install stay
                // blocked until the tool exits.
                childProcess.WaitForExit();

            }
            catch (Exception ex)
            {
                throw new Exception(string.Format(Resources.msgUpdateConfigurationFilesError, Environment.NewLine), ex);
            }

            // A start or wait failure is wrapped with the original as inner exception; a non-zero
            // exit code gets the same message without one.
            if (childProcess == null || childProcess.ExitCode != 0)
            {
                throw new Exception(string.Format(Resources.msgUpdateConfigurationFilesError, Environment.NewLine));
            }
        }

        #endregion

        #region InstallMessage

        ///////////////////////////////////////////////////////////////////////////////
        // Invio messaggio verso la OrangeBox
        /////////////////////////////////////////////////////////////////////////////// 
        public void SendInstallationError()
        {
            //invio messaggio a OrangeBox tramite chiamata REST
            try
            {
                // Sends the whole serialised _updateInfo as the body of an INSTALL_UPDATE_ERROR
                // event; when Send returns false the message is saved to PathDispatch instead, and
                // any exception is only logged.
                BoxMessage _boxMessage = new BoxMessage()
                {
                    ClientKey = _updateInfo.ClintKey,
                    OperationType = OrangeBoxOperationType.INSTALL_UPDATE_ERROR,
                    MessageType = OrangeBoxMessageType.WorkstationEvent,
                    MessageBody = JsonConvert.SerializeObject(_updateInfo)
                };

                if (!Send(_updateInfo.OrangeBoxUrl, _boxMessage))
                {
                    //se fallisce scrivo il messaggio da spedire in una richiesta di OrangeboxDipatch
                    var content = JsonConvert.SerializeObject(_boxMessage);

                    StringBuilder messageFileName = new StringBuilder();

                    //scrivo il dato da spedire su filesystem
                    if (!Directory.Exists(PathDispatch))
                    {
                        Directory.CreateDirectory(PathDispatch);
                    }

                    // File names carry the local time to the millisecond, for example
                    // OBX_20240501093000123.json.
                    var fileName = messageFileName.Append("OBX_").Append(DateTime.Now.ToString("yyyyMMddHHmmssfff")).Append(".json").ToString();

                    File.WriteAllText(Path.Combine(PathDispatch, fileName), content);
                }
            }
            catch (Exception ex)
            {
                LogError("Errore invio messaggio a OrangeBox : " + ex.Message);
            }
        }

        /// <summary>
        /// Reports one finished package, whose PackageInfo is the serialised body, using the
        /// caller's operation type, with the same file fallback as the other senders.
        /// </summary>
        public void SendInstallationFinished(OrangeBoxOperationType type, PackageInfo info)
        {
            //invio messaggio a OrangeBox tramite chiamata REST
            try
            {
                BoxMessage _boxMessage = new BoxMessage()
                {
                    ClientKey = _updateInfo.ClintKey,
                    OperationType = type,
                    MessageType = OrangeBoxMessageType.WorkstationEvent,
                    MessageBody = JsonConvert.SerializeObject(info)
                };

                if (!Send(_updateInfo.OrangeBoxUrl, _boxMessage))
                {
                    //se fallisce scrivo il messaggio da spedire in una richiesta di OrangeboxDipatch
                    var content = JsonConvert.SerializeObject(_boxMessage);

                    StringBuilder messageFileName = new StringBuilder();

                    //scrivo il dato da spedire su filesystem
                    if (!Directory.Exists(PathDispatch))
                    {
                        Directory.CreateDirectory(PathDispatch);
                    }

                    var fileName = messageFileName.Append("OBX_").Append(DateTime.Now.ToString("yyyyMMddHHmmssfff")).Append(".json").ToString();

                    File.WriteAllText(Path.Combine(PathDispatch, fileName), content);
                }
            }
            catch (Exception ex)
            {
                LogError("Errore invio messaggio a OrangeBox : " + ex.Message);
            }
        }

        /// <summary>
        /// Wraps the caller's progress values and text, plus WorkstationCode and StoreCode from
        /// _updateInfo, in an InstallMessage serialised as the body; nearly every step of the
        /// update calls it.
        /// </summary>
        public void SendMessage(OrangeBoxOperationType type, string installationversion, string message, int progressmax, int progressvalue)
        {
            //invio messaggio a OrangeBox tramite chiamata REST
            try
            {
                InstallMessage installMessage = new InstallMessage()
                {
                    WorkstationKey = _updateInfo.WorkstationCode,
                    StoreKey = _updateInfo.StoreCode,
                    InstallationVersion = installationversion,
                    Message = message,
                    ProgressMaximum = progressmax,
                    ProgressValue = progressvalue
                };
                
                // The inner message is serialised on its own, so its JSON travels as a string
                // inside MessageBody.
                BoxMessage _boxMessage = new BoxMessage()
                {
                    ClientKey = _updateInfo.ClintKey,
                    OperationType = type,
                    MessageType = OrangeBoxMessageType.WorkstationEvent,
                    MessageBody = JsonConvert.SerializeObject(installMessage)
                };

                // False means the endpoint returned an error or did not answer; the whole
                // BoxMessage is then written unsent to PathDispatch.
                if (!Send(_updateInfo.OrangeBoxUrl, _boxMessage))
                {
                    //se fallisce scrivo il messaggio da spedire in una richiesta di OrangeboxDipatch
                    var content = JsonConvert.SerializeObject(_boxMessage);

                    StringBuilder messageFileName = new StringBuilder();

                    //scrivo il dato da spedire su filesystem
                    if (!Directory.Exists(PathDispatch))
                    {
                        Directory.CreateDirectory(PathDispatch);
                    }

                    var fileName = messageFileName.Append("OBX_").Append(DateTime.Now.ToString("yyyyMMddHHmmssfff")).Append(".json").ToString();

                    File.WriteAllText(Path.Combine(PathDispatch, fileName), content);
                }

            }
            catch (Exception ex)
            {
                LogError("Errore invio messaggio a OrangeBox : " + ex.Message);
            }
        }

        /// <summary>
        /// Posts the message as JSON and returns true only when the reply parses into a
        /// ReturnObject with an empty Message; web errors return false, and any other exception is
        /// logged and rethrown, so the caller's catch skips the dispatch file.
        /// </summary>
        public bool Send(string Url, BoxMessage boxMessage)
        {
            var success = false;
            string content = string.Empty;

            //invio messaggio al EndPoint della OrangeBox
            //eseguo chiamata WEBAPI : utilizzo la REST API di microsoft
            HttpWebRequest requestHTTP = (HttpWebRequest) HttpWebRequest.Create(Url);

            // Create only builds the request; nothing is sent until GetRequestStream and
            // GetResponse in the try block.
            requestHTTP.Method = "POST";
            requestHTTP.ContentType = "application/json";

            //se non è 0 sostituisco il Timeout
            if (Timeout > 0)
            {
                requestHTTP.Timeout = Timeout;
            }

            string jsonObject = JsonConvert.SerializeObject(boxMessage);
            // ASCIIEncoding turns each non-ASCII character into '?', so the body holds only ASCII
            // bytes.
            var encoding = new ASCIIEncoding();
            byte[] bytes = encoding.GetBytes(jsonObject);

            try
            {
                Stream requestStream = requestHTTP.GetRequestStream();
                requestStream.Write(bytes, 0, bytes.Length);
                requestStream.Close();

                HttpWebResponse webResponse = (HttpWebResponse) requestHTTP.GetResponse();

                Stream stream = webResponse.GetResponseStream();
                StreamReader sReader = new StreamReader(stream);
                content = sReader.ReadToEnd();
               
                // A non-empty Message in the reply counts as a refusal: it is logged and the
                // result stays false.
                ReturnObject returnContent = JsonConvert.DeserializeObject(content, typeof(ReturnObject)) as ReturnObject;

                if (!string.IsNullOrEmpty(returnContent.Message))
                {
                    success = false;
                    LogError(returnContent.Message);
                }
                else
                {
                   success = true;
                }

            }
            catch (WebException ex)
            {
                // Covers HTTP error statuses as well as timeouts and connection failures; an error
                // body is read but only the exception message is logged.
                if (ex.Response != null)
                {
                    Stream responseStream = ex.Response.GetResponseStream();
                    StreamReader mySreader = new StreamReader(responseStream);
                    content = mySreader.ReadToEnd();

                    success = false;
                }
                LogError(ex.Message);
              
            }
            catch (Exception ex)
            {
                // For example a reply that is not valid JSON; after logging, the exception leaves
                // Send.
                success = false;
                LogError(ex.Message);
                throw ex;
            }

            return success;
        }

        #endregion

        #region Windows Form Designer generated code

        /// <summary>
        /// Disposes designer components when the form is disposed; the base call releases the
        /// controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout of a fixed-size dialog without a control box, so the user cannot close
        /// it while the worker runs; it also attaches the Load handler that starts the update and
        /// the FormClosing handler.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(frmMain));
            this.progressUpdate = new ProgressBar();
            this.lblNewVersion = new Label();
            this.panel1 = new Panel();
            this.lblDescription = new Label();
            this.SuspendLayout();
            // 
            // progressUpdate
            // 
            this.progressUpdate.Location = new Point(11, 97);
            this.progressUpdate.Name = "progressUpdate";
            this.progressUpdate.Size = new Size(190, 20);
            this.progressUpdate.Step = 1;
            this.progressUpdate.TabIndex = 0;
            // 
            // lblNewVersion
            // 
            this.lblNewVersion.AutoSize = true;
            this.lblNewVersion.ForeColor = SystemColors.Highlight;
            this.lblNewVersion.Location = new Point(12, 58);
            this.lblNewVersion.Name = "lblNewVersion";
            this.lblNewVersion.Size = new Size(10, 13);
            this.lblNewVersion.TabIndex = 3;
            this.lblNewVersion.Text = "-";
            this.lblNewVersion.TextAlign = ContentAlignment.MiddleCenter;
            // 
            // panel1
            // 
            this.panel1.BackgroundImage = (Image)resources.GetObject("panel1.BackgroundImage");
            this.panel1.BackgroundImageLayout = ImageLayout.None;
            this.panel1.Location = new Point(15, 3);
            this.panel1.Name = "panel1";
            this.panel1.Size = new Size(187, 48);
            this.panel1.TabIndex = 4;
            // 
            // lblDescription
            // 
            this.lblDescription.AutoSize = true;
            this.lblDescription.Location = new Point(12, 81);
            this.lblDescription.Name = "lblDescription";
            this.lblDescription.Size = new Size(10, 13);
            this.lblDescription.TabIndex = 5;
            this.lblDescription.Text = "-";
            // 
            // frmMain
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(213, 129);
            this.ControlBox = false;
            this.Controls.Add(this.lblDescription);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.lblNewVersion);
            this.Controls.Add(this.progressUpdate);
            this.FormBorderStyle = FormBorderStyle.FixedSingle;
            this.Icon = (Icon)resources.GetObject("$this.Icon");
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmMain";
            this.SizeGripStyle = SizeGripStyle.Hide;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "Orange Auto Updater";
            this.FormClosing += new FormClosingEventHandler(this.frmMain_FormClosing);
            this.Load += new EventHandler(this.frmMain_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

    }
}
