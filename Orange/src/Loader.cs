/*
 * Keeps the client's process-wide startup state and sends exceptions to log4net. Init captures the
 * current thread's culture and makes sure logging is configured. Start then creates the main form,
 * titled with the product name and version. Stop disposes that form and flushes the log.
 */
using System;
using System.Globalization;
using System.Threading;
using System.Windows.Forms;
using log4net;
using log4net.Config;

namespace Orange.Core
{
	public enum ShowTo
	{
		DBLog
	}

	public static class Loader
	{
		private static readonly object logLock = new object();

		public static CultureInfo Culture { get; private set; }

		public static string CmdLineFile { get; set; }

		public static string CmdLogFile { get; set; }

		public static bool InitializeDB { get; set; }

		public static Form FormMain { get; private set; }

		public static void Init()
		{
			Culture = Thread.CurrentThread.CurrentCulture;
			LogFactory.GetApplicativeLogger();
		}

		public static void Start()
		{
			// WaitOne returns after at most 10000 ms whether or not frmSplash.OnShown has set
			// Displayed. If the splash never shows, startup still goes on.
			frmSplash.Displayed.WaitOne( 10000 );
			FormMain = new Form();
			FormMain.Text = Application.ProductName + " " + Application.ProductVersion;
			FormMain.StartPosition = FormStartPosition.CenterScreen;
		}

		public static void Stop()
		{
			if ( FormMain != null ) FormMain.Dispose();
			LogManager.Flush( 5000 );
		}

		public static void TraceException( object sender, Exception exception )
		{
			LogFactory.GetApplicativeLogger().Error( sender, exception );
		}

		public static void TraceException( object sender, Exception exception, ShowTo showTo )
		{
			// ShowTo's value is prefixed to the sender, so with DBLog the message reads "DBLog: "
			// followed by the sender's text.
			LogFactory.GetApplicativeLogger().Error( showTo + ": " + sender, exception );
		}

		public static class LogFactory
		{
			// Il log viene configurato (log4net dal file di configurazione) da chi lo usa per primo
			public static ILog GetApplicativeLogger()
			{
				// The lock keeps two threads logging for the first time from both running
				// XmlConfigurator.Configure. Later calls find the repository already configured
				// and only fetch the logger.
				lock ( logLock )
				{
					if ( !LogManager.GetRepository().Configured ) XmlConfigurator.Configure();
				}
				return LogManager.GetLogger( typeof( Loader ) );
			}
		}
	}
}
