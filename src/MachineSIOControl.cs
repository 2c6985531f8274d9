/*
 * Edits a node's axis number, which may be 0 through 15 or the single value 62. The spin handler
 * jumps over 16–61. The leave check rejects other typed values with a range message and restores
 * the control. DoDataExchange moves the value under "[node],AxisNo", the key the constructor also
 * uses to register the label text.
 */
using System;
using System.Text;
using System.Drawing;
using System.Windows.Forms;
using BradeVel.BaseClasses.EditDriver;

namespace BradeVel.Drivers.FENROREX_RCMD
{
	public class MachineSIOControl : DriverControl
	{
		#region Value
		/// <summary>
		/// 0–15 is the normal range and 62 is the one extra value, matching the spin's Maximum of
		/// 62.
		/// </summary>
		private static readonly decimal AXISNO_SPIN_RANGE_MIN = 0;
		private static readonly decimal AXISNO_SPIN_RANGE_MAX = 15;
		private static readonly decimal AXISNO_SPIN_RANGE_GATEWAY = 62;
		#endregion

		#region Control
		private Label lbAxisNo;
		private NumericUpDown udAxisNo;
		private Button bnDefault;
		private Label lbGateway;
		private System.ComponentModel.IContainer components;
		#endregion

		#region 生成と破棄
		// 生成
		public MachineSIOControl()
		{
			InitializeComponent();

			m_TitleTbl[string.Format("[node],{0}", "AxisNo")] = lbAxisNo.Text;
		}

