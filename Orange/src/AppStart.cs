/*
 * Boots the Windows Forms application. Main refuses to start a second instance and can sleep for a
 * /wait: number of seconds. It shows a splash form on a thread-pool thread, then initialises
 * Loader, copies command-line switches into Loader's static settings and calls Loader.Start.
 * CloseMySplash marshals onto the splash's own thread to close it before Loader.FormMain runs, and
 * a startup failure stops Loader and kills the process. Unhandled domain and UI-thread exceptions
 * go to MyHandler and Application_ThreadException. RegEpp2 and Registar_Dlls swap in and
 * re-register a newer copy of a DLL through regsvr32.
 */
using System;
using System.Configuration;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using log4net;
using Orange.Core;

namespace Orange
{
	public sealed class AppStart
	{
		/// <summary>
		/// Runs on a pool thread and blocks in ShowDialog, so the splash owns that thread's message
		/// loop until CloseMySplash ends it. The background image path comes from the
		/// SplashImagePath app setting, and a missing file is only logged.
		/// </summary>
		private static void MySplashThreadFunc( object state )
		{
			var formSplash = new frmSplash();
			var ImgPath = ConfigurationManager.AppSettings["SplashImagePath"];
			if ( !String.IsNullOrEmpty( ImgPath ) )
			{
				var finfo = new FileInfo( ImgPath );
				if ( finfo.Exists ) formSplash.BackgroundImage = Image.FromFile( ImgPath );
				else Loader.TraceException( null, new Exception( String.Format( "Splash BackGround Image not found in: {0}", ImgPath ) ), ShowTo.DBLog );
			}
			formSplash.TopMost = false;
			formSplash.ShowDialog();
		}

		private delegate void CloseMySplashDelegate();

		/// <summary>
		/// Off the splash thread it re-invokes itself there through Invoke and returns, so EndForm
		/// runs on the thread that created the form. If the pool thread has not created the splash
		/// yet, the loop finds nothing and returns.
		/// </summary>
		private static void CloseMySplash()
		{
			foreach ( var f in Application.OpenForms )
			{
				if ( !(f is frmSplash) ) continue;
				var fSplash = (frmSplash)f;
				if ( fSplash.InvokeRequired )
				{
					fSplash.Invoke( new CloseMySplashDelegate( CloseMySplash ) );
					return;
				}
				fSplash.EndForm();
			}
		}


		/// <summary>
		/// Both dialog buttons lead to Application.Exit, so the choice only acknowledges the
		/// message.
		/// </summary>
		private static void MyHandler( object sender, UnhandledExceptionEventArgs args )
		{
			if ( MessageBox.Show( "Si è verificato un errore imprevisto.", Application.ProductName + " " + Application.ProductVersion, MessageBoxButtons.OKCancel, MessageBoxIcon.Exclamation ) == DialogResult.OK ) { Application.Exit(); }
			else {	Application.Exit();}
		}

