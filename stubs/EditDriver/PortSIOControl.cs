// Stands in for the HMI editor's driver SDK (BradeVel.BaseClasses.EditDriver), which can't be had.
using System;
using System.Windows.Forms;

namespace BradeVel.BaseClasses.EditDriver
{
	/// <summary>
	/// The serial port page: serial type, speed, length, parity, stop bits, flow control,
	/// timeout, retries, send wait and station, with a Default button.
	/// </summary>
	public class PortSIOControl : DriverControl
	{
		public PortSIOControl()
		{
			AddRadios( "[sio],siotype", "Serial type", 8, 8,
				new string[]{ "rdRS232c", "rdRS422_2", "rdRS422_4" },
				new string[]{ "RS-232C", "RS-422 (2-wire)", "RS-422 (4-wire)" } );
			AddRadios( "[sio],parity", "Parity", 8, 100,
				new string[]{ "rdParityNone", "rdParityEven", "rdParityOdd" },
				new string[]{ "None", "Even", "Odd" } );
			AddRadios( "[sio],flow", "Flow control", 8, 192,
				new string[]{ "rdFlowNone", "rdFlowXONXOFF", "rdFlowEr" },
				new string[]{ "None", "XON/XOFF", "ER" } );
			AddRadios( "[sio],length", "Data length", 206, 8,
				new string[]{ "rdLength7", "rdLength8" }, new string[]{ "7 bits", "8 bits" } );
			AddRadios( "[sio],stop", "Stop bits", 206, 78,
				new string[]{ "rdStop1", "rdStop2" }, new string[]{ "1 bit", "2 bits" } );

			AddLabel( "lbSpeed", "[sio],speed", "Speed (bps)", 150 );
			ComboBox cbSpeed = new ComboBox();
			cbSpeed.Name = "cbSpeed";
			cbSpeed.DropDownStyle = ComboBoxStyle.DropDownList;
			cbSpeed.SetBounds( 316, 148, 80, 21 );
			Controls.Add( cbSpeed );
			AddNumber( "lbTimeout", "udTimeout", "[sio],timeout", "Timeout", 178, 1, 127 );
			AddNumber( "lbRetry", "udRetry", "[sio],retry", "Retries", 206, 0, 255 );
			AddNumber( "lbTxWait", "udTxWait", "[sio],txwait", "Send wait", 234, 0, 255 );
			AddNumber( "lbStation", "udStation", "[sio],station", "Station", 262, 0, 255 );

			Button bnDefault = new Button();
			bnDefault.Name = "bnDefault";
			bnDefault.Text = "Default";
			bnDefault.SetBounds( 0, 0, 75, 23 );
			bnDefault.Click += new EventHandler( bnDefault_Click );
			Controls.Add( bnDefault );
		}

		private void AddRadios( string key, string strTitle, int x, int y, string[] names, string[] texts )
		{
			GroupBox gb = new GroupBox();
			gb.Text = strTitle;
			gb.SetBounds( x, y, 190, 26 + names.Length * 22 );
			for( int i = 0; i < names.Length; i++ )
			{
				RadioButton rd = new RadioButton();
				rd.Name = names[ i ];
				rd.Text = texts[ i ];
				rd.SetBounds( 10, 18 + i * 22, 170, 20 );
				gb.Controls.Add( rd );
			}
			Controls.Add( gb );
			m_TitleTbl[ key ] = strTitle;
		}

		private void AddLabel( string name, string key, string strTitle, int y )
		{
			Label lb = new Label();
			lb.Name = name;
			lb.Text = strTitle;
			lb.SetBounds( 206, y + 3, 104, 20 );
			Controls.Add( lb );
			m_TitleTbl[ key ] = strTitle;
		}

		private void AddNumber( string strLabel, string name, string key, string strTitle, int y, int iMin, int iMax )
		{
			AddLabel( strLabel, key, strTitle, y );
			NumericUpDown ud = new NumericUpDown();
			ud.Name = name;
			ud.Minimum = iMin;
			ud.Maximum = iMax;
			ud.SetBounds( 316, y, 80, 21 );
			Controls.Add( ud );
		}

		private void bnDefault_Click( object sender, EventArgs e )
		{
			SetDefaultValue( true );
		}
	}
}
