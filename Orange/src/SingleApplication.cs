using System.Threading;

namespace SingleInstance
{
	public static class SingleApplication
	{
		private static Mutex mutex;

		// Vero se un altro client Orange è già in esecuzione
		public static bool IsAlreadyRunning()
		{
			bool createdNew;
			mutex = new Mutex( true, "Orange.SingleApplication", out createdNew );
			return !createdNew;
		}
	}
}
