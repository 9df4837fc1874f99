namespace LorsaNor.Processing
{
    partial class FlatSignalTuneForm
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FlatSignalTuneForm));
            this.toolStrip1 = new System.Windows.Forms.ToolStrip();
            this.toolStripButton1 = new System.Windows.Forms.ToolStripButton();
            this.toolStripButton2 = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripButton3 = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripButton4 = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.tsbUndo = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator4 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripDropDownButton1 = new System.Windows.Forms.ToolStripDropDownButton();
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.tabControl1 = new System.Windows.Forms.TabControl();
            this.tpMajElSignal = new System.Windows.Forms.TabPage();
            this.mopMajElements = new LorsaNor.SettingsAndOptions.ModularOptionsPanel();
            this.gbSingleParam = new System.Windows.Forms.GroupBox();
            this.numericUpDown1 = new System.Windows.Forms.NumericUpDown();
            this.trackBar1 = new System.Windows.Forms.TrackBar();
            this.tpMajElConc = new System.Windows.Forms.TabPage();
            this.cocMajElements = new LorsaNor.QuantSetups.CompositionRuleConfigurator();
            this.tpTraceElements = new System.Windows.Forms.TabPage();
            this.mopTraceElements = new LorsaNor.SettingsAndOptions.ModularOptionsPanel();
            this.toolStrip2 = new System.Windows.Forms.ToolStrip();
            this.tsddbChooseQS = new System.Windows.Forms.ToolStripDropDownButton();
            this.toolStripSeparator5 = new System.Windows.Forms.ToolStripSeparator();
            this.tslCurrentQS = new System.Windows.Forms.ToolStripLabel();
            this.toolStripSeparator6 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripButton6 = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator7 = new System.Windows.Forms.ToolStripSeparator();
            this.tsbTraceTune = new System.Windows.Forms.ToolStripButton();
            this.tsbAutoTune = new System.Windows.Forms.ToolStripButton();
            this.tsbTuneSingleParam = new System.Windows.Forms.ToolStripButton();
            this.dataChart1 = new DataChart();
            this.analysisLogNavigator1 = new LorsaNor.AnalysisLog.AnalysisLogNavigator();
            this.bgwAutoTune = new System.ComponentModel.BackgroundWorker();
            this.bgwTuneSingleParam = new System.ComponentModel.BackgroundWorker();
            this.bgwTraceTune = new System.ComponentModel.BackgroundWorker();
            this.toolStripButton5 = new System.Windows.Forms.ToolStripButton();
            this.bgwMinSignalError = new System.ComponentModel.BackgroundWorker();
            this.toolStrip1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).BeginInit();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            this.tabControl1.SuspendLayout();
            this.tpMajElSignal.SuspendLayout();
            this.gbSingleParam.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.trackBar1)).BeginInit();
            this.tpMajElConc.SuspendLayout();
            this.tpTraceElements.SuspendLayout();
            this.toolStrip2.SuspendLayout();
            this.SuspendLayout();
            // 
            // toolStrip1
            // 
            this.toolStrip1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripButton1,
            this.toolStripButton2,
            this.toolStripSeparator1,
            this.toolStripButton3,
            this.toolStripSeparator2,
            this.toolStripButton4,
            this.toolStripSeparator3,
            this.tsbUndo,
            this.toolStripSeparator4,
            this.toolStripDropDownButton1});
            this.toolStrip1.Location = new System.Drawing.Point(0, 523);
            this.toolStrip1.Name = "toolStrip1";
            this.toolStrip1.Size = new System.Drawing.Size(1363, 39);
            this.toolStrip1.TabIndex = 10;
            this.toolStrip1.Text = "toolStrip1";
            // 
            // toolStripButton1
            // 
            this.toolStripButton1.AutoToolTip = false;
            this.toolStripButton1.Image = ((System.Drawing.Image)(LorsaNor_Icons_v1.ActionCancel_32));
            this.toolStripButton1.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.toolStripButton1.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButton1.Name = "toolStripButton1";
            this.toolStripButton1.Size = new System.Drawing.Size(79, 36);
            this.toolStripButton1.Text = "Cancel";
            this.toolStripButton1.Click += new System.EventHandler(this.toolStripButton1_Click);
            // 
            // toolStripButton2
            // 
            this.toolStripButton2.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.toolStripButton2.AutoToolTip = false;
            this.toolStripButton2.Image = ((System.Drawing.Image)(LorsaNor_Icons_v1.ActionConfirm_32));
            this.toolStripButton2.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.toolStripButton2.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButton2.Name = "toolStripButton2";
            this.toolStripButton2.Size = new System.Drawing.Size(67, 36);
            this.toolStripButton2.Text = "Save";
            this.toolStripButton2.Click += new System.EventHandler(this.toolStripButton2_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(6, 39);
            // 
            // toolStripButton3
            // 
            this.toolStripButton3.AutoToolTip = false;
            this.toolStripButton3.Image = ((System.Drawing.Image)(LorsaNor_Icons_v1.ActionRevert_32));
            this.toolStripButton3.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.toolStripButton3.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButton3.Name = "toolStripButton3";
            this.toolStripButton3.Size = new System.Drawing.Size(76, 36);
            this.toolStripButton3.Text = "Revert";
            this.toolStripButton3.Click += new System.EventHandler(this.toolStripButton3_Click);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(6, 39);
            // 
            // toolStripButton4
            // 
            this.toolStripButton4.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.toolStripButton4.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButton4.Image")));
            this.toolStripButton4.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButton4.Name = "toolStripButton4";
            this.toolStripButton4.Size = new System.Drawing.Size(120, 36);
            this.toolStripButton4.Text = "Load Profile Defaults";
            this.toolStripButton4.Click += new System.EventHandler(this.toolStripButton4_Click_1);
            // 
            // toolStripSeparator3
            // 
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            this.toolStripSeparator3.Size = new System.Drawing.Size(6, 39);
            // 
            // tsbUndo
            // 
            this.tsbUndo.Image = ((System.Drawing.Image)(LorsaNor_Icons_v1.ActionUndo_32));
            this.tsbUndo.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.tsbUndo.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbUndo.Name = "tsbUndo";
            this.tsbUndo.Size = new System.Drawing.Size(72, 36);
            this.tsbUndo.Text = "Undo";
            this.tsbUndo.Click += new System.EventHandler(this.toolStripButton4_Click);
            // 
            // toolStripSeparator4
            // 
            this.toolStripSeparator4.Name = "toolStripSeparator4";
            this.toolStripSeparator4.Size = new System.Drawing.Size(6, 39);
            // 
            // toolStripDropDownButton1
            // 
            this.toolStripDropDownButton1.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.toolStripDropDownButton1.Image = ((System.Drawing.Image)(resources.GetObject("toolStripDropDownButton1.Image")));
            this.toolStripDropDownButton1.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripDropDownButton1.Name = "toolStripDropDownButton1";
            this.toolStripDropDownButton1.Size = new System.Drawing.Size(96, 36);
            this.toolStripDropDownButton1.Text = "Inspect Debug";
            this.toolStripDropDownButton1.DropDownOpening += new System.EventHandler(this.toolStripDropDownButton1_DropDownOpening);
            // 
            // splitContainer1
            // 
            this.splitContainer1.BackColor = System.Drawing.SystemColors.ControlLight;
            this.splitContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer1.Location = new System.Drawing.Point(0, 0);
            this.splitContainer1.Name = "splitContainer1";
            // 
            // splitContainer1.Panel1
            // 
            this.splitContainer1.Panel1.Controls.Add(this.tabControl1);
            this.splitContainer1.Panel1.Controls.Add(this.toolStrip2);
            this.splitContainer1.Panel1.Padding = new System.Windows.Forms.Padding(6);
            this.splitContainer1.Panel1MinSize = 10;
            // 
            // splitContainer1.Panel2
            // 
            this.splitContainer1.Panel2.Controls.Add(this.dataChart1);
            this.splitContainer1.Panel2.Controls.Add(this.analysisLogNavigator1);
            this.splitContainer1.Panel2MinSize = 10;
            this.splitContainer1.Size = new System.Drawing.Size(1363, 523);
            this.splitContainer1.SplitterDistance = 735;
            this.splitContainer1.SplitterWidth = 6;
            this.splitContainer1.TabIndex = 12;
            // 
            // tabControl1
            // 
            this.tabControl1.Controls.Add(this.tpMajElSignal);
            this.tabControl1.Controls.Add(this.tpMajElConc);
            this.tabControl1.Controls.Add(this.tpTraceElements);
            this.tabControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabControl1.Location = new System.Drawing.Point(6, 45);
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.Size = new System.Drawing.Size(723, 472);
            this.tabControl1.TabIndex = 15;
            // 
            // tpMajElSignal
            // 
            this.tpMajElSignal.Controls.Add(this.mopMajElements);
            this.tpMajElSignal.Controls.Add(this.gbSingleParam);
            this.tpMajElSignal.Location = new System.Drawing.Point(4, 22);
            this.tpMajElSignal.Name = "tpMajElSignal";
            this.tpMajElSignal.Padding = new System.Windows.Forms.Padding(3);
            this.tpMajElSignal.Size = new System.Drawing.Size(715, 446);
            this.tpMajElSignal.TabIndex = 0;
            this.tpMajElSignal.Text = "Major Elements - Signal";
            this.tpMajElSignal.UseVisualStyleBackColor = true;
            // 
            // mopMajElements
            // 
            this.mopMajElements.AutoScroll = true;
            this.mopMajElements.Dock = System.Windows.Forms.DockStyle.Fill;
            this.mopMajElements.Location = new System.Drawing.Point(3, 73);
            this.mopMajElements.Margin = new System.Windows.Forms.Padding(0);
            this.mopMajElements.Name = "mopMajElements";
            this.mopMajElements.Padding = new System.Windows.Forms.Padding(6);
            this.mopMajElements.Size = new System.Drawing.Size(709, 370);
            this.mopMajElements.TabIndex = 12;
            // 
            // gbSingleParam
            // 
            this.gbSingleParam.Controls.Add(this.numericUpDown1);
            this.gbSingleParam.Controls.Add(this.trackBar1);
            this.gbSingleParam.Dock = System.Windows.Forms.DockStyle.Top;
            this.gbSingleParam.Location = new System.Drawing.Point(3, 3);
            this.gbSingleParam.Name = "gbSingleParam";
            this.gbSingleParam.Size = new System.Drawing.Size(709, 70);
            this.gbSingleParam.TabIndex = 14;
            this.gbSingleParam.TabStop = false;
            this.gbSingleParam.Text = "Amount of Change";
            // 
            // numericUpDown1
            // 
            this.numericUpDown1.Location = new System.Drawing.Point(6, 19);
            this.numericUpDown1.Name = "numericUpDown1";
            this.numericUpDown1.Size = new System.Drawing.Size(120, 20);
            this.numericUpDown1.TabIndex = 1;
            this.numericUpDown1.ValueChanged += new System.EventHandler(this.numericUpDown1_ValueChanged);
            // 
            // trackBar1
            // 
            this.trackBar1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.trackBar1.Location = new System.Drawing.Point(132, 19);
            this.trackBar1.Maximum = 100;
            this.trackBar1.Name = "trackBar1";
            this.trackBar1.Size = new System.Drawing.Size(571, 45);
            this.trackBar1.TabIndex = 0;
            this.trackBar1.Value = 10;
            this.trackBar1.Scroll += new System.EventHandler(this.trackBar1_Scroll);
            // 
            // tpMajElConc
            // 
            this.tpMajElConc.Controls.Add(this.cocMajElements);
            this.tpMajElConc.Location = new System.Drawing.Point(4, 22);
            this.tpMajElConc.Name = "tpMajElConc";
            this.tpMajElConc.Padding = new System.Windows.Forms.Padding(3);
            this.tpMajElConc.Size = new System.Drawing.Size(715, 446);
            this.tpMajElConc.TabIndex = 1;
            this.tpMajElConc.Text = "Major Elements - Concentration";
            this.tpMajElConc.UseVisualStyleBackColor = true;
            // 
            // cocMajElements
            // 
            this.cocMajElements.Dock = System.Windows.Forms.DockStyle.Fill;
            this.cocMajElements.Location = new System.Drawing.Point(3, 3);
            this.cocMajElements.Name = "cocMajElements";
            this.cocMajElements.Size = new System.Drawing.Size(709, 440);
            this.cocMajElements.TabIndex = 0;
            // 
            // tpTraceElements
            // 
            this.tpTraceElements.Controls.Add(this.mopTraceElements);
            this.tpTraceElements.Location = new System.Drawing.Point(4, 22);
            this.tpTraceElements.Name = "tpTraceElements";
            this.tpTraceElements.Padding = new System.Windows.Forms.Padding(3);
            this.tpTraceElements.Size = new System.Drawing.Size(715, 446);
            this.tpTraceElements.TabIndex = 2;
            this.tpTraceElements.Text = "Trace Elements";
            this.tpTraceElements.UseVisualStyleBackColor = true;
            // 
            // mopTraceElements
            // 
            this.mopTraceElements.AutoScroll = true;
            this.mopTraceElements.Dock = System.Windows.Forms.DockStyle.Fill;
            this.mopTraceElements.Location = new System.Drawing.Point(3, 3);
            this.mopTraceElements.Margin = new System.Windows.Forms.Padding(0);
            this.mopTraceElements.Name = "mopTraceElements";
            this.mopTraceElements.Padding = new System.Windows.Forms.Padding(6);
            this.mopTraceElements.Size = new System.Drawing.Size(709, 440);
            this.mopTraceElements.TabIndex = 13;
            // 
            // toolStrip2
            // 
            this.toolStrip2.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsddbChooseQS,
            this.toolStripSeparator5,
            this.tslCurrentQS,
            this.toolStripSeparator6,
            this.toolStripButton6,
            this.toolStripSeparator7,
            this.tsbTraceTune,
            this.tsbAutoTune,
            this.tsbTuneSingleParam,
            this.toolStripButton5});
            this.toolStrip2.Location = new System.Drawing.Point(6, 6);
            this.toolStrip2.Name = "toolStrip2";
            this.toolStrip2.Size = new System.Drawing.Size(723, 39);
            this.toolStrip2.TabIndex = 11;
            this.toolStrip2.Text = "toolStrip2";
            // 
            // tsddbChooseQS
            // 
            this.tsddbChooseQS.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.tsddbChooseQS.Image = ((System.Drawing.Image)(resources.GetObject("tsddbChooseQS.Image")));
            this.tsddbChooseQS.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsddbChooseQS.Name = "tsddbChooseQS";
            this.tsddbChooseQS.Size = new System.Drawing.Size(78, 36);
            this.tsddbChooseQS.Text = "Choose QS";
            this.tsddbChooseQS.DropDownOpening += new System.EventHandler(this.tsddbChooseQS_DropDownOpening);
            // 
            // toolStripSeparator5
            // 
            this.toolStripSeparator5.Name = "toolStripSeparator5";
            this.toolStripSeparator5.Size = new System.Drawing.Size(6, 39);
            // 
            // tslCurrentQS
            // 
            this.tslCurrentQS.Name = "tslCurrentQS";
            this.tslCurrentQS.Size = new System.Drawing.Size(65, 36);
            this.tslCurrentQS.Text = "Current QS";
            // 
            // toolStripSeparator6
            // 
            this.toolStripSeparator6.Name = "toolStripSeparator6";
            this.toolStripSeparator6.Size = new System.Drawing.Size(6, 39);
            // 
            // toolStripButton6
            // 
            this.toolStripButton6.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.toolStripButton6.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButton6.Image")));
            this.toolStripButton6.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButton6.Name = "toolStripButton6";
            this.toolStripButton6.Size = new System.Drawing.Size(89, 36);
            this.toolStripButton6.Text = "Run Flat Signal";
            this.toolStripButton6.Click += new System.EventHandler(this.toolStripButton6_Click);
            // 
            // toolStripSeparator7
            // 
            this.toolStripSeparator7.Name = "toolStripSeparator7";
            this.toolStripSeparator7.Size = new System.Drawing.Size(6, 39);
            // 
            // tsbTraceTune
            // 
            this.tsbTraceTune.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.tsbTraceTune.Image = ((System.Drawing.Image)(LorsaNor_Icons_v1.AutomaticAction_32));
            this.tsbTraceTune.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.tsbTraceTune.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbTraceTune.Name = "tsbTraceTune";
            this.tsbTraceTune.Size = new System.Drawing.Size(77, 36);
            this.tsbTraceTune.Text = "Traces";
            this.tsbTraceTune.Click += new System.EventHandler(this.tsbTraceTune_Click);
            // 
            // tsbAutoTune
            // 
            this.tsbAutoTune.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.tsbAutoTune.Image = ((System.Drawing.Image)(LorsaNor_Icons_v1.AutomaticAction_32));
            this.tsbAutoTune.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.tsbAutoTune.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbAutoTune.Name = "tsbAutoTune";
            this.tsbAutoTune.Size = new System.Drawing.Size(69, 36);
            this.tsbAutoTune.Text = "Auto";
            this.tsbAutoTune.Click += new System.EventHandler(this.tsbAutoTune_Click);
            // 
            // tsbTuneSingleParam
            // 
            this.tsbTuneSingleParam.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.tsbTuneSingleParam.Image = ((System.Drawing.Image)(LorsaNor_Icons_v1.AutomaticAction_32));
            this.tsbTuneSingleParam.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.tsbTuneSingleParam.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbTuneSingleParam.Name = "tsbTuneSingleParam";
            this.tsbTuneSingleParam.Size = new System.Drawing.Size(112, 36);
            this.tsbTuneSingleParam.Text = "Single Param";
            this.tsbTuneSingleParam.Click += new System.EventHandler(this.tsbTuneSingleParam_Click);
            // 
            // dataChart1
            // 
            this.dataChart1.BackColor = System.Drawing.SystemColors.ControlLight;
            this.dataChart1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dataChart1.Location = new System.Drawing.Point(0, 39);
            this.dataChart1.Name = "dataChart1";
            this.dataChart1.Size = new System.Drawing.Size(622, 484);
            this.dataChart1.TabIndex = 3;
            // 
            // analysisLogNavigator1
            // 
            this.analysisLogNavigator1.ControlState_AnalysisLogIndex = -1;
            this.analysisLogNavigator1.ControlState_LogBookIndex = -1;
            this.analysisLogNavigator1.CurrentAnalysisObject = null;
            this.analysisLogNavigator1.CurrentLogBookObject = null;
            this.analysisLogNavigator1.Dock = System.Windows.Forms.DockStyle.Top;
            this.analysisLogNavigator1.Location = new System.Drawing.Point(0, 0);
            this.analysisLogNavigator1.Name = "analysisLogNavigator1";
            this.analysisLogNavigator1.Size = new System.Drawing.Size(622, 39);
            this.analysisLogNavigator1.TabIndex = 2;
            // 
            // bgwAutoTune
            // 
            this.bgwAutoTune.DoWork += new System.ComponentModel.DoWorkEventHandler(this.bgwAutoTune_DoWork);
            this.bgwAutoTune.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.bgwAutoTune_RunWorkerCompleted);
            // 
            // bgwTuneSingleParam
            // 
            this.bgwTuneSingleParam.DoWork += new System.ComponentModel.DoWorkEventHandler(this.bgwTuneSingleParam_DoWork);
            this.bgwTuneSingleParam.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.bgwTuneSingleParam_RunWorkerCompleted);
            // 
            // bgwTraceTune
            // 
            this.bgwTraceTune.DoWork += new System.ComponentModel.DoWorkEventHandler(this.bgwTraceTune_DoWork);
            this.bgwTraceTune.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.bgwTraceTune_RunWorkerCompleted);
            // 
            // toolStripButton5
            // 
            this.toolStripButton5.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.toolStripButton5.Image = ((System.Drawing.Image)(LorsaNor_Icons_v1.AutomaticAction_32));
            this.toolStripButton5.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.toolStripButton5.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButton5.Name = "toolStripButton5";
            this.toolStripButton5.Size = new System.Drawing.Size(127, 36);
            this.toolStripButton5.Text = "Min Signal Error";
            this.toolStripButton5.Click += new System.EventHandler(this.toolStripButton5_Click_1);
            // 
            // bgwMinSignalError
            // 
            this.bgwMinSignalError.DoWork += new System.ComponentModel.DoWorkEventHandler(this.bgwMinSignalError_DoWork);
            this.bgwMinSignalError.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.bgwMinSignalError_RunWorkerCompleted);
            // 
            // FlatSignalTuneForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1363, 562);
            this.Controls.Add(this.splitContainer1);
            this.Controls.Add(this.toolStrip1);
            this.MinimumSize = new System.Drawing.Size(800, 600);
            this.Name = "FlatSignalTuneForm";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Flat Signal Tune Form";
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel1.PerformLayout();
            this.splitContainer1.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).EndInit();
            this.splitContainer1.ResumeLayout(false);
            this.tabControl1.ResumeLayout(false);
            this.tpMajElSignal.ResumeLayout(false);
            this.gbSingleParam.ResumeLayout(false);
            this.gbSingleParam.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.trackBar1)).EndInit();
            this.tpMajElConc.ResumeLayout(false);
            this.tpTraceElements.ResumeLayout(false);
            this.toolStrip2.ResumeLayout(false);
            this.toolStrip2.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.ToolStrip toolStrip1;
        private System.Windows.Forms.ToolStripButton toolStripButton1;
        private System.Windows.Forms.ToolStripButton toolStripButton2;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripButton toolStripButton3;
        private System.Windows.Forms.SplitContainer splitContainer1;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        private System.Windows.Forms.ToolStripButton tsbUndo;
        private System.Windows.Forms.ToolStripButton toolStripButton4;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator3;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator4;
        private System.Windows.Forms.ToolStripDropDownButton toolStripDropDownButton1;
        private DataChart dataChart1;
        private LorsaNor.AnalysisLog.AnalysisLogNavigator analysisLogNavigator1;
        private System.Windows.Forms.ToolStrip toolStrip2;
        private System.Windows.Forms.ToolStripDropDownButton tsddbChooseQS;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator5;
        private System.Windows.Forms.ToolStripLabel tslCurrentQS;
        private LorsaNor.SettingsAndOptions.ModularOptionsPanel mopMajElements;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator6;
        private System.Windows.Forms.ToolStripButton toolStripButton6;
        private System.Windows.Forms.GroupBox gbSingleParam;
        private System.Windows.Forms.TrackBar trackBar1;
        private LorsaNor.QuantSetups.CompositionRuleConfigurator cocMajElements;
        private System.Windows.Forms.NumericUpDown numericUpDown1;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator7;
        private System.Windows.Forms.ToolStripButton tsbAutoTune;
        private System.ComponentModel.BackgroundWorker bgwAutoTune;
        private System.Windows.Forms.ToolStripButton tsbTuneSingleParam;
        private System.ComponentModel.BackgroundWorker bgwTuneSingleParam;
        private System.Windows.Forms.TabControl tabControl1;
        private System.Windows.Forms.TabPage tpMajElSignal;
        private System.Windows.Forms.TabPage tpMajElConc;
        private System.Windows.Forms.TabPage tpTraceElements;
        private LorsaNor.SettingsAndOptions.ModularOptionsPanel mopTraceElements;
        private System.Windows.Forms.ToolStripButton tsbTraceTune;
        private System.ComponentModel.BackgroundWorker bgwTraceTune;
        private System.Windows.Forms.ToolStripButton toolStripButton5;
        private System.ComponentModel.BackgroundWorker bgwMinSignalError;
    }
}
