/*
 * Tests the driver's machine page, which edits "[node],AxisNo" through the spin udAxisNo. xUnit
 * builds a new instance for each test, so the constructor stores 5 and opens the page every time,
 * and every test starts from a spin showing 5. The tests cover loading and saving, the spin's jump
 * between 15 and 62, the range check when focus leaves the spin, and the Default button.
 */
using System;
using System.Windows.Forms;
using BradeVel.BaseClasses.EditDriver;
using Xunit;

namespace BradeVel.Drivers.FENROREX_RCMD.Tests
{
	public class MachineSIOControlTests : IDisposable
	{
		public void Dispose()
		{
			Host.CloseAll();
		}

		private readonly DriverProperty m_Property = new DriverProperty();
		private readonly DriverControl m_Page;
		private readonly NumericUpDown m_udAxisNo;

		public MachineSIOControlTests()
		{
			// The value must be stored before NewPage, because NewPage loads the settings into the
			// page.
			m_Property.DriverAPIs(1)["[node],AxisNo"] = "5";
			m_Page = Host.NewPage(m_Property, "guimachinesio");
			m_udAxisNo = Host.Find<NumericUpDown>(m_Page, "udAxisNo");
		}

		[Fact]
		public void AxisNo_LoadsAndSaves_AndTheNodeSummaryShowsIt()
		{
			Assert.Equal(5m, m_udAxisNo.Value);
			m_udAxisNo.Value = 12;
			m_Page.UpdateData(true);
			Assert.Equal("12", m_Property.DriverAPIs(1)["[node],AxisNo"]);
			Assert.Equal("Axis number: 12", m_Property.GetPropertySummary(1, "[node,summary]"));
		}

		[Fact]
		public void Spin_SkipsFrom15To62_AndBack()
		{
			m_udAxisNo.Value = 15;
			// The allowed values are 0 to 15 and 62, so up from 15 skips to 62 and down from 62
			// comes back to 15.
			m_udAxisNo.UpButton();
			Assert.Equal(62m, m_udAxisNo.Value);
			m_udAxisNo.DownButton();
			Assert.Equal(15m, m_udAxisNo.Value);
		}

		// Leaves the spin holding strText; gives the message shown, if any.
		private string LeaveWith(string strText)
		{
			// The spin needs focus first, so that selecting bnOther, the extra button NewPage
			// adds, raises Leave. DDX_Text hooked that event for the spin. The result is null when
			// no box is shown.
			m_udAxisNo.Select();
			m_udAxisNo.Text = strText;
			return Host.CloseMessageBox(() => Host.Find<Button>(m_Page.Parent, "bnOther").Select());
		}

		[Fact]
		public void Leave_RejectsOutOfRangeAndText_AndAcceptsTheGateway()
		{
			// "0 - 15" follows the "{0} - {1}" of GetRangeFormat, and "Axis number" is the title
			// that ShowRangeError looks up for the left control. After a refusal the spin shows
			// the last accepted value, 5.
			Assert.Equal("Range|Axis number: 0 - 15, 62", LeaveWith("16"));
			Assert.Equal("5", m_udAxisNo.Text);
			Assert.Equal("Range|Axis number: 0 - 15, 62", LeaveWith("abc"));
			Assert.Equal("5", m_udAxisNo.Text);
			Assert.Null(LeaveWith("62"));
			Assert.Equal("62", m_udAxisNo.Text);
		}

		[Fact]
		public void Default_PutsTheHostsDefaultIntoSettingsAndSpin()
		{
			// SetDefaultValue writes each bound key's default ("0" for the axis number) and
			// reloads the page, so both the stored value and the spin show 0.
			Host.Find<Button>(m_Page, "bnDefault").PerformClick();
			Assert.Equal("0", m_Property.DriverAPIs(1)["[node],AxisNo"]);
			Assert.Equal(0m, m_udAxisNo.Value);
		}
	}
}
