using System;
using System.Threading;
using System.Windows.Forms;

namespace Orange.Core
{
	public class frmSplash : Form
	{
		public frmSplash()
		{
			InitializeComponent();
		}

		// La chiusura viene accodata: chi la chiede può stare scorrendo Application.OpenForms
		public void EndForm()
		{
			BeginInvoke( new MethodInvoker( Close ) );
		}

		// Segnalato quando lo splash è a video: il Loader lo attende prima di concludere l'avvio
		public static readonly ManualResetEvent Displayed = new ManualResetEvent( false );

		protected override void OnShown( EventArgs e )
		{
			base.OnShown( e );
			Displayed.Set();
		}

		#region Windows Form Designer generated code

		private void InitializeComponent()
		{
			this.SuspendLayout();
			// 
			// frmSplash
			// 
			this.BackColor = System.Drawing.Color.White;
			this.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
			this.ClientSize = new System.Drawing.Size( 480, 300 );
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
			this.Name = "frmSplash";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "Orange";
			this.ResumeLayout( false );
		}

		#endregion
	}
}
