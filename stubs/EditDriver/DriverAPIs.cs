// Stands in for the HMI editor's driver SDK (BradeVel.BaseClasses.EditDriver), which can't be had.
using System;
using System.Collections;

namespace BradeVel.BaseClasses.EditDriver
{
	/// <summary>
	/// One driver's parameters and the PLC's device address conversions.
	/// A device item is byte[8]: [0] bit number, [1] 1 when a bit number is given,
	/// [2..3] type code and [4..7] address, low byte first.
	/// </summary>
	public class DriverAPIs
	{
		/// <summary>Type codes above every numbered one.</summary>
		public enum EDeviceType
		{
			UserArea = 128, TimerArea, CounterArea, ClockPulseBitArea, TaskFlag, IndexReg,
			DataMemory, WorkArea, TimerCounter, SystemArea
		}

		private Hashtable m_Values = new Hashtable();
		private Hashtable m_Defaults = new Hashtable();

		/// <summary>A parameter, null when unset.</summary>
		public object this[ string key ]
		{
			get { return m_Values[ key ]; }
			set { m_Values[ key ] = value; }
		}

		public void SetDefault( string key, object value )
		{
			m_Defaults[ key ] = value;
		}

		public object GetDefault( string key )
		{
			return m_Defaults[ key ];
		}

		/// <summary>
		/// The device types of a model: text to { type code, octal digits of the address }.
		/// </summary>
		private static Hashtable DeviceTypes( UInt16 usModel, Boolean bBit )
		{
			Hashtable tbl = new Hashtable();
			for( int i = 0; i < 10; i++ ) tbl[ i + "9" ] = new int[]{ i, 3 };
			for( int i = 0; i < 8; i++ ) tbl[ "E" + i ] = new int[]{ 10 + i, 3 };
			for( int i = 0; i < 29; i++ )
			{
				if( usModel == 1 ) tbl[ ( 109 + i * 10 ).ToString() ] = new int[]{ 64 + i, 3 };
				else tbl[ "F" + ( 0x10 + i ).ToString( "X" ) ] = new int[]{ 25 + i, 4 };
			}
			if( usModel != 1 )
			{
				for( int i = 1; i < 8; i++ ) tbl[ i.ToString() ] = new int[]{ 17 + i, 6 };
			}
			tbl[ "..." ] = new int[]{ (int)EDeviceType.UserArea, 5 };
			tbl[ "Z" ] = new int[]{ (int)EDeviceType.TaskFlag, 4 };
			tbl[ "1-" ] = new int[]{ (int)EDeviceType.IndexReg, 4 };
			if( bBit )
			{
				tbl[ "T" ] = new int[]{ (int)EDeviceType.TimerArea, 4 };
				tbl[ "C" ] = new int[]{ (int)EDeviceType.CounterArea, 4 };
				tbl[ "B" ] = new int[]{ (int)EDeviceType.ClockPulseBitArea, 4 };
			}
			else
			{
				tbl[ "A" ] = new int[]{ (int)EDeviceType.DataMemory, 4 };
				tbl[ "B" ] = new int[]{ (int)EDeviceType.WorkArea, 4 };
				tbl[ usModel == 1 ? "TC" : "T" ] = new int[]{ (int)EDeviceType.TimerCounter, 4 };
				if( usModel == 1 ) tbl[ "SYS" ] = new int[]{ (int)EDeviceType.SystemArea, 4 };
			}
			return tbl;
		}

		/// <summary>
		/// The value of one or more octal digits, when below 8 to the power of iDigits; else -1.
		/// </summary>
		private static Int64 Octal( String str, int iDigits )
		{
			Int64 lValue = 0;
			foreach( char c in str )
			{
				if( c < '0' || c > '7' ) return -1;
				lValue = lValue * 8 + ( c - '0' );
				if( lValue >= 1L << ( 3 * iDigits ) ) return -1;
			}
			return str.Length > 0 ? lValue : -1;
		}

		private static byte[] NewItem( int iType, UInt32 ulAddr, int iBit )
		{
			byte[] item = new byte[ 8 ];
			item[ 0 ] = (byte)Math.Max( iBit, 0 );
			item[ 1 ] = (byte)( iBit < 0 ? 0 : 1 );
			item[ 2 ] = (byte)iType;
			item[ 3 ] = (byte)( iType >> 8 );
			for( int i = 0; i < 4; i++ ) item[ 4 + i ] = (byte)( ulAddr >> ( 8 * i ) );
			return item;
		}

		/// <summary>
		/// Parses a device address, e.g. "B0010" or "09123.4"; 0 on success.
		/// </summary>
		public UInt32 StringToDeviceItem( UInt16 usModel, String str, ref byte[] item, Boolean bBit )
		{
			if( String.IsNullOrEmpty( str ) ) return UInt32.MaxValue;
			int iBit = -1;
			if( bBit && str.Length > 2 && str[ str.Length - 2 ] == '.' && Octal( str.Substring( str.Length - 1 ), 1 ) >= 0 )
			{
				iBit = str[ str.Length - 1 ] - '0';
				str = str.Substring( 0, str.Length - 2 );
			}
			// Five octal digits alone are a user area address.
			if( str.Length == 5 && Octal( str, 5 ) >= 0 ) str = "..." + str;

			Hashtable tbl = DeviceTypes( usModel, bBit );
			String strType = "";
			foreach( String key in tbl.Keys )
			{
				if( str.StartsWith( key, StringComparison.Ordinal ) && key.Length > strType.Length ) strType = key;
			}
			if( strType == "" ) return UInt32.MaxValue;

			int[] type = (int[])tbl[ strType ];
			Int64 lAddr = Octal( str.Substring( strType.Length ), type[ 1 ] );
			if( lAddr < 0 ) return UInt32.MaxValue;

			item = NewItem( type[ 0 ], (UInt32)lAddr, iBit );
			return 0;
		}

		/// <summary>
		/// Formats a device item: type text, zero-padded octal address and ".bit"; 0 on success.
		/// </summary>
		public UInt32 DeviceItemToString( UInt16 usModel, byte[] item, ref String str, Boolean bBit )
		{
			if( item == null || item.Length < 8 ) return UInt32.MaxValue;
			int iType = item[ 2 ] | ( item[ 3 ] << 8 );
			UInt32 ulAddr = 0;
			for( int i = 0; i < 4; i++ ) ulAddr |= (UInt32)item[ 4 + i ] << ( 8 * i );

			foreach( DictionaryEntry entry in DeviceTypes( usModel, bBit ) )
			{
				int[] type = (int[])entry.Value;
				if( type[ 0 ] != iType ) continue;

				str = ( iType == (int)EDeviceType.UserArea ? "" : (String)entry.Key )
					+ Convert.ToString( (Int64)ulAddr, 8 ).PadLeft( type[ 1 ], '0' )
					+ ( item[ 1 ] == 1 ? "." + item[ 0 ] : "" );
				return 0;
			}
			return UInt32.MaxValue;
		}

		/// <summary>
		/// The default address of a kind: 0 system ("09"), 1 user area, 3 data memory ("A").
		/// </summary>
		public UInt32 GetDefaultAddress( UInt16 usModel, byte kind, ref byte[] item )
		{
			switch( kind )
			{
				case 0:
					item = NewItem( 0, 0, -1 );
					return 0;
				case 1:
					item = NewItem( (int)EDeviceType.UserArea, 0, -1 );
					return 0;
				case 3:
					item = NewItem( (int)EDeviceType.DataMemory, 0, -1 );
					return 0;
			}
			return UInt32.MaxValue;
		}
	}
}
