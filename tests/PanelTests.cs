/*
 * Checks the driver's property object and its serial-port and PLC panels against driver 1's
 * parameter store, which each test seeds directly. Most tests get a panel from NewGUI by group
 * name, load it with DoDataExchange(false), then read its child controls by name. Saves go back
 * through DoDataExchange(true), and the store is checked for the codes written. The assembly
 * attribute turns off parallel runs, so the tests in this assembly run one at a time.
 */
using System;
using System.Reflection;
using System.Windows.Forms;
using DriverAPIs = BradeVel.BaseClasses.EditDriver.DriverAPIs;
using DriverControl = BradeVel.BaseClasses.EditDriver.DriverControl;
using BradeVel.Drivers.SHR_LSIO;
using Xunit;

[assembly: CollectionBehavior( DisableTestParallelization = true )]

namespace Tests
{
	public class PanelTests
	{
		private readonly DriverProperty m_Driver = new DriverProperty();
		private DriverAPIs m_api { get { return m_Driver.DriverAPIs( 1 ); } }

		private T Panel<T>( string group ) where T : DriverControl
		{
			T panel = (T)m_Driver.NewGUI( 1, group );
			panel.DoDataExchange( false );
			return panel;
		}

		private static T Get<T>( DriverControl panel, string name ) where T : Control
		{
			return (T)panel.ControlGet( name );
		}

		[Fact]
		public void NamesComeFromTheResources()
		{
			Assert.Equal( "SHR_LSIO", m_Driver.GetPropertyName( 1 ) );
			Assert.Equal( "SHR", m_Driver.GetPropertyMakerName( 1 ) );
		}

		[Fact]
		public void NewGUIGivesThePanelOfEachGroup()
		{
			Assert.IsType<PortSIOControl>( m_Driver.NewGUI( 1, "guiportsio" ) );
			Assert.IsType<MachineSIOControl>( m_Driver.NewGUI( 1, "guimachinesio" ) );
			foreach( string group in new string[]{ "guibitdevice", "guiworddevice", "guidsystemdevice" } )
			{
				DeviceControl panel = Assert.IsType<DeviceControl>( m_Driver.NewGUI( 1, group ) );
				// Device panels are expected to know their group and to hold driver 1's own store,
				// the same object, not a copy.
				Assert.Equal( group, panel.Group );
				Assert.Same( m_api, panel.DriverAPIs );
			}
			Assert.Null( m_Driver.NewGUI( 1, "guiother" ) );
		}

		[Fact]
		public void SummariesShowTheStoredChoices()
		{
			// Stored codes are expected to be translated in the summary: model "1" reads JW300,
			// siotype "4" the 4-wire RS-422 and speed "1152" 115200. The station number is shown
			// as stored.
			m_api[ "[node],model" ] = "1";
			m_api[ "[node],StaNo" ] = "17";
			m_api[ "[sio],siotype" ] = "4";
			m_api[ "[sio],speed" ] = "1152";
			m_api[ "[sio],timeout" ] = "5";

			Assert.Equal( "PLC model: JW300, Station No.: 17", m_Driver.GetPropertySummary( 1, "[node,summary]" ) );
			string sio = (string)m_Driver.GetPropertySummary( 1, "[sio,summary]" );
			Assert.StartsWith( "Serial type: RS-422 (4-wire), Speed (bps): 115200, ", sio );
			Assert.Contains( "Timeout: 5, ", sio );
			Assert.Null( m_Driver.GetPropertySummary( 1, "[dev,summary]" ) );
		}

		[Fact]
		public void InQuiryFillsAnUnsetKeyFromItsDefault()
		{
			// Three cases: "speed" is unset and has a default, so it gets filled. "retry" already
			// holds "5", which must be kept even though 0 is returned. "none" has no default, so
			// the call gives MaxValue and the key stays null.
			m_api.SetDefault( "[sio],speed", "0192" );
			m_api.SetDefault( "[sio],retry", "2" );
			m_api[ "[sio],retry" ] = "5";

			Assert.Equal( 0u, m_Driver.InQuiry( 1, "[sio],speed" ) );
			Assert.Equal( 0u, m_Driver.InQuiry( 1, "[sio],retry" ) );
			Assert.Equal( UInt32.MaxValue, m_Driver.InQuiry( 1, "[sio],none" ) );
			Assert.Equal( "0192", m_api[ "[sio],speed" ] );
			Assert.Equal( "5", m_api[ "[sio],retry" ] );
			Assert.Null( m_api[ "[sio],none" ] );
		}

