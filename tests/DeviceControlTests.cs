/*
 * Tests the driver's device address editor on pages that Host.NewPage has shown and loaded. One
 * test checks that each group fills the device-type list with its own letters, sets the bit flag,
 * and accepts or refuses an address with a separator. The other checks that the Reference button
 * opens the signal-name dialog, or warns when the definition file has been moved away. Dispose
 * closes every window a test opened, so no form carries over into the next test.
 */
using System;
using System.Collections;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

namespace BradeVel.Drivers.FENROREX_RCMD.Tests
{
	public class DeviceControlTests : IDisposable
	{
		public void Dispose()
		{
			Host.CloseAll();
		}

		/// <summary>
		/// SignalNameTests uses this method as well. ControlInitialize runs after the page has
		/// already loaded, and the type and address are set last so the editor holds exactly these
		/// values.
		/// </summary>
		internal static DeviceControl NewEditor(string strGroup, string strAddress)
		{
			DeviceControl editor = (DeviceControl)Host.NewPage(new DriverProperty(), strGroup);
			editor.ControlInitialize(strGroup, 0, "");
			editor.m_ComboDeviceType.Text = "D";
			editor.m_EditAddress.Text = strAddress;
			return editor;
		}

		[Fact]
		public void ControlInitialize_FillsTheDeviceTypesOfEachGroup()
		{
			DeviceControl bit = NewEditor("guibitdevice", "12,03");
			Assert.Equal(new object[] { "D", "S" }, bit.m_ComboDeviceType.Items.Cast<object>());
			Assert.True(bit.m_bBitFlag);
			// In the base DeviceControl the comma separator gives the pattern ^\d+(,\d+)?$, which
			// matches "12,03" and gives 0. The word group has no separator, so ^\d+$ fails and the
			// result is nonzero.
			Assert.Equal(0u, bit.UpdateData(true));	// "," is the separator
			// m_Tbl is protected, so reflection reads it. Its keys must be boxed ints, because the
			// Hashtable compares them with Equals and a UInt16 0 does not equal the int 0.
			Hashtable tbl = (Hashtable)typeof(BradeVel.BaseClasses.EditDriver.DeviceControl)
				.GetField("m_Tbl", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(bit);
			Assert.Equal("D", tbl[0]);
			Assert.Equal("S", tbl[0x80]);

			DeviceControl word = NewEditor("guiworddevice", "12,03");
			Assert.Equal(new object[] { "D", "S" }, word.m_ComboDeviceType.Items.Cast<object>());
			Assert.False(word.m_bBitFlag);
			Assert.NotEqual(0u, word.UpdateData(true));

			DeviceControl system = NewEditor("guidsystemdevice", "12");
			Assert.Equal(new object[] { "D" }, system.m_ComboDeviceType.Items.Cast<object>());
		}

		[Fact]
		public void Reference_OpensTheSignalNameDialog_OrWarnsWhenTheFileIsMissing()
		{
			DeviceControl editor = NewEditor("guiworddevice", "abc");
			Button bnReference = Host.Find<Button>(editor, "bnReference");
			// CloseModal clicks Reference while its timer finds the modal dialog, cancels it, and
			// reads the list from the file at m_strSDFPath.
			string strList = Host.CloseModal(bnReference.PerformClick, form =>
			{
				Host.Find<Button>(form, "btCancel").PerformClick();
				return string.Join(";", Host.Find<ListBox>(form, "lbSignalName").Items.Cast<object>());
			});
			Assert.Equal("D0\tAxis status;D2\tCurrent position;D4\tCommand position", strList);
			Assert.Equal("0000", editor.m_EditAddress.Text);

			string strSDFPath = editor.m_strSDFPath;
			// The test runs without parallel tests, so moving the shared file aside affects no
			// other test. The finally block restores the file even if the assertion fails.
			File.Move(strSDFPath, strSDFPath + ".away");
			try
			{
				Assert.Equal("Warning|The signal definition file does not exist.",
					Host.CloseMessageBox(bnReference.PerformClick));
			}
			finally
			{
				File.Move(strSDFPath + ".away", strSDFPath);
			}
		}
	}
}
