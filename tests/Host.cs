using System;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using BradeVel.BaseClasses.EditDriver;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace BradeVel.Drivers.FENROREX_RCMD.Tests
{
	/// <summary>
	/// What the tests need of the host: a window to show a page in, and a hand to close modal windows.
	/// </summary>
	internal static class Host
	{
		internal static DriverControl NewPage(DriverProperty property, string strGroup)
		{
			DriverControl page = (DriverControl)property.NewGUI(1, strGroup);
			Form form = new Form() { Width = 500, Height = 300 };
			form.Controls.Add(page);
			form.Controls.Add(new Button() { Name = "bnOther", Top = 250 });
			form.Show();
			page.UpdateData(false);
			return page;
		}

		// Every window a test opened is closed by its end.
		internal static void CloseAll()
		{
			foreach (Form form in Application.OpenForms.Cast<Form>().ToArray())
				form.Dispose();
		}

		internal static T Find<T>(Control parent, string strName) where T : Control
		{
			return (T)parent.Controls.Find(strName, true)[0];
		}

		// Runs action; the first modal window that opens meanwhile is read by read, then closed.
		internal static string CloseModal(Action action, Func<Form, string> read)
		{
			string strRead = null;
			Timer timer = new Timer() { Interval = 50 };
			timer.Tick += delegate
			{
				foreach (Form form in Application.OpenForms)
				{
					if (form.Modal)
					{
						timer.Stop();
						strRead = read(form);
						form.Close();
						return;
					}
				}
			};
			timer.Start();
			action();
			timer.Stop();
			return strRead;
		}

		// A message box's caption and text, as "caption|text".
		internal static string CloseMessageBox(Action action)
		{
			return CloseModal(action, form => form.Text + "|"
				+ form.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form));
		}
	}
}
