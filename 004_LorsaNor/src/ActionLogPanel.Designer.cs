namespace LorsaNor
{
	partial class ActionLogPanel
	{
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		/// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
		protected override void Dispose(bool disposing)
		{
			MyDispose(disposing);
			if(disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Component Designer generated code

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.olvActionLogList = new BrightIdeasSoftware.ObjectListView();
			this.olvColumn7 = new BrightIdeasSoftware.OLVColumn();
			this.olvColumn1 = new BrightIdeasSoftware.OLVColumn();
			this.olvColumn2 = new BrightIdeasSoftware.OLVColumn();
			this.olvColumn3 = new BrightIdeasSoftware.OLVColumn();
			this.olvColumn4 = new BrightIdeasSoftware.OLVColumn();
			this.olvColumn5 = new BrightIdeasSoftware.OLVColumn();
			this.olvColumn6 = new BrightIdeasSoftware.OLVColumn();
			this.toolStrip1 = new System.Windows.Forms.ToolStrip();
			this.toolStripButton1 = new System.Windows.Forms.ToolStripButton();
			this.toolStripButton2 = new System.Windows.Forms.ToolStripButton();
			this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
			this.toolStripLabel2 = new System.Windows.Forms.ToolStripLabel();
			this.toolStripComboBox1 = new System.Windows.Forms.ToolStripComboBox();
			this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
			this.tsbShowInfo = new System.Windows.Forms.ToolStripButton();
			this.tsbShowWarning = new System.Windows.Forms.ToolStripButton();
			this.tsbShowError = new System.Windows.Forms.ToolStripButton();
			this.tsbShowCritical = new System.Windows.Forms.ToolStripButton();
			this.saveFileDialog1 = new System.Windows.Forms.SaveFileDialog();
			((System.ComponentModel.ISupportInitialize)(this.olvActionLogList)).BeginInit();
			this.toolStrip1.SuspendLayout();
			this.SuspendLayout();
			// 
			// olvActionLogList
			// 
			this.olvActionLogList.AllColumns.Add(this.olvColumn7);
			this.olvActionLogList.AllColumns.Add(this.olvColumn1);
			this.olvActionLogList.AllColumns.Add(this.olvColumn2);
			this.olvActionLogList.AllColumns.Add(this.olvColumn3);
			this.olvActionLogList.AllColumns.Add(this.olvColumn4);
			this.olvActionLogList.AllColumns.Add(this.olvColumn5);
			this.olvActionLogList.AllColumns.Add(this.olvColumn6);
			this.olvActionLogList.CellEditUseWholeCell = false;
			this.olvActionLogList.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
			this.olvColumn7,
			this.olvColumn1,
			this.olvColumn2,
			this.olvColumn3,
			this.olvColumn4});
			this.olvActionLogList.Cursor = System.Windows.Forms.Cursors.Default;
			this.olvActionLogList.Dock = System.Windows.Forms.DockStyle.Fill;
			this.olvActionLogList.FullRowSelect = true;
			this.olvActionLogList.GridLines = true;
			this.olvActionLogList.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
			this.olvActionLogList.HideSelection = false;
			this.olvActionLogList.Location = new System.Drawing.Point(0, 37);
			this.olvActionLogList.Name = "olvActionLogList";
			this.olvActionLogList.ShowGroups = false;
			this.olvActionLogList.ShowSortIndicators = false;
			this.olvActionLogList.Size = new System.Drawing.Size(870, 128);
			this.olvActionLogList.TabIndex = 1;
			this.olvActionLogList.UseCompatibleStateImageBehavior = false;
			this.olvActionLogList.UseTranslucentSelection = true;
			this.olvActionLogList.View = System.Windows.Forms.View.Details;
			this.olvActionLogList.CellClick += new System.EventHandler<BrightIdeasSoftware.CellClickEventArgs>(this.olvActionLogList_CellClick);
			// 
			// olvColumn7
			// 
			this.olvColumn7.AspectName = "LogSource";
			this.olvColumn7.IsEditable = false;
			this.olvColumn7.Text = "Log";
			// 
			// olvColumn1
			// 
			this.olvColumn1.AspectName = "IndexNumber";
			this.olvColumn1.IsEditable = false;
			this.olvColumn1.Text = "#";
			this.olvColumn1.Width = 100;
			// 
			// olvColumn2
			// 
			this.olvColumn2.AspectName = "CreationStampLocal";
			this.olvColumn2.IsEditable = false;
			this.olvColumn2.Text = "Stamp";
			this.olvColumn2.Width = 100;
			// 
			// olvColumn3
			// 
			this.olvColumn3.AspectName = "Level";
			this.olvColumn3.IsEditable = false;
			this.olvColumn3.Text = "Level";
			this.olvColumn3.Width = 100;
			// 
			// olvColumn4
			// 
			this.olvColumn4.AspectName = "AspectHelpfulMessage";
			this.olvColumn4.IsEditable = false;
			this.olvColumn4.Text = "Message";
			this.olvColumn4.Width = 800;
			// 
			// olvColumn5
			// 
			this.olvColumn5.AspectName = "CallingCode";
			this.olvColumn5.IsVisible = false;
			this.olvColumn5.Text = "Calling Code";
			this.olvColumn5.Width = 120;
			// 
			// olvColumn6
			// 
			this.olvColumn6.AspectName = "StackTrace";
			this.olvColumn6.IsVisible = false;
			this.olvColumn6.Text = "Stack Trace";
			this.olvColumn6.Width = 120;
			// 
			// toolStrip1
			// 
			this.toolStrip1.ImageScalingSize = new System.Drawing.Size(24, 24);
			this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.toolStripButton1,
			this.toolStripButton2,
			this.toolStripSeparator2,
			this.toolStripLabel2,
			this.toolStripComboBox1,
			this.toolStripSeparator1,
			this.tsbShowInfo,
			this.tsbShowWarning,
			this.tsbShowError,
			this.tsbShowCritical});
			this.toolStrip1.Location = new System.Drawing.Point(0, 6);
			this.toolStrip1.Name = "toolStrip1";
			this.toolStrip1.Size = new System.Drawing.Size(870, 31);
			this.toolStrip1.TabIndex = 0;
			this.toolStrip1.Text = "toolStrip1";
			// 
			// toolStripButton1
			// 
			this.toolStripButton1.Image = LorsaNor_Icons_v1.FileSave_24;
			this.toolStripButton1.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
			this.toolStripButton1.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.toolStripButton1.Name = "toolStripButton1";
			this.toolStripButton1.Size = new System.Drawing.Size(59, 28);
			this.toolStripButton1.Text = "Save";
			this.toolStripButton1.ToolTipText = "Save to CSV File";
			this.toolStripButton1.Click += new System.EventHandler(this.toolStripButton1_Click);
			// 
			// toolStripButton2
			// 
			this.toolStripButton2.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
			this.toolStripButton2.Image = LorsaNor_Icons_v1.ActionDelete_24;
			this.toolStripButton2.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
			this.toolStripButton2.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.toolStripButton2.Name = "toolStripButton2";
			this.toolStripButton2.Size = new System.Drawing.Size(62, 28);
			this.toolStripButton2.Text = "Clear";
			this.toolStripButton2.ToolTipText = "Clear Action Log";
			this.toolStripButton2.Click += new System.EventHandler(this.toolStripButton2_Click);
			// 
			// toolStripSeparator2
			// 
			this.toolStripSeparator2.Name = "toolStripSeparator2";
			this.toolStripSeparator2.Size = new System.Drawing.Size(6, 31);
			// 
			// toolStripLabel2
			// 
			this.toolStripLabel2.Name = "toolStripLabel2";
			this.toolStripLabel2.Size = new System.Drawing.Size(106, 28);
			this.toolStripLabel2.Text = "Pop-up Threshold:";
			// 
			// toolStripComboBox1
			// 
			this.toolStripComboBox1.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.toolStripComboBox1.Name = "toolStripComboBox1";
			this.toolStripComboBox1.Size = new System.Drawing.Size(121, 31);
			this.toolStripComboBox1.SelectedIndexChanged += new System.EventHandler(this.toolStripComboBox1_SelectedIndexChanged);
			// 
			// toolStripSeparator1
			// 
			this.toolStripSeparator1.Name = "toolStripSeparator1";
			this.toolStripSeparator1.Size = new System.Drawing.Size(6, 31);
			// 
			// tsbShowInfo
			// 
			this.tsbShowInfo.Checked = true;
			this.tsbShowInfo.CheckOnClick = true;
			this.tsbShowInfo.CheckState = System.Windows.Forms.CheckState.Checked;
			this.tsbShowInfo.Image = LorsaNor_Icons_v1.ErrInfo_24;
			this.tsbShowInfo.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
			this.tsbShowInfo.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.tsbShowInfo.Name = "tsbShowInfo";
			this.tsbShowInfo.Size = new System.Drawing.Size(56, 28);
			this.tsbShowInfo.Text = "Info";
			this.tsbShowInfo.ToolTipText = "Save to CSV File";
			this.tsbShowInfo.Click += new System.EventHandler(this.toolStripButton6_Click);
			// 
			// tsbShowWarning
			// 
			this.tsbShowWarning.Checked = true;
			this.tsbShowWarning.CheckOnClick = true;
			this.tsbShowWarning.CheckState = System.Windows.Forms.CheckState.Checked;
			this.tsbShowWarning.Image = LorsaNor_Icons_v1.ErrWarning_24;
			this.tsbShowWarning.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
			this.tsbShowWarning.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.tsbShowWarning.Name = "tsbShowWarning";
			this.tsbShowWarning.Size = new System.Drawing.Size(80, 28);
			this.tsbShowWarning.Text = "Warning";
			this.tsbShowWarning.ToolTipText = "Save to CSV File";
			this.tsbShowWarning.Click += new System.EventHandler(this.toolStripButton6_Click);
			// 
			// tsbShowError
			// 
			this.tsbShowError.Checked = true;
			this.tsbShowError.CheckOnClick = true;
			this.tsbShowError.CheckState = System.Windows.Forms.CheckState.Checked;
			this.tsbShowError.Image = LorsaNor_Icons_v1.ErrError_24;
			this.tsbShowError.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
			this.tsbShowError.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.tsbShowError.Name = "tsbShowError";
			this.tsbShowError.Size = new System.Drawing.Size(60, 28);
			this.tsbShowError.Text = "Error";
			this.tsbShowError.ToolTipText = "Save to CSV File";
			this.tsbShowError.Click += new System.EventHandler(this.toolStripButton6_Click);
			// 
			// tsbShowCritical
			// 
			this.tsbShowCritical.Checked = true;
			this.tsbShowCritical.CheckOnClick = true;
			this.tsbShowCritical.CheckState = System.Windows.Forms.CheckState.Checked;
			this.tsbShowCritical.Image = LorsaNor_Icons_v1.ErrCritical_24;
			this.tsbShowCritical.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
			this.tsbShowCritical.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.tsbShowCritical.Name = "tsbShowCritical";
			this.tsbShowCritical.Size = new System.Drawing.Size(100, 28);
			this.tsbShowCritical.Text = "Critical Error";
			this.tsbShowCritical.ToolTipText = "Save to CSV File";
			this.tsbShowCritical.Click += new System.EventHandler(this.toolStripButton6_Click);
			// 
			// saveFileDialog1
			// 
			this.saveFileDialog1.DefaultExt = "txt";
			this.saveFileDialog1.Filter = "Text Files|*.txt";
			this.saveFileDialog1.RestoreDirectory = true;
			this.saveFileDialog1.SupportMultiDottedExtensions = true;
			this.saveFileDialog1.Title = "Save Action Log as TXT File";
			// 
			// ActionLogPanel
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.olvActionLogList);
			this.Controls.Add(this.toolStrip1);
			this.DoubleBuffered = true;
			this.Name = "ActionLogPanel";
			this.Padding = new System.Windows.Forms.Padding(0, 6, 0, 0);
			this.Size = new System.Drawing.Size(870, 165);
			((System.ComponentModel.ISupportInitialize)(this.olvActionLogList)).EndInit();
			this.toolStrip1.ResumeLayout(false);
			this.toolStrip1.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		#endregion

		private BrightIdeasSoftware.ObjectListView olvActionLogList;
		private System.Windows.Forms.ToolStrip toolStrip1;
		private System.Windows.Forms.ToolStripButton toolStripButton1;
		private System.Windows.Forms.ToolStripButton toolStripButton2;
		private BrightIdeasSoftware.OLVColumn olvColumn1;
		private BrightIdeasSoftware.OLVColumn olvColumn2;
		private BrightIdeasSoftware.OLVColumn olvColumn3;
		private BrightIdeasSoftware.OLVColumn olvColumn4;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
		private System.Windows.Forms.ToolStripLabel toolStripLabel2;
		private System.Windows.Forms.ToolStripComboBox toolStripComboBox1;
		private System.Windows.Forms.SaveFileDialog saveFileDialog1;
		private BrightIdeasSoftware.OLVColumn olvColumn5;
		private BrightIdeasSoftware.OLVColumn olvColumn6;
		private BrightIdeasSoftware.OLVColumn olvColumn7;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
		private System.Windows.Forms.ToolStripButton tsbShowInfo;
		private System.Windows.Forms.ToolStripButton tsbShowWarning;
		private System.Windows.Forms.ToolStripButton tsbShowError;
		private System.Windows.Forms.ToolStripButton tsbShowCritical;
	}
}
