namespace LorsaNor.Calibrations
{
    partial class CalibrationReviewPanel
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

        #region Component Designer generated code

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CalibrationReviewPanel));
            this.tsMain = new System.Windows.Forms.ToolStrip();
            this.tsbChartView_Summary = new System.Windows.Forms.ToolStripButton();
            this.tsbChartView_Mass = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator7 = new System.Windows.Forms.ToolStripSeparator();
            this.tsbMainStrip_PrevElement = new System.Windows.Forms.ToolStripButton();
            this.tstripMassListDropdown = new System.Windows.Forms.ToolStripComboBox();
            this.tstripUPbRatiosDropdown = new System.Windows.Forms.ToolStripComboBox();
            this.tstripQuantRatioListDropdown = new System.Windows.Forms.ToolStripComboBox();
            this.tsbMainStrip_NextElement = new System.Windows.Forms.ToolStripButton();
            this.toolStripButton1 = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator4 = new System.Windows.Forms.ToolStripSeparator();
            this.tsbGenerateForQS = new System.Windows.Forms.ToolStripButton();
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.tabControl1 = new LorsaNor.Helpers.EnhancedTabControl();
            this.tpTraceElementsMassList = new System.Windows.Forms.TabPage();
            this.massList1 = new LorsaNor.MassList();
            this.toolStrip2 = new System.Windows.Forms.ToolStrip();
            this.tslMassList_MassName = new System.Windows.Forms.ToolStripLabel();
            this.tslMassList_ShowAllMasses = new System.Windows.Forms.ToolStripButton();
            this.tpUPbRatioList = new System.Windows.Forms.TabPage();
            this.olvUPb_RatioList = new BrightIdeasSoftware.ObjectListView();
            this.olvCol_Ratio = new BrightIdeasSoftware.OLVColumn();
            this.olvColumn4 = ((BrightIdeasSoftware.OLVColumn)(new BrightIdeasSoftware.OLVColumn()));
            this.olvColumn5 = ((BrightIdeasSoftware.OLVColumn)(new BrightIdeasSoftware.OLVColumn()));
            this.olvColumn6 = ((BrightIdeasSoftware.OLVColumn)(new BrightIdeasSoftware.OLVColumn()));
            this.olvColumn7 = ((BrightIdeasSoftware.OLVColumn)(new BrightIdeasSoftware.OLVColumn()));
            this.olvColumn8 = ((BrightIdeasSoftware.OLVColumn)(new BrightIdeasSoftware.OLVColumn()));
            this.olvColumn9 = ((BrightIdeasSoftware.OLVColumn)(new BrightIdeasSoftware.OLVColumn()));
            this.toolStrip3 = new System.Windows.Forms.ToolStrip();
            this.tslUPbList_Ratio = new System.Windows.Forms.ToolStripLabel();
            this.toolStripButton4 = new System.Windows.Forms.ToolStripButton();
            this.tpQuantRatios = new System.Windows.Forms.TabPage();
            this.olvQuantRatioList = new BrightIdeasSoftware.ObjectListView();
            this.olvColumn3 = ((BrightIdeasSoftware.OLVColumn)(new BrightIdeasSoftware.OLVColumn()));
            this.olvColumn10 = ((BrightIdeasSoftware.OLVColumn)(new BrightIdeasSoftware.OLVColumn()));
            this.olvColumn11 = ((BrightIdeasSoftware.OLVColumn)(new BrightIdeasSoftware.OLVColumn()));
            this.olvColumn12 = ((BrightIdeasSoftware.OLVColumn)(new BrightIdeasSoftware.OLVColumn()));
            this.olvColumn13 = ((BrightIdeasSoftware.OLVColumn)(new BrightIdeasSoftware.OLVColumn()));
            this.olvColumn14 = ((BrightIdeasSoftware.OLVColumn)(new BrightIdeasSoftware.OLVColumn()));
            this.olvColumn15 = ((BrightIdeasSoftware.OLVColumn)(new BrightIdeasSoftware.OLVColumn()));
            this.toolStrip4 = new System.Windows.Forms.ToolStrip();
            this.tslQuantRatioList_Ratio = new System.Windows.Forms.ToolStripLabel();
            this.toolStripButton5 = new System.Windows.Forms.ToolStripButton();
            this.simpleDataChart1 = new LorsaNor.SimpleDataChart();
            this.tsSingleMass = new System.Windows.Forms.ToolStrip();
            this.tsbUpdateAll = new System.Windows.Forms.ToolStripButton();
            this.toolStripButton6 = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator6 = new System.Windows.Forms.ToolStripSeparator();
            this.tsbMassCurve_Separate = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator9 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripDropDownButton1 = new System.Windows.Forms.ToolStripDropDownButton();
            this.poly2ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.poly3ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.poly4ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.poly5ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.poly6ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.poly7ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.poly8ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.tsbMassCurve_Linear = new System.Windows.Forms.ToolStripButton();
            this.tsbMassCurve_Constant = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator5 = new System.Windows.Forms.ToolStripSeparator();
            this.tsbMassCurve_Auto = new System.Windows.Forms.ToolStripButton();
            this.quantSetupChooser1 = new LorsaNor.QuantSetupChooser();
            this.tsMain.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).BeginInit();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            this.tabControl1.SuspendLayout();
            this.tpTraceElementsMassList.SuspendLayout();
            this.toolStrip2.SuspendLayout();
            this.tpUPbRatioList.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.olvUPb_RatioList)).BeginInit();
            this.toolStrip3.SuspendLayout();
            this.tpQuantRatios.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.olvQuantRatioList)).BeginInit();
            this.toolStrip4.SuspendLayout();
            this.tsSingleMass.SuspendLayout();
            this.SuspendLayout();
            // 
            // tsMain
            // 
            this.tsMain.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsbChartView_Summary,
            this.tsbChartView_Mass,
            this.toolStripSeparator7,
            this.tsbMainStrip_PrevElement,
            this.tstripMassListDropdown,
            this.tstripUPbRatiosDropdown,
            this.tstripQuantRatioListDropdown,
            this.tsbMainStrip_NextElement,
            this.toolStripButton1,
            this.toolStripSeparator4,
            this.tsbGenerateForQS});
            this.tsMain.Location = new System.Drawing.Point(0, 35);
            this.tsMain.Name = "tsMain";
            this.tsMain.Size = new System.Drawing.Size(800, 39);
            this.tsMain.TabIndex = 0;
            this.tsMain.Text = "toolStrip1";
            // 
            // tsbChartView_Summary
            // 
            this.tsbChartView_Summary.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.tsbChartView_Summary.Image = ((System.Drawing.Image)(resources.GetObject("tsbChartView_Summary.Image")));
            this.tsbChartView_Summary.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbChartView_Summary.Name = "tsbChartView_Summary";
            this.tsbChartView_Summary.Size = new System.Drawing.Size(62, 36);
            this.tsbChartView_Summary.Text = "Summary";
            this.tsbChartView_Summary.Click += new System.EventHandler(this.tsbChartView_SelectSummary);
            // 
            // tsbChartView_Mass
            // 
            this.tsbChartView_Mass.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.tsbChartView_Mass.Image = ((System.Drawing.Image)(resources.GetObject("tsbChartView_Mass.Image")));
            this.tsbChartView_Mass.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbChartView_Mass.Name = "tsbChartView_Mass";
            this.tsbChartView_Mass.Size = new System.Drawing.Size(38, 36);
            this.tsbChartView_Mass.Text = "Mass";
            this.tsbChartView_Mass.Click += new System.EventHandler(this.tsbChartView_SelectMass);
            // 
            // toolStripSeparator7
            // 
            this.toolStripSeparator7.Name = "toolStripSeparator7";
            this.toolStripSeparator7.Size = new System.Drawing.Size(6, 39);
            // 
            // tsbMainStrip_PrevElement
            // 
            this.tsbMainStrip_PrevElement.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsbMainStrip_PrevElement.Image = global::LorsaNor_Icons_v1.GoToLeft_32;
            this.tsbMainStrip_PrevElement.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.tsbMainStrip_PrevElement.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbMainStrip_PrevElement.Name = "tsbMainStrip_PrevElement";
            this.tsbMainStrip_PrevElement.Size = new System.Drawing.Size(36, 36);
            this.tsbMainStrip_PrevElement.Text = "Previous Mass";
            this.tsbMainStrip_PrevElement.Click += new System.EventHandler(this.tsbMainStrip_PrevElement_Click);
            // 
            // tstripMassListDropdown
            // 
            this.tstripMassListDropdown.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.tstripMassListDropdown.Name = "tstripMassListDropdown";
            this.tstripMassListDropdown.Size = new System.Drawing.Size(180, 39);
            this.tstripMassListDropdown.SelectedIndexChanged += new System.EventHandler(this.tstripMassListDropdown_SelectedIndexChanged);
            // 
            // tstripUPbRatiosDropdown
            // 
            this.tstripUPbRatiosDropdown.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.tstripUPbRatiosDropdown.Name = "tstripUPbRatiosDropdown";
            this.tstripUPbRatiosDropdown.Size = new System.Drawing.Size(300, 39);
            this.tstripUPbRatiosDropdown.SelectedIndexChanged += new System.EventHandler(this.tstripUPbRatiosDropdown_SelectedIndexChanged);
            // 
            // tstripQuantRatioListDropdown
            // 
            this.tstripQuantRatioListDropdown.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.tstripQuantRatioListDropdown.Name = "tstripQuantRatioListDropdown";
            this.tstripQuantRatioListDropdown.Size = new System.Drawing.Size(300, 39);
            this.tstripQuantRatioListDropdown.SelectedIndexChanged += new System.EventHandler(this.tstripQuantRatioListDropdown_SelectedIndexChanged);
            // 
            // tsbMainStrip_NextElement
            // 
            this.tsbMainStrip_NextElement.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsbMainStrip_NextElement.Image = global::LorsaNor_Icons_v1.GoToRight_32;
            this.tsbMainStrip_NextElement.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.tsbMainStrip_NextElement.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbMainStrip_NextElement.Name = "tsbMainStrip_NextElement";
            this.tsbMainStrip_NextElement.Size = new System.Drawing.Size(36, 36);
            this.tsbMainStrip_NextElement.Text = "Next Mass";
            this.tsbMainStrip_NextElement.Click += new System.EventHandler(this.tsbMainStrip_NextElement_Click);
            // 
            // toolStripButton1
            // 
            this.toolStripButton1.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.toolStripButton1.Image = global::LorsaNor_Icons_v1.AutomaticAction_32;
            this.toolStripButton1.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.toolStripButton1.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButton1.Name = "toolStripButton1";
            this.toolStripButton1.Size = new System.Drawing.Size(253, 36);
            this.toolStripButton1.Text = "Automatic Defaults (All QSes, All Types)";
            this.toolStripButton1.Click += new System.EventHandler(this.toolStripButton1_Click);
            // 
            // toolStripSeparator4
            // 
            this.toolStripSeparator4.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.toolStripSeparator4.Name = "toolStripSeparator4";
            this.toolStripSeparator4.Size = new System.Drawing.Size(6, 39);
            // 
            // tsbGenerateForQS
            // 
            this.tsbGenerateForQS.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.tsbGenerateForQS.Image = global::LorsaNor_Icons_v1.AutomaticAction_32;
            this.tsbGenerateForQS.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.tsbGenerateForQS.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbGenerateForQS.Name = "tsbGenerateForQS";
            this.tsbGenerateForQS.Size = new System.Drawing.Size(90, 36);
            this.tsbGenerateForQS.Text = "Generate";
            this.tsbGenerateForQS.Click += new System.EventHandler(this.tsbGenerateForQS_Click);
            // 
            // splitContainer1
            // 
            this.splitContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer1.Location = new System.Drawing.Point(0, 74);
            this.splitContainer1.Name = "splitContainer1";
            // 
            // splitContainer1.Panel1
            // 
            this.splitContainer1.Panel1.Controls.Add(this.tabControl1);
            // 
            // splitContainer1.Panel2
            // 
            this.splitContainer1.Panel2.Controls.Add(this.simpleDataChart1);
            this.splitContainer1.Panel2.Controls.Add(this.tsSingleMass);
            this.splitContainer1.Size = new System.Drawing.Size(800, 526);
            this.splitContainer1.SplitterDistance = 200;
            this.splitContainer1.TabIndex = 1;
            // 
            // tabControl1
            // 
            this.tabControl1.Controls.Add(this.tpTraceElementsMassList);
            this.tabControl1.Controls.Add(this.tpUPbRatioList);
            this.tabControl1.Controls.Add(this.tpQuantRatios);
            this.tabControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabControl1.DrawMode = System.Windows.Forms.TabDrawMode.OwnerDrawFixed;
            this.tabControl1.Location = new System.Drawing.Point(0, 0);
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.Padding = new System.Drawing.Point(20, 6);
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.ShowToolTips = true;
            this.tabControl1.Size = new System.Drawing.Size(200, 526);
            this.tabControl1.TabIndex = 13;
            this.tabControl1.SelectedIndexChanged += new System.EventHandler(this.tabControl1_SelectedIndexChanged);
            // 
            // tpTraceElementsMassList
            // 
            this.tpTraceElementsMassList.Controls.Add(this.massList1);
            this.tpTraceElementsMassList.Controls.Add(this.toolStrip2);
            this.tpTraceElementsMassList.Location = new System.Drawing.Point(4, 28);
            this.tpTraceElementsMassList.Name = "tpTraceElementsMassList";
            this.tpTraceElementsMassList.Padding = new System.Windows.Forms.Padding(3);
            this.tpTraceElementsMassList.Size = new System.Drawing.Size(192, 494);
            this.tpTraceElementsMassList.TabIndex = 0;
            this.tpTraceElementsMassList.Text = "Traces";
            this.tpTraceElementsMassList.UseVisualStyleBackColor = true;
            // 
            // massList1
            // 
            this.massList1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.massList1.Location = new System.Drawing.Point(3, 28);
            this.massList1.Name = "massList1";
            this.massList1.Size = new System.Drawing.Size(186, 463);
            this.massList1.TabIndex = 0;
            this.massList1.ViewOnly = true;
            this.massList1.MassSelectionChanged += new LorsaNor.Helpers.GUIEvents.MassSelectionChangedEventHandler(this.massList1_SingleMassSelectionChanged);
            // 
            // toolStrip2
            // 
            this.toolStrip2.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tslMassList_MassName,
            this.tslMassList_ShowAllMasses});
            this.toolStrip2.Location = new System.Drawing.Point(3, 3);
            this.toolStrip2.Name = "toolStrip2";
            this.toolStrip2.Size = new System.Drawing.Size(186, 25);
            this.toolStrip2.TabIndex = 13;
            this.toolStrip2.Text = "toolStrip2";
            // 
            // tslMassList_MassName
            // 
            this.tslMassList_MassName.Font = new System.Drawing.Font("Segoe UI", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.tslMassList_MassName.Name = "tslMassList_MassName";
            this.tslMassList_MassName.Size = new System.Drawing.Size(49, 22);
            this.tslMassList_MassName.Text = "Mass:";
            // 
            // tslMassList_ShowAllMasses
            // 
            this.tslMassList_ShowAllMasses.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.tslMassList_ShowAllMasses.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.tslMassList_ShowAllMasses.Image = ((System.Drawing.Image)(resources.GetObject("tslMassList_ShowAllMasses.Image")));
            this.tslMassList_ShowAllMasses.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tslMassList_ShowAllMasses.Name = "tslMassList_ShowAllMasses";
            this.tslMassList_ShowAllMasses.Size = new System.Drawing.Size(98, 22);
            this.tslMassList_ShowAllMasses.Text = "Show All Masses";
            this.tslMassList_ShowAllMasses.Click += new System.EventHandler(this.tslMassList_ShowAllMasses_Click);
            // 
            // tpUPbRatioList
            // 
            this.tpUPbRatioList.Controls.Add(this.olvUPb_RatioList);
            this.tpUPbRatioList.Controls.Add(this.toolStrip3);
            this.tpUPbRatioList.Location = new System.Drawing.Point(4, 28);
            this.tpUPbRatioList.Name = "tpUPbRatioList";
            this.tpUPbRatioList.Padding = new System.Windows.Forms.Padding(3);
            this.tpUPbRatioList.Size = new System.Drawing.Size(348, 647);
            this.tpUPbRatioList.TabIndex = 1;
            this.tpUPbRatioList.Text = "UPb Dating";
            this.tpUPbRatioList.UseVisualStyleBackColor = true;
            // 
            // olvUPb_RatioList
            // 
            this.olvUPb_RatioList.AllColumns.Add(this.olvCol_Ratio);
            this.olvUPb_RatioList.AllColumns.Add(this.olvColumn4);
            this.olvUPb_RatioList.AllColumns.Add(this.olvColumn5);
            this.olvUPb_RatioList.AllColumns.Add(this.olvColumn6);
            this.olvUPb_RatioList.AllColumns.Add(this.olvColumn7);
            this.olvUPb_RatioList.AllColumns.Add(this.olvColumn8);
            this.olvUPb_RatioList.AllColumns.Add(this.olvColumn9);
            this.olvUPb_RatioList.CellEditActivation = BrightIdeasSoftware.ObjectListView.CellEditActivateMode.DoubleClick;
            this.olvUPb_RatioList.CellEditUseWholeCell = false;
            this.olvUPb_RatioList.CheckedAspectName = "";
            this.olvUPb_RatioList.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.olvCol_Ratio,
            this.olvColumn4,
            this.olvColumn5,
            this.olvColumn6,
            this.olvColumn7,
            this.olvColumn8,
            this.olvColumn9});
            this.olvUPb_RatioList.Cursor = System.Windows.Forms.Cursors.Default;
            this.olvUPb_RatioList.Dock = System.Windows.Forms.DockStyle.Fill;
            this.olvUPb_RatioList.EmptyListMsg = "No ratios in QS.";
            this.olvUPb_RatioList.EmptyListMsgFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.olvUPb_RatioList.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F);
            this.olvUPb_RatioList.FullRowSelect = true;
            this.olvUPb_RatioList.GridLines = true;
            this.olvUPb_RatioList.HasCollapsibleGroups = false;
            this.olvUPb_RatioList.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
            this.olvUPb_RatioList.HideSelection = false;
            this.olvUPb_RatioList.Location = new System.Drawing.Point(3, 28);
            this.olvUPb_RatioList.MultiSelect = false;
            this.olvUPb_RatioList.Name = "olvUPb_RatioList";
            this.olvUPb_RatioList.ShowGroups = false;
            this.olvUPb_RatioList.ShowImagesOnSubItems = true;
            this.olvUPb_RatioList.ShowSortIndicators = false;
            this.olvUPb_RatioList.Size = new System.Drawing.Size(342, 616);
            this.olvUPb_RatioList.TabIndex = 15;
            this.olvUPb_RatioList.UseAlternatingBackColors = true;
            this.olvUPb_RatioList.UseCompatibleStateImageBehavior = false;
            this.olvUPb_RatioList.UseSubItemCheckBoxes = true;
            this.olvUPb_RatioList.UseTranslucentSelection = true;
            this.olvUPb_RatioList.View = System.Windows.Forms.View.Details;
            this.olvUPb_RatioList.SelectionChanged += new System.EventHandler(this.olvUPb_RatioList_SelectionChanged);
            // 
            // olvCol_Ratio
            // 
            this.olvCol_Ratio.AspectName = "AspectRatio";
            this.olvCol_Ratio.IsEditable = false;
            this.olvCol_Ratio.Text = "Ratio";
            // 
            // olvColumn4
            // 
            this.olvColumn4.AspectName = "AspectSRM";
            this.olvColumn4.IsEditable = false;
            this.olvColumn4.Text = "SRM";
            // 
            // olvColumn5
            // 
            this.olvColumn5.AspectName = "AspectSpotSize";
            this.olvColumn5.IsEditable = false;
            this.olvColumn5.Text = "Spot Size (um)";
            // 
            // olvColumn6
            // 
            this.olvColumn6.AspectName = "AspectRepRate";
            this.olvColumn6.IsEditable = false;
            this.olvColumn6.Text = "Rep Rate (Hz)";
            // 
            // olvColumn7
            // 
            this.olvColumn7.AspectName = "AspectFluence";
            this.olvColumn7.IsEditable = false;
            this.olvColumn7.Text = "Fluence (J/cm2)";
            // 
            // olvColumn8
            // 
            this.olvColumn8.AspectName = "AspectType";
            this.olvColumn8.IsEditable = false;
            this.olvColumn8.Text = "Type";
            // 
            // olvColumn9
            // 
            this.olvColumn9.AspectName = "AspectScanRate";
            this.olvColumn9.IsEditable = false;
            this.olvColumn9.Text = "Scan Rate (um/s)";
            // 
            // toolStrip3
            // 
            this.toolStrip3.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tslUPbList_Ratio,
            this.toolStripButton4});
            this.toolStrip3.Location = new System.Drawing.Point(3, 3);
            this.toolStrip3.Name = "toolStrip3";
            this.toolStrip3.Size = new System.Drawing.Size(342, 25);
            this.toolStrip3.TabIndex = 14;
            this.toolStrip3.Text = "toolStrip3";
            // 
            // tslUPbList_Ratio
            // 
            this.tslUPbList_Ratio.Font = new System.Drawing.Font("Segoe UI", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.tslUPbList_Ratio.Name = "tslUPbList_Ratio";
            this.tslUPbList_Ratio.Size = new System.Drawing.Size(49, 22);
            this.tslUPbList_Ratio.Text = "Ratio:";
            // 
            // toolStripButton4
            // 
            this.toolStripButton4.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.toolStripButton4.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.toolStripButton4.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButton4.Image")));
            this.toolStripButton4.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButton4.Name = "toolStripButton4";
            this.toolStripButton4.Size = new System.Drawing.Size(92, 22);
            this.toolStripButton4.Text = "Show All Ratios";
            // 
            // tpQuantRatios
            // 
            this.tpQuantRatios.Controls.Add(this.olvQuantRatioList);
            this.tpQuantRatios.Controls.Add(this.toolStrip4);
            this.tpQuantRatios.Location = new System.Drawing.Point(4, 28);
            this.tpQuantRatios.Name = "tpQuantRatios";
            this.tpQuantRatios.Padding = new System.Windows.Forms.Padding(3);
            this.tpQuantRatios.Size = new System.Drawing.Size(348, 647);
            this.tpQuantRatios.TabIndex = 2;
            this.tpQuantRatios.Text = "Quant Ratios";
            this.tpQuantRatios.UseVisualStyleBackColor = true;
            // 
            // olvQuantRatioList
            // 
            this.olvQuantRatioList.AllColumns.Add(this.olvColumn3);
            this.olvQuantRatioList.AllColumns.Add(this.olvColumn10);
            this.olvQuantRatioList.AllColumns.Add(this.olvColumn11);
            this.olvQuantRatioList.AllColumns.Add(this.olvColumn12);
            this.olvQuantRatioList.AllColumns.Add(this.olvColumn13);
            this.olvQuantRatioList.AllColumns.Add(this.olvColumn14);
            this.olvQuantRatioList.AllColumns.Add(this.olvColumn15);
            this.olvQuantRatioList.CellEditActivation = BrightIdeasSoftware.ObjectListView.CellEditActivateMode.DoubleClick;
            this.olvQuantRatioList.CellEditUseWholeCell = false;
            this.olvQuantRatioList.CheckedAspectName = "";
            this.olvQuantRatioList.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.olvColumn3,
            this.olvColumn10,
            this.olvColumn11,
            this.olvColumn12,
            this.olvColumn13,
            this.olvColumn14,
            this.olvColumn15});
            this.olvQuantRatioList.Cursor = System.Windows.Forms.Cursors.Default;
            this.olvQuantRatioList.Dock = System.Windows.Forms.DockStyle.Fill;
            this.olvQuantRatioList.EmptyListMsg = "No ratios in QS.";
            this.olvQuantRatioList.EmptyListMsgFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.olvQuantRatioList.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F);
            this.olvQuantRatioList.FullRowSelect = true;
            this.olvQuantRatioList.GridLines = true;
            this.olvQuantRatioList.HasCollapsibleGroups = false;
            this.olvQuantRatioList.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
            this.olvQuantRatioList.HideSelection = false;
            this.olvQuantRatioList.Location = new System.Drawing.Point(3, 28);
            this.olvQuantRatioList.MultiSelect = false;
            this.olvQuantRatioList.Name = "olvQuantRatioList";
            this.olvQuantRatioList.ShowGroups = false;
            this.olvQuantRatioList.ShowImagesOnSubItems = true;
            this.olvQuantRatioList.ShowSortIndicators = false;
            this.olvQuantRatioList.Size = new System.Drawing.Size(342, 616);
            this.olvQuantRatioList.TabIndex = 17;
            this.olvQuantRatioList.UseAlternatingBackColors = true;
            this.olvQuantRatioList.UseCompatibleStateImageBehavior = false;
            this.olvQuantRatioList.UseSubItemCheckBoxes = true;
            this.olvQuantRatioList.UseTranslucentSelection = true;
            this.olvQuantRatioList.View = System.Windows.Forms.View.Details;
            // 
            // olvColumn3
            // 
            this.olvColumn3.AspectName = "AspectRatio";
            this.olvColumn3.IsEditable = false;
            this.olvColumn3.Text = "Ratio";
            // 
            // olvColumn10
            // 
            this.olvColumn10.AspectName = "AspectSRM";
            this.olvColumn10.IsEditable = false;
            this.olvColumn10.Text = "SRM";
            // 
            // olvColumn11
            // 
            this.olvColumn11.AspectName = "AspectSpotSize";
            this.olvColumn11.IsEditable = false;
            this.olvColumn11.Text = "Spot Size (um)";
            // 
            // olvColumn12
            // 
            this.olvColumn12.AspectName = "AspectRepRate";
            this.olvColumn12.IsEditable = false;
            this.olvColumn12.Text = "Rep Rate (Hz)";
            // 
            // olvColumn13
            // 
            this.olvColumn13.AspectName = "AspectFluence";
            this.olvColumn13.IsEditable = false;
            this.olvColumn13.Text = "Fluence (J/cm2)";
            // 
            // olvColumn14
            // 
            this.olvColumn14.AspectName = "AspectType";
            this.olvColumn14.IsEditable = false;
            this.olvColumn14.Text = "Type";
            // 
            // olvColumn15
            // 
            this.olvColumn15.AspectName = "AspectScanRate";
            this.olvColumn15.IsEditable = false;
            this.olvColumn15.Text = "Scan Rate (um/s)";
            // 
            // toolStrip4
            // 
            this.toolStrip4.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tslQuantRatioList_Ratio,
            this.toolStripButton5});
            this.toolStrip4.Location = new System.Drawing.Point(3, 3);
            this.toolStrip4.Name = "toolStrip4";
            this.toolStrip4.Size = new System.Drawing.Size(342, 25);
            this.toolStrip4.TabIndex = 16;
            this.toolStrip4.Text = "toolStrip4";
            // 
            // tslQuantRatioList_Ratio
            // 
            this.tslQuantRatioList_Ratio.Font = new System.Drawing.Font("Segoe UI", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.tslQuantRatioList_Ratio.Name = "tslQuantRatioList_Ratio";
            this.tslQuantRatioList_Ratio.Size = new System.Drawing.Size(49, 22);
            this.tslQuantRatioList_Ratio.Text = "Ratio:";
            // 
            // toolStripButton5
            // 
            this.toolStripButton5.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.toolStripButton5.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.toolStripButton5.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButton5.Image")));
            this.toolStripButton5.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButton5.Name = "toolStripButton5";
            this.toolStripButton5.Size = new System.Drawing.Size(92, 22);
            this.toolStripButton5.Text = "Show All Ratios";
            // 
            // simpleDataChart1
            // 
            this.simpleDataChart1.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this.simpleDataChart1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.simpleDataChart1.Location = new System.Drawing.Point(0, 0);
            this.simpleDataChart1.Name = "simpleDataChart1";
            this.simpleDataChart1.Size = new System.Drawing.Size(596, 487);
            this.simpleDataChart1.TabIndex = 0;
            // 
            // tsSingleMass
            // 
            this.tsSingleMass.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.tsSingleMass.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsbUpdateAll,
            this.toolStripButton6,
            this.toolStripSeparator6,
            this.tsbMassCurve_Separate,
            this.toolStripSeparator9,
            this.toolStripDropDownButton1,
            this.tsbMassCurve_Linear,
            this.tsbMassCurve_Constant,
            this.toolStripSeparator5,
            this.tsbMassCurve_Auto});
            this.tsSingleMass.Location = new System.Drawing.Point(0, 487);
            this.tsSingleMass.Name = "tsSingleMass";
            this.tsSingleMass.Size = new System.Drawing.Size(596, 39);
            this.tsSingleMass.TabIndex = 11;
            this.tsSingleMass.Text = "toolStrip2";
            // 
            // tsbUpdateAll
            // 
            this.tsbUpdateAll.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.tsbUpdateAll.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbUpdateAll.Name = "tsbUpdateAll";
            this.tsbUpdateAll.Size = new System.Drawing.Size(226, 36);
            this.tsbUpdateAll.Text = "Make All Trace Elements in QS The Same";
            this.tsbUpdateAll.ToolTipText = "Set all calibrations for all masses/ratios to match the curve type selected here." +
    "";
            this.tsbUpdateAll.Click += new System.EventHandler(this.MakeAllListCurrent_Click);
            // 
            // toolStripButton6
            // 
            this.toolStripButton6.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.toolStripButton6.Image = global::LorsaNor_Icons_v1.ActionSelectAll_32;
            this.toolStripButton6.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.toolStripButton6.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButton6.Name = "toolStripButton6";
            this.toolStripButton6.Size = new System.Drawing.Size(160, 36);
            this.toolStripButton6.Text = "Select All Timeperiods";
            this.toolStripButton6.Click += new System.EventHandler(this.SelectAllTimeperiods_Click);
            // 
            // toolStripSeparator6
            // 
            this.toolStripSeparator6.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.toolStripSeparator6.Name = "toolStripSeparator6";
            this.toolStripSeparator6.Size = new System.Drawing.Size(6, 39);
            // 
            // tsbMassCurve_Separate
            // 
            this.tsbMassCurve_Separate.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.tsbMassCurve_Separate.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.tsbMassCurve_Separate.Image = ((System.Drawing.Image)(resources.GetObject("tsbMassCurve_Separate.Image")));
            this.tsbMassCurve_Separate.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbMassCurve_Separate.Name = "tsbMassCurve_Separate";
            this.tsbMassCurve_Separate.Size = new System.Drawing.Size(105, 36);
            this.tsbMassCurve_Separate.Text = "Separate-Intervals";
            this.tsbMassCurve_Separate.Click += new System.EventHandler(this.tsbMassCurve_Separate_Click);
            // 
            // toolStripSeparator9
            // 
            this.toolStripSeparator9.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.toolStripSeparator9.Name = "toolStripSeparator9";
            this.toolStripSeparator9.Size = new System.Drawing.Size(6, 39);
            // 
            // toolStripDropDownButton1
            // 
            this.toolStripDropDownButton1.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.toolStripDropDownButton1.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.toolStripDropDownButton1.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.poly2ToolStripMenuItem,
            this.poly3ToolStripMenuItem,
            this.poly4ToolStripMenuItem,
            this.poly5ToolStripMenuItem,
            this.poly6ToolStripMenuItem,
            this.poly7ToolStripMenuItem,
            this.poly8ToolStripMenuItem});
            this.toolStripDropDownButton1.Image = ((System.Drawing.Image)(resources.GetObject("toolStripDropDownButton1.Image")));
            this.toolStripDropDownButton1.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripDropDownButton1.Name = "toolStripDropDownButton1";
            this.toolStripDropDownButton1.Size = new System.Drawing.Size(43, 36);
            this.toolStripDropDownButton1.Text = "Poly";
            // 
            // poly2ToolStripMenuItem
            // 
            this.poly2ToolStripMenuItem.Name = "poly2ToolStripMenuItem";
            this.poly2ToolStripMenuItem.Size = new System.Drawing.Size(103, 22);
            this.poly2ToolStripMenuItem.Tag = "2";
            this.poly2ToolStripMenuItem.Text = "Poly2";
            this.poly2ToolStripMenuItem.Click += new System.EventHandler(this.MakePolyCurve_Click);
            // 
            // poly3ToolStripMenuItem
            // 
            this.poly3ToolStripMenuItem.Name = "poly3ToolStripMenuItem";
            this.poly3ToolStripMenuItem.Size = new System.Drawing.Size(103, 22);
            this.poly3ToolStripMenuItem.Tag = "3";
            this.poly3ToolStripMenuItem.Text = "Poly3";
            this.poly3ToolStripMenuItem.Click += new System.EventHandler(this.MakePolyCurve_Click);
            // 
            // poly4ToolStripMenuItem
            // 
            this.poly4ToolStripMenuItem.Name = "poly4ToolStripMenuItem";
            this.poly4ToolStripMenuItem.Size = new System.Drawing.Size(103, 22);
            this.poly4ToolStripMenuItem.Tag = "4";
            this.poly4ToolStripMenuItem.Text = "Poly4";
            this.poly4ToolStripMenuItem.Click += new System.EventHandler(this.MakePolyCurve_Click);
            // 
            // poly5ToolStripMenuItem
            // 
            this.poly5ToolStripMenuItem.Name = "poly5ToolStripMenuItem";
            this.poly5ToolStripMenuItem.Size = new System.Drawing.Size(103, 22);
            this.poly5ToolStripMenuItem.Tag = "5";
            this.poly5ToolStripMenuItem.Text = "Poly5";
            this.poly5ToolStripMenuItem.Click += new System.EventHandler(this.MakePolyCurve_Click);
            // 
            // poly6ToolStripMenuItem
            // 
            this.poly6ToolStripMenuItem.Name = "poly6ToolStripMenuItem";
            this.poly6ToolStripMenuItem.Size = new System.Drawing.Size(103, 22);
            this.poly6ToolStripMenuItem.Tag = "6";
            this.poly6ToolStripMenuItem.Text = "Poly6";
            this.poly6ToolStripMenuItem.Click += new System.EventHandler(this.MakePolyCurve_Click);
            // 
            // poly7ToolStripMenuItem
            // 
            this.poly7ToolStripMenuItem.Name = "poly7ToolStripMenuItem";
            this.poly7ToolStripMenuItem.Size = new System.Drawing.Size(103, 22);
            this.poly7ToolStripMenuItem.Tag = "7";
            this.poly7ToolStripMenuItem.Text = "Poly7";
            this.poly7ToolStripMenuItem.Click += new System.EventHandler(this.MakePolyCurve_Click);
            // 
            // poly8ToolStripMenuItem
            // 
            this.poly8ToolStripMenuItem.Name = "poly8ToolStripMenuItem";
            this.poly8ToolStripMenuItem.Size = new System.Drawing.Size(103, 22);
            this.poly8ToolStripMenuItem.Tag = "8";
            this.poly8ToolStripMenuItem.Text = "Poly8";
            this.poly8ToolStripMenuItem.Click += new System.EventHandler(this.MakePolyCurve_Click);
            // 
            // tsbMassCurve_Linear
            // 
            this.tsbMassCurve_Linear.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.tsbMassCurve_Linear.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.tsbMassCurve_Linear.Image = ((System.Drawing.Image)(resources.GetObject("tsbMassCurve_Linear.Image")));
            this.tsbMassCurve_Linear.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbMassCurve_Linear.Name = "tsbMassCurve_Linear";
            this.tsbMassCurve_Linear.Size = new System.Drawing.Size(43, 36);
            this.tsbMassCurve_Linear.Text = "Linear";
            this.tsbMassCurve_Linear.Click += new System.EventHandler(this.tsbMassCurve_Linear_Click);
            // 
            // tsbMassCurve_Constant
            // 
            this.tsbMassCurve_Constant.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.tsbMassCurve_Constant.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.tsbMassCurve_Constant.Image = ((System.Drawing.Image)(resources.GetObject("tsbMassCurve_Constant.Image")));
            this.tsbMassCurve_Constant.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbMassCurve_Constant.Name = "tsbMassCurve_Constant";
            this.tsbMassCurve_Constant.Size = new System.Drawing.Size(59, 36);
            this.tsbMassCurve_Constant.Text = "Constant";
            this.tsbMassCurve_Constant.Click += new System.EventHandler(this.tsbMassCurve_Constant_Click);
            // 
            // toolStripSeparator5
            // 
            this.toolStripSeparator5.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.toolStripSeparator5.Name = "toolStripSeparator5";
            this.toolStripSeparator5.Size = new System.Drawing.Size(6, 39);
            // 
            // tsbMassCurve_Auto
            // 
            this.tsbMassCurve_Auto.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.tsbMassCurve_Auto.Image = global::LorsaNor_Icons_v1.AutomaticAction_32;
            this.tsbMassCurve_Auto.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.tsbMassCurve_Auto.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbMassCurve_Auto.Name = "tsbMassCurve_Auto";
            this.tsbMassCurve_Auto.Size = new System.Drawing.Size(99, 36);
            this.tsbMassCurve_Auto.Text = "Automatic";
            this.tsbMassCurve_Auto.Click += new System.EventHandler(this.tsbMassCurve_Auto_Click);
            // 
            // quantSetupChooser1
            // 
            this.quantSetupChooser1.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.quantSetupChooser1.Dock = System.Windows.Forms.DockStyle.Top;
            this.quantSetupChooser1.Location = new System.Drawing.Point(0, 0);
            this.quantSetupChooser1.Name = "quantSetupChooser1";
            this.quantSetupChooser1.Size = new System.Drawing.Size(800, 35);
            this.quantSetupChooser1.TabIndex = 2;
            // 
            // CalibrationReviewPanel
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.splitContainer1);
            this.Controls.Add(this.tsMain);
            this.Controls.Add(this.quantSetupChooser1);
            this.Name = "CalibrationReviewPanel";
            this.Size = new System.Drawing.Size(800, 600);
            this.tsMain.ResumeLayout(false);
            this.tsMain.PerformLayout();
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel2.ResumeLayout(false);
            this.splitContainer1.Panel2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).EndInit();
            this.splitContainer1.ResumeLayout(false);
            this.tabControl1.ResumeLayout(false);
            this.tpTraceElementsMassList.ResumeLayout(false);
            this.tpTraceElementsMassList.PerformLayout();
            this.toolStrip2.ResumeLayout(false);
            this.toolStrip2.PerformLayout();
            this.tpUPbRatioList.ResumeLayout(false);
            this.tpUPbRatioList.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.olvUPb_RatioList)).EndInit();
            this.toolStrip3.ResumeLayout(false);
            this.toolStrip3.PerformLayout();
            this.tpQuantRatios.ResumeLayout(false);
            this.tpQuantRatios.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.olvQuantRatioList)).EndInit();
            this.toolStrip4.ResumeLayout(false);
            this.toolStrip4.PerformLayout();
            this.tsSingleMass.ResumeLayout(false);
            this.tsSingleMass.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        private System.Windows.Forms.ToolStrip tsMain;
        private System.Windows.Forms.ToolStripButton toolStripButton1;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator4;
        private System.Windows.Forms.ToolStripButton tsbGenerateForQS;
        private System.Windows.Forms.SplitContainer splitContainer1;
        private MassList massList1;
        private SimpleDataChart simpleDataChart1;
        #endregion

        private System.Windows.Forms.ToolStripButton tsbMainStrip_PrevElement;
        private System.Windows.Forms.ToolStripComboBox tstripMassListDropdown;
        private System.Windows.Forms.ToolStripButton tsbMainStrip_NextElement;
        private System.Windows.Forms.ToolStripButton tsbChartView_Mass;
        private System.Windows.Forms.ToolStripButton tsbChartView_Summary;
        private System.Windows.Forms.ToolStrip tsSingleMass;
        private System.Windows.Forms.ToolStripButton tsbMassCurve_Auto;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator6;
        private System.Windows.Forms.ToolStripButton tsbMassCurve_Linear;
        private System.Windows.Forms.ToolStripButton tsbMassCurve_Constant;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator5;
        private System.Windows.Forms.ToolStripButton tsbMassCurve_Separate;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator7;
        private System.Windows.Forms.ToolStripDropDownButton toolStripDropDownButton1;
        private System.Windows.Forms.ToolStripMenuItem poly2ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem poly3ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem poly4ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem poly5ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem poly6ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem poly7ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem poly8ToolStripMenuItem;
        private System.Windows.Forms.ToolStripButton tsbUpdateAll;
        private Helpers.EnhancedTabControl tabControl1;
        private System.Windows.Forms.TabPage tpTraceElementsMassList;
        private System.Windows.Forms.ToolStrip toolStrip2;
        private System.Windows.Forms.ToolStripLabel tslMassList_MassName;
        private System.Windows.Forms.ToolStripButton tslMassList_ShowAllMasses;
        private System.Windows.Forms.TabPage tpUPbRatioList;
        private System.Windows.Forms.ToolStrip toolStrip3;
        private System.Windows.Forms.ToolStripLabel tslUPbList_Ratio;
        private System.Windows.Forms.ToolStripButton toolStripButton4;
        private BrightIdeasSoftware.ObjectListView olvUPb_RatioList;
        private BrightIdeasSoftware.OLVColumn olvCol_Ratio;
        private BrightIdeasSoftware.OLVColumn olvColumn4;
        private BrightIdeasSoftware.OLVColumn olvColumn5;
        private BrightIdeasSoftware.OLVColumn olvColumn6;
        private BrightIdeasSoftware.OLVColumn olvColumn7;
        private BrightIdeasSoftware.OLVColumn olvColumn8;
        private BrightIdeasSoftware.OLVColumn olvColumn9;
        private System.Windows.Forms.TabPage tpQuantRatios;
        private BrightIdeasSoftware.ObjectListView olvQuantRatioList;
        private BrightIdeasSoftware.OLVColumn olvColumn3;
        private BrightIdeasSoftware.OLVColumn olvColumn10;
        private BrightIdeasSoftware.OLVColumn olvColumn11;
        private BrightIdeasSoftware.OLVColumn olvColumn12;
        private BrightIdeasSoftware.OLVColumn olvColumn13;
        private BrightIdeasSoftware.OLVColumn olvColumn14;
        private BrightIdeasSoftware.OLVColumn olvColumn15;
        private System.Windows.Forms.ToolStrip toolStrip4;
        private System.Windows.Forms.ToolStripLabel tslQuantRatioList_Ratio;
        private System.Windows.Forms.ToolStripButton toolStripButton5;
        private System.Windows.Forms.ToolStripButton toolStripButton6;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator9;
        private System.Windows.Forms.ToolStripComboBox tstripUPbRatiosDropdown;
        private System.Windows.Forms.ToolStripComboBox tstripQuantRatioListDropdown;
        private QuantSetupChooser quantSetupChooser1;
    }
}
