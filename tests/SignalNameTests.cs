/*
 * Tests the signal-name dialog against a temporary definition file that the constructor writes and
 * Dispose deletes, a fresh file for every test. Open builds an editor with
 * DeviceControlTests.NewEditor, points it at that file, and shows the dialog modeless, so the
 * tests can drive its list, search and buttons directly. The tests check which entries each group
 * lists, which entry is preselected, how search moves and wraps, and what Select and Cancel leave
 * in the editor.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace BradeVel.Drivers.FENROREX_RCMD.Tests
{
	public class SignalNameTests : IDisposable
	{
		private readonly string m_strSDFPath = Path.GetTempFileName();
		private DeviceControl m_Editor;
		private ListBox m_lbSignalName;

		public SignalNameTests()
		{
			// Entries are a name and a comment separated by a tab, between [SigData] and
			// [SigDataEnd]. The tests expect neither "no tab" nor D20, which comes after the end
			// marker, in any list.
			File.WriteAllText(m_strSDFPath, "[Info]\n[SigData]\nD10\tWord A\nD10,00\tBit A0\nD10,01\tBit A1\n"
				+ "D12\tWord B\nS5\tSys\nno tab\n[SigDataEnd]\nD20\tAfter the end\n");
		}

		public void Dispose()
		{
			Host.CloseAll();
			File.Delete(m_strSDFPath);
		}

		/// <summary>
		/// Each call replaces m_Editor and m_lbSignalName. An earlier dialog stays open until
		/// Dispose closes it.
		/// </summary>
		private SignalName Open(string strGroup, string strDevice, string strAddress)
		{
			m_Editor = DeviceControlTests.NewEditor(strGroup, strAddress);
			m_Editor.m_ComboDeviceType.Text = strDevice;
			// The path must be set before the dialog is built, because the list is already filled
			// right after Show.
			m_Editor.m_strSDFPath = m_strSDFPath;
			SignalName dialog = new SignalName(m_Editor);
			dialog.Show();
			m_lbSignalName = Host.Find<ListBox>(dialog, "lbSignalName");
			return dialog;
		}

		private string Selected()
		{
			return (string)m_lbSignalName.SelectedItem;
		}

		[Fact]
		public void List_BitGroupGivesAWordsPlaceToItsBits_WordGroupListsTheDWords()
		{
			Open("guibitdevice", "D", "");
			// In the bit group, D10 has bit entries, so its bits take its place. D12 has none and
			// stays listed as a word. The word group lists only D10 and D12, the D entries without
			// a separator.
			Assert.Equal(new[] { "D10,00\tBit A0", "D10,01\tBit A1", "D12\tWord B", "S5\tSys" }, m_lbSignalName.Items.Cast<string>());
			Open("guiworddevice", "D", "");
			Assert.Equal(new[] { "D10\tWord A", "D12\tWord B" }, m_lbSignalName.Items.Cast<string>());
		}

		[Fact]
		public void Preselects_TheAddress_ThenItsWord_ThenTheFirstOfItsType()
		{
			Open("guibitdevice", "D", "10,01");
			Assert.Equal("D10,01\tBit A1", Selected());
			// "12,05" is not in the list, so its word D12 is chosen. S99 is not in the list
			// either, so the first S entry, S5, is chosen.
			Open("guibitdevice", "D", "12,05");
			Assert.Equal("D12\tWord B", Selected());
			Open("guibitdevice", "S", "99");
			Assert.Equal("S5\tSys", Selected());
		}

		[Fact]
		public void Search_FindsTheNextMatchAndWraps_AndWarnsOnNoMatchOrNoText()
		{
			SignalName dialog = Open("guibitdevice", "D", "10,00");
			TextBox tbSearch = Host.Find<TextBox>(dialog, "tbSearch");
			Button btSearch = Host.Find<Button>(dialog, "btSearch");
			// The search ignores case and starts after the selection, D10,00, so the first click
			// reaches D10,01. Nothing later matches, so the second click wraps back to D10,00.
			tbSearch.Text = "bit a";
			btSearch.PerformClick();
			Assert.Equal("D10,01\tBit A1", Selected());
			btSearch.PerformClick();
			Assert.Equal("D10,00\tBit A0", Selected());

			// No match gives an Information box, and empty search text gives a Warning.
			tbSearch.Text = "zzz";
			Assert.Equal("Information|No signal name matches the search text.", Host.CloseMessageBox(btSearch.PerformClick));
			tbSearch.Text = "";
			Assert.Equal("Warning|Enter the text to search for.", Host.CloseMessageBox(btSearch.PerformClick));
		}

		[Fact]
		public void Select_WritesTheEntryIntoTheEditor_AddingABitToADWordInBitMode()
		{
			SignalName dialog = Open("guibitdevice", "D", "10,01");
			Assert.Equal("10,01", m_Editor.m_EditAddress.Text);
			// Just selecting an entry writes it into the editor, without btSelect: index 3 is S5,
			// which gives S and 5.
			m_lbSignalName.SelectedIndex = 3;
			Assert.Equal("S", m_Editor.m_ComboDeviceType.Text);
			Assert.Equal("5", m_Editor.m_EditAddress.Text);
			// Index 2 is the word D12. In the bit group a D word gets ",00" added, so the address
			// becomes 12,00, and Select then disposes the dialog.
			m_lbSignalName.SelectedIndex = 2;
			Host.Find<Button>(dialog, "btSelect").PerformClick();
			Assert.Equal("D", m_Editor.m_ComboDeviceType.Text);
			Assert.Equal("12,00", m_Editor.m_EditAddress.Text);
			Assert.True(dialog.IsDisposed);
		}

		[Fact]
		public void Cancel_PutsTheEditorsValuesBack()
		{
			SignalName dialog = Open("guibitdevice", "D", "10,01");
			// Cancel restores the type and address the editor held when the dialog opened, undoing
			// what selecting wrote.
			m_lbSignalName.SelectedIndex = 3;
			Host.Find<Button>(dialog, "btCancel").PerformClick();
			Assert.Equal("D", m_Editor.m_ComboDeviceType.Text);
			Assert.Equal("10,01", m_Editor.m_EditAddress.Text);
		}
	}
}
