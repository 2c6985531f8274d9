// Stand-in for the host's base classes (BradeVel.BaseClasses.EditDriver), which can't be had here.
using System;
using System.Collections;
using System.Drawing;
using System.Text.RegularExpressions;
using System.Windows.Forms;

namespace BradeVel.BaseClasses.EditDriver
{
	/// <summary>
	/// The device address editor: a device type and an address.
	/// </summary>
	public class DeviceControl : DriverControl
	{
		protected Hashtable m_Tbl;	// device code -> letter

		private ComboBox ComboDeviceType;
		private TextBox EditAddress;
		private string m_strSeparator = "";
		private string m_strAddress = "";

		public DeviceControl()
		{
			ComboDeviceType = new ComboBox() { Name = "ComboDeviceType", Location = new Point(8, 8), Size = new Size(60, 21) };
			EditAddress = new TextBox() { Name = "EditAddress", Location = new Point(76, 8), Size = new Size(100, 20) };
			Controls.Add(ComboDeviceType);
			Controls.Add(EditAddress);
		}

		public virtual void ControlInitialize(string strGroup, UInt16 usModel, string strAddress)
		{
		}

		protected void SetSeparator(string strSeparator)
		{
			m_strSeparator = strSeparator;
		}

		// Keeps the address on save and shows it on load; non-zero when it is no address.
		public override UInt32 DoDataExchange(bool bSave)
		{
			if (bSave)
				m_strAddress = EditAddress.Text;
			else
				EditAddress.Text = m_strAddress;

			string strPattern = m_strSeparator.Length == 0 ? @"^\d+$"
				: @"^\d+(" + Regex.Escape(m_strSeparator) + @"\d+)?$";
			return Regex.IsMatch(m_strAddress, strPattern) ? 0u : 1u;
		}
	}
}
