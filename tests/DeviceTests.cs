/*
 * Drives the driver's device address panels the way the editor opens them: each test seeds driver
 * 1's store with "dev,model" and "dev,address", asks NewGUI for a group's panel, initialises and
 * loads it, then reads or edits the type list and address box by name. Load is expected to split
 * the stored address into type and digits, or to write a group default back when it is null, empty
 * or not valid. Save is expected to store the joined address, or to fail and leave the store
 * alone.
 */
using System;
using System.Windows.Forms;
using DriverAPIs = BradeVel.BaseClasses.EditDriver.DriverAPIs;
using BradeVel.Drivers.SHR_LSIO;
using Xunit;

namespace Tests
{
	public class DeviceTests
	{
		/// <summary>
		/// xUnit makes a new class instance for each test, so every test starts with an empty
		/// parameter store.
		/// </summary>
		private readonly DriverProperty m_Driver = new DriverProperty();
		private DriverAPIs m_api { get { return m_Driver.DriverAPIs( 1 ); } }

		/// <summary>Opens a device panel as the editor does and loads it.</summary>
		private DeviceControl Panel( string group, UInt16 usModel, string strAddress, out ComboBox type, out TextBox address )
		{
			// Same order as the editor's Open: the model and address go into the store before the
			// panel is made and initialised.
			m_api[ "dev,model" ] = usModel;
			m_api[ "dev,address" ] = strAddress;
			DeviceControl panel = (DeviceControl)m_Driver.NewGUI( 1, group );
			panel.ControlInitialize( group, usModel, strAddress );
			Assert.Equal( 0u, panel.DoDataExchange( false ) );
			type = (ComboBox)panel.ControlGet( "ComboDeviceType" );
			address = (TextBox)panel.ControlGet( "EditAddress" );
			return panel;
		}

		[Fact]
		public void TypeListsFollowTheModel()
		{
			ComboBox type;
			TextBox address;
			Panel( "guiworddevice", 1, null, out type, out address );
			Assert.True( type.Items.Contains( "TC" ) && type.Items.Contains( "SYS" ) );
			Panel( "guiworddevice", 0, null, out type, out address );
			// In the stub DriverAPIs, models other than 1 get F types "F10" to "F2C" (0x10 plus 0
			// to 28), and only model 1 gets "TC" and "SYS" for word devices.
			Assert.True( type.Items.Contains( "T" ) && type.Items.Contains( "F2C" ) );
			Assert.False( type.Items.Contains( "SYS" ) );
		}

		[Fact]
		public void LoadShowsTheStoredAddressOrTheDefault()
		{
			ComboBox type;
			TextBox address;
			Panel( "guiworddevice", 0, "B0010", out type, out address );
			Assert.Equal( "B/0010", type.Text + "/" + address.Text );
			Panel( "guibitdevice", 0, "01000", out type, out address );
			Assert.Equal( ".../01000", type.Text + "/" + address.Text );

			// Rows of four: group, stored address, address expected after load, expected type/box
			// text. "8" is not an octal digit, so "A8000" falls back to the default just as the
			// empty and null rows do.
			string[] defaults = { "guidsystemdevice", "", "09000", "09/000", "guibitdevice", null, "00000", ".../00000",
				"guiworddevice", "A8000", "A0000", "A/0000" };
			for( int i = 0; i < defaults.Length; i += 4 )
			{
				Panel( defaults[ i ], 0, defaults[ i + 1 ], out type, out address );
				Assert.Equal( defaults[ i + 2 ], m_api[ "dev,address" ] );
				Assert.Equal( defaults[ i + 3 ], type.Text + "/" + address.Text );
			}
		}

		[Fact]
		public void SaveStoresTheNormalisedAddressOrRejectsIt()
		{
			ComboBox type;
			TextBox address;
			DeviceControl panel = Panel( "guibitdevice", 0, null, out type, out address );
			type.SelectedItem = "09";
			address.Text = "123.4";
			Assert.Equal( 0u, panel.DoDataExchange( true ) );
			Assert.Equal( "09123.4", m_api[ "dev,address" ] );
			Assert.Equal( "09/123.4", type.Text + "/" + address.Text );

			panel = Panel( "guiworddevice", 0, "B0010", out type, out address );
			type.SelectedItem = "F1A";
			address.Text = "1234";
			Assert.Equal( 0u, panel.DoDataExchange( true ) );
			Assert.Equal( "F1A1234", m_api[ "dev,address" ] );

			// "0018" and "0900" hold non-octal digits, and "10000" is octal for 4096, one past
			// four octal digits. Each must fail, keep the typed text and leave "F1A1234" stored.
			foreach( string bad in new string[]{ "0018", "0900", "10000" } )
			{
				type.SelectedItem = "B";
				address.Text = bad;
				Assert.NotEqual( 0u, panel.DoDataExchange( true ) );
				Assert.Equal( "B/" + bad, type.Text + "/" + address.Text );
				Assert.Equal( "F1A1234", m_api[ "dev,address" ] );
			}
		}

		[Fact]
		public void SeparatorButtonInsertsAtTheCaret()
		{
			ComboBox type;
			TextBox address;
			DeviceControl panel = Panel( "guibitdevice", 0, null, out type, out address );
			address.Text = "1234";
			address.SelectionStart = 3;
			( (Button)panel.ControlGet( "BtnSep" ) ).PerformClick();
			Assert.Equal( "123.4", address.Text );
		}
	}
}
