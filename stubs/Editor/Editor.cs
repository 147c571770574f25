// Stands in for the HMI screen editor, which can't be had: it loads the plug-in's
// DriverProperty, hands it the driver's defaults and opens each settings panel in a dialog.
using System;
using System.Collections;
using System.Windows.Forms;
using BradeVel.BaseClasses.EditDriver;

namespace Editor
{
	public class EditorForm : Form
	{
		private const UInt32 DriverID = 1;
		private static readonly string[] Groups = { "guiportsio", "guimachinesio", "guibitdevice", "guiworddevice", "guidsystemdevice" };
		private static readonly string[] Defaults = {
			"[sio],siotype", "1", "[sio],speed", "0192", "[sio],length", "1", "[sio],parity", "2",
			"[sio],stop", "2", "[sio],flow", "1", "[sio],timeout", "3", "[sio],retry", "2",
			"[sio],txwait", "0", "[node],model", "0", "[node],StaNo", "1" };

		private BradeVel.Drivers.SHR_LSIO.DriverProperty m_Driver = new BradeVel.Drivers.SHR_LSIO.DriverProperty();
		private DriverAPIs m_api;
		/// <summary>Device group to the address the editor keeps for it.</summary>
		private Hashtable m_Addresses = new Hashtable();
		private TextBox m_Summary = new TextBox();

		public EditorForm()
		{
			m_api = m_Driver.DriverAPIs( DriverID );
			for( int i = 0; i < Defaults.Length; i += 2 )
			{
				m_api.SetDefault( Defaults[ i ], Defaults[ i + 1 ] );
				m_Driver.InQuiry( DriverID, Defaults[ i ] );
			}
			Text = m_Driver.GetPropertyName( DriverID ) + " - " + m_Driver.GetPropertyMakerName( DriverID );
			ClientSize = new System.Drawing.Size( 640, 200 );
			for( int i = 0; i < Groups.Length; i++ )
			{
				Button bn = new Button();
				bn.Text = Groups[ i ];
				bn.Tag = Groups[ i ];
				bn.SetBounds( 8, 8 + i * 36, 140, 30 );
				bn.Click += delegate( object sender, EventArgs e ) { Open( (string)( (Button)sender ).Tag ); };
				Controls.Add( bn );
			}
			m_Summary.Multiline = true;
			m_Summary.ReadOnly = true;
			m_Summary.ScrollBars = ScrollBars.Both;
			m_Summary.SetBounds( 156, 8, 476, 184 );
			Controls.Add( m_Summary );
			ShowSummary();
		}

		private static bool IsDevice( string group )
		{
			return Array.IndexOf( Groups, group ) >= 2;
		}

		private string Summary( string group )
		{
			if( IsDevice( group ) ) return (string)m_Addresses[ group ];
			return (string)m_Driver.GetPropertySummary( DriverID, group == "guiportsio" ? "[sio,summary]" : "[node,summary]" );
		}

		private void ShowSummary()
		{
			string[] lines = new string[ Groups.Length ];
			for( int i = 0; i < Groups.Length; i++ ) lines[ i ] = Groups[ i ] + ": " + Summary( Groups[ i ] );
			m_Summary.Text = String.Join( Environment.NewLine, lines );
		}

		/// <summary>Opens a group's panel in a modal dialog; OK saves it.</summary>
		private void Open( string group )
		{
			IDriverControl panel = m_Driver.NewGUI( DriverID, group );
			Control ctrl = (Control)panel;
			if( IsDevice( group ) )
			{
				m_api[ "dev,model" ] = m_api[ "[node],model" ];
				m_api[ "dev,address" ] = m_Addresses[ group ];
				panel.ControlInitialize( group, Convert.ToUInt16( m_api[ "dev,model" ] ), (string)m_Addresses[ group ] );
			}
			panel.DoDataExchange( false );

			using( Form dlg = new Form() )
			{
				Button bnOK = new Button();
				Button bnCancel = new Button();
				bnOK.Text = "OK";
				bnCancel.Text = "Cancel";
				bnCancel.DialogResult = DialogResult.Cancel;
				bnOK.Click += delegate
				{
					if( panel.DoDataExchange( true ) != 0 ) MessageBox.Show( dlg, "The entry is not valid." );
					else dlg.DialogResult = DialogResult.OK;
				};
				dlg.Text = group;
				dlg.ClientSize = new System.Drawing.Size( ctrl.Width + 16, ctrl.Height + 52 );
				ctrl.Location = new System.Drawing.Point( 8, 8 );
				bnOK.SetBounds( dlg.ClientSize.Width - 168, ctrl.Bottom + 12, 75, 25 );
				bnCancel.SetBounds( dlg.ClientSize.Width - 83, ctrl.Bottom + 12, 75, 25 );
				dlg.Controls.AddRange( new Control[]{ ctrl, bnOK, bnCancel } );
				dlg.AcceptButton = bnOK;
				dlg.CancelButton = bnCancel;
				if( dlg.ShowDialog( this ) != DialogResult.OK ) return;
			}
			if( IsDevice( group ) ) m_Addresses[ group ] = m_api[ "dev,address" ];
			Console.WriteLine( group + ": " + Summary( group ) );
			ShowSummary();
		}

		[STAThread]
		public static void Main()
		{
			Application.Run( new EditorForm() );
		}
	}
}
