// Stand-in for the host's base classes (BradeVel.BaseClasses.EditDriver), which can't be had here.
using System;
using System.Drawing;
using System.Windows.Forms;

namespace BradeVel.BaseClasses.EditDriver
{
	/// <summary>
	/// The host's serial-port page, bound to "[sio],..." keys.
	/// </summary>
	public class PortSIOControl : DriverControl
	{
		private ComboBox cbBaudRate;
		private Panel panel1;	// flow control
		private Panel panel2;	// data length
		private NumericUpDown udStation;

		public PortSIOControl()
		{
			Size = new Size(360, 200);
			Label lbBaudRate = AddControl(this, new Label(), "lbBaudRate", "Baud rate", 8, 8);
			cbBaudRate = AddControl(this, new ComboBox(), "cbBaudRate", "", 120, 8);
			cbBaudRate.Items.AddRange(new object[] { "4800", "9600", "19200", "38400", "57600", "115200" });
			Label lbLength = AddControl(this, new Label(), "lbLength", "Data length", 8, 40);
			panel2 = AddControl(this, new Panel() { Size = new Size(230, 26) }, "panel2", "", 120, 36);
			AddControl(panel2, new RadioButton(), "rdLength7", "7", 0, 2);
			AddControl(panel2, new RadioButton(), "rdLength8", "8", 110, 2);
			Label lbFlow = AddControl(this, new Label(), "lbFlow", "Flow control", 8, 72);
			panel1 = AddControl(this, new Panel() { Size = new Size(230, 26) }, "panel1", "", 120, 68);
			AddControl(panel1, new RadioButton(), "rdFlowNone", "None", 0, 2);
			AddControl(panel1, new RadioButton(), "rdFlowXONXOFF", "XON/XOFF", 110, 2);
			Label lbStation = AddControl(this, new Label(), "lbStation", "Station", 8, 104);
			udStation = AddControl(this, new NumericUpDown() { Maximum = 31 }, "udStation", "", 120, 104);
			Button bnDefault = AddControl(this, new Button(), "bnDefault", "Default", 8, 136);
			bnDefault.Click += delegate { SetDefaultValue(true); };

			m_TitleTbl["[sio],BaudRate"] = lbBaudRate.Text;
			m_TitleTbl["[sio],DataLength"] = lbLength.Text;
			m_TitleTbl["[sio],Flow"] = lbFlow.Text;
			m_TitleTbl["[sio],Station"] = lbStation.Text;
		}

		private static T AddControl<T>(Control parent, T control, string strName, string strText, int x, int y) where T : Control
		{
			control.Name = strName;
			control.Text = strText;
			control.Location = new Point(x, y);
			parent.Controls.Add(control);
			return control;
		}

		public override UInt32 DoDataExchange(bool bSave)
		{
			DDX_Text(bSave, cbBaudRate, "[sio],BaudRate");
			DDX_Radio(bSave, panel2, "[sio],DataLength");
			DDX_Radio(bSave, panel1, "[sio],Flow");
			DDX_Text(bSave, udStation, "[sio],Station");
			return 0;
		}

		// The checked choice's text is the value.
		private void DDX_Radio(bool bSave, Panel panel, string strKey)
		{
			m_Event[panel] = strKey;
			foreach (RadioButton radio in panel.Controls)
			{
				if (bSave && radio.Checked)
					DriverAPIs[strKey] = radio.Text;
				else if (!bSave)
					radio.Checked = radio.Text == Convert.ToString(DriverAPIs[strKey]);
			}
		}
	}
}