		[Fact]
		public void SerialPanelLoadsAndSavesEverySetting()
		{
			// The radio codes run 1, 2, 4 down each list: siotype 2 is 2-wire RS-422, parity 4 is
			// Odd, flow 2 is XON/XOFF and length 2 is 8 bits. Speed "0096" stands for 9600.
			string[] values = { "[sio],siotype", "2", "[sio],speed", "0096", "[sio],length", "2", "[sio],parity", "4",
				"[sio],stop", "1", "[sio],flow", "2", "[sio],timeout", "10", "[sio],retry", "7", "[sio],txwait", "20" };
			for( int i = 0; i < values.Length; i += 2 ) m_api[ values[ i ] ] = values[ i + 1 ];
			PortSIOControl panel = Panel<PortSIOControl>( "guiportsio" );

			Assert.True( Get<RadioButton>( panel, "rdRS422_2" ).Checked );
			Assert.Equal( "9600", Get<ComboBox>( panel, "cbSpeed" ).Text );
			Assert.True( Get<RadioButton>( panel, "rdLength8" ).Checked );
			Assert.True( Get<RadioButton>( panel, "rdParityOdd" ).Checked );
			Assert.True( Get<RadioButton>( panel, "rdStop1" ).Checked );
			Assert.True( Get<RadioButton>( panel, "rdFlowXONXOFF" ).Checked );
			Assert.Equal( 10m, Get<NumericUpDown>( panel, "udTimeout" ).Value );
			Assert.Equal( 7m, Get<NumericUpDown>( panel, "udRetry" ).Value );
			Assert.Equal( 20m, Get<NumericUpDown>( panel, "udTxWait" ).Value );
			Assert.False( Get<Control>( panel, "udStation" ).Visible );

			Get<RadioButton>( panel, "rdRS232c" ).Checked = true;
			Get<ComboBox>( panel, "cbSpeed" ).SelectedIndex = 6;
			Get<RadioButton>( panel, "rdParityEven" ).Checked = true;
			Get<RadioButton>( panel, "rdFlowEr" ).Checked = true;
			// Retries at 255 are expected to be saved, while a timeout of 200 is expected to be
			// dropped, so the loaded "10" stays.
			Get<NumericUpDown>( panel, "udRetry" ).Text = "255";
			Get<NumericUpDown>( panel, "udTimeout" ).Text = "200";
			Assert.Equal( 0u, panel.DoDataExchange( true ) );

			Assert.Equal( "1", m_api[ "[sio],siotype" ] );
			Assert.Equal( "1152", m_api[ "[sio],speed" ] );
			Assert.Equal( "2", m_api[ "[sio],parity" ] );
			Assert.Equal( "4", m_api[ "[sio],flow" ] );
			Assert.Equal( "255", m_api[ "[sio],retry" ] );
			Assert.Equal( "2", m_api[ "[sio],length" ] );
			Assert.Equal( "10", m_api[ "[sio],timeout" ] );
			Assert.Equal( "20", m_api[ "[sio],txwait" ] );
		}

