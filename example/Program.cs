// Plays the host's part (the BradeVel driver editor): shows the driver's pages and prints what was entered.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using BradeVel.BaseClasses.EditDriver;

namespace BradeVel.Drivers.FENROREX_RCMD.Example
{
	/// <summary>
	/// The order of m_Groups decides the order of the tabs. Every page comes from the one
	/// DriverProperty made below, so the summaries printed at OK read the settings that the pages
	/// saved.
	/// </summary>
	internal static class Program
	{
		private static readonly string[] m_Groups = { "guiportsio", "guimachinesio", "guibitdevice", "guiworddevice", "guidsystemdevice" };

		[STAThread]
		private static void Main()
		{
			DriverProperty property = new DriverProperty();
			Form form = new Form() { Text = property.GetPropertyName(1) + " - " + property.GetPropertyMakerName(1), Size = new Size(480, 340) };
			TabControl tabs = new TabControl() { Dock = DockStyle.Fill };
			List<DriverControl> pages = new List<DriverControl>();

			foreach (string strGroup in m_Groups)
			{
				DriverControl page = (DriverControl)property.NewGUI(1, strGroup);
				// UpdateData(false) loads the stored values, or the host's defaults where nothing
				// is stored yet, into the page's controls before the page is shown.
				page.UpdateData(false);
				DeviceControl device = page as DeviceControl;
				// Only the device-address pages are DeviceControls. They get model 0 and an empty
				// address, then type D and address 0000, so unless it is edited the line printed
				// at OK reads D0000.
				if (device != null)
				{
					device.ControlInitialize(strGroup, 0, "");
					device.m_ComboDeviceType.Text = "D";
					device.m_EditAddress.Text = "0000";
				}
				TabPage tab = new TabPage(strGroup);
				tab.Controls.Add(page);
				tabs.TabPages.Add(tab);
				pages.Add(page);
			}

			Button bnOK = new Button() { Text = "OK", Dock = DockStyle.Bottom };
			bnOK.Click += delegate
			{
				// Every page is saved first, because the summaries on the next lines read only
				// what is stored.
				foreach (DriverControl page in pages)
					page.UpdateData(true);
				Console.WriteLine(property.GetPropertySummary(1, "[node,summary]"));
				Console.WriteLine(property.GetPropertySummary(1, "[sio,summary]"));
				foreach (DriverControl page in pages)
				{
					DeviceControl device = page as DeviceControl;
					if (device != null)
						Console.WriteLine("{0}: {1}{2}", device.Group, device.m_ComboDeviceType.Text, device.m_EditAddress.Text);
				}
				// Closing the form ends Application.Run, which ends Main.
				form.Close();
			};
			form.Controls.Add(tabs);
			form.Controls.Add(bnOK);
			Application.Run(form);
		}
	}
}
