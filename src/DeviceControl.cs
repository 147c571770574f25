/*
 * Provides the device-address editing panel for one control group. ControlInitialize fills the
 * ComboDeviceType combo with device-type prefixes for the given model and group, and records each
 * prefix in m_Tbl under its numeric device-type code. DoDataExchange uses that table to move an
 * address between the combo plus the EditAddress text box and the m_api "dev,address" property.
 * Parsing and formatting go through m_api.StringToDeviceItem and DeviceItemToString, and the type
 * code is read from bytes 2 and 3 of the resulting item. ControlInitialize has to run before
 * DoDataExchange, because an empty m_Tbl makes the exchange return UInt32.MaxValue.
 */
using System;
using System.Collections;
using System.Drawing;
using System.ComponentModel;
using System.Resources;
using System.Windows.Forms;
using BradeVel.BaseClasses.EditDriver;

namespace BradeVel.Drivers.SHR_LSIO
{
	/// <summary>
	/// デバイスの設定画面
	/// </summary>
	public class DeviceControl : BradeVel.BaseClasses.EditDriver.DeviceControl
	{
		/// <summary>
		/// 必須スーパークラスメソッド
		/// </summary>
		/// <param name="disposing"></param>
		protected override void Dispose( bool disposing )
		{
			// Managed components are released only on an explicit Dispose call, not during
			// finalization.
			if( disposing )
			{
				// components can be null here because InitializeComponent in this class does not
				// create it.
				if(components != null)
				{
					components.Dispose();
				}
			}
			// The base class is always called, whatever disposing is, so it can release its own
			// resources.
			base.Dispose( disposing );
		}


		/// <summary>
		/// この変数はデザイナサポートに必要です。
		/// </summary>
		private System.ComponentModel.IContainer components;

		/// <summary>
		/// Maps a numeric device-type code, as read from bytes 2 and 3 of a device item, to the
		/// prefix string shown in ComboDeviceType. DoDataExchange uses this prefix to split a
		/// formatted address into its type part and its address part.
		/// </summary>
		private Hashtable m_Tbl;

