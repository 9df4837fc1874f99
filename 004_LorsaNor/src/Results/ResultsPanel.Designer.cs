namespace LorsaNor.Results
{
    partial class ResultsPanel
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
            if (disposing && (components != null))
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
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ResultsPanel));
            this.saveFileDialog_CSV = new System.Windows.Forms.SaveFileDialog();
            this.olvResultsTable = new BrightIdeasSoftware.FastObjectListView();
            this.olvCol_LogBookNum = ((BrightIdeasSoftware.OLVColumn)(new BrightIdeasSoftware.OLVColumn()));
            this.olvCol_AnalLogNum = ((BrightIdeasSoftware.OLVColumn)(new BrightIdeasSoftware.OLVColumn()));
            this.olvCol_SampleFilename = ((BrightIdeasSoftware.OLVColumn)(new BrightIdeasSoftware.OLVColumn()));
            this.olvCol_SampleName = ((BrightIdeasSoftware.OLVColumn)(new BrightIdeasSoftware.OLVColumn()));
            this.olvCol_AnalysisName = ((BrightIdeasSoftware.OLVColumn)(new BrightIdeasSoftware.OLVColumn()));
            this.olvCol_QS = ((BrightIdeasSoftware.OLVColumn)(new BrightIdeasSoftware.OLVColumn()));
            this.olvCol_Comment = ((BrightIdeasSoftware.OLVColumn)(new BrightIdeasSoftware.OLVColumn()));
            this.olvCol_SpotSize = ((BrightIdeasSoftware.OLVColumn)(new BrightIdeasSoftware.OLVColumn()));
            this.olvCol_IntStart = ((BrightIdeasSoftware.OLVColumn)(new BrightIdeasSoftware.OLVColumn()));
            this.olvCol_IntEnd = ((BrightIdeasSoftware.OLVColumn)(new BrightIdeasSoftware.OLVColumn()));
            this.olvCol_IntTime = ((BrightIdeasSoftware.OLVColumn)(new BrightIdeasSoftware.OLVColumn()));
            this.olvCol_ElTotal = ((BrightIdeasSoftware.OLVColumn)(new BrightIdeasSoftware.OLVColumn()));
            this.olvCol_CompTotal = ((BrightIdeasSoftware.OLVColumn)(new BrightIdeasSoftware.OLVColumn()));
            this.statCellDropDown = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.inspectStatisticsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.inspectCalculationToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStrip1 = new System.Windows.Forms.ToolStrip();
            this.toolStripDropDownButton2 = new System.Windows.Forms.ToolStripDropDownButton();
            this.fontLargerToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.fontSmallerToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.resetFontToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.fitColumnsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator4 = new System.Windows.Forms.ToolStripSeparator();
            this.resetAllDisplayOptionsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripLabel2 = new System.Windows.Forms.ToolStripLabel();
            this.tscbDisplayUnits = new System.Windows.Forms.ToolStripComboBox();
            this.btnDecreasePrecision = new System.Windows.Forms.ToolStripButton();
            this.btnIncreasePrecision = new System.Windows.Forms.ToolStripButton();
            this.btnErrors = new System.Windows.Forms.ToolStripButton();
            this.tsbReportedErrorMultiplier = new System.Windows.Forms.ToolStripComboBox();
            this.toolStripLabel4 = new System.Windows.Forms.ToolStripLabel();
            this.tscbDisplayUncertainty = new System.Windows.Forms.ToolStripComboBox();
            this.toolStripLabel1 = new System.Windows.Forms.ToolStripLabel();
            this.tscbDisplayResults = new System.Windows.Forms.ToolStripComboBox();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.btnSaveResults = new System.Windows.Forms.ToolStripButton();
            this.toolStripDropDownButton1 = new System.Windows.Forms.ToolStripDropDownButton();
            this.saveAsCSVToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.saveAsExcelToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.btnToggle_ShowAges = new System.Windows.Forms.ToolStripButton();
            this.btnToggle_ShowRatios = new System.Windows.Forms.ToolStripButton();
            this.btnToggle_ShowElements = new System.Windows.Forms.ToolStripButton();
            this.toolStripButton1 = new System.Windows.Forms.ToolStripButton();
            this.saveFileDialog_XLSX = new System.Windows.Forms.SaveFileDialog();
            this.quantSetupChooser1 = new LorsaNor.QuantSetupChooser();
            ((System.ComponentModel.ISupportInitialize)(this.olvResultsTable)).BeginInit();
            this.statCellDropDown.SuspendLayout();
            this.toolStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // saveFileDialog_CSV
            // 
            this.saveFileDialog_CSV.DefaultExt = "csv";
            this.saveFileDialog_CSV.Filter = "CSV Files|*.csv;";
            this.saveFileDialog_CSV.RestoreDirectory = true;
            this.saveFileDialog_CSV.SupportMultiDottedExtensions = true;
            this.saveFileDialog_CSV.Title = "Save Results as CSV File...";
            // 
            // olvResultsTable
            // 
            this.olvResultsTable.AllColumns.Add(this.olvCol_LogBookNum);
            this.olvResultsTable.AllColumns.Add(this.olvCol_AnalLogNum);
            this.olvResultsTable.AllColumns.Add(this.olvCol_SampleFilename);
            this.olvResultsTable.AllColumns.Add(this.olvCol_SampleName);
            this.olvResultsTable.AllColumns.Add(this.olvCol_AnalysisName);
            this.olvResultsTable.AllColumns.Add(this.olvCol_QS);
            this.olvResultsTable.AllColumns.Add(this.olvCol_Comment);
            this.olvResultsTable.AllColumns.Add(this.olvCol_SpotSize);
            this.olvResultsTable.AllColumns.Add(this.olvCol_IntStart);
            this.olvResultsTable.AllColumns.Add(this.olvCol_IntEnd);
            this.olvResultsTable.AllColumns.Add(this.olvCol_IntTime);
            this.olvResultsTable.AllColumns.Add(this.olvCol_ElTotal);
            this.olvResultsTable.AllColumns.Add(this.olvCol_CompTotal);
            this.olvResultsTable.AlternateRowBackColor = System.Drawing.Color.White;
            this.olvResultsTable.CellEditActivation = BrightIdeasSoftware.ObjectListView.CellEditActivateMode.DoubleClick;
            this.olvResultsTable.CellEditUseWholeCell = false;
            this.olvResultsTable.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.olvCol_LogBookNum,
            this.olvCol_AnalLogNum,
            this.olvCol_AnalysisName,
            this.olvCol_Comment,
            this.olvCol_SpotSize,
            this.olvCol_IntStart,
            this.olvCol_IntEnd,
            this.olvCol_IntTime,
            this.olvCol_ElTotal,
            this.olvCol_CompTotal});
            this.olvResultsTable.ContextMenuStrip = this.statCellDropDown;
            this.olvResultsTable.Cursor = System.Windows.Forms.Cursors.Default;
            this.olvResultsTable.Dock = System.Windows.Forms.DockStyle.Fill;
            this.olvResultsTable.EmptyListMsg = "No Results...";
            this.olvResultsTable.EmptyListMsgFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.olvResultsTable.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.olvResultsTable.FullRowSelect = true;
            this.olvResultsTable.GridLines = true;
            this.olvResultsTable.HasCollapsibleGroups = false;
            this.olvResultsTable.HideSelection = false;
            this.olvResultsTable.IncludeColumnHeadersInCopy = true;
            this.olvResultsTable.Location = new System.Drawing.Point(0, 92);
            this.olvResultsTable.Name = "olvResultsTable";
            this.olvResultsTable.ShowGroups = false;
            this.olvResultsTable.ShowImagesOnSubItems = true;
            this.olvResultsTable.Size = new System.Drawing.Size(2400, 633);
            this.olvResultsTable.SortGroupItemsByPrimaryColumn = false;
            this.olvResultsTable.TabIndex = 8;
            this.olvResultsTable.UseAlternatingBackColors = true;
            this.olvResultsTable.UseCompatibleStateImageBehavior = false;
            this.olvResultsTable.UseTranslucentSelection = true;
            this.olvResultsTable.View = System.Windows.Forms.View.Details;
            this.olvResultsTable.VirtualMode = true;
            this.olvResultsTable.AfterSorting += new System.EventHandler<BrightIdeasSoftware.AfterSortingEventArgs>(this.olvResultsTable_AfterSorting);
            this.olvResultsTable.BeforeSorting += new System.EventHandler<BrightIdeasSoftware.BeforeSortingEventArgs>(this.olvResultsTable_BeforeSorting);
            this.olvResultsTable.CellRightClick += new System.EventHandler<BrightIdeasSoftware.CellRightClickEventArgs>(this.olvResultsTable_CellRightClick);
            this.olvResultsTable.ColumnClick += new System.Windows.Forms.ColumnClickEventHandler(this.olvResultsTable_ColumnClick);
            // 
            // olvCol_LogBookNum
            // 
            this.olvCol_LogBookNum.Text = "LB#";
            // 
            // olvCol_AnalLogNum
            // 
            this.olvCol_AnalLogNum.Text = "AL#";
            // 
            // olvCol_SampleFilename
            // 
            this.olvCol_SampleFilename.AspectName = "TheLogBookEntry.SourceFilename";
            this.olvCol_SampleFilename.DisplayIndex = 2;
            this.olvCol_SampleFilename.IsEditable = false;
            this.olvCol_SampleFilename.IsVisible = false;
            this.olvCol_SampleFilename.Text = "Source Filename";
            this.olvCol_SampleFilename.Width = 100;
            // 
            // olvCol_SampleName
            // 
            this.olvCol_SampleName.AspectName = "TheLogBookEntry.SampleName";
            this.olvCol_SampleName.DisplayIndex = 3;
            this.olvCol_SampleName.IsEditable = false;
            this.olvCol_SampleName.IsVisible = false;
            this.olvCol_SampleName.MinimumWidth = 50;
            this.olvCol_SampleName.Text = "Sample";
            this.olvCol_SampleName.Width = 100;
            // 
            // olvCol_AnalysisName
            // 
            this.olvCol_AnalysisName.AspectName = "TheAnalysisObject.Name";
            this.olvCol_AnalysisName.IsEditable = false;
            this.olvCol_AnalysisName.MinimumWidth = 50;
            this.olvCol_AnalysisName.Text = "Analysis";
            this.olvCol_AnalysisName.Width = 100;
            // 
            // olvCol_QS
            // 
            this.olvCol_QS.AspectName = "TheQuantificationSetup.UniqueName";
            this.olvCol_QS.DisplayIndex = 5;
            this.olvCol_QS.IsEditable = false;
            this.olvCol_QS.IsVisible = false;
            this.olvCol_QS.Text = "Quant Setup";
            this.olvCol_QS.Width = 100;
            // 
            // olvCol_Comment
            // 
            this.olvCol_Comment.AspectName = "TheAnalysisObject.AnalysisComment";
            this.olvCol_Comment.IsEditable = false;
            this.olvCol_Comment.Text = "Comment";
            this.olvCol_Comment.Width = 100;
            // 
            // olvCol_SpotSize
            // 
            this.olvCol_SpotSize.AspectName = "TheLogBookEntry.LaserParameters.SpotSize";
            this.olvCol_SpotSize.Text = "Spot Size (µm)";
            this.olvCol_SpotSize.Width = 100;
            // 
            // olvCol_IntStart
            // 
            this.olvCol_IntStart.AspectName = "";
            this.olvCol_IntStart.Text = "Start (s)";
            // 
            // olvCol_IntEnd
            // 
            this.olvCol_IntEnd.AspectName = "";
            this.olvCol_IntEnd.Text = "End (s)";
            // 
            // olvCol_IntTime
            // 
            this.olvCol_IntTime.AspectName = "TheAnalysisObject.GetTotalIntegrationTime";
            this.olvCol_IntTime.Text = "Time (s)";
            this.olvCol_IntTime.Width = 76;
            // 
            // olvCol_ElTotal
            // 
            this.olvCol_ElTotal.AspectName = "";
            this.olvCol_ElTotal.IsEditable = false;
            this.olvCol_ElTotal.Text = "Element Total";
            this.olvCol_ElTotal.Width = 100;
            // 
            // olvCol_CompTotal
            // 
            this.olvCol_CompTotal.AspectName = "";
            this.olvCol_CompTotal.IsEditable = false;
            this.olvCol_CompTotal.Text = "Compound Total";
            this.olvCol_CompTotal.Width = 100;
            // 
            // statCellDropDown
            // 
            this.statCellDropDown.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.inspectStatisticsToolStripMenuItem,
            this.inspectCalculationToolStripMenuItem});
            this.statCellDropDown.Name = "contextMenuStrip1";
            this.statCellDropDown.Size = new System.Drawing.Size(192, 80);
            // 
            // inspectStatisticsToolStripMenuItem
            // 
            this.inspectStatisticsToolStripMenuItem.Image = global::LorsaNor.LorsaNor_Icons_v1.Statistics_32;
            this.inspectStatisticsToolStripMenuItem.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.inspectStatisticsToolStripMenuItem.Name = "inspectStatisticsToolStripMenuItem";
            this.inspectStatisticsToolStripMenuItem.Size = new System.Drawing.Size(191, 38);
            this.inspectStatisticsToolStripMenuItem.Text = "Inspect Statistics";
            this.inspectStatisticsToolStripMenuItem.Click += new System.EventHandler(this.inspectStatisticsToolStripMenuItem_Click);
            // 
            // inspectCalculationToolStripMenuItem
            // 
            this.inspectCalculationToolStripMenuItem.Image = global::LorsaNor.LorsaNor_Icons_v1.Statistics_32;
            this.inspectCalculationToolStripMenuItem.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.inspectCalculationToolStripMenuItem.Name = "inspectCalculationToolStripMenuItem";
            this.inspectCalculationToolStripMenuItem.Size = new System.Drawing.Size(191, 38);
            this.inspectCalculationToolStripMenuItem.Text = "Inspect Calculation";
            this.inspectCalculationToolStripMenuItem.Click += new System.EventHandler(this.inspectCalculationToolStripMenuItem_Click);
            // 
            // toolStrip1
            // 
            this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripDropDownButton2,
            this.toolStripLabel2,
            this.tscbDisplayUnits,
            this.btnDecreasePrecision,
            this.btnIncreasePrecision,
            this.btnErrors,
            this.tsbReportedErrorMultiplier,
            this.toolStripLabel4,
            this.tscbDisplayUncertainty,
            this.toolStripLabel1,
            this.tscbDisplayResults,
            this.toolStripSeparator1,
            this.btnSaveResults,
            this.toolStripDropDownButton1,
            this.btnToggle_ShowAges,
            this.btnToggle_ShowRatios,
            this.btnToggle_ShowElements,
            this.toolStripButton1});
            this.toolStrip1.Location = new System.Drawing.Point(0, 53);
            this.toolStrip1.Name = "toolStrip1";
            this.toolStrip1.Size = new System.Drawing.Size(2400, 39);
            this.toolStrip1.TabIndex = 7;
            this.toolStrip1.Text = "toolStrip1";
            // 
            // toolStripDropDownButton2
            // 
            this.toolStripDropDownButton2.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripDropDownButton2.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.fontLargerToolStripMenuItem,
            this.fontSmallerToolStripMenuItem,
            this.resetFontToolStripMenuItem,
            this.toolStripSeparator2,
            this.fitColumnsToolStripMenuItem,
            this.toolStripSeparator4,
            this.resetAllDisplayOptionsToolStripMenuItem});
            this.toolStripDropDownButton2.Image = global::LorsaNor.LorsaNor_Icons_v1.View_32;
            this.toolStripDropDownButton2.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.toolStripDropDownButton2.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripDropDownButton2.Name = "toolStripDropDownButton2";
            this.toolStripDropDownButton2.Size = new System.Drawing.Size(45, 36);
            this.toolStripDropDownButton2.Text = "View";
            // 
            // fontLargerToolStripMenuItem
            // 
            this.fontLargerToolStripMenuItem.Image = global::LorsaNor.LorsaNor_Icons_v1.FontLarger_32;
            this.fontLargerToolStripMenuItem.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.fontLargerToolStripMenuItem.Name = "fontLargerToolStripMenuItem";
            this.fontLargerToolStripMenuItem.Size = new System.Drawing.Size(221, 38);
            this.fontLargerToolStripMenuItem.Text = "Font Larger";
            this.fontLargerToolStripMenuItem.Click += new System.EventHandler(this.fontLarger_Click);
            // 
            // fontSmallerToolStripMenuItem
            // 
            this.fontSmallerToolStripMenuItem.Image = global::LorsaNor.LorsaNor_Icons_v1.FontSmaller_32;
            this.fontSmallerToolStripMenuItem.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.fontSmallerToolStripMenuItem.Name = "fontSmallerToolStripMenuItem";
            this.fontSmallerToolStripMenuItem.Size = new System.Drawing.Size(221, 38);
            this.fontSmallerToolStripMenuItem.Text = "Font Smaller";
            this.fontSmallerToolStripMenuItem.Click += new System.EventHandler(this.fontSmaller_Click);
            // 
            // resetFontToolStripMenuItem
            // 
            this.resetFontToolStripMenuItem.Name = "resetFontToolStripMenuItem";
            this.resetFontToolStripMenuItem.Size = new System.Drawing.Size(221, 38);
            this.resetFontToolStripMenuItem.Text = "Reset Font";
            this.resetFontToolStripMenuItem.Click += new System.EventHandler(this.fontReset_Click);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(218, 6);
            // 
            // fitColumnsToolStripMenuItem
            // 
            this.fitColumnsToolStripMenuItem.Image = global::LorsaNor.LorsaNor_Icons_v1.AutoSizeColumns_32;
            this.fitColumnsToolStripMenuItem.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.fitColumnsToolStripMenuItem.Name = "fitColumnsToolStripMenuItem";
            this.fitColumnsToolStripMenuItem.Size = new System.Drawing.Size(221, 38);
            this.fitColumnsToolStripMenuItem.Text = "Fit Columns";
            this.fitColumnsToolStripMenuItem.Click += new System.EventHandler(this.btnFitCols_Click);
            // 
            // toolStripSeparator4
            // 
            this.toolStripSeparator4.Name = "toolStripSeparator4";
            this.toolStripSeparator4.Size = new System.Drawing.Size(218, 6);
            // 
            // resetAllDisplayOptionsToolStripMenuItem
            // 
            this.resetAllDisplayOptionsToolStripMenuItem.Name = "resetAllDisplayOptionsToolStripMenuItem";
            this.resetAllDisplayOptionsToolStripMenuItem.Size = new System.Drawing.Size(221, 38);
            this.resetAllDisplayOptionsToolStripMenuItem.Text = "Reset All Display Options";
            this.resetAllDisplayOptionsToolStripMenuItem.Click += new System.EventHandler(this.resetDisplayOptions);
            // 
            // toolStripLabel2
            // 
            this.toolStripLabel2.Name = "toolStripLabel2";
            this.toolStripLabel2.Size = new System.Drawing.Size(37, 36);
            this.toolStripLabel2.Text = "Units:";
            // 
            // tscbDisplayUnits
            // 
            this.tscbDisplayUnits.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.tscbDisplayUnits.Name = "tscbDisplayUnits";
            this.tscbDisplayUnits.Size = new System.Drawing.Size(190, 39);
            // 
            // btnDecreasePrecision
            // 
            this.btnDecreasePrecision.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.btnDecreasePrecision.Image = global::LorsaNor.LorsaNor_Icons_v1.DecimalsDecrease_32;
            this.btnDecreasePrecision.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.btnDecreasePrecision.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnDecreasePrecision.Name = "btnDecreasePrecision";
            this.btnDecreasePrecision.Size = new System.Drawing.Size(36, 36);
            this.btnDecreasePrecision.Text = "Reduce Precision";
            this.btnDecreasePrecision.Click += new System.EventHandler(this.btnDecreasePrecision_Click);
            // 
            // btnIncreasePrecision
            // 
            this.btnIncreasePrecision.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.btnIncreasePrecision.Image = global::LorsaNor.LorsaNor_Icons_v1.DecimalsIncrease_32;
            this.btnIncreasePrecision.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.btnIncreasePrecision.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnIncreasePrecision.Name = "btnIncreasePrecision";
            this.btnIncreasePrecision.Size = new System.Drawing.Size(36, 36);
            this.btnIncreasePrecision.Text = "Increase Precision";
            this.btnIncreasePrecision.Click += new System.EventHandler(this.btnIncreasePrecision_Click);
            // 
            // btnErrors
            // 
            this.btnErrors.Image = global::LorsaNor.LorsaNor_Icons_v1.CheckTrue_32;
            this.btnErrors.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.btnErrors.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnErrors.Name = "btnErrors";
            this.btnErrors.Size = new System.Drawing.Size(73, 36);
            this.btnErrors.Text = "Errors";
            this.btnErrors.Click += new System.EventHandler(this.btnErrors_Click);
            // 
            // tsbReportedErrorMultiplier
            // 
            this.tsbReportedErrorMultiplier.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.tsbReportedErrorMultiplier.DropDownWidth = 75;
            this.tsbReportedErrorMultiplier.Items.AddRange(new object[] {
            "1 x Unc.",
            "2 x Unc.",
            "3 x Unc.",
            "4 x Unc.",
            "5 x Unc."});
            this.tsbReportedErrorMultiplier.Name = "tsbReportedErrorMultiplier";
            this.tsbReportedErrorMultiplier.Size = new System.Drawing.Size(75, 39);
            // 
            // toolStripLabel4
            // 
            this.toolStripLabel4.Name = "toolStripLabel4";
            this.toolStripLabel4.Size = new System.Drawing.Size(39, 36);
            this.toolStripLabel4.Text = "Show:";
            // 
            // tscbDisplayUncertainty
            // 
            this.tscbDisplayUncertainty.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.tscbDisplayUncertainty.Name = "tscbDisplayUncertainty";
            this.tscbDisplayUncertainty.Size = new System.Drawing.Size(400, 39);
            // 
            // toolStripLabel1
            // 
            this.toolStripLabel1.Name = "toolStripLabel1";
            this.toolStripLabel1.Size = new System.Drawing.Size(48, 36);
            this.toolStripLabel1.Text = "Display:";
            // 
            // tscbDisplayResults
            // 
            this.tscbDisplayResults.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.tscbDisplayResults.Name = "tscbDisplayResults";
            this.tscbDisplayResults.Size = new System.Drawing.Size(300, 39);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(6, 39);
            // 
            // btnSaveResults
            // 
            this.btnSaveResults.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.btnSaveResults.Image = global::LorsaNor.LorsaNor_Icons_v1.FileSave_32;
            this.btnSaveResults.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.btnSaveResults.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnSaveResults.Name = "btnSaveResults";
            this.btnSaveResults.Size = new System.Drawing.Size(36, 36);
            this.btnSaveResults.Text = "Save Results to File";
            this.btnSaveResults.ToolTipText = "Save results to file";
            this.btnSaveResults.Click += new System.EventHandler(this.btnSaveResults_Click);
            // 
            // toolStripDropDownButton1
            // 
            this.toolStripDropDownButton1.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.saveAsCSVToolStripMenuItem,
            this.saveAsExcelToolStripMenuItem});
            this.toolStripDropDownButton1.Image = global::LorsaNor.LorsaNor_Icons_v1.FileSaveAs_32;
            this.toolStripDropDownButton1.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.toolStripDropDownButton1.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripDropDownButton1.Name = "toolStripDropDownButton1";
            this.toolStripDropDownButton1.Size = new System.Drawing.Size(156, 36);
            this.toolStripDropDownButton1.Text = "Save Combined File";
            // 
            // saveAsCSVToolStripMenuItem
            // 
            this.saveAsCSVToolStripMenuItem.Image = global::LorsaNor.LorsaNor_Icons_v1.FileTypeCSV_32;
            this.saveAsCSVToolStripMenuItem.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.saveAsCSVToolStripMenuItem.Name = "saveAsCSVToolStripMenuItem";
            this.saveAsCSVToolStripMenuItem.Size = new System.Drawing.Size(195, 38);
            this.saveAsCSVToolStripMenuItem.Text = "Save as CSV...";
            this.saveAsCSVToolStripMenuItem.Click += new System.EventHandler(this.tsbSaveCombined_CSV_Click);
            // 
            // saveAsExcelToolStripMenuItem
            // 
            this.saveAsExcelToolStripMenuItem.Image = global::LorsaNor.LorsaNor_Icons_v1.FileTypeXLSX_32;
            this.saveAsExcelToolStripMenuItem.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.saveAsExcelToolStripMenuItem.Name = "saveAsExcelToolStripMenuItem";
            this.saveAsExcelToolStripMenuItem.Size = new System.Drawing.Size(195, 38);
            this.saveAsExcelToolStripMenuItem.Text = "Save as Excel XLSX...";
            this.saveAsExcelToolStripMenuItem.Click += new System.EventHandler(this.tsbSaveCombined_XLS_Click);
            // 
            // btnToggle_ShowAges
            // 
            this.btnToggle_ShowAges.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.btnToggle_ShowAges.Image = global::LorsaNor.LorsaNor_Icons_v1.CheckTrue_32;
            this.btnToggle_ShowAges.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.btnToggle_ShowAges.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnToggle_ShowAges.Name = "btnToggle_ShowAges";
            this.btnToggle_ShowAges.Size = new System.Drawing.Size(69, 36);
            this.btnToggle_ShowAges.Text = "Ages";
            this.btnToggle_ShowAges.ToolTipText = "Toggle Age Columns";
            this.btnToggle_ShowAges.Click += new System.EventHandler(this.btnToggle_ShowAges_Click);
            // 
            // btnToggle_ShowRatios
            // 
            this.btnToggle_ShowRatios.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.btnToggle_ShowRatios.Image = global::LorsaNor.LorsaNor_Icons_v1.CheckTrue_32;
            this.btnToggle_ShowRatios.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.btnToggle_ShowRatios.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnToggle_ShowRatios.Name = "btnToggle_ShowRatios";
            this.btnToggle_ShowRatios.Size = new System.Drawing.Size(75, 36);
            this.btnToggle_ShowRatios.Text = "Ratios";
            this.btnToggle_ShowRatios.ToolTipText = "Ratios";
            this.btnToggle_ShowRatios.Click += new System.EventHandler(this.btnToggle_ShowRatios_Click);
            // 
            // btnToggle_ShowElements
            // 
            this.btnToggle_ShowElements.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.btnToggle_ShowElements.Image = global::LorsaNor.LorsaNor_Icons_v1.CheckTrue_32;
            this.btnToggle_ShowElements.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.btnToggle_ShowElements.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnToggle_ShowElements.Name = "btnToggle_ShowElements";
            this.btnToggle_ShowElements.Size = new System.Drawing.Size(91, 36);
            this.btnToggle_ShowElements.Text = "Elements";
            this.btnToggle_ShowElements.ToolTipText = "Toggle Trace Element Columns";
            this.btnToggle_ShowElements.Click += new System.EventHandler(this.btnToggle_ShowElements_Click);
            // 
            // toolStripButton1
            // 
            this.toolStripButton1.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.toolStripButton1.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.toolStripButton1.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButton1.Image")));
            this.toolStripButton1.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButton1.Name = "toolStripButton1";
            this.toolStripButton1.Size = new System.Drawing.Size(59, 36);
            this.toolStripButton1.Text = "Unc. Exp.";
            this.toolStripButton1.Click += new System.EventHandler(this.toolStripButton1_Click);
            // 
            // saveFileDialog_XLSX
            // 
            this.saveFileDialog_XLSX.DefaultExt = "xlsx";
            this.saveFileDialog_XLSX.Filter = "XLSX Files|*.xlsx;";
            this.saveFileDialog_XLSX.RestoreDirectory = true;
            this.saveFileDialog_XLSX.SupportMultiDottedExtensions = true;
            this.saveFileDialog_XLSX.Title = "Save Results as Excel XLSX File...";
            // 
            // quantSetupChooser1
            // 
            this.quantSetupChooser1.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.quantSetupChooser1.Dock = System.Windows.Forms.DockStyle.Top;
            this.quantSetupChooser1.Location = new System.Drawing.Point(0, 0);
            this.quantSetupChooser1.Name = "quantSetupChooser1";
            this.quantSetupChooser1.Size = new System.Drawing.Size(2400, 53);
            this.quantSetupChooser1.TabIndex = 9;
            // 
            // ResultsPanel
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.olvResultsTable);
            this.Controls.Add(this.toolStrip1);
            this.Controls.Add(this.quantSetupChooser1);
            this.Name = "ResultsPanel";
            this.Size = new System.Drawing.Size(2400, 725);
            ((System.ComponentModel.ISupportInitialize)(this.olvResultsTable)).EndInit();
            this.statCellDropDown.ResumeLayout(false);
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.SaveFileDialog saveFileDialog_CSV;
        private BrightIdeasSoftware.FastObjectListView olvResultsTable;
        private BrightIdeasSoftware.OLVColumn olvCol_SampleName;
        private BrightIdeasSoftware.OLVColumn olvCol_AnalysisName;
        private System.Windows.Forms.ToolStrip toolStrip1;
        private System.Windows.Forms.ToolStripButton btnDecreasePrecision;
        private System.Windows.Forms.ToolStripButton btnIncreasePrecision;
        private System.Windows.Forms.ToolStripButton btnErrors;
        private System.Windows.Forms.ToolStripButton btnSaveResults;
        private BrightIdeasSoftware.OLVColumn olvCol_QS;
        private System.Windows.Forms.ContextMenuStrip statCellDropDown;
        private System.Windows.Forms.ToolStripMenuItem inspectStatisticsToolStripMenuItem;
        private System.Windows.Forms.ToolStripLabel toolStripLabel1;
        private System.Windows.Forms.ToolStripComboBox tscbDisplayResults;
        private System.Windows.Forms.ToolStripDropDownButton toolStripDropDownButton1;
        private System.Windows.Forms.ToolStripMenuItem saveAsCSVToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem saveAsExcelToolStripMenuItem;
        private System.Windows.Forms.SaveFileDialog saveFileDialog_XLSX;
        private System.Windows.Forms.ToolStripLabel toolStripLabel2;
        private System.Windows.Forms.ToolStripComboBox tscbDisplayUnits;
        private BrightIdeasSoftware.OLVColumn olvCol_SampleFilename;
        private System.Windows.Forms.ToolStripLabel toolStripLabel4;
        private System.Windows.Forms.ToolStripComboBox tscbDisplayUncertainty;
        private System.Windows.Forms.ToolStripMenuItem inspectCalculationToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private BrightIdeasSoftware.OLVColumn olvCol_SpotSize;
        private BrightIdeasSoftware.OLVColumn olvCol_ElTotal;
        private BrightIdeasSoftware.OLVColumn olvCol_CompTotal;
        private BrightIdeasSoftware.OLVColumn olvCol_Comment;
        private BrightIdeasSoftware.OLVColumn olvCol_IntStart;
        private BrightIdeasSoftware.OLVColumn olvCol_IntEnd;
        private BrightIdeasSoftware.OLVColumn olvCol_IntTime;
        private QuantSetupChooser quantSetupChooser1;
        private System.Windows.Forms.ToolStripComboBox tsbReportedErrorMultiplier;
        private System.Windows.Forms.ToolStripButton btnToggle_ShowAges;
        private System.Windows.Forms.ToolStripButton btnToggle_ShowRatios;
        private System.Windows.Forms.ToolStripButton btnToggle_ShowElements;
        private System.Windows.Forms.ToolStripButton toolStripButton1;
        private BrightIdeasSoftware.OLVColumn olvCol_LogBookNum;
        private BrightIdeasSoftware.OLVColumn olvCol_AnalLogNum;
        private System.Windows.Forms.ToolStripDropDownButton toolStripDropDownButton2;
        private System.Windows.Forms.ToolStripMenuItem fontLargerToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem fontSmallerToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem resetFontToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        private System.Windows.Forms.ToolStripMenuItem resetAllDisplayOptionsToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem fitColumnsToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator4;
    }
}
