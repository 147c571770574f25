/*
 * Serial-port settings panel. The constructor limits the speed list to seven rates, hides the
 * station controls and pins the default button to the lower-right corner. DoDataExchange moves
 * each radio group, the speed and three numeric fields to or from the [sio] properties. The
 * numeric fields keep their last accepted value, which replaces input that is not a short number
 * or, when saving, is out of range.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Resources;
using System.Windows.Forms;
using BradeVel.BaseClasses.EditDriver;

namespace BradeVel.Drivers.SHR_LSIO
{
	/// <summary>
	/// シリアルポート設定画面
	/// </summary>
	public class PortSIOControl : BradeVel.BaseClasses.EditDriver.PortSIOControl
	{
		/// <summary>
		/// Last accepted values used to restore the numeric fields. Timeout starts at 3, retry at 2
		/// and send wait at 0, and each exchange updates them.
		/// </summary>
		private decimal decTxWaitOldVal;
		private System.ComponentModel.IContainer components;
		private decimal decTimeoutOldVal = 3;
		private decimal decRetryOldVal = 2;

		#region PortSIOControl - Constructor

		public PortSIOControl()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();

			ComboBox cb_Speed;
			
			cb_Speed = (ComboBox)this.ControlGet("cbSpeed");
			cb_Speed.Items.Clear();
			cb_Speed.Items.AddRange(new object[]{
													"2400",
													"4800",
													"9600",
													"19200",
													"38400",
													"57600",
													"115200"}
			);

			// node指定テキスト,指定ボックス非表示
			ControlShow("lbStation", false);
			ControlShow("udStation", false);

			Button bnDefault = (Button)this.ControlGet("bnDefault");
			// Places the button flush with the bottom-right corner; for example, a 400x300 panel
			// and a 75x23 button give (325, 277).
			bnDefault.Location = new Point(Size.Width - bnDefault.Size.Width, Size.Height - bnDefault.Size.Height);
		}
		#endregion

		#region PortSIOControl - Dispose
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
					components.Dispose();
			}
			base.Dispose( disposing );
		}

		#endregion

		#region PortSIOControl - InitializeComponent
		private void InitializeComponent()
		{
			ResourceManager resources = new ResourceManager(typeof(PortSIOControl));

			this.AccessibleDescription = ((string)(resources.GetObject("$this.AccessibleDescription")));
			this.AccessibleName = ((string)(resources.GetObject("$this.AccessibleName")));
			this.AutoScroll = ((bool)(resources.GetObject("$this.AutoScroll")));
			this.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMargin")));
			this.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMinSize")));
			this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
			this.Enabled = ((bool)(resources.GetObject("$this.Enabled")));
			this.Font = ((System.Drawing.Font)(resources.GetObject("$this.Font")));
			this.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("$this.ImeMode")));
			this.Location = ((System.Drawing.Point)(resources.GetObject("$this.Location")));
			this.Name = "PortSIOControl";
			this.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("$this.RightToLeft")));
			this.Size = ((System.Drawing.Size)(resources.GetObject("$this.Size")));
		}
		#endregion

		#region PortSIOControl - DoDataExchange
		/// <summary>
		/// Radio buttons that share a key each carry their own code. Speed entries map by position,
		/// so "2400" pairs with "0024" and "115200" with "1152", and this list has to stay in the
		/// same order as the constructor's list.
		/// </summary>
		public override UInt32 DoDataExchange( Boolean bSave )
		{
			/// Serial type
			DDX_Radio( bSave, "rdRS232c", "[sio],siotype", "1" );
			DDX_Radio( bSave, "rdRS422_2", "[sio],siotype", "2" );
			DDX_Radio( bSave, "rdRS422_4", "[sio],siotype", "4" );

			/// Transfer speed
			DDX_Combo( bSave, "cbSpeed", "[sio],speed",
													  new string[]{ "0024",
																	"0048",
																	"0096",
																	"0192",
																	"0384",
																	"0576",
																	"1152" });

			/// Character length
			DDX_Radio( bSave, "rdLength7", "[sio],length", "1" );
			DDX_Radio( bSave, "rdLength8", "[sio],length", "2" );

			/// Parity bit
			DDX_Radio( bSave, "rdParityNone", "[sio],parity", "1" );
			DDX_Radio( bSave, "rdParityEven", "[sio],parity", "2" );
			DDX_Radio( bSave, "rdParityOdd", "[sio],parity", "4" );

			/// Stop bit
			DDX_Radio( bSave, "rdStop1", "[sio],stop", "1" );
			DDX_Radio( bSave, "rdStop2", "[sio],stop", "2" );

			/// Flow control
			DDX_Radio( bSave, "rdFlowNone", "[sio],flow", "1" );
			DDX_Radio( bSave, "rdFlowXONXOFF", "[sio],flow", "2" );
			DDX_Radio( bSave, "rdFlowEr", "[sio],flow", "4" );


			/// Communication processing timeout
			NumericUpDown udTimeout = (NumericUpDown)ControlGet( "udTimeout" );
			uint uwTmp;
			// Accepted text has at most three digits and parses as unsigned. Anything else, such
			// as "1000" or "abc", is replaced by the last accepted value on load as well as on
			// save.
			if (udTimeout.Text.Length < 4 && UInt32.TryParse(udTimeout.Text, out uwTmp))
			{
				// On save, a parsed timeout has to be between 1 and 127; for example, "200" is
				// reverted to the previous value.
				if ( bSave == true && ( 1 > uwTmp || 127 < uwTmp ) )
				{
					udTimeout.Text = decTimeoutOldVal.ToString();
					udTimeout.Value = decTimeoutOldVal;
				}
			}
			else
			{
				udTimeout.Text = decTimeoutOldVal.ToString();
				udTimeout.Value = decTimeoutOldVal;
			}
			DDX_Text( bSave, udTimeout, "[sio],timeout" );
			// The value left after the exchange becomes the restore point for the next call.
			decTimeoutOldVal = udTimeout.Value;

			/// Number of communication processing retries
			NumericUpDown udRetry = (NumericUpDown)ControlGet( "udRetry" );
			if (udRetry.Text.Length < 4 && UInt32.TryParse(udRetry.Text, out uwTmp))
			{
				// Retry and send wait allow values up to 255 on save, so with three digits the
				// values 256 to 999 are the ones this check reverts.
				if ( bSave == true && ( 0 > uwTmp || 255 < uwTmp ) )
				{
					udRetry.Text = decRetryOldVal.ToString();
					udRetry.Value = decRetryOldVal;
				}
			}
			else
			{
				udRetry.Text = decRetryOldVal.ToString();
				udRetry.Value = decRetryOldVal;
			}
			DDX_Text( bSave, udRetry, "[sio],retry" );
			decRetryOldVal = udRetry.Value;
			
			/// Send wait time
			NumericUpDown udTxWait = (NumericUpDown)ControlGet( "udTxWait" );
			if (udTxWait.Text.Length < 4 && UInt32.TryParse(udTxWait.Text, out uwTmp))
			{
				if ( bSave == true && ( 0 > uwTmp || 255 < uwTmp ) )
				{
					udTxWait.Text = decTxWaitOldVal.ToString();
					udTxWait.Value = decTxWaitOldVal;
				}
			}
			else
			{
				udTxWait.Text = decTxWaitOldVal.ToString();
				udTxWait.Value = decTxWaitOldVal;
			}
			DDX_Text( bSave, udTxWait, "[sio],txwait" );
			decTxWaitOldVal = udTxWait.Value;

			return 0;
		}
		#endregion
	}
}
