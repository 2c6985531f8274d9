/*
 * Adapts the base port control: it disables some controls, hides the station label and spin, and
 * moves the default button to the bottom-right corner.
 */
using System.ComponentModel;
using BradeVel.BaseClasses.EditDriver;
using System.Windows.Forms;
using System.Drawing;

namespace BradeVel.Drivers.FENROREX_RCMD
{
	public class PortSIOControl : BradeVel.BaseClasses.EditDriver.PortSIOControl
	{
		#region メンバー
		private System.ComponentModel.IContainer components;
		#endregion

		#region 生成と破棄
		public PortSIOControl()
		{
			InitializeComponent();

			ControlEnable("panel2", false);
			ControlEnable("lbLength", false);
			ControlEnable("rdFlowXONXOFF", false);

			ControlShow("lbStation", false);
			ControlShow("udStation", false);

			Button bnDefault = (Button)ControlGet("bnDefault");

			// For example, a 300×200 control with a 75×23 button places it at (225, 177).
			Point location = new Point(this.Size.Width - bnDefault.Size.Width,
				this.Size.Height - bnDefault.Size.Height);

			bnDefault.Location = location;
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (components != null)
					components.Dispose();
			}

			base.Dispose(disposing);
		}
		#endregion

		#region Designer
		/// <summary>
		/// Only creates an empty container, which Dispose releases.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();

		}
		#endregion
	}
}
