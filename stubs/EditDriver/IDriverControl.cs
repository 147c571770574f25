// Stands in for the HMI editor's driver SDK (BradeVel.BaseClasses.EditDriver), which can't be had.
using System;

namespace BradeVel.BaseClasses.EditDriver
{
	/// <summary>
	/// A settings panel as the editor drives it.
	/// </summary>
	public interface IDriverControl
	{
		/// <summary>Sets up a device panel for its group, PLC model and address.</summary>
		void ControlInitialize( string strGroup, UInt16 usModel, String strAddress );

		/// <summary>Loads (false) or saves (true) the panel; 0 on success.</summary>
		UInt32 DoDataExchange( Boolean bSave );
	}
}
