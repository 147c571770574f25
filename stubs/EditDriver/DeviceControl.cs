// Stands in for the HMI editor's driver SDK (BradeVel.BaseClasses.EditDriver), which can't be had.
using System;
using System.Windows.Forms;

namespace BradeVel.BaseClasses.EditDriver
{
	/// <summary>
	/// A device address panel: type list, address box and separator button.
	/// </summary>
	public class DeviceControl : DriverControl
	{
		private ComboBox ComboDeviceType = new ComboBox();
		private TextBox EditAddress = new TextBox();
		private Button BtnSep = new Button();

		public DeviceControl()
		{
			ComboDeviceType.Name = "ComboDeviceType";
			ComboDeviceType.DropDownStyle = ComboBoxStyle.DropDownList;
			ComboDeviceType.SetBounds( 8, 8, 80, 21 );
			EditAddress.Name = "EditAddress";
			EditAddress.SetBounds( 96, 8, 120, 21 );
			BtnSep.Name = "BtnSep";
			BtnSep.SetBounds( 224, 7, 32, 23 );
			BtnSep.Click += new EventHandler( BtnSep_Click );
			Controls.AddRange( new Control[]{ ComboDeviceType, EditAddress, BtnSep } );
		}

		public void SetSeparator( string strSep )
		{
			BtnSep.Text = strSep;
		}

		/// <summary>Inserts the separator at the caret of the address box.</summary>
		private void BtnSep_Click( object sender, EventArgs e )
		{
			int iCaret = EditAddress.SelectionStart;
			EditAddress.Text = EditAddress.Text.Insert( iCaret, BtnSep.Text );
			EditAddress.SelectionStart = iCaret + BtnSep.Text.Length;
		}
	}
}
