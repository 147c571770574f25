// Stands in for the HMI editor's driver SDK (BradeVel.BaseClasses.EditDriver), which can't be had.
using System;
using System.Collections;
using System.Collections.Specialized;
using System.Windows.Forms;

namespace BradeVel.BaseClasses.EditDriver
{
	/// <summary>
	/// Base of a settings panel: finds its child controls and exchanges their values with the
	/// driver's parameters.
	/// </summary>
	public class DriverControl : UserControl, IDriverControl
	{
		protected DriverAPIs m_api;

		/// <summary>Parameter key to the title shown in the summary.</summary>
		protected Hashtable m_TitleTbl = new Hashtable();

		/// <summary>Every key exchanged so far, in call order, to the list of its controls.</summary>
		private OrderedDictionary m_Exchanged = new OrderedDictionary();

		public event EventHandler Closed;

		public DriverAPIs DriverAPIs
		{
			get { return m_api; }
			set { m_api = value; }
		}

		public string Group { get; set; }

		public virtual void ControlInitialize( string strGroup, UInt16 usModel, String strAddress )
		{
		}

		public virtual UInt32 DoDataExchange( Boolean bSave )
		{
			return 0;
		}

		/// <summary>The child control of that name at any depth, else null.</summary>
		public Control ControlGet( string name )
		{
			Control[] found = Controls.Find( name, true );
			return found.Length > 0 ? found[ 0 ] : null;
		}

		public void ControlShow( string name, bool bShow )
		{
			ControlGet( name ).Visible = bShow;
		}

		private void Remember( string key, Control ctrl )
		{
			if( !m_Exchanged.Contains( key ) ) m_Exchanged[ key ] = new ArrayList();
			ArrayList ctrls = (ArrayList)m_Exchanged[ key ];
			if( !ctrls.Contains( ctrl ) ) ctrls.Add( ctrl );
		}

		/// <summary>Save: value when the radio is checked. Load: checked when the value is stored.</summary>
		public void DDX_Radio( bool bSave, RadioButton rd, string key, string value )
		{
			Remember( key, rd );
			if( bSave )
			{
				if( rd.Checked ) m_api[ key ] = value;
			}
			else
			{
				rd.Checked = m_api[ key ] != null && m_api[ key ].ToString() == value;
			}
		}

		public void DDX_Radio( bool bSave, string name, string key, string value )
		{
			DDX_Radio( bSave, (RadioButton)ControlGet( name ), key, value );
		}

		public void DDX_Text( bool bSave, Control ctrl, string key )
		{
			Remember( key, ctrl );
			if( bSave )
			{
				m_api[ key ] = ctrl.Text;
			}
			else if( m_api[ key ] != null )
			{
				ctrl.Text = m_api[ key ].ToString();
				NumericUpDown ud = ctrl as NumericUpDown;
				decimal dec;
				if( ud != null && decimal.TryParse( ud.Text, out dec ) )
				{
					ud.Value = Math.Max( ud.Minimum, Math.Min( ud.Maximum, dec ) );
				}
			}
		}

		/// <summary>Item i of the combo box stands for codes[i].</summary>
		public void DDX_Combo( bool bSave, string name, string key, string[] codes )
		{
			ComboBox cb = (ComboBox)ControlGet( name );
			Remember( key, cb );
			if( bSave )
			{
				if( cb.SelectedIndex >= 0 ) m_api[ key ] = codes[ cb.SelectedIndex ];
			}
			else if( m_api[ key ] != null )
			{
				cb.SelectedIndex = Array.IndexOf( codes, m_api[ key ].ToString() );
			}
		}

		/// <summary>"title: value" for each exchanged key, joined with ", ".</summary>
		public object GetSummary()
		{
			DoDataExchange( false );
			ArrayList parts = new ArrayList();
			foreach( DictionaryEntry entry in m_Exchanged )
			{
				string value = null;
				foreach( Control ctrl in (ArrayList)entry.Value )
				{
					if( !( ctrl is RadioButton ) || ( (RadioButton)ctrl ).Checked ) value = ctrl.Text;
				}
				parts.Add( ( m_TitleTbl[ entry.Key ] ?? entry.Key ) + ": " + value );
			}
			return String.Join( ", ", (string[])parts.ToArray( typeof( string ) ) );
		}

		/// <summary>Gives every exchanged key its default, then reloads when bReload.</summary>
		public void SetDefaultValue( bool bReload )
		{
			foreach( string key in m_Exchanged.Keys )
			{
				m_api[ key ] = m_api.GetDefault( key );
			}
			if( bReload ) DoDataExchange( false );
		}

		public void PerformClosed( object sender, EventArgs e )
		{
			if( Closed != null ) Closed( sender, e );
		}
	}
}
