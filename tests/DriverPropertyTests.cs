/*
 * Checks the driver's DriverProperty from the host's side: which page NewGUI makes for each group,
 * and that device pages share the property's settings object. It also checks the name and maker
 * strings, how the serial page is adjusted for this driver, the serial summary, and InQuiry. Each
 * test builds its own DriverProperty, so stored settings never pass from one test to the next.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using BradeVel.BaseClasses.EditDriver;
using Xunit;

namespace BradeVel.Drivers.FENROREX_RCMD.Tests
{
	public class DriverPropertyTests : IDisposable
	{
		public void Dispose()
		{
			Host.CloseAll();
		}

		[Fact]
		public void NewGUI_GivesEachGroupItsPage_AndNullForAnUnknownGroup()
		{
			DriverProperty property = new DriverProperty();
			Assert.IsType<PortSIOControl>(property.NewGUI(1, "guiportsio"));
			Assert.IsType<MachineSIOControl>(property.NewGUI(1, "guimachinesio"));
			foreach (string strGroup in new[] { "guibitdevice", "guiworddevice", "guidsystemdevice" })
			{
				DriverControl page = Assert.IsType<DeviceControl>(property.NewGUI(1, strGroup));
				// Assert.Same demands the very object that DriverAPIs(1) hands out, one per id.
				// That way, what a page saves is what the property's summaries later read.
				Assert.Same(property.DriverAPIs(1), page.DriverAPIs);
				Assert.Equal(strGroup, page.Group);
			}
			// An unknown group gives null rather than throwing.
			Assert.Null(property.NewGUI(1, "guiother"));
		}

		[Fact]
		public void NameAndMaker_ComeFromTheStringResources()
		{
			DriverProperty property = new DriverProperty();
			Assert.Equal("FENROREX_RCMD", property.GetPropertyName(1));
			Assert.Equal("FENROREX", property.GetPropertyMakerName(1));
		}

		[Fact]
		public void SerialPage_DisablesAndHidesThisDriversControls_AndPinsDefault()
		{
			// NewPage shows the page in a 500 by 300 form and loads it, so any changes the driver
			// makes while loading are already in place.
			DriverControl page = Host.NewPage(new DriverProperty(), "guiportsio");
			foreach (string strName in new[] { "panel2", "lbLength", "rdFlowXONXOFF" })
				Assert.False(Host.Find<Control>(page, strName).Enabled, strName);
			Assert.False(Host.Find<Control>(page, "lbStation").Visible);
			Assert.False(Host.Find<Control>(page, "udStation").Visible);
			Button bnDefault = Host.Find<Button>(page, "bnDefault");
			// Location plus Size is the button's bottom-right corner. For example, a 360 by 200
			// page with a 75 by 23 button needs the button at 285,177.
			Assert.Equal(new Point(page.Width, page.Height), bnDefault.Location + bnDefault.Size);
		}

		[Fact]
		public void SerialSummary_ListsWhatThePageSaved_AndOtherKeysGiveNull()
		{
			DriverProperty property = new DriverProperty();
			DriverControl page = Host.NewPage(property, "guiportsio");
			Host.Find<ComboBox>(page, "cbBaudRate").Text = "19200";
			page.UpdateData(true);

			string strSummary = (string)property.GetPropertySummary(1, "[sio,summary]");
			Assert.Contains("Baud rate: 19200", strSummary);
			// The data length was never set, so 8 comes from the default "[sio],DataLength"
			// through the load and save.
			Assert.Contains("Data length: 8", strSummary);
			Assert.Null(property.GetPropertySummary(1, "[other,summary]"));
		}

		[Fact]
		public void InQuiry_GivesTheStoredNumber_OrZero()
		{
			DriverProperty property = new DriverProperty();
			property.DriverAPIs(1)["[node],AxisNo"] = "7";
			Assert.Equal(7u, property.InQuiry(1, "[node],AxisNo"));
			// In the base class's InQuiry a key with neither a stored value nor a default reads as
			// null. Convert.ToString turns that into an empty string, TryParse fails, and 0
			// results.
			Assert.Equal(0u, property.InQuiry(1, "[node],Missing"));
		}
	}
}
