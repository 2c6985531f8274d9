/*
 * Shows a dialog that lists signal entries read from the file at the owning DeviceControl's
 * m_strSDFPath and writes the chosen entry's device letter and address back into that control's
 * combo box and address edit. The constructor records the control's current device and address,
 * then ControlInitialize loads the entries between the "[SigData]" and "[SigDataEnd]" lines and
 * preselects the one matching the current address. Every change of selection is pushed into the
 * control at once. Select keeps it and closes, Cancel puts back the recorded values, and a resize
 * handler moves the controls by the size change while keeping the list clear of the buttons.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.IO;
using System.Reflection;
using System.Resources;
using System.Globalization;

namespace BradeVel.Drivers.FENROREX_RCMD
{
	/// <summary>
	/// SignalName の概要の説明です。
	/// </summary>
    public class SignalName : System.Windows.Forms.Form
    {
        private System.Windows.Forms.ListBox lbSignalName;
        private System.Windows.Forms.TextBox tbSearch;
        private System.Windows.Forms.Button btSearch;
        private System.Windows.Forms.Button btSelect;
        private System.Windows.Forms.Button btCancel;
        /// <summary>
        /// 必要なデザイナ変数です。
        /// </summary>
        private System.ComponentModel.Container components = null;

        /// <summary>
        /// The owning control, read and written directly through its public members; m_strOldDevice
        /// and m_strOldAddress hold its values from before the dialog changed anything, for
        /// Cancel_Click.
        /// </summary>
        private DeviceControl m_DeviceControl;
        private string m_strOldDevice;
        private string m_strOldAddress;

        /// <summary>
        /// Window size as of the last resize, so ReferenceSizeChange can apply only the difference;
        /// m_iFixedDistance is the initial gap between the list bottom and the Select button, kept
        /// as a minimum.
        /// </summary>
        private int m_iWindowWidth;
        private int m_iWindowHeight;
        private int m_iFixedDistance;

        /// <summary>
        /// A comma-free entry waiting to be listed; an empty strNonSepAddress means nothing is
        /// held.
        /// </summary>
        private string strNonSepAddress = "";
        private string strNonSepInfo = "";

        /// <summary>
        /// Set once loading finishes so that only the first Paint afterwards scrolls the selected
        /// item to the top.
        /// </summary>
        private bool m_bInitialize;

        public SignalName( DeviceControl ctr )
        {
            //
            // Windows フォーム デザイナ サポートに必要です。
            //
            InitializeComponent();

            m_DeviceControl = ctr;
            m_strOldDevice = m_DeviceControl.m_ComboDeviceType.Text;
            // These must be captured before ControlInitialize, because preselecting an item raises
            // SelectedIndexChanged, which overwrites the control's text.
            m_strOldAddress = m_DeviceControl.m_EditAddress.Text;

            ControlInitialize();
        }

        /// <summary>
        /// 使用されているリソースに後処理を実行します。
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            if ( disposing )
            {
                if ( components != null ) 
                {
                	components.Dispose();
                }
            }
            base.Dispose( disposing );
        }

        #region Windows フォーム デザイナで生成されたコード 
        /// <summary>
        /// デザイナ サポートに必要なメソッドです。このメソッドの内容を
        /// コード エディタで変更しないでください。
        /// </summary>
        private void InitializeComponent()
        {
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(SignalName));
            this.lbSignalName = new System.Windows.Forms.ListBox();
            this.tbSearch = new System.Windows.Forms.TextBox();
            this.btSearch = new System.Windows.Forms.Button();
            this.btSelect = new System.Windows.Forms.Button();
            this.btCancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // lbSignalName
            // 
            this.lbSignalName.AccessibleDescription = ((string)(resources.GetObject("lbSignalName.AccessibleDescription")));
            this.lbSignalName.AccessibleName = ((string)(resources.GetObject("lbSignalName.AccessibleName")));
            this.lbSignalName.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("lbSignalName.Anchor")));
            this.lbSignalName.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("lbSignalName.BackgroundImage")));
            this.lbSignalName.ColumnWidth = ((int)(resources.GetObject("lbSignalName.ColumnWidth")));
            this.lbSignalName.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("lbSignalName.Dock")));
            this.lbSignalName.Enabled = ((bool)(resources.GetObject("lbSignalName.Enabled")));
            this.lbSignalName.Font = ((System.Drawing.Font)(resources.GetObject("lbSignalName.Font")));
            this.lbSignalName.HorizontalExtent = ((int)(resources.GetObject("lbSignalName.HorizontalExtent")));
            this.lbSignalName.HorizontalScrollbar = ((bool)(resources.GetObject("lbSignalName.HorizontalScrollbar")));
            this.lbSignalName.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("lbSignalName.ImeMode")));
            this.lbSignalName.IntegralHeight = ((bool)(resources.GetObject("lbSignalName.IntegralHeight")));
            this.lbSignalName.ItemHeight = ((int)(resources.GetObject("lbSignalName.ItemHeight")));
            this.lbSignalName.Location = ((System.Drawing.Point)(resources.GetObject("lbSignalName.Location")));
            this.lbSignalName.Name = "lbSignalName";
            this.lbSignalName.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("lbSignalName.RightToLeft")));
            this.lbSignalName.ScrollAlwaysVisible = ((bool)(resources.GetObject("lbSignalName.ScrollAlwaysVisible")));
            this.lbSignalName.Size = ((System.Drawing.Size)(resources.GetObject("lbSignalName.Size")));
            this.lbSignalName.TabIndex = ((int)(resources.GetObject("lbSignalName.TabIndex")));
            this.lbSignalName.Visible = ((bool)(resources.GetObject("lbSignalName.Visible")));
            this.lbSignalName.DoubleClick += new System.EventHandler(this.lbDoubleClick);
            this.lbSignalName.SelectedIndexChanged += new System.EventHandler(this.SelectedIndexChange);
            // 
            // tbSearch
            // 
            this.tbSearch.AccessibleDescription = ((string)(resources.GetObject("tbSearch.AccessibleDescription")));
            this.tbSearch.AccessibleName = ((string)(resources.GetObject("tbSearch.AccessibleName")));
            this.tbSearch.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("tbSearch.Anchor")));
            this.tbSearch.AutoSize = ((bool)(resources.GetObject("tbSearch.AutoSize")));
            this.tbSearch.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("tbSearch.BackgroundImage")));
            this.tbSearch.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("tbSearch.Dock")));
            this.tbSearch.Enabled = ((bool)(resources.GetObject("tbSearch.Enabled")));
            this.tbSearch.Font = ((System.Drawing.Font)(resources.GetObject("tbSearch.Font")));
            this.tbSearch.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("tbSearch.ImeMode")));
            this.tbSearch.Location = ((System.Drawing.Point)(resources.GetObject("tbSearch.Location")));
            this.tbSearch.MaxLength = ((int)(resources.GetObject("tbSearch.MaxLength")));
            this.tbSearch.Multiline = ((bool)(resources.GetObject("tbSearch.Multiline")));
            this.tbSearch.Name = "tbSearch";
            this.tbSearch.PasswordChar = ((char)(resources.GetObject("tbSearch.PasswordChar")));
            this.tbSearch.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("tbSearch.RightToLeft")));
            this.tbSearch.ScrollBars = ((System.Windows.Forms.ScrollBars)(resources.GetObject("tbSearch.ScrollBars")));
            this.tbSearch.Size = ((System.Drawing.Size)(resources.GetObject("tbSearch.Size")));
            this.tbSearch.TabIndex = ((int)(resources.GetObject("tbSearch.TabIndex")));
            this.tbSearch.Text = resources.GetString("tbSearch.Text");
            this.tbSearch.TextAlign = ((System.Windows.Forms.HorizontalAlignment)(resources.GetObject("tbSearch.TextAlign")));
            this.tbSearch.Visible = ((bool)(resources.GetObject("tbSearch.Visible")));
            this.tbSearch.WordWrap = ((bool)(resources.GetObject("tbSearch.WordWrap")));
            // 
            // btSearch
            // 
            this.btSearch.AccessibleDescription = ((string)(resources.GetObject("btSearch.AccessibleDescription")));
            this.btSearch.AccessibleName = ((string)(resources.GetObject("btSearch.AccessibleName")));
            this.btSearch.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("btSearch.Anchor")));
            this.btSearch.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btSearch.BackgroundImage")));
            this.btSearch.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("btSearch.Dock")));
            this.btSearch.Enabled = ((bool)(resources.GetObject("btSearch.Enabled")));
            this.btSearch.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("btSearch.FlatStyle")));
            this.btSearch.Font = ((System.Drawing.Font)(resources.GetObject("btSearch.Font")));
            this.btSearch.Image = ((System.Drawing.Image)(resources.GetObject("btSearch.Image")));
            this.btSearch.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("btSearch.ImageAlign")));
            this.btSearch.ImageIndex = ((int)(resources.GetObject("btSearch.ImageIndex")));
            this.btSearch.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("btSearch.ImeMode")));
            this.btSearch.Location = ((System.Drawing.Point)(resources.GetObject("btSearch.Location")));
            this.btSearch.Name = "btSearch";
            this.btSearch.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("btSearch.RightToLeft")));
            this.btSearch.Size = ((System.Drawing.Size)(resources.GetObject("btSearch.Size")));
            this.btSearch.TabIndex = ((int)(resources.GetObject("btSearch.TabIndex")));
            this.btSearch.Text = resources.GetString("btSearch.Text");
            this.btSearch.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("btSearch.TextAlign")));
            this.btSearch.Visible = ((bool)(resources.GetObject("btSearch.Visible")));
            this.btSearch.Click += new System.EventHandler(this.Search_Click);
            // 
            // btSelect
            // 
            this.btSelect.AccessibleDescription = ((string)(resources.GetObject("btSelect.AccessibleDescription")));
            this.btSelect.AccessibleName = ((string)(resources.GetObject("btSelect.AccessibleName")));
            this.btSelect.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("btSelect.Anchor")));
            this.btSelect.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btSelect.BackgroundImage")));
            this.btSelect.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("btSelect.Dock")));
            this.btSelect.Enabled = ((bool)(resources.GetObject("btSelect.Enabled")));
            this.btSelect.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("btSelect.FlatStyle")));
            this.btSelect.Font = ((System.Drawing.Font)(resources.GetObject("btSelect.Font")));
            this.btSelect.Image = ((System.Drawing.Image)(resources.GetObject("btSelect.Image")));
            this.btSelect.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("btSelect.ImageAlign")));
            this.btSelect.ImageIndex = ((int)(resources.GetObject("btSelect.ImageIndex")));
            this.btSelect.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("btSelect.ImeMode")));
            this.btSelect.Location = ((System.Drawing.Point)(resources.GetObject("btSelect.Location")));
            this.btSelect.Name = "btSelect";
            this.btSelect.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("btSelect.RightToLeft")));
            this.btSelect.Size = ((System.Drawing.Size)(resources.GetObject("btSelect.Size")));
            this.btSelect.TabIndex = ((int)(resources.GetObject("btSelect.TabIndex")));
            this.btSelect.Text = resources.GetString("btSelect.Text");
            this.btSelect.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("btSelect.TextAlign")));
            this.btSelect.Visible = ((bool)(resources.GetObject("btSelect.Visible")));
            this.btSelect.Click += new System.EventHandler(this.Select_Click);
            // 
            // btCancel
            // 
            this.btCancel.AccessibleDescription = ((string)(resources.GetObject("btCancel.AccessibleDescription")));
            this.btCancel.AccessibleName = ((string)(resources.GetObject("btCancel.AccessibleName")));
            this.btCancel.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("btCancel.Anchor")));
            this.btCancel.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btCancel.BackgroundImage")));
            this.btCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btCancel.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("btCancel.Dock")));
            this.btCancel.Enabled = ((bool)(resources.GetObject("btCancel.Enabled")));
            this.btCancel.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("btCancel.FlatStyle")));
            this.btCancel.Font = ((System.Drawing.Font)(resources.GetObject("btCancel.Font")));
            this.btCancel.Image = ((System.Drawing.Image)(resources.GetObject("btCancel.Image")));
            this.btCancel.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("btCancel.ImageAlign")));
            this.btCancel.ImageIndex = ((int)(resources.GetObject("btCancel.ImageIndex")));
            this.btCancel.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("btCancel.ImeMode")));
            this.btCancel.Location = ((System.Drawing.Point)(resources.GetObject("btCancel.Location")));
            this.btCancel.Name = "btCancel";
            this.btCancel.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("btCancel.RightToLeft")));
            this.btCancel.Size = ((System.Drawing.Size)(resources.GetObject("btCancel.Size")));
            this.btCancel.TabIndex = ((int)(resources.GetObject("btCancel.TabIndex")));
            this.btCancel.Text = resources.GetString("btCancel.Text");
            this.btCancel.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("btCancel.TextAlign")));
            this.btCancel.Visible = ((bool)(resources.GetObject("btCancel.Visible")));
            this.btCancel.Click += new System.EventHandler(this.Cancel_Click);
            // 
            // SignalName
            // 
            this.AcceptButton = this.btSelect;
            this.AccessibleDescription = ((string)(resources.GetObject("$this.AccessibleDescription")));
            this.AccessibleName = ((string)(resources.GetObject("$this.AccessibleName")));
            this.AutoScale = false;
            this.AutoScaleBaseSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScaleBaseSize")));
            this.AutoScroll = ((bool)(resources.GetObject("$this.AutoScroll")));
            this.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMargin")));
            this.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMinSize")));
            this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
            this.CancelButton = this.btCancel;
            this.ClientSize = ((System.Drawing.Size)(resources.GetObject("$this.ClientSize")));
            this.ControlBox = false;
            this.Controls.Add(this.btCancel);
            this.Controls.Add(this.btSelect);
            this.Controls.Add(this.btSearch);
            this.Controls.Add(this.tbSearch);
            this.Controls.Add(this.lbSignalName);
            this.Enabled = ((bool)(resources.GetObject("$this.Enabled")));
            this.Font = ((System.Drawing.Font)(resources.GetObject("$this.Font")));
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("$this.ImeMode")));
            this.Location = ((System.Drawing.Point)(resources.GetObject("$this.Location")));
            this.MaximumSize = ((System.Drawing.Size)(resources.GetObject("$this.MaximumSize")));
            this.MinimizeBox = false;
            this.MinimumSize = ((System.Drawing.Size)(resources.GetObject("$this.MinimumSize")));
            this.Name = "SignalName";
            this.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("$this.RightToLeft")));
            this.StartPosition = ((System.Windows.Forms.FormStartPosition)(resources.GetObject("$this.StartPosition")));
            this.Text = resources.GetString("$this.Text");
            this.SizeChanged += new System.EventHandler(this.ReferenceSizeChange);
            this.Paint += new System.Windows.Forms.PaintEventHandler(this.SignalNamePaint);
            this.ResumeLayout(false);
        }
        #endregion

        /// <summary>
        /// Fills the list and picks the starting selection; a missing file or missing "[SigData]"
        /// line leaves the list empty and m_bInitialize unset.
        /// </summary>
        public void ControlInitialize()
        {
            Cursor = Cursors.WaitCursor;

            int iTabPos;
            int iCommaPos;

            iTabPos = 0;
            iCommaPos = 0;

            Point p, pb;

            p  = lbSignalName.Location;
            pb = btSelect.Location;
            
            m_iWindowWidth  = this.Width;
            m_iWindowHeight = this.Height;
            // For example, a list at Y 10 with height 200 and Select at Y 230 gives a fixed
            // distance of 20.
            m_iFixedDistance = pb.Y - p.Y - lbSignalName.Height;

            //ＳＤＦファイルの存在チェック
            if( File.Exists( m_DeviceControl.m_strSDFPath ) == false )
            {
                Cursor = Cursors.Default;
                return;
            }

            //SDFファイル読み込みＳＴＡＲＴ
            String	sLine;
            // The reader is closed on the early return inside the first loop and once after the
            // second loop.
            StreamReader myFile = File.OpenText( m_DeviceControl.m_strSDFPath );
            //データエリアの取得
            while( ( sLine = myFile.ReadLine() ) != "[SigData]" )
            {
                //データエリア見つからず・・・Fileエンド
                if( sLine == null )
                {
                    myFile.Close();
                    Cursor = Cursors.Default;
                    return;
                }
            }

            //ファイルエンド・・・ データエリアの終了 まで ループ
            while( ( sLine = myFile.ReadLine() ) != "[SigDataEnd]" )
            {
                //途中でデータ異常でファイルの終了を検出した
                if ( sLine == null )
                {
                    // A file that ends before "[SigDataEnd]" is treated as the end of the data;
                    // the held entry is still flushed below.
                    break;
                }
                // Lines without a tab are skipped, so every listed item contains a tab, which
                // SelectedIndexChange relies on.
                iTabPos = sLine.IndexOf( "\t", 0 );
                if( iTabPos >= 0 )
                {
					string strDeviceName;
					string strCheckAddress;	    //取り出した信号名を入れる

                    strDeviceName     = sLine.Substring(0,1);
                    // For "D42,00<tab>text", strDeviceName is "D" and strCheckAddress is "D42,00".
                    strCheckAddress   = sLine.Substring(0,iTabPos);

                    // For these two groups only "D" entries without a comma are listed, each added
                    // at once; the holding logic in the last branch is not used.
                    if( m_DeviceControl.m_strDevGroup == "guiworddevice")
                    {
                        //非整数デバイスファイル処理
                        if( strDeviceName == "D" )
                        {
                            // カンマで分離されている信号名を列挙しない
                            iCommaPos = strCheckAddress.IndexOf( ",", 0 );
                            if( iCommaPos < 0 )
                            {
                                lbSignalName.Items.Add( sLine );
                            }
                        }
                    }
                    else if( m_DeviceControl.m_strDevGroup == "guidsystemdevice")
                    {
                        //非整数デバイスファイル処理
                        if( strDeviceName == "D" )
                        {
                            // カンマで分離されている信号名を列挙しない
                            iCommaPos = strCheckAddress.IndexOf( ",", 0 );
                            if( iCommaPos < 0 )
                            {
                                lbSignalName.Items.Add( sLine );
                            }
                        }
                    }
                    else
                    {
                        // カンマで分離されている信号名を列挙しない
                        if( strCheckAddress.IndexOf( ",", 0 ) < 0 )
                        {
                            // A comma-free entry is held back rather than added at once. It is
                            // added when the next comma-free entry arrives, or when a comma entry
                            // of another address arrives.
                            if( strNonSepAddress.Length > 0 )
                            {
                                // The previously held entry is flushed before the new one takes
                                // its place.
                                lbSignalName.Items.Add( strNonSepInfo );
                            }
                            strNonSepAddress = strCheckAddress;
				            strNonSepInfo = sLine;
                        }
                        else
                        {
						    if( strNonSepAddress.Length > 0 )
						    {
							    // A comma entry of the held address replaces it: after "D42" then
							    // "D42,00", only "D42,00" is listed, but "D4" stays before "D42,00".
							    // In either case the held entry is then cleared.
							    if( !strCheckAddress.StartsWith( strNonSepAddress + "," ) )
							    {
								    lbSignalName.Items.Add( strNonSepInfo );
							    }
							    strNonSepAddress = "";
				                strNonSepInfo = "";
						    }

                    	    // 取り出した信号名を入れる
                            lbSignalName.Items.Add( sLine );
                        }
                    }
                }
			}

            myFile.Close();

            // A comma-free entry still held at the end of the data is listed last.
            if( strNonSepAddress.Length > 0 )
            {
			    lbSignalName.Items.Add( strNonSepInfo );
				strNonSepAddress = "";
				strNonSepInfo = "";
            }
            m_bInitialize = true;

            //リストボックスに入れた先頭の１個を選択する
            string strIdentifer;
            // With device "D" and old address "42,00" the key is "D42,00"; if no item contains it,
            // "D42" is tried, and then the first item that starts with "D".
            strIdentifer = m_DeviceControl.m_ComboDeviceType.Text + m_strOldAddress;
            // An empty list skips preselection entirely; SearchIdentifer starts at index 0 here
            // because nothing is selected yet.
            if( ( lbSignalName.Items.Count > 0 )&&( SearchIdentifer( strIdentifer ) == false ) )
            {
                iCommaPos = strIdentifer.IndexOf( ",", 0 );
                //Ｄ４２，００
                if( iCommaPos >= 0 )
                {
                    strIdentifer = strIdentifer.Substring(0,iCommaPos);
                    if( SearchIdentifer( strIdentifer ) == false )
                    {
                        SearchFirstAddress( m_DeviceControl.m_ComboDeviceType.Text );
                    }
                }
                else
                {
                    SearchFirstAddress( m_DeviceControl.m_ComboDeviceType.Text );
                }
            }
            Cursor = Cursors.Default;
        }

        /// <summary>
        /// Copies the text before the tab of the selected item into the owning control, splitting
        /// it into the first character (device) and the rest (address).
        /// </summary>
        private void SelectedIndexChange( object sender, System.EventArgs e )
        {
            if ( lbSignalName.SelectedIndex < 0 ) 
            {
				return;
			}
            
            string   strItem;
            string   strDevice;

            strItem = lbSignalName.SelectedItem.ToString();
            strDevice = strItem.Substring( 0, strItem.IndexOf( "\t", 0 ) );		//タブの前情報を必要とする

            // Without the bit flag "D42,00" gives "D" and "42,00"; with it, a "D" address lacking
            // a comma gets ",00" appended, so "D42" also gives "42,00", while other letters pass
            // unchanged.
            if( m_DeviceControl.m_bBitFlag == false )
            {
                m_DeviceControl.m_ComboDeviceType.Text = strDevice.Substring( 0, 1 );
                m_DeviceControl.m_EditAddress.Text = strDevice.Substring( 1 );
            }
            else
            {
                string strData;
                strData = strDevice.Substring( 0, 1 );
                
                m_DeviceControl.m_ComboDeviceType.Text = strData;
                if( ( strData == "D" )&&( strDevice.IndexOf(",", 0) < 0 ) )
                {
                    m_DeviceControl.m_EditAddress.Text = strDevice.Substring( 1 ) + ",00";
                }
                else
                {
                    m_DeviceControl.m_EditAddress.Text = strDevice.Substring( 1 );
                }
            }
            // Invalidate followed by Update repaints the control immediately rather than at the
            // next idle paint.
            m_DeviceControl.Invalidate();
            m_DeviceControl.Update();
        }

        private void Select_Click(object sender, System.EventArgs e)
        {
            // Re-applies the current selection before closing; with nothing selected the call
            // returns early and the control keeps whatever was last pushed.
            SelectedIndexChange( sender, e );
            Close();
        }

        private void Search_Click(object sender, System.EventArgs e)
        {
            // Message texts come from the assembly's "String" resources.
            ResourceManager rs = new ResourceManager("BradeVel.Drivers.FENROREX_RCMD.String", Assembly.GetExecutingAssembly());

            if( tbSearch.Text.Length != 0 )
            {
                // The search starts after the current selection, so repeated clicks step through
                // successive matches.
                bool bResult  = SearchIdentifer( tbSearch.Text );
				if( bResult == false )
				{
                    MessageBox.Show( this, rs.GetString( "SearchNone" ), rs.GetString( "TitleInfo" ), MessageBoxButtons.OK, MessageBoxIcon.Information );
				}
			}
            else
            {
                MessageBox.Show( this, rs.GetString( "WarnInput" ), rs.GetString( "TitleWarn" ), MessageBoxButtons.OK, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1 );
            }
        }

        private void Cancel_Click(object sender, System.EventArgs e)
        {
            // Restores the values captured in the constructor, undoing every change pushed while
            // browsing.
            m_DeviceControl.m_ComboDeviceType.Text = m_strOldDevice;
            m_DeviceControl.m_EditAddress.Text = m_strOldAddress;

            m_DeviceControl.Invalidate();
            m_DeviceControl.Update();
            this.Close();
        }

        private void lbDoubleClick( object sender, System.EventArgs e )
        {
            try{
                // The double-click counts only when the pointer is over an item; IndexFromPoint
                // gives -1 below the last item, and any exception here is ignored.
                Point ptLocal = lbSignalName.PointToClient( System.Windows.Forms.Control.MousePosition );
                int itemNo = lbSignalName.IndexFromPoint( ptLocal );
                if( itemNo != -1 )
                {
                    Select_Click( sender, e );
                }
            }
            catch{}
        }

        /// <summary>
        /// Returns true and selects the first item, scanning forward from the one after the current
        /// selection and wrapping round, whose text contains the keyword; case is ignored using the
        /// current culture and spaces are removed from both sides.
        /// </summary>
        private bool SearchIdentifer( string strKeyWord )
        {
            string strWork;
            int iCount = 0;
            int iLoop = 0;
            int iIndex = 0;

            strKeyWord = strKeyWord.ToUpper( CultureInfo.CurrentCulture );
            strKeyWord = strKeyWord.Replace( " ", "" );

            iCount = lbSignalName.Items.Count;
            // With three items and index 2 selected, the scan runs 0, 1, 2, so the selected item
            // itself is checked last.
            iIndex = lbSignalName.SelectedIndex + 1;
            if( iIndex >= iCount )
            {
                iIndex = 0;
            }
            for( iLoop = 0; iLoop < iCount; iLoop++ )
            {
                strWork = lbSignalName.Items[iIndex].ToString();
                strWork = strWork.ToUpper( CultureInfo.CurrentCulture );
                strWork = strWork.Replace( " ", "" );
                if( strWork.IndexOf( strKeyWord ) != -1 )
                {
                    lbSignalName.SetSelected( iIndex, true );
                    return true;
                }
                else
                {
                    iIndex = iIndex + 1;
                    if( iIndex >= iCount )
                    {
                        iIndex = 0;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Selects the first item whose text begins with strDevice, comparing case as given and
        /// without wrapping; returns false and leaves the selection unchanged when none does.
        /// </summary>
        private bool SearchFirstAddress( string strDevice )
        {
            string strWork;
            int iCount = 0;
            int iLoop = 0;
            
            iCount = lbSignalName.Items.Count;
            for( iLoop = 0; iLoop < iCount; iLoop++ )
            {
                strWork = lbSignalName.Items[iLoop].ToString();
                if( strWork.IndexOf( strDevice ) == 0 )
                {
                    lbSignalName.SetSelected( iLoop, true );
                    return true;
                }
            }
            return false;
        }

        private void SignalNamePaint(object sender, System.Windows.Forms.PaintEventArgs e)
        {
            if( m_bInitialize )
            {
                // Done in Paint, after the list is shown, so the preselected item appears at the
                // top of the visible area.
                lbSignalName.TopIndex = lbSignalName.SelectedIndex;
                m_bInitialize = false;
            }
        }

        /// <summary>
        /// Applies the difference between the new size and m_iWindowWidth/m_iWindowHeight rather
        /// than absolute positions, so the stored size must be updated at the end of every call.
        /// </summary>
        private void ReferenceSizeChange( object sender, System.EventArgs e )
        {
            Point pt  = tbSearch.Location;
            Point ps  = btSelect.Location;
            Point pc  = btCancel.Location;
            Point pd;
            Point pcl;


            // These controls only move down by the height change. A window 30 px taller moves them
            // 30 px down, and Cancel also moves right by the width change.
            pd = new Point(pt.X, pt.Y + Height - m_iWindowHeight );
            tbSearch.Location = pd;

            pd = new Point(ps.X, ps.Y + Height - m_iWindowHeight );
            btSelect.Location = pd;

            pd = new Point(btSearch.Location.X, btSearch.Location.Y + Height - m_iWindowHeight );
            btSearch.Location = pd;

            pd = new Point(pc.X + Width - m_iWindowWidth, pc.Y + Height - m_iWindowHeight );
            btCancel.Location = pd;

            // The list grows or shrinks by the same difference in both directions.
            lbSignalName.Width += Width - m_iWindowWidth;
            lbSignalName.Height += Height - m_iWindowHeight;

            pcl = lbSignalName.Location;
            pc  = btSelect.Location;
            int iDistance = pc.Y - pcl.Y - lbSignalName.Height;
            // If the list would come closer to Select than the initial gap, its height is cut
            // back; with list Y 10, Select Y 230 and gap 20, the height becomes 200.
            if( iDistance < m_iFixedDistance )
            {
                lbSignalName.Height = pc.Y - pcl.Y - m_iFixedDistance;
            }

            // Stored so the next resize is measured from this size, not the original one.
            m_iWindowWidth  = this.Width;
            m_iWindowHeight = this.Height;

            this.Invalidate();
        }
    }
}