		/// <summary>
		/// デザイナサポートに必要なメソッドです。このメソッドの内容を
		/// コード エディタで変更しないでください。
		/// </summary>
		private void InitializeComponent()
		{
			//リソースマネージャ
			ResourceManager resources = new ResourceManager(typeof(DeviceControl));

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
			this.Name = "DeviceControl";
			this.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("$this.RightToLeft")));
			this.Size = ((System.Drawing.Size)(resources.GetObject("$this.Size")));

		}

		/// <summary>
		/// デバイス設定画面コンストラクタ
		/// </summary>
		public DeviceControl()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();

			// Starts empty and stays empty until ControlInitialize matches a known group;
			// DoDataExchange treats an empty table as failure.
			m_Tbl = new Hashtable();
		}

		/// <summary>
		/// 画面のセットアップ
		/// </summary>
		/// <param name="strGroup">画面グループ離</param>
		/// <param name="usModel">PC回線種別</param>
		/// <param name="strAddress">アドレス</param>
		public override void ControlInitialize( string strGroup, UInt16 usModel, String strAddress )
		{
			//コントロールのセットアップ
			ComboBox pDeviceType		= (ComboBox)ControlGet( "ComboDeviceType" );

			// Model 1 builds the shared system-device prefixes with loops and places the numbered
			// 109 to 389 entries from key 64 upward. Every other model uses hard-coded lists with
			// consecutive keys from 0 to 53.
			if( usModel == 1 )
			{
				switch( strGroup )
				{
					// System-device group: only the generated numeric and E prefixes are offered,
					// and the separator button is hidden.
					case "guidsystemdevice":
						{
							ControlShow( "BtnSep", false );
							String Txt = "";

							/// System device area
							UInt16 iCnt = 9;
							// Keys advance in step with the combo items: 0 to 9 for the first
							// loop, then 10 to 17 for the E entries.
							int iIndex = 0;
							for(iCnt=9;iCnt<100;)
							{
								// D2 pads to two digits, so the first pass gives "09", then "19",
								// and so on up to "99" after ten passes (9 + 10*9 = 99).
								Txt = iCnt.ToString("D2");
								pDeviceType.Items.Add( Txt );
								m_Tbl[ (int)iIndex ] = Txt;
	
								iCnt += 10;
								iIndex += 1;
							}
							for(iCnt=0;iCnt<8;iCnt++)
							{
								// Produces E0 through E7 at keys 10 to 17, continuing iIndex from
								// the first loop.
								Txt = "E" + iCnt.ToString();
								pDeviceType.Items.Add( Txt );
								m_Tbl[ (int)iIndex ] = Txt;
	
								iIndex += 1;
							}

							iCnt = 109;
							// The third range restarts its keys at 64 instead of continuing from
							// 18, so keys 18 to 63 are not set in this branch.
							iIndex = 64;
							for(iCnt=109;iCnt<390;)
							{
								// No padding is applied here, giving 109, 119, up to 389: 29
								// entries at keys 64 to 92. The next value, 399, stops the loop
								// because the bound is 390.
								Txt = iCnt.ToString();
								pDeviceType.Items.Add( Txt );
								m_Tbl[ (int)iIndex ] = Txt;

								iCnt += 10;
								iIndex += 1;
							}
						}
						break;
					// Bit group: sets a "." separator and adds the enum-keyed prefixes. It then
					// adds the same generated system prefixes, followed by Z and 1-.
					case "guibitdevice":
						SetSeparator( "." );
						pDeviceType.Items.Add( "..." );
						// Enum-keyed entries share the Hashtable with the integer keys written by
						// the loops. The indexer replaces an existing key, so when two entries use
						// the same code the later one is what lookups return.
						m_Tbl[ (int)( DriverAPIs.EDeviceType.UserArea ) ] = "...";
						pDeviceType.Items.Add( "T" );
						m_Tbl[ (int)( DriverAPIs.EDeviceType.TimerArea ) ] = "T";
						pDeviceType.Items.Add( "C" );
						m_Tbl[ (int)( DriverAPIs.EDeviceType.CounterArea ) ] = "C";
						pDeviceType.Items.Add( "B" );
						m_Tbl[ (int)( DriverAPIs.EDeviceType.ClockPulseBitArea ) ] = "B";
					
						{
							String Txt = "";

							/// System device area
							UInt16 iCnt = 9;
							int iIndex = 0;
							for(iCnt=9;iCnt<100;)
							{
								Txt = iCnt.ToString("D2");
								pDeviceType.Items.Add( Txt );
								m_Tbl[ (int)iIndex ] = Txt;
	
								iCnt += 10;
								iIndex += 1;
							}
							for(iCnt=0;iCnt<8;iCnt++)
							{
								Txt = "E" + iCnt.ToString();
								pDeviceType.Items.Add( Txt );
								m_Tbl[ (int)iIndex ] = Txt;
	
								iIndex += 1;
							}

							iCnt = 109;
							iIndex = 64;
							for(iCnt=109;iCnt<390;)
							{
								Txt = iCnt.ToString();
								pDeviceType.Items.Add( Txt );
								m_Tbl[ (int)iIndex ] = Txt;

								iCnt += 10;
								iIndex += 1;
							}
						}

						pDeviceType.Items.Add( "Z" );
						m_Tbl[ (int)( DriverAPIs.EDeviceType.TaskFlag ) ] = "Z";
						pDeviceType.Items.Add( "1-" );
						m_Tbl[ (int)( DriverAPIs.EDeviceType.IndexReg ) ] = "1-";
						break;
					
					// Word group: hides the separator button and adds the word-area prefixes. It
					// then adds the generated system prefixes, followed by Z, 1- and SYS.
					case "guiworddevice":
						ControlShow( "BtnSep", false );
						/// devicetype item
						pDeviceType.Items.Add( "A" );
						m_Tbl[ (int)( DriverAPIs.EDeviceType.DataMemory ) ] = "A";
						pDeviceType.Items.Add( "B" );
						m_Tbl[ (int)( DriverAPIs.EDeviceType.WorkArea ) ] = "B";
						pDeviceType.Items.Add( "TC" );
						m_Tbl[ (int)( DriverAPIs.EDeviceType.TimerCounter ) ] = "TC";
					
					
						{
							String Txt = "";

							/// System device area
							UInt16 iCnt = 9;
							int iIndex = 0;
							for(iCnt=9;iCnt<100;)
							{
								Txt = iCnt.ToString("D2");
								pDeviceType.Items.Add( Txt );
								m_Tbl[ (int)iIndex ] = Txt;
	
								iCnt += 10;
								iIndex += 1;
							}
							for(iCnt=0;iCnt<8;iCnt++)
							{
								Txt = "E" + iCnt.ToString();
								pDeviceType.Items.Add( Txt );
								m_Tbl[ (int)iIndex ] = Txt;
	
								iIndex += 1;
							}

							iCnt = 109;
							iIndex = 64;
							for(iCnt=109;iCnt<390;)
							{
								Txt = iCnt.ToString();
								pDeviceType.Items.Add( Txt );
								m_Tbl[ (int)iIndex ] = Txt;

								iCnt += 10;
								iIndex += 1;
							}
						}

						pDeviceType.Items.Add( "Z" );
						m_Tbl[ (int)( DriverAPIs.EDeviceType.TaskFlag ) ] = "Z";
						pDeviceType.Items.Add( "1-" );
						m_Tbl[ (int)( DriverAPIs.EDeviceType.IndexReg ) ] = "1-";
					
						pDeviceType.Items.Add( "SYS" );
						m_Tbl[ (int)( DriverAPIs.EDeviceType.SystemArea ) ] = "SYS";
						break;
				}
			}
			else
			{
				// For models other than 1, the same 09 to 99 and E0 to E7 entries appear at keys 0
				// to 17, written out one by one. The bit and word groups then add further entries
				// at consecutive keys up to 53.
				switch( strGroup )
				{
					case "guidsystemdevice":
						ControlShow( "BtnSep", false );
						/// devicetype item
						pDeviceType.Items.Add( "09" );
						m_Tbl[ (int)( 0 ) ] = "09";
						pDeviceType.Items.Add( "19" );
						m_Tbl[ (int)( 1 ) ] = "19";
						pDeviceType.Items.Add( "29" );
						m_Tbl[ (int)( 2 ) ] = "29";
						pDeviceType.Items.Add( "39" );
						m_Tbl[ (int)( 3 ) ] = "39";
						pDeviceType.Items.Add( "49" );
						m_Tbl[ (int)( 4 ) ] = "49";
						pDeviceType.Items.Add( "59" );
						m_Tbl[ (int)( 5 ) ] = "59";
						pDeviceType.Items.Add( "69" );
						m_Tbl[ (int)( 6 ) ] = "69";
						pDeviceType.Items.Add( "79" );
						m_Tbl[ (int)( 7 ) ] = "79";
						pDeviceType.Items.Add( "89" );
						m_Tbl[ (int)( 8 ) ] = "89";
						pDeviceType.Items.Add( "99" );
						m_Tbl[ (int)( 9 ) ] = "99";
						
						pDeviceType.Items.Add( "E0" );
						m_Tbl[ (int)( 10 ) ] = "E0";
						pDeviceType.Items.Add( "E1" );
						m_Tbl[ (int)( 11 ) ] = "E1";
						pDeviceType.Items.Add( "E2" );
						m_Tbl[ (int)( 12 ) ] = "E2";
						pDeviceType.Items.Add( "E3" );
						m_Tbl[ (int)( 13 ) ] = "E3";
						pDeviceType.Items.Add( "E4" );
						m_Tbl[ (int)( 14 ) ] = "E4";
						pDeviceType.Items.Add( "E5" );
						m_Tbl[ (int)( 15 ) ] = "E5";
						pDeviceType.Items.Add( "E6" );
						m_Tbl[ (int)( 16 ) ] = "E6";
						pDeviceType.Items.Add( "E7" );
						m_Tbl[ (int)( 17 ) ] = "E7";
						break;
					case "guibitdevice":
						SetSeparator( "." );
						pDeviceType.Items.Add( "..." );
						m_Tbl[ (int)( DriverAPIs.EDeviceType.UserArea ) ] = "...";
						pDeviceType.Items.Add( "T" );
						m_Tbl[ (int)( DriverAPIs.EDeviceType.TimerArea ) ] = "T";
						pDeviceType.Items.Add( "C" );
						m_Tbl[ (int)( DriverAPIs.EDeviceType.CounterArea ) ] = "C";
						pDeviceType.Items.Add( "B" );
						m_Tbl[ (int)( DriverAPIs.EDeviceType.ClockPulseBitArea ) ] = "B";
						pDeviceType.Items.Add( "09" );
						m_Tbl[ (int)( 0 ) ] = "09";
						pDeviceType.Items.Add( "19" );
						m_Tbl[ (int)( 1 ) ] = "19";
						pDeviceType.Items.Add( "29" );
						m_Tbl[ (int)( 2 ) ] = "29";
						pDeviceType.Items.Add( "39" );
						m_Tbl[ (int)( 3 ) ] = "39";
						pDeviceType.Items.Add( "49" );
						m_Tbl[ (int)( 4 ) ] = "49";
						pDeviceType.Items.Add( "59" );
						m_Tbl[ (int)( 5 ) ] = "59";
						pDeviceType.Items.Add( "69" );
						m_Tbl[ (int)( 6 ) ] = "69";
						pDeviceType.Items.Add( "79" );
						m_Tbl[ (int)( 7 ) ] = "79";
						pDeviceType.Items.Add( "89" );
						m_Tbl[ (int)( 8 ) ] = "89";
						pDeviceType.Items.Add( "99" );
						m_Tbl[ (int)( 9 ) ] = "99";
						
						pDeviceType.Items.Add( "E0" );
						m_Tbl[ (int)( 10 ) ] = "E0";
						pDeviceType.Items.Add( "E1" );
						m_Tbl[ (int)( 11 ) ] = "E1";
						pDeviceType.Items.Add( "E2" );
						m_Tbl[ (int)( 12 ) ] = "E2";
						pDeviceType.Items.Add( "E3" );
						m_Tbl[ (int)( 13 ) ] = "E3";
						pDeviceType.Items.Add( "E4" );
						m_Tbl[ (int)( 14 ) ] = "E4";
						pDeviceType.Items.Add( "E5" );
						m_Tbl[ (int)( 15 ) ] = "E5";
						pDeviceType.Items.Add( "E6" );
						m_Tbl[ (int)( 16 ) ] = "E6";
						pDeviceType.Items.Add( "E7" );
						m_Tbl[ (int)( 17 ) ] = "E7";

						// The key sequence continues at 18 directly after E7, unlike the model-1
						// branch, which jumps to 64.
						pDeviceType.Items.Add( "1" );
						m_Tbl[ (int)( 18 ) ] = "1";
						pDeviceType.Items.Add( "2" );
						m_Tbl[ (int)( 19 ) ] = "2";
						pDeviceType.Items.Add( "3" );
						m_Tbl[ (int)( 20 ) ] = "3";
						pDeviceType.Items.Add( "4" );
						m_Tbl[ (int)( 21 ) ] = "4";
						pDeviceType.Items.Add( "5" );
						m_Tbl[ (int)( 22 ) ] = "5";
						pDeviceType.Items.Add( "6" );
						m_Tbl[ (int)( 23 ) ] = "6";
						pDeviceType.Items.Add( "7" );
						m_Tbl[ (int)( 24 ) ] = "7";
						// F entries take keys 25 to 53, one key per item in the listed order.
						pDeviceType.Items.Add( "F10" );
						m_Tbl[ (int)( 25 ) ] = "F10";
						pDeviceType.Items.Add( "F11" );
						m_Tbl[ (int)( 26 ) ] = "F11";
						pDeviceType.Items.Add( "F12" );
						m_Tbl[ (int)( 27 ) ] = "F12";
						pDeviceType.Items.Add( "F13" );
						m_Tbl[ (int)( 28 ) ] = "F13";
						pDeviceType.Items.Add( "F14" );
						m_Tbl[ (int)( 29 ) ] = "F14";
						pDeviceType.Items.Add( "F15" );
						m_Tbl[ (int)( 30 ) ] = "F15";
						pDeviceType.Items.Add( "F16" );
						m_Tbl[ (int)( 31 ) ] = "F16";
						pDeviceType.Items.Add( "F17" );
						m_Tbl[ (int)( 32 ) ] = "F17";
						pDeviceType.Items.Add( "F18" );
						m_Tbl[ (int)( 33 ) ] = "F18";
						pDeviceType.Items.Add( "F19" );
						m_Tbl[ (int)( 34 ) ] = "F19";
						pDeviceType.Items.Add( "F1A" );
						m_Tbl[ (int)( 35 ) ] = "F1A";
						pDeviceType.Items.Add( "F1B" );
						m_Tbl[ (int)( 36 ) ] = "F1B";
						pDeviceType.Items.Add( "F1C" );
						m_Tbl[ (int)( 37 ) ] = "F1C";
						pDeviceType.Items.Add( "F1D" );
						m_Tbl[ (int)( 38 ) ] = "F1D";
						pDeviceType.Items.Add( "F1E" );
						m_Tbl[ (int)( 39 ) ] = "F1E";
						pDeviceType.Items.Add( "F1F" );
						m_Tbl[ (int)( 40 ) ] = "F1F";
						pDeviceType.Items.Add( "F20" );
						m_Tbl[ (int)( 41 ) ] = "F20";
						pDeviceType.Items.Add( "F21" );
						m_Tbl[ (int)( 42 ) ] = "F21";
						pDeviceType.Items.Add( "F22" );
						m_Tbl[ (int)( 43 ) ] = "F22";
						pDeviceType.Items.Add( "F23" );
						m_Tbl[ (int)( 44 ) ] = "F23";
						pDeviceType.Items.Add( "F24" );
						m_Tbl[ (int)( 45 ) ] = "F24";
						pDeviceType.Items.Add( "F25" );
						m_Tbl[ (int)( 46 ) ] = "F25";
						pDeviceType.Items.Add( "F26" );
						m_Tbl[ (int)( 47 ) ] = "F26";
						pDeviceType.Items.Add( "F27" );
						m_Tbl[ (int)( 48 ) ] = "F27";
						pDeviceType.Items.Add( "F28" );
						m_Tbl[ (int)( 49 ) ] = "F28";
						pDeviceType.Items.Add( "F29" );
						m_Tbl[ (int)( 50 ) ] = "F29";
						pDeviceType.Items.Add( "F2A" );
						m_Tbl[ (int)( 51 ) ] = "F2A";
						pDeviceType.Items.Add( "F2B" );
						m_Tbl[ (int)( 52 ) ] = "F2B";
						pDeviceType.Items.Add( "F2C" );
						m_Tbl[ (int)( 53 ) ] = "F2C";
						break;
					
					case "guiworddevice":
						ControlShow( "BtnSep", false );
						/// devicetype item
						pDeviceType.Items.Add( "A" );
						m_Tbl[ (int)( DriverAPIs.EDeviceType.DataMemory ) ] = "A";
						pDeviceType.Items.Add( "T" );
						// In this list "T" is stored under TimerCounter, while the model-1 word
						// list uses "TC" for that code. DoDataExchange therefore shows "T" as the
						// prefix for such addresses on these models.
						m_Tbl[ (int)( DriverAPIs.EDeviceType.TimerCounter ) ] = "T";
						pDeviceType.Items.Add( "B" );
						m_Tbl[ (int)( DriverAPIs.EDeviceType.WorkArea ) ] = "B";
						pDeviceType.Items.Add( "09" );
						m_Tbl[ (int)( 0 ) ] = "09";
						pDeviceType.Items.Add( "19" );
						m_Tbl[ (int)( 1 ) ] = "19";
						pDeviceType.Items.Add( "29" );
						m_Tbl[ (int)( 2 ) ] = "29";
						pDeviceType.Items.Add( "39" );
						m_Tbl[ (int)( 3 ) ] = "39";
						pDeviceType.Items.Add( "49" );
						m_Tbl[ (int)( 4 ) ] = "49";
						pDeviceType.Items.Add( "59" );
						m_Tbl[ (int)( 5 ) ] = "59";
						pDeviceType.Items.Add( "69" );
						m_Tbl[ (int)( 6 ) ] = "69";
						pDeviceType.Items.Add( "79" );
						m_Tbl[ (int)( 7 ) ] = "79";
						pDeviceType.Items.Add( "89" );
						m_Tbl[ (int)( 8 ) ] = "89";
						pDeviceType.Items.Add( "99" );
						m_Tbl[ (int)( 9 ) ] = "99";
						
						pDeviceType.Items.Add( "E0" );
						m_Tbl[ (int)( 10 ) ] = "E0";
						pDeviceType.Items.Add( "E1" );
						m_Tbl[ (int)( 11 ) ] = "E1";
						pDeviceType.Items.Add( "E2" );
						m_Tbl[ (int)( 12 ) ] = "E2";
						pDeviceType.Items.Add( "E3" );
						m_Tbl[ (int)( 13 ) ] = "E3";
						pDeviceType.Items.Add( "E4" );
						m_Tbl[ (int)( 14 ) ] = "E4";
						pDeviceType.Items.Add( "E5" );
						m_Tbl[ (int)( 15 ) ] = "E5";
						pDeviceType.Items.Add( "E6" );
						m_Tbl[ (int)( 16 ) ] = "E6";
						pDeviceType.Items.Add( "E7" );
						m_Tbl[ (int)( 17 ) ] = "E7";

						pDeviceType.Items.Add( "1" );
						m_Tbl[ (int)( 18 ) ] = "1";
						pDeviceType.Items.Add( "2" );
						m_Tbl[ (int)( 19 ) ] = "2";
						pDeviceType.Items.Add( "3" );
						m_Tbl[ (int)( 20 ) ] = "3";
						pDeviceType.Items.Add( "4" );
						m_Tbl[ (int)( 21 ) ] = "4";
						pDeviceType.Items.Add( "5" );
						m_Tbl[ (int)( 22 ) ] = "5";
						pDeviceType.Items.Add( "6" );
						m_Tbl[ (int)( 23 ) ] = "6";
						pDeviceType.Items.Add( "7" );
						m_Tbl[ (int)( 24 ) ] = "7";
						pDeviceType.Items.Add( "F10" );
						m_Tbl[ (int)( 25 ) ] = "F10";
						pDeviceType.Items.Add( "F11" );
						m_Tbl[ (int)( 26 ) ] = "F11";
						pDeviceType.Items.Add( "F12" );
						m_Tbl[ (int)( 27 ) ] = "F12";
						pDeviceType.Items.Add( "F13" );
						m_Tbl[ (int)( 28 ) ] = "F13";
						pDeviceType.Items.Add( "F14" );
						m_Tbl[ (int)( 29 ) ] = "F14";
						pDeviceType.Items.Add( "F15" );
						m_Tbl[ (int)( 30 ) ] = "F15";
						pDeviceType.Items.Add( "F16" );
						m_Tbl[ (int)( 31 ) ] = "F16";
						pDeviceType.Items.Add( "F17" );
						m_Tbl[ (int)( 32 ) ] = "F17";
						pDeviceType.Items.Add( "F18" );
						m_Tbl[ (int)( 33 ) ] = "F18";
						pDeviceType.Items.Add( "F19" );
						m_Tbl[ (int)( 34 ) ] = "F19";
						pDeviceType.Items.Add( "F1A" );
						m_Tbl[ (int)( 35 ) ] = "F1A";
						pDeviceType.Items.Add( "F1B" );
						m_Tbl[ (int)( 36 ) ] = "F1B";
						pDeviceType.Items.Add( "F1C" );
						m_Tbl[ (int)( 37 ) ] = "F1C";
						pDeviceType.Items.Add( "F1D" );
						m_Tbl[ (int)( 38 ) ] = "F1D";
						pDeviceType.Items.Add( "F1E" );
						m_Tbl[ (int)( 39 ) ] = "F1E";
						pDeviceType.Items.Add( "F1F" );
						m_Tbl[ (int)( 40 ) ] = "F1F";
						pDeviceType.Items.Add( "F20" );
						m_Tbl[ (int)( 41 ) ] = "F20";
						pDeviceType.Items.Add( "F21" );
						m_Tbl[ (int)( 42 ) ] = "F21";
						pDeviceType.Items.Add( "F22" );
						m_Tbl[ (int)( 43 ) ] = "F22";
						pDeviceType.Items.Add( "F23" );
						m_Tbl[ (int)( 44 ) ] = "F23";
						pDeviceType.Items.Add( "F24" );
						m_Tbl[ (int)( 45 ) ] = "F24";
						pDeviceType.Items.Add( "F25" );
						m_Tbl[ (int)( 46 ) ] = "F25";
						pDeviceType.Items.Add( "F26" );
						m_Tbl[ (int)( 47 ) ] = "F26";
						pDeviceType.Items.Add( "F27" );
						m_Tbl[ (int)( 48 ) ] = "F27";
						pDeviceType.Items.Add( "F28" );
						m_Tbl[ (int)( 49 ) ] = "F28";
						pDeviceType.Items.Add( "F29" );
						m_Tbl[ (int)( 50 ) ] = "F29";
						pDeviceType.Items.Add( "F2A" );
						m_Tbl[ (int)( 51 ) ] = "F2A";
						pDeviceType.Items.Add( "F2B" );
						m_Tbl[ (int)( 52 ) ] = "F2B";
						pDeviceType.Items.Add( "F2C" );
						m_Tbl[ (int)( 53 ) ] = "F2C";
						break;
				}
			}
		}

		/// <summary>
		/// 各設定項目の入出力処理
		/// </summary>
		/// <param name="bSave">保存するか</param>
		/// <returns>結果</returns>
		public override UInt32 DoDataExchange( Boolean bSave )
		{
			// Returns 0 when an address was parsed and its type was found in m_Tbl, and
			// UInt32.MaxValue otherwise. With bSave true it writes the controls to "dev,address";
			// with bSave false it loads the controls from it.
			ComboBox pDeviceType		= (ComboBox)ControlGet( "ComboDeviceType" );
			TextBox pAddress			= (TextBox)ControlGet( "EditAddress" );
			// An empty table means ControlInitialize added no entries for this group, so no prefix
			// can be matched.
			if(m_Tbl.Count==0) return UInt32.MaxValue;

			object	pModel		= m_api[ "dev,model" ];
			// The model read from the property store drives both the parsing and the formatting
			// below.
			UInt16	usModel		= Convert.ToUInt16(pModel);
			String	strAddr		= null;
			UInt16	usDevType	= 0;

			byte[] pDevItem = null;
			String strTable = null;

			if( bSave )
			{
				// 拡張デバイスのType有無フォーマット確認
				String FmtType = "000000";

				// A fixed "000000" is placed between the type text and the address text before
				// parsing. For example, "B" and "100" become "B000000100".
				strAddr		= pDeviceType.Text + FmtType + pAddress.Text;
								
				Boolean bBitType = false;
				// The same bit flag is passed to both the parse call and the format call.
				if( Group == "guibitdevice" )
				{
					bBitType = true;
				}

				// ディバイスの存在チェック
				if( m_api.StringToDeviceItem( usModel, strAddr, ref pDevItem, bBitType )==0 &&
					m_api.DeviceItemToString( usModel, pDevItem, ref strAddr, bBitType )==0
					)
				{
					// Both calls have to return 0: the parse call checks the entered address, and
					// the format call replaces strAddr with its formatted text. The type code is
					// little-endian in bytes 2 and 3; for example, bytes 0x40 and 0x00 give 64,
					// which maps to "109" for model 1.
					usDevType	= pDevItem[ 2 ];
					usDevType	|= (UInt16)(( pDevItem[ 3 ] << 8 ));
					strTable	= ((String)m_Tbl[ (int)( usDevType ) ]);

					// If the type has no table entry for this group, the controls keep what was
					// typed and the method returns UInt32.MaxValue.
					if( strTable != null && strTable != "" )
					{
						pDeviceType.Text	= strTable;
						// For the "..." entry the whole formatted string stays in the address box.
						// Otherwise the prefix length is cut off; for example, prefix "T" and text
						// "T0005" leave "0005".
						if(strTable=="...")
							pAddress.Text		= strAddr.Substring( 0 );
						else
							pAddress.Text		= strAddr.Substring( strTable.Length );
						// Only an address whose type matched the table is written back, and it is
						// stored in its formatted form.
						m_api[ "dev,address" ] = strAddr;

						return 0;
					}
				}
			}
			else
			{
				// Default type passed to GetDefaultAddress when the stored address cannot be
				// shown: 0 for the system group, 1 for the bit group and 3 for any other group.
				byte	iDefaultDevType = 0;

				switch( Group )
				{
					case "guidsystemdevice":
						iDefaultDevType		= 0;
						break;
					case "guibitdevice":
						iDefaultDevType		= 1;
						break;
					default:
						iDefaultDevType		= 3;
						break;
				}
				strAddr		= (String)m_api[ "dev,address" ];

				Boolean bBitType = false;
				if( Group == "guibitdevice" )
				{
					bBitType = true;
				}

				// Only the parse result gates this branch. The format call then turns strAddr into
				// the text that is split below.
				if( m_api.StringToDeviceItem( usModel, strAddr, ref pDevItem, bBitType )==0 )
				{
					m_api.DeviceItemToString( usModel, pDevItem, ref strAddr, bBitType );
					UInt16	usDevType2	= pDevItem[ 2 ];
					usDevType2	|= (UInt16)(( pDevItem[ 3 ] << 8 ));
					String strTable2	= ((String)m_Tbl[ (int)( usDevType2 ) ]);

					// A type that is missing from the table falls through, and the stored address
					// is replaced with the group's default.
					if( strTable2 != null && strTable2 != "" )
					{
						pDeviceType.Text	= strTable2;
						if(strTable2=="...")
							pAddress.Text		= strAddr.Substring( 0 );
						else
							pAddress.Text		= strAddr.Substring( strTable2.Length );

						return 0;
					}
				}

				// The default item is formatted and stored. The method then calls itself with the
				// same bSave, so the load branch above fills the controls from that default.
				m_api.GetDefaultAddress( usModel, iDefaultDevType, ref pDevItem );
				m_api.DeviceItemToString( usModel, pDevItem, ref strAddr, bBitType );
				m_api[ "dev,address" ] = strAddr;

				return DoDataExchange( bSave );
			}
			// Reached when a save fails either the parse and format check or the table lookup.
			return UInt32.MaxValue;
		}
	}
}
