/*
 * Custom installer action run by the .NET installer framework. Before install it checks that
 * chainCode, storeCode and workstationCode are digit strings of fixed length, and it aborts the
 * install with a message if any is not. On Commit it replaces placeholder words in
 * clientConfiguration.config under targetDir with the supplied parameter values. Both steps read
 * Context.Parameters passed in by the setup, while Rollback and Install only delegate to the base
 * class.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Configuration.Install;
using System.IO;
using System.Security.Permissions;
using System.Text.RegularExpressions;
using System.Windows.Forms;

namespace Orange
{
	// <summary>
	// Provides a class to handle the installationof the client application.
	// </summary>
	[RunInstaller( true )]
	public class OrangeInstaller : Installer
	{
		/// <summary>
		/// Constructs the Orange Client Installer object.
		/// </summary>
		public OrangeInstaller()
		{
			// This call is required by the Component Designer.
			InitializeComponent();
			// Hooked in the constructor, so validation runs before any file is installed.
			BeforeInstall += OrangeInstaller_BeforeInstall;
		}

		/// <summary>
		/// Collects every invalid field into one message so the user sees all problems at once.
		/// Throwing then aborts the install. A missing parameter is null, which makes IsMatch throw
		/// and abort as well.
		/// </summary>
		private void OrangeInstaller_BeforeInstall( object obj, InstallEventArgs args )
		{
			var ChainCode = Context.Parameters["chainCode"];
			var StoreCode = Context.Parameters["storeCode"];
			var WorkstationCode = Context.Parameters["workstationCode"];
			// Verifico validità parametri
			var BadP = "Attenzione!!! Alcuni parametri non sono validi:";
			var BadParams = false;
			// The anchors require the exact length: "05" passes, while "5" and "005" fail.
			var myReg = new Regex( @"^\d{2}$" );
			if ( !myReg.IsMatch( ChainCode ) )
			{
				BadP += "\rCodice catena. Formato consentito ##. Es.: 05";
				BadParams = true;
			}
			myReg = new Regex( @"^\d{4}$" );
			if ( !myReg.IsMatch( StoreCode ) )
			{
				BadP += "\rCodice negozio. Formato consentito ####. Es.: 1000";
				BadParams = true;
			}
			myReg = new Regex( @"^\d{3}$" );
			if ( !myReg.IsMatch( WorkstationCode ) )
			{
				BadP += "\rCodice cassa. Formato consentito ###. Es.: 001";
				BadParams = true;
			}
			if ( BadParams )
			{
				MessageBox.Show( BadP, "Orange Touch Shop Setup", MessageBoxButtons.OK, MessageBoxIcon.Exclamation );
				throw new Exception( "Parametri non validi.\rVerificare i valori inseriti." );
			}
		}

		public override void Rollback( IDictionary savedState )
		{
			base.Rollback( savedState );
		}

		public override void Install( IDictionary stateSaver )
		{
			base.Install( stateSaver );
		}

		// Override the 'Commit' method to provide the custom parameter values.
		[SecurityPermission( SecurityAction.Demand )]
		public override void Commit( IDictionary savedState )
		{
			// The base commit runs first, and the config edits follow it.
			base.Commit( savedState );

			try
			{
				var _chainCode = Context.Parameters["chainCode"];
				var _storeCode = Context.Parameters["storeCode"];
				var _workstationCode = Context.Parameters["workstationCode"];
				var _workstationName = Context.Parameters["workstationName"];
				var _serverAddress = Context.Parameters["serverAddress"];
				var _targetDir = Context.Parameters["targetDir"];
				var camminoFileConfigurazione = String.Empty;
				var contenutoFileConfigurazione = String.Empty;

				// The read is skipped only when all five values are empty; any one non-empty value
				// triggers the read and rewrite. targetDir is not part of this test.
				if ( !( string.IsNullOrEmpty( _chainCode ) && string.IsNullOrEmpty( _storeCode ) && string.IsNullOrEmpty( _workstationCode ) && string.IsNullOrEmpty( _workstationName ) && string.IsNullOrEmpty( _serverAddress ) ) )
				{
					camminoFileConfigurazione = _targetDir + "\\" + "clientConfiguration.config";
					contenutoFileConfigurazione = File.ReadAllText( camminoFileConfigurazione );
					// Each Replace swaps every occurrence in the whole text, and an empty value
					// leaves its placeholder untouched. For example, chainCode "05" turns each
					// "CodiceCatena" into "05". The replacements run in this order, so a value
					// containing a later placeholder word gets replaced too.
					if ( !string.IsNullOrEmpty( _chainCode ) )
					{
						contenutoFileConfigurazione = contenutoFileConfigurazione.Replace( "CodiceCatena", _chainCode );
					}
					if ( !string.IsNullOrEmpty( _storeCode ) )
					{
						contenutoFileConfigurazione = contenutoFileConfigurazione.Replace( "CodiceNegozio", _storeCode );
					}
					if ( !string.IsNullOrEmpty( _workstationCode ) )
					{
						contenutoFileConfigurazione = contenutoFileConfigurazione.Replace( "CodiceCassa", _workstationCode );
					}
					if ( !string.IsNullOrEmpty( _workstationName ) )
					{
						contenutoFileConfigurazione = contenutoFileConfigurazione.Replace( "NomeCassa", _workstationName );
					}
					if ( !string.IsNullOrEmpty( _serverAddress ) )
					{
						contenutoFileConfigurazione = contenutoFileConfigurazione.Replace( "IndirizzoServer", _serverAddress );
					}

					File.WriteAllText( camminoFileConfigurazione, contenutoFileConfigurazione );
				}
			}
			catch ( Exception ex )
			{
				// The error is logged and shown but not rethrown, so the commit completes even
				// when the config was not written.
				var messaggio = "C'è stato un errore in fase di configurazione del client. Contattare l'assistenza.\r" + ex.Message;
				Context.LogMessage( messaggio );
				MessageBox.Show( messaggio );
			}
		}

		private void button1_Click( object sender, EventArgs e )
		{ }

		#region Component Designer generated code

		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private IContainer components;

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if ( disposing && components != null ) components.Dispose();

			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{ }

		#endregion

		#endregion
	}
}