		// 破棄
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
		private void InitializeComponent()
		{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(MachineSIOControl));
			this.lbAxisNo = new System.Windows.Forms.Label();
			this.udAxisNo = new System.Windows.Forms.NumericUpDown();
			this.bnDefault = new System.Windows.Forms.Button();
			this.lbGateway = new System.Windows.Forms.Label();
			((System.ComponentModel.ISupportInitialize)(this.udAxisNo)).BeginInit();
			this.SuspendLayout();
			// 
			// lbAxisNo
			// 
			this.lbAxisNo.AccessibleDescription = ((string)(resources.GetObject("lbAxisNo.AccessibleDescription")));
			this.lbAxisNo.AccessibleName = ((string)(resources.GetObject("lbAxisNo.AccessibleName")));
			this.lbAxisNo.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("lbAxisNo.Anchor")));
			this.lbAxisNo.AutoSize = ((bool)(resources.GetObject("lbAxisNo.AutoSize")));
			this.lbAxisNo.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("lbAxisNo.Dock")));
			this.lbAxisNo.Enabled = ((bool)(resources.GetObject("lbAxisNo.Enabled")));
			this.lbAxisNo.Font = ((System.Drawing.Font)(resources.GetObject("lbAxisNo.Font")));
			this.lbAxisNo.Image = ((System.Drawing.Image)(resources.GetObject("lbAxisNo.Image")));
			this.lbAxisNo.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("lbAxisNo.ImageAlign")));
			this.lbAxisNo.ImageIndex = ((int)(resources.GetObject("lbAxisNo.ImageIndex")));
			this.lbAxisNo.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("lbAxisNo.ImeMode")));
			this.lbAxisNo.Location = ((System.Drawing.Point)(resources.GetObject("lbAxisNo.Location")));
			this.lbAxisNo.Name = "lbAxisNo";
			this.lbAxisNo.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("lbAxisNo.RightToLeft")));
			this.lbAxisNo.Size = ((System.Drawing.Size)(resources.GetObject("lbAxisNo.Size")));
			this.lbAxisNo.TabIndex = ((int)(resources.GetObject("lbAxisNo.TabIndex")));
			this.lbAxisNo.Text = resources.GetString("lbAxisNo.Text");
			this.lbAxisNo.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("lbAxisNo.TextAlign")));
			this.lbAxisNo.Visible = ((bool)(resources.GetObject("lbAxisNo.Visible")));
			// 
			// udAxisNo
			// 
			this.udAxisNo.AccessibleDescription = resources.GetString("udAxisNo.AccessibleDescription");
			this.udAxisNo.AccessibleName = resources.GetString("udAxisNo.AccessibleName");
			this.udAxisNo.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("udAxisNo.Anchor")));
			this.udAxisNo.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("udAxisNo.Dock")));
			this.udAxisNo.Enabled = ((bool)(resources.GetObject("udAxisNo.Enabled")));
			this.udAxisNo.Font = ((System.Drawing.Font)(resources.GetObject("udAxisNo.Font")));
			this.udAxisNo.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("udAxisNo.ImeMode")));
			this.udAxisNo.Location = ((System.Drawing.Point)(resources.GetObject("udAxisNo.Location")));
			this.udAxisNo.Maximum = new decimal(new int[] {
            62,
            0,
            0,
            0});
			this.udAxisNo.Name = "udAxisNo";
			this.udAxisNo.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("udAxisNo.RightToLeft")));
			this.udAxisNo.Size = ((System.Drawing.Size)(resources.GetObject("udAxisNo.Size")));
			this.udAxisNo.TabIndex = ((int)(resources.GetObject("udAxisNo.TabIndex")));
			this.udAxisNo.TextAlign = ((System.Windows.Forms.HorizontalAlignment)(resources.GetObject("udAxisNo.TextAlign")));
			this.udAxisNo.ThousandsSeparator = ((bool)(resources.GetObject("udAxisNo.ThousandsSeparator")));
			this.udAxisNo.UpDownAlign = ((System.Windows.Forms.LeftRightAlignment)(resources.GetObject("udAxisNo.UpDownAlign")));
			this.udAxisNo.Visible = ((bool)(resources.GetObject("udAxisNo.Visible")));
			this.udAxisNo.ValueChanged += new System.EventHandler(this.udAxisNo_ValueChanged);
			// 
			// bnDefault
			// 
			this.bnDefault.AccessibleDescription = resources.GetString("bnDefault.AccessibleDescription");
			this.bnDefault.AccessibleName = resources.GetString("bnDefault.AccessibleName");
			this.bnDefault.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("bnDefault.Anchor")));
			this.bnDefault.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("bnDefault.BackgroundImage")));
			this.bnDefault.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("bnDefault.Dock")));
			this.bnDefault.Enabled = ((bool)(resources.GetObject("bnDefault.Enabled")));
			this.bnDefault.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("bnDefault.FlatStyle")));
			this.bnDefault.Font = ((System.Drawing.Font)(resources.GetObject("bnDefault.Font")));
			this.bnDefault.Image = ((System.Drawing.Image)(resources.GetObject("bnDefault.Image")));
			this.bnDefault.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("bnDefault.ImageAlign")));
			this.bnDefault.ImageIndex = ((int)(resources.GetObject("bnDefault.ImageIndex")));
			this.bnDefault.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("bnDefault.ImeMode")));
			this.bnDefault.Location = ((System.Drawing.Point)(resources.GetObject("bnDefault.Location")));
			this.bnDefault.Name = "bnDefault";
			this.bnDefault.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("bnDefault.RightToLeft")));
			this.bnDefault.Size = ((System.Drawing.Size)(resources.GetObject("bnDefault.Size")));
			this.bnDefault.TabIndex = ((int)(resources.GetObject("bnDefault.TabIndex")));
			this.bnDefault.Text = resources.GetString("bnDefault.Text");
			this.bnDefault.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("bnDefault.TextAlign")));
			this.bnDefault.Visible = ((bool)(resources.GetObject("bnDefault.Visible")));
			this.bnDefault.Click += new System.EventHandler(this.bnDefault_Click);
			// 
			// lbGateway
			// 
			this.lbGateway.AccessibleDescription = ((string)(resources.GetObject("lbGateway.AccessibleDescription")));
			this.lbGateway.AccessibleName = ((string)(resources.GetObject("lbGateway.AccessibleName")));
			this.lbGateway.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("lbGateway.Anchor")));
			this.lbGateway.AutoSize = ((bool)(resources.GetObject("lbGateway.AutoSize")));
			this.lbGateway.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("lbGateway.Dock")));
			this.lbGateway.Enabled = ((bool)(resources.GetObject("lbGateway.Enabled")));
			this.lbGateway.Font = ((System.Drawing.Font)(resources.GetObject("lbGateway.Font")));
			this.lbGateway.Image = ((System.Drawing.Image)(resources.GetObject("lbGateway.Image")));
			this.lbGateway.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("lbGateway.ImageAlign")));
			this.lbGateway.ImageIndex = ((int)(resources.GetObject("lbGateway.ImageIndex")));
			this.lbGateway.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("lbGateway.ImeMode")));
			this.lbGateway.Location = ((System.Drawing.Point)(resources.GetObject("lbGateway.Location")));
			this.lbGateway.Name = "lbGateway";
			this.lbGateway.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("lbGateway.RightToLeft")));
			this.lbGateway.Size = ((System.Drawing.Size)(resources.GetObject("lbGateway.Size")));
			this.lbGateway.TabIndex = ((int)(resources.GetObject("lbGateway.TabIndex")));
			this.lbGateway.Text = resources.GetString("lbGateway.Text");
			this.lbGateway.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("lbGateway.TextAlign")));
			this.lbGateway.Visible = ((bool)(resources.GetObject("lbGateway.Visible")));
			// 
			// MachineSIOControl
			// 
			this.AccessibleDescription = ((string)(resources.GetObject("$this.AccessibleDescription")));
			this.AccessibleName = ((string)(resources.GetObject("$this.AccessibleName")));
			this.AutoScroll = ((bool)(resources.GetObject("$this.AutoScroll")));
			this.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMargin")));
			this.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMinSize")));
			this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
			this.Controls.Add(this.lbGateway);
			this.Controls.Add(this.bnDefault);
			this.Controls.Add(this.udAxisNo);
			this.Controls.Add(this.lbAxisNo);
			this.Enabled = ((bool)(resources.GetObject("$this.Enabled")));
			this.Font = ((System.Drawing.Font)(resources.GetObject("$this.Font")));
			this.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("$this.ImeMode")));
			this.Location = ((System.Drawing.Point)(resources.GetObject("$this.Location")));
			this.Name = "MachineSIOControl";
			this.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("$this.RightToLeft")));
			this.Size = ((System.Drawing.Size)(resources.GetObject("$this.Size")));
			((System.ComponentModel.ISupportInitialize)(this.udAxisNo)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion

		#region データ交換
		public override UInt32 DoDataExchange(bool bSave)
		{
			DDX_Text(bSave, udAxisNo, string.Format("[node],{0}", "AxisNo"));

			return 0;
		}
		#endregion

		#region 事件処理
		#region 範囲チェック
		private void udAxisNo_ValueChanged(object sender, EventArgs e)
		{
			decimal newValue = decimal.Parse(udAxisNo.Text);

			// The text is compared with Value. Text 15 with Value 16 jumps to 62, and text 62 with
			// Value 61 drops to 15, so stepping skips the gap.
			if (newValue < udAxisNo.Value
				 && AXISNO_SPIN_RANGE_MAX <= newValue
				 && newValue < AXISNO_SPIN_RANGE_GATEWAY)
			{
				udAxisNo.Value = AXISNO_SPIN_RANGE_GATEWAY;
			}
			else if (newValue > udAxisNo.Value
						&&	AXISNO_SPIN_RANGE_MAX < newValue
						&& newValue <= AXISNO_SPIN_RANGE_GATEWAY)
			{
				udAxisNo.Value = AXISNO_SPIN_RANGE_MAX;
			}
		}

		public override Boolean EventLeaveSpin(object sender)
		{
			// Other controls, and udAxisNo without an m_Event entry, go to the base handler.
			if ((sender != udAxisNo) || (m_Event[sender] == null))
				return base.EventLeaveSpin(sender);

			bool alreadyError = false;	// 無効な値(一般的に数としても解釈できない値)
			Control ctlSender = sender as Control;
			decimal decVal = 0;

			// Unparsable text sets the flag and leaves decVal at 0, which would otherwise pass as
			// a valid value.
			try 
			{
				decVal = decimal.Parse(ctlSender.Text);
			}
			catch
			{
				alreadyError = true;
			}

			return CheckRange(ctlSender, decVal, alreadyError);
		}

		private Boolean CheckRange(Control sender, decimal decVal, bool bAlreadyError)
		{
			string strDecScale = "";
			bool bResult = true;

			if (sender == udAxisNo)
			{
				// For example, 7 and 62 pass and 40 fails; the message is the min/max range format
				// followed by ", 62".
				if (bAlreadyError
					 || (decVal < AXISNO_SPIN_RANGE_MIN
						 || decVal > AXISNO_SPIN_RANGE_MAX)
						 && decVal != AXISNO_SPIN_RANGE_GATEWAY)
				{
					bResult = false;
					strDecScale = string.Format(GetRangeFormat(),
						AXISNO_SPIN_RANGE_MIN.ToString(),
						AXISNO_SPIN_RANGE_MAX.ToString())
						+ ", " + AXISNO_SPIN_RANGE_GATEWAY.ToString();
				}
			}
			else
				return false;

			if (!bResult)
			{
				// Errors while showing the message are swallowed, and the finally block always
				// writes the m_Event value back into the control.
				try
				{
					try
					{
						ShowRangeError(strDecScale);
					}
					catch
					{
					}
				}
				finally
				{
					DDX_Text(false, sender, m_Event[sender].ToString());
				}
			}

			return bResult;
		}
		#endregion

		#region ボタン
		private void bnDefault_Click(object sender, EventArgs e)
		{
			SetDefaultValue(true);
		}
		#endregion
		#endregion
	}
}
