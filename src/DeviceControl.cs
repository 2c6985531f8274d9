/*
 * Edits a device address for the driver. The constructor builds a reference button and picks up
 * the base class's device-type combo box and address text box. ControlInitialize fills the combo
 * and m_Tbl for one group string. The button opens a SignalName dialog once a matching .sdf file
 * is found beside the assembly.
 */
using System;
using System.Collections;
using System.Text;
using System.Drawing;
using System.Windows.Forms;
using System.IO;
using System.Reflection;
using System.Resources;
using BradeVel.BaseClasses.EditDriver;

namespace BradeVel.Drivers.FENROREX_RCMD
{
	public class DeviceControl : BradeVel.BaseClasses.EditDriver.DeviceControl
	{
		#region フィールド
		private System.Windows.Forms.Button bnReference;
		#endregion
		#region プロパティ
		public string m_strDevGroup = "";
		public string m_strSDFPath = "";

		public System.Windows.Forms.ComboBox m_ComboDeviceType;
		public System.Windows.Forms.TextBox m_EditAddress;

		public UInt16 m_usModel;
		public bool m_bBitFlag;
		#endregion
		#region メンバー変数
		private System.ComponentModel.IContainer components;
		#endregion
		#region 文字列
		public string s1;
		#endregion

		// コンストラクタ
		public DeviceControl()
		{
			InitializeComponent();

			// m_Tbl must exist before ControlInitialize writes its keys into it.
			m_Tbl = new Hashtable();

			// Both controls come from the base class by name, and the casts throw if ControlGet
			// returns a control of another type.
			m_ComboDeviceType = (System.Windows.Forms.ComboBox)base.ControlGet("ComboDeviceType");
			m_EditAddress = (System.Windows.Forms.TextBox)base.ControlGet("EditAddress");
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

		#region VS.NET デザイナで生成されたコード
		private void InitializeComponent()
		{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(DeviceControl));
			this.bnReference = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// bnReference
			// 
			this.bnReference.AccessibleDescription = resources.GetString("bnReference.AccessibleDescription");
			this.bnReference.AccessibleName = resources.GetString("bnReference.AccessibleName");
			this.bnReference.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("bnReference.Anchor")));
			this.bnReference.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("bnReference.BackgroundImage")));
			this.bnReference.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("bnReference.Dock")));
			this.bnReference.Enabled = ((bool)(resources.GetObject("bnReference.Enabled")));
			this.bnReference.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("bnReference.FlatStyle")));
			this.bnReference.Font = ((System.Drawing.Font)(resources.GetObject("bnReference.Font")));
			this.bnReference.Image = ((System.Drawing.Image)(resources.GetObject("bnReference.Image")));
			this.bnReference.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("bnReference.ImageAlign")));
			this.bnReference.ImageIndex = ((int)(resources.GetObject("bnReference.ImageIndex")));
			this.bnReference.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("bnReference.ImeMode")));
			this.bnReference.Location = ((System.Drawing.Point)(resources.GetObject("bnReference.Location")));
			this.bnReference.Name = "bnReference";
			this.bnReference.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("bnReference.RightToLeft")));
			this.bnReference.Size = ((System.Drawing.Size)(resources.GetObject("bnReference.Size")));
			this.bnReference.TabIndex = ((int)(resources.GetObject("bnReference.TabIndex")));
			this.bnReference.Text = resources.GetString("bnReference.Text");
			this.bnReference.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("bnReference.TextAlign")));
			this.bnReference.Visible = ((bool)(resources.GetObject("bnReference.Visible")));
			this.bnReference.Click += new System.EventHandler(this.bnReference_Click);
			// 
			// DeviceControl
			// 
			this.AccessibleDescription = resources.GetString("$this.AccessibleDescription");
			this.AccessibleName = resources.GetString("$this.AccessibleName");
			this.AutoScroll = ((bool)(resources.GetObject("$this.AutoScroll")));
			this.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMargin")));
			this.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMinSize")));
			this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
			this.Controls.Add(this.bnReference);
			this.Enabled = ((bool)(resources.GetObject("$this.Enabled")));
			this.Font = ((System.Drawing.Font)(resources.GetObject("$this.Font")));
			this.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("$this.ImeMode")));
			this.Location = ((System.Drawing.Point)(resources.GetObject("$this.Location")));
			this.Name = "DeviceControl";
			this.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("$this.RightToLeft")));
			this.Size = ((System.Drawing.Size)(resources.GetObject("$this.Size")));
			this.Controls.SetChildIndex(this.bnReference, 0);
			this.ResumeLayout(false);
		}
		#endregion

		#region 機能
		/// <summary>
		/// Records the model and group, then appends type letters: the bit and word groups get D
		/// under key 0 and S under key 0x80, and the system group gets only D. Items are appended
		/// without clearing, so a second call lists them twice. An unknown group adds nothing and
		/// leaves m_bBitFlag unchanged.
		/// </summary>
		public override void ControlInitialize(string strGroup, UInt16 usModel, string strAddress)
		{
			System.Windows.Forms.ComboBox combobox = (System.Windows.Forms.ComboBox)base.ControlGet("ComboDeviceType");

			m_usModel = usModel;
			m_strDevGroup = strGroup;

			switch (strGroup)
			{
				case "guibitdevice":
					m_bBitFlag = true;

					SetSeparator(",");

					combobox.Items.Add("D");
					m_Tbl[0] = "D";
					combobox.Items.Add("S");
					m_Tbl[0x80] = "S";
					break;

				case "guiworddevice":
					m_bBitFlag = false;

					combobox.Items.Add("D");
					m_Tbl[0] = "D";
					combobox.Items.Add("S");
					m_Tbl[0x80] = "S";

					break;

				case "guidsystemdevice":
					m_bBitFlag = false;

					combobox.Items.Add("D");
					m_Tbl[0] = "D";

					break;
			}
		}

		// SDF参照
		// SDFファイルの参照ボタンで起動するダイアログ
		private void bnReference_Click(object sender, EventArgs e)
		{
			Assembly assm = System.Reflection.Assembly.GetAssembly(this.GetType());
			ResourceManager rm = new ResourceManager(
				"BradeVel.Drivers.FENROREX_RCMD.String", System.Reflection.Assembly.GetExecutingAssembly());

			string[] strFileName;

			UInt32 dwRes;
			SignalName dlg;

			strFileName = new string[1];
			strFileName[0] = "RoboCylinder";

			// 設定のメンバー変数にデータの保存.
			this.UpdateData(true);

			// A nonzero result from this pass resets the address box to "0000" before the path is
			// built.
			dwRes = this.UpdateData(false);

			if (dwRes != 0)
				this.m_EditAddress.Text = "0000";

			// SDFファイルの格納場所を示すパスを取得
			m_strSDFPath = System.IO.Path.GetDirectoryName(assm.Location)
				+ System.IO.Path.DirectorySeparatorChar + rm.GetString("SDFDir")
				+ strFileName[0] + ".sdf";

			if (!System.IO.File.Exists(m_strSDFPath))
			{
				// ファイルがなければメッセージを表示して終わる
				MessageBox.Show(this, rm.GetString("NotExists"),
					rm.GetString("TitleWarn"), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
				return;
			}

			// 信号名設定ダイアログ
			dlg = new SignalName(this);

			dlg.ShowDialog();
			// ShowDialog does not dispose a modal form, so it is disposed here.
			dlg.Dispose();
		}
		#endregion
	}
}