		[STAThread]
		public static void Main( string[] args )
		{
			// Returns before any splash, handler or logging is set up.
			if ( SingleInstance.SingleApplication.IsAlreadyRunning() )
			{
				MessageBox.Show( Application.ProductName + " " + Application.ProductVersion + " è già in esecuzione.", Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation );
				return;
			}

			// The switch must be the first argument and counts whole seconds: "/wait:5" takes
			// Substring(6) = "5" and sleeps 5000 ms.
			if ( args.Length > 0 && args[0].ToLowerInvariant().StartsWith( "/wait:" ) )
			{
				var v = args[0].Substring( 6 );
				Thread.Sleep( Convert.ToInt32( v ) * 1000 );
			}

			var cDom = AppDomain.CurrentDomain;
			// Registered before the splash thread and Loader start, so unhandled exceptions on any
			// thread after this point reach MyHandler.
			cDom.UnhandledException += MyHandler;

			// The splash runs concurrently while Loader initialises on this thread.
			ThreadPool.QueueUserWorkItem( new WaitCallback( MySplashThreadFunc ) );

		    bool error = false;
			try
			{
				Loader.Init();
                Loader.LogFactory.GetApplicativeLogger().Info("Orange POS System Starting.....");
                Loader.LogFactory.GetApplicativeLogger().Debug("");

                try { 
                    // Writes the assembly from GetCallingAssembly into a new AppDomainManager's
                    // private m_entryAssembly field, then installs that manager into the domain's
                    // private _domainManager field, so the check below can log a name and
                    // location. If either field does not exist, GetField returns null, SetValue
                    // throws, and the exception is only logged.
                    var entryAssembly = System.Reflection.Assembly.GetCallingAssembly();
                    AppDomainManager domainManager = new AppDomainManager();
                    var fieldInfo = domainManager.GetType().GetField("m_entryAssembly", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance);
                    fieldInfo.SetValue(domainManager, entryAssembly);
                    AppDomain currentDomain = AppDomain.CurrentDomain;
                    var currentDomainInfo = currentDomain.GetType().GetField("_domainManager", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance);
                    currentDomainInfo.SetValue(currentDomain, domainManager);
                } catch ( Exception e)
                {
                    Loader.LogFactory.GetApplicativeLogger().Info("Orange Entry Version: errore versione: " + e.Message);
                }
                

                // Both checks are needed because DomainManager stays null unless set above or by
                // the host.
                if (cDom.DomainManager != null && cDom.DomainManager.EntryAssembly != null) 
                {
                    Loader.LogFactory.GetApplicativeLogger().Info("Orange Entry Version: " + cDom.DomainManager.EntryAssembly.FullName);
                    Loader.LogFactory.GetApplicativeLogger().Info("Orange Path: " + cDom.DomainManager.EntryAssembly.Location);
                }

                // Prefixes match case-insensitively in Loader.Culture and in any order, and a
                // later duplicate overwrites an earlier one. For example, "/CMD:a.txt" sets
                // CmdLineFile to "a.txt", and any argument beginning with "/dbinit" sets
                // InitializeDB.
                if (args.Length > 0)
				{
					foreach (var arg in args)
                    {
                        if (arg.StartsWith("/cmd:", true, Loader.Culture))
                        {
							Loader.CmdLineFile = arg.Substring(5);
                            Loader.LogFactory.GetApplicativeLogger().Info("Command Argoment: " + arg);
                        }
                        else if (arg.StartsWith("/DBInit", true, Loader.Culture))
                        {
							Loader.InitializeDB = true;
                            Loader.LogFactory.GetApplicativeLogger().Info("Command Argoment: " + arg);
                        }
						else if ( arg.StartsWith( "/cmdlog:", true, Loader.Culture ) )
                        {
							Loader.CmdLogFile = arg.Substring( 8 );
                            Loader.LogFactory.GetApplicativeLogger().Info("Command Argoment: " + arg);
                        }
					}
				}

				// Runs after the switches are stored, so Start sees them.
				Loader.Start();
			}
			catch ( Exception ex )
			{
			    error = true;
				// Closed here, or the splash dialog would stay up on its pool thread.
				CloseMySplash();
				Loader.TraceException( null, ex );
			}
		    //durante lo startup se viene un errore e resta aperta la finestra di splash --> chiudila e termina la catena dei processi pertinenti all'orange
            if (error)
            {
                // Kill ends the process at once, so nothing below runs after a startup failure.
                // Loader.Stop gets its chance first.
                Loader.Stop();
                System.Diagnostics.Process.GetCurrentProcess().Kill();                
            }

		    CloseMySplash();
			Application.EnableVisualStyles();
			Application.DoEvents();
			// Attached before Application.Run, so exceptions in the UI message loop go to
			// Application_ThreadException instead of MyHandler.
			Application.ThreadException += Application_ThreadException;

            try
            {
                // The relative path resolves against the current directory. A missing or invalid
                // file is logged at Debug and startup continues.
                System.Runtime.Remoting.RemotingConfiguration.Configure("remoting.config", false);
            }
            catch ( Exception e)
            {
                Loader.LogFactory.GetApplicativeLogger().Debug("exception star remoting: " + e.Message);
            }

            try
			{
				// Blocks in the message loop of Loader.FormMain until that form closes.
				Application.Run(Loader.FormMain);
			}
			catch ( Exception ex )
			{
				Loader.TraceException( null, ex );
				Loader.Stop();
			}
			finally
			{
				// Exits with code 0 whether the form closed normally or threw, which also ends any
				// remaining background threads.
				try { Environment.Exit(0); }
				catch { }
			}
		
		}

