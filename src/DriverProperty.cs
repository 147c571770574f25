using System;
using System.Windows.Forms;
using BradeVel.BaseClasses.EditDriver;


namespace BradeVel.Drivers.SHR_LSIO
{
	/// <summary>
	/// CS1W-SHR用設定用コンポーネントクラス
	/// </summary>
	public class DriverProperty : BradeVel.BaseClasses.EditDriver.DriverProperty
	{
	    /// <summary>
	    /// CS1W-SHR用設定用コンポーネントの初期化
	    /// </summary>
		public DriverProperty()
		{
		}
		
		//=========== Virtual Method Section Start ==================================

	    /// <summary>
		/// 新規Controlオブジェクト作成
		/// </summary>
		/// <param name="DriverID">ドライバID</param>
		/// <param name="Group">設定ダイアログのコントロールグループ名</param>
		/// <returns>Controlオブジェクト</returns>
		public override IDriverControl NewGUI(UInt32 DriverID, string Group)
		{
			IDriverControl NewDriverControl = null;

			// The three device groups share DeviceControl, which branches on its Group value when
			// it builds its type lists and exchanges data.
			if( Group == "guiportsio" )
			{
				NewDriverControl = new PortSIOControl();
			}
			else if ( Group == "guimachinesio" )
			{
				NewDriverControl = new MachineSIOControl();
			}
			else if ( Group == "guibitdevice" )
			{
				NewDriverControl = new DeviceControl();
			}
			else if ( Group == "guiworddevice" )
			{
				NewDriverControl = new DeviceControl();
			}
			else if ( Group == "guidsystemdevice" )
			{
				NewDriverControl = new DeviceControl();
			}

			// An unrecognised group yields null. A returned control gets DriverAPIs and Group set
			// below, and DeviceControl reads Group during data exchange.
			if( NewDriverControl==null ) return null;

			((BradeVel.BaseClasses.EditDriver.DriverControl)NewDriverControl).DriverAPIs=DriverAPIs(DriverID);
    		((BradeVel.BaseClasses.EditDriver.DriverControl)NewDriverControl).Group=Group;

			return NewDriverControl;
		}

		/// <summary>
		/// プロパティ値の初期化、制限を処理
		/// </summary>
		/// <param name="DriverID">ドライバID</param>
		/// <param name="Key">プロパティ名</param>
		/// <returns></returns>
		public override UInt32 InQuiry( UInt32 DriverID ,string Key  )
		{
			return base.InQuiry( DriverID, Key );
		}

		/// <summary>
		/// プロパティ値サマリ取得
		/// </summary>
		/// <param name="DriverID">ドライバID</param>
		/// <param name="strKey">プロパティ名</param>
		/// <returns>プロパティ値概要</returns>
		public override Object GetPropertySummary( UInt32 DriverID ,string strKey )
		{
			DriverControl NewDriverControl = null;
			// A throwaway control is built only to produce its summary. Keys other than these two
			// give null.
			switch( strKey )
			{
			case "[node,summary]":
				NewDriverControl = NewGUI( DriverID, "guimachinesio" ) as DriverControl;
				break;
			case "[sio,summary]":
				NewDriverControl = NewGUI( DriverID, "guiportsio" ) as DriverControl;
				break;
			default:
				break;
			}

			if( NewDriverControl==null ) return null;
			
			using( NewDriverControl )
			{
				return NewDriverControl.GetSummary();
			}
		}

		/// <summary>
		/// ドライバ名を取得
		/// </summary>
		/// <param name="DriverID">ドライバID</param>
		/// <returns>ドライバ名</returns>
        public override Object GetPropertyName(UInt32 DriverID)
        {
            // default Name skeiton
            String rcName = String.Format("{0}.String", this.GetType().Namespace);
            // The resource base name is the namespace plus ".String", e.g.
            // "BradeVel.Drivers.SHR_LSIO.String", looked up in this assembly.
            System.Resources.ResourceManager rcMan = new System.Resources.ResourceManager(rcName, System.Reflection.Assembly.GetExecutingAssembly());
            return rcMan.GetString("Name");
        }

		/// <summary>
		/// メーカ名を取得
		/// </summary>
		/// <param name="DriverID">ドライバID</param>
		/// <returns>メーカ名</returns>
        public override Object GetPropertyMakerName(UInt32 DriverID)
        {
            // default Name skeiton
            String rcName = String.Format("{0}.String", this.GetType().Namespace);
            // Same resource set as the driver name; only the key differs.
            System.Resources.ResourceManager rcMan = new System.Resources.ResourceManager(rcName, System.Reflection.Assembly.GetExecutingAssembly());
            return rcMan.GetString("MakerName");
        }
		//=========== Virtual Method Section End ==================================
    }
}
