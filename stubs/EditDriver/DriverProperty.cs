// Stands in for the HMI editor's driver SDK (BradeVel.BaseClasses.EditDriver), which can't be had.
using System;
using System.Collections;

namespace BradeVel.BaseClasses.EditDriver
{
	/// <summary>
	/// A driver as the editor loads it: its panels, summaries, names and parameter stores.
	/// </summary>
	public class DriverProperty
	{
		/// <summary>Driver ID to its parameter store.</summary>
		private Hashtable m_Apis = new Hashtable();

		public virtual IDriverControl NewGUI( UInt32 DriverID, string Group )
		{
			return null;
		}

		/// <summary>
		/// Sets an unset parameter to its default; 0 when the key has a default.
		/// </summary>
		public virtual UInt32 InQuiry( UInt32 DriverID, string Key )
		{
			EditDriver.DriverAPIs api = DriverAPIs( DriverID );
			if( api.GetDefault( Key ) == null ) return UInt32.MaxValue;
			if( api[ Key ] == null ) api[ Key ] = api.GetDefault( Key );
			return 0;
		}

		public virtual Object GetPropertySummary( UInt32 DriverID, string strKey )
		{
			return null;
		}

		public virtual Object GetPropertyName( UInt32 DriverID )
		{
			return null;
		}

		public virtual Object GetPropertyMakerName( UInt32 DriverID )
		{
			return null;
		}

		/// <summary>
		/// The parameter store of a driver, made on the first call.
		/// </summary>
		public EditDriver.DriverAPIs DriverAPIs( UInt32 DriverID )
		{
			if( m_Apis[ DriverID ] == null ) m_Apis[ DriverID ] = new EditDriver.DriverAPIs();
			return (EditDriver.DriverAPIs)m_Apis[ DriverID ];
		}
	}
}