		private static void RegEpp2()
		{
			try
			{
				try
				{
					if (!File.Exists(@"c:\epp2\pagamento.dll")) { return; }
					if (!File.Exists("pagamento.dll")) { return; }
					var finVersion = System.Diagnostics.FileVersionInfo.GetVersionInfo(@"c:\epp2\pagamento.dll");
					var sbversione = new System.Text.StringBuilder(); 
					sbversione.Append(finVersion.FileMajorPart.ToString()).Append(".");
					sbversione.Append(finVersion.FileMinorPart.ToString()).Append(".");
					sbversione.Append(finVersion.FileBuildPart.ToString()).Append(".");
					sbversione.Append(finVersion.FilePrivatePart.ToString());
					var sourceVersion = System.Diagnostics.FileVersionInfo.GetVersionInfo("pagamento.dll");
					var sbsourceversione = new System.Text.StringBuilder();
					sbsourceversione.Append(sourceVersion.FileMajorPart.ToString()).Append(".");
					sbsourceversione.Append(sourceVersion.FileMinorPart.ToString()).Append(".");
					sbsourceversione.Append(sourceVersion.FileBuildPart.ToString()).Append(".");
					sbsourceversione.Append(sourceVersion.FilePrivatePart.ToString());
					if (new Version(sbversione.ToString()) >= new Version(sbsourceversione.ToString())) { return; }
					Registar_Dlls(@"c:\epp2\pagamento.dll", true);
					File.Delete(@"c:\epp2\pagamento_old.dll");
					File.Move(@"c:\epp2\pagamento.dll", @"c:\epp2\pagamento_old.dll");
					File.Copy("pagamento.dll", @"c:\epp2\pagamento.dll");
					Registar_Dlls(@"c:\epp2\pagamento.dll", false);
					File.Delete("pagamento_old.dll");
					File.Delete("pagamento_" + sbsourceversione);
					File.Move("pagamento.dll", "pagamento_" + sbsourceversione );
				}
				catch (Exception ex)
				{ 
				  try { Loader.LogFactory.GetApplicativeLogger().Debug("aggiornamento pagamento.dll " + ex); }
					catch {}
				}
			}
			catch (Exception)
			{
				throw;
			}
		}
		
		/// <summary>
		/// /s suppresses regsvr32 dialogs and a leading /u unregisters, so unregister = true gives
		/// '/u /s "path"'. WaitForExit lets the caller move the file afterwards. The exit code is
		/// not read, and start failures are swallowed.
		/// </summary>
		private static void Registar_Dlls(String filePath, bool unregister)
		{
			try
			{
				var args = "/s \"" + filePath + "\"";
				if (unregister) { args = "/u " + args; }
				var cmd = new ProcessStartInfo(); 
				cmd.FileName = "regsvr32.exe";
				cmd.Arguments = args;
				cmd.UseShellExecute = false; 
				cmd.CreateNoWindow = true; 
				cmd.RedirectStandardOutput = true;
				var p = System.Diagnostics.Process.Start(cmd); 
				p.WaitForExit();
				p.Close();
			}
			catch (Exception)
			{
			}
		}

		private delegate void ShowMyMessageDelegate( String s );

		private static string messagge = string.Empty;
		/// <summary>
		/// Callable from any thread: off the UI thread it re-invokes itself on FormMain's thread
		/// and returns, so the box is shown there. The text passes through the static messagge
		/// field.
		/// </summary>
		public static void ShowMyMessage( string s )
		{
			try
			{
				messagge = s;
				if ( Loader.FormMain.InvokeRequired ) { Loader.FormMain.Invoke( new ShowMyMessageDelegate( ShowMyMessage ), s ); return; }
				MessageBox.Show( messagge );
			}
			catch ( Exception )
			{
			}
		}

		/// <summary>
		/// Logs the exception through Loader and shows a message box only if that logging throws.
		/// </summary>
		private static void Application_ThreadException( object sender, ThreadExceptionEventArgs e )
		{
			try
			{
				Loader.TraceException( null, e.Exception );
			}
			catch ( Exception )
			{
				MessageBox.Show( "Si è verificato un errore imprevisto. \\r\\n" + e.Exception.Message );
			}
		}
	}
}
