// Stand-in for the host's base classes (BradeVel.BaseClasses.EditDriver), which can't be had here.
using System;
using System.Collections;
using System.Windows.Forms;

namespace BradeVel.BaseClasses.EditDriver
{
	/// <summary>
	/// A settings page: binds its controls to the driver's settings by key.
	/// </summary>
	public class DriverControl : UserControl, IDriverControl
	{
		protected Hashtable m_TitleTbl = new Hashtable();	// key -> item title
		protected Hashtable m_Event = new Hashtable();	// control -> key
		private Control m_LeaveControl;

		public DriverAPIs DriverAPIs { get; set; }
		public string Group { get; set; }

		public virtual UInt32 DoDataExchange(bool bSave)
		{
			return 0;
		}

		public UInt32 UpdateData(bool bSave)
		{
			return DoDataExchange(bSave);
		}

		protected void DDX_Text(bool bSave, Control control, string strKey)
		{
			if (control is NumericUpDown && !m_Event.ContainsKey(control))
				control.Leave += new EventHandler(Spin_Leave);
			m_Event[control] = strKey;

			if (bSave)
				DriverAPIs[strKey] = control.Text;
			else
			{
				control.Text = Convert.ToString(DriverAPIs[strKey]);
				// Mono does not always take a set Text into a spin's Value.
				NumericUpDown spin = control as NumericUpDown;
				decimal decValue;
				if (spin != null && decimal.TryParse(control.Text, out decValue))
					spin.Value = decValue;
			}
		}

		private void Spin_Leave(object sender, EventArgs e)
		{
			m_LeaveControl = (Control)sender;
			EventLeaveSpin(sender);
		}

		public virtual Boolean EventLeaveSpin(object sender)
		{
			return true;
		}

		protected string GetRangeFormat()
		{
			return "{0} - {1}";
		}

		protected void ShowRangeError(string strRange)
		{
			object title = m_LeaveControl == null ? null : m_TitleTbl[m_Event[m_LeaveControl]];
			MessageBox.Show(this, string.Format("{0}: {1}", title, strRange), "Range",
				MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
		}

		protected void SetDefaultValue(bool bUpdate)
		{
			foreach (string strKey in m_Event.Values)
				DriverAPIs[strKey] = DriverAPIs.GetDefault(strKey);
			if (bUpdate)
				UpdateData(false);
		}

		// A line per titled item: its title and the stored value.
		public object GetSummary()
		{
			ArrayList keys = new ArrayList(m_TitleTbl.Keys);
			keys.Sort();
			string[] lines = new string[keys.Count];
			for (int i = 0; i < keys.Count; i++)
				lines[i] = string.Format("{0}: {1}", m_TitleTbl[keys[i]], DriverAPIs[(string)keys[i]]);
			return string.Join(Environment.NewLine, lines);
		}

		protected Control ControlGet(string strName)
		{
			Control[] found = Controls.Find(strName, true);
			return found.Length > 0 ? found[0] : null;
		}

		protected void ControlEnable(string strName, bool bEnable)
		{
			ControlGet(strName).Enabled = bEnable;
		}

		protected void ControlShow(string strName, bool bShow)
		{
			ControlGet(strName).Visible = bShow;
		}
	}
}