		[Fact]
		public void PlcPanelKeepsAnOctalStationNumber()
		{
			m_api[ "[node],model" ] = "1";
			// "18" holds an 8, which is not octal, so load is expected to show 1 and write "1"
			// back to the store.
			m_api[ "[node],StaNo" ] = "18";
			MachineSIOControl panel = Panel<MachineSIOControl>( "guimachinesio" );
			NumericUpDown udStaNo = Get<NumericUpDown>( panel, "udStaNo" );

			Assert.True( Get<RadioButton>( panel, "rdJW300" ).Checked );
			Assert.Equal( "1", udStaNo.Text );
			Assert.Equal( "1", m_api[ "[node],StaNo" ] );

			udStaNo.Text = "17";
			Get<RadioButton>( panel, "rdJW10" ).Checked = true;
			Assert.Equal( 0u, panel.DoDataExchange( true ) );
			Assert.Equal( "17", m_api[ "[node],StaNo" ] );
			Assert.Equal( "0", m_api[ "[node],model" ] );

			m_api[ "[node],StaNo" ] = "7";
			panel.DoDataExchange( false );
			// Up and down step in octal: 7 plus one is octal 10, held as the number 10. With the
			// text cleared, the step starts from the last value.
			udStaNo.UpButton();
			Assert.Equal( 10m, udStaNo.Value );
			udStaNo.DownButton();
			Assert.Equal( 7m, udStaNo.Value );
			udStaNo.Text = "";
			udStaNo.UpButton();
			Assert.Equal( 10m, udStaNo.Value );
			udStaNo.Text = "";
			udStaNo.DownButton();
			Assert.Equal( 7m, udStaNo.Value );

			// A station of 0 is expected to be raised to 1, and an empty stored value to be
			// replaced by "1" in the store.
			m_api[ "[node],StaNo" ] = "0";
			panel.DoDataExchange( false );
			Assert.Equal( 1m, udStaNo.Value );
			m_api[ "[node],StaNo" ] = "";
			panel.DoDataExchange( false );
			Assert.Equal( "1", m_api[ "[node],StaNo" ] );
		}

		[Fact]
		public void PlcPanelTakesOnlyOctalKeysAndReportsItsClosing()
		{
			MachineSIOControl panel = (MachineSIOControl)m_Driver.NewGUI( 1, "guimachinesio" );
			NumericUpDown udStaNo = Get<NumericUpDown>( panel, "udStaNo" );
			// OnKeyPress is protected, so it is called through reflection. The call dispatches
			// virtually, so the KeyPress handlers on udStaNo run, and Handled set to true means
			// the key was refused.
			Func<char, bool> Rejected = delegate( char c )
			{
				KeyPressEventArgs e = new KeyPressEventArgs( c );
				typeof( Control ).GetMethod( "OnKeyPress", BindingFlags.NonPublic | BindingFlags.Instance ).Invoke( udStaNo, new object[]{ e } );
				return e.Handled;
			};
			Assert.False( Rejected( '0' ) || Rejected( '7' ) || Rejected( '\b' ) );
			Assert.True( Rejected( '8' ) && Rejected( 'a' ) );

			bool bClosed = false;
			// The panel is never shown or loaded; disposing it alone is expected to raise Closed.
			panel.Closed += delegate { bClosed = true; };
			panel.Dispose();
			Assert.True( bClosed );
		}

		[Fact]
		public void DefaultButtonsRestoreTheDefaults()
		{
			// Each key gets default "1" and value "4", so a reset shows up in both the controls
			// and the store.
			foreach( string key in new string[]{ "[sio],siotype", "[sio],timeout", "[node],model", "[node],StaNo" } )
			{
				m_api.SetDefault( key, "1" );
				m_api[ key ] = "4";
			}
			// The stub DriverControl's SetDefaultValue resets only keys remembered by an earlier
			// DDX call and sets any key without a default to null. A panel not yet loaded would
			// reset nothing through it.
			DriverControl serial = Panel<DriverControl>( "guiportsio" );
			DriverControl plc = Panel<DriverControl>( "guimachinesio" );
			Get<Button>( serial, "bnDefault" ).PerformClick();
			Get<Button>( plc, "bnDefault" ).PerformClick();
			Assert.True( Get<RadioButton>( serial, "rdRS232c" ).Checked );
			Assert.True( Get<RadioButton>( plc, "rdJW300" ).Checked );
			Assert.Equal( "1", Get<NumericUpDown>( plc, "udStaNo" ).Text );
			Assert.Equal( "1", m_api[ "[sio],siotype" ] );
			Assert.Equal( "1", m_api[ "[sio],timeout" ] );
			Assert.Equal( "1", m_api[ "[node],model" ] );
			Assert.Equal( "1", m_api[ "[node],StaNo" ] );
		}
	}
}
