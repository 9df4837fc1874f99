using LorsaNor.Helpers;
using System.Windows.Forms;

namespace LorsaNor.QuantSetups
{
    public partial class QSconfigurator
    {   
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.cmsTraces_CalStds = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.showAllStandardsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.setAllToThisToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.fillDownToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.cmsTraces_ElStoich = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.toolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem2 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator8 = new System.Windows.Forms.ToolStripSeparator();
            this.loadDefaultsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.clearToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator4 = new System.Windows.Forms.ToolStripSeparator();
            this.oxidesToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.sulfidesToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.bisulfidesToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.carbonatesToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.orthosilicatesToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.cmsTraces_SecStds = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.showAllStandardsToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripMenuItem3 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem4 = new System.Windows.Forms.ToolStripMenuItem();
            this.cmsTraces_DownHole = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.toolStripMenuItem5 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem6 = new System.Windows.Forms.ToolStripMenuItem();
            this.cmsRatios_CalStds = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.toolStripMenuItem7 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator6 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripMenuItem8 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem9 = new System.Windows.Forms.ToolStripMenuItem();
            this.cmsRatios_SecStds = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.toolStripMenuItem10 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator7 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripMenuItem11 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem12 = new System.Windows.Forms.ToolStripMenuItem();
            this.cmsRatios_DownHole = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.toolStripMenuItem13 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem14 = new System.Windows.Forms.ToolStripMenuItem();
            this.miniToolStrip = new System.Windows.Forms.ToolStrip();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.tcQSMain = new LorsaNor.Helpers.EnhancedTabControl();
            this.tpGeneral = new System.Windows.Forms.TabPage();
            this.optionsPanel1 = new OptionsPanel();
            this.gbQSGeneral = new System.Windows.Forms.GroupBox();
            this.cbGen_EnableRatioQuant = new System.Windows.Forms.CheckBox();
            this.cbGen_EnableUPb = new System.Windows.Forms.CheckBox();
            this.cbGen_EnableTraceElement = new System.Windows.Forms.CheckBox();
            this.label3 = new System.Windows.Forms.Label();
            this.tbNotes = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.tbMineralName = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.tbUniqueName = new System.Windows.Forms.TextBox();
            this.tpTraces = new System.Windows.Forms.TabPage();
            this.tcTraceQuant = new LorsaNor.Helpers.EnhancedTabControl();
            this.tpIntStds = new System.Windows.Forms.TabPage();
            this.gbTraces_GroupCal_GroupBox = new System.Windows.Forms.GroupBox();
            this.cbTraces_CalGroup_RepRate = new System.Windows.Forms.CheckBox();
            this.cbTraces_CalGroup_ScanRate = new System.Windows.Forms.CheckBox();
            this.cbTraces_CalGroup_Fluence = new System.Windows.Forms.CheckBox();
            this.cbTraces_CalGroup_SpotSize = new System.Windows.Forms.CheckBox();
            this.cbTraces_CalGroup_Type = new System.Windows.Forms.CheckBox();
            this.olvQSTable_CalStds = new BrightIdeasSoftware.ObjectListView();
            this.olvCol_QS_Mass = new BrightIdeasSoftware.OLVColumn();
            this.olvCol_QS_IS_Mass = new BrightIdeasSoftware.OLVColumn();
            this.olvCol_QS_ExcludeFromTotal = new BrightIdeasSoftware.OLVColumn();
            this.olvCol_QS_MatrixFactor = new BrightIdeasSoftware.OLVColumn();
            this.olvCol_QS_Comment = new BrightIdeasSoftware.OLVColumn();
            this.tpStoich = new System.Windows.Forms.TabPage();
            this.olvQSTable_ElStoich = new BrightIdeasSoftware.ObjectListView();
            this.olvCol_Stoich_Mass = new BrightIdeasSoftware.OLVColumn();
            this.olvCol_Stoich_Compound = new BrightIdeasSoftware.OLVColumn();
            this.olvCol_Stoich_Ratio = new BrightIdeasSoftware.OLVColumn();
            this.olvCol_Stoich_Formula = new BrightIdeasSoftware.OLVColumn();
            this.olvCol_Stoich_Comment = new BrightIdeasSoftware.OLVColumn();
            this.tpSecStds = new System.Windows.Forms.TabPage();
            this.gbTraces_SecStdGroup_GroupBox = new System.Windows.Forms.GroupBox();
            this.cbTraces_SSGroup_RepRate = new System.Windows.Forms.CheckBox();
            this.cbTraces_SSGroup_ScanRate = new System.Windows.Forms.CheckBox();
            this.cbTraces_SSGroup_Fluence = new System.Windows.Forms.CheckBox();
            this.cbTraces_SSGroup_SpotSize = new System.Windows.Forms.CheckBox();
            this.cbTraces_SSGroup_Type = new System.Windows.Forms.CheckBox();
            this.olvQSTable_SecStds = new BrightIdeasSoftware.ObjectListView();
            this.olvCol_SecStds_Mass = new BrightIdeasSoftware.OLVColumn();
            this.olvCol_SecStds_Comment = new BrightIdeasSoftware.OLVColumn();
            this.tpDownHole = new System.Windows.Forms.TabPage();
            this.groupBox5 = new System.Windows.Forms.GroupBox();
            this.cbTraces_DHGroup_RepRate = new System.Windows.Forms.CheckBox();
            this.cbTraces_DHGroup_ScanRate = new System.Windows.Forms.CheckBox();
            this.cbTraces_DHGroup_Fluence = new System.Windows.Forms.CheckBox();
            this.cbTraces_DHGroup_SpotSize = new System.Windows.Forms.CheckBox();
            this.cbTraces_DHGroup_Type = new System.Windows.Forms.CheckBox();
            this.olvDownHole = new BrightIdeasSoftware.ObjectListView();
            this.olvCol_DownHole_Mass = new BrightIdeasSoftware.OLVColumn();
            this.olvCol_DownHole_Model = new BrightIdeasSoftware.OLVColumn();
            this.olvCol_DownHole_Comment = new BrightIdeasSoftware.OLVColumn();
            this.tpElementMapping = new System.Windows.Forms.TabPage();
            this.olvElementMapping = new BrightIdeasSoftware.ObjectListView();
            this.olvCol_ElMap_Element = new BrightIdeasSoftware.OLVColumn();
            this.olvCol_ElMap_Operation = new BrightIdeasSoftware.OLVColumn();
            this.olvCol_ElMap_Masses = new BrightIdeasSoftware.OLVColumn();
            this.olvCol_ElMap_Comment = new BrightIdeasSoftware.OLVColumn();
            this.gbTraceQuantOptions = new System.Windows.Forms.GroupBox();
            this.textBox1 = new System.Windows.Forms.TextBox();
            this.cbTraces_DownHole = new System.Windows.Forms.CheckBox();
            this.cbTraces_SecStds = new System.Windows.Forms.CheckBox();
            this.label4 = new System.Windows.Forms.Label();
            this.comboBox1 = new System.Windows.Forms.ComboBox();
            this.Lbl_Quant_Type = new System.Windows.Forms.Label();
            this.tpUPb = new System.Windows.Forms.TabPage();
            this.olvUPb_Standards = new BrightIdeasSoftware.ObjectListView();
            this.olvCol_UPb_Name = new BrightIdeasSoftware.OLVColumn();
            this.olvCol_UPb_Enabled = new BrightIdeasSoftware.OLVColumn();
            this.olvCol_UPb_Ratio = new BrightIdeasSoftware.OLVColumn();
            this.olvCol_UPb_MeasuredRatio = new BrightIdeasSoftware.OLVColumn();
            this.olvCol_UPb_SRMName = new BrightIdeasSoftware.OLVColumn();
            this.olvCol_UPb_DownHole = new BrightIdeasSoftware.OLVColumn();
            this.olvCol_UPb_ExcessUncertainty = new BrightIdeasSoftware.OLVColumn();
            this.olvCol_UPb_Description = new BrightIdeasSoftware.OLVColumn();
            this.gbUPbOptions = new System.Windows.Forms.GroupBox();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.cbUPb_DownHole_SpotSize = new System.Windows.Forms.CheckBox();
            this.cbUPb_DownHole_ScanRate = new System.Windows.Forms.CheckBox();
            this.cbUPb_DownHole_Type = new System.Windows.Forms.CheckBox();
            this.cbUPb_DownHole_Fluence = new System.Windows.Forms.CheckBox();
            this.cbUPb_DownHole_RepRate = new System.Windows.Forms.CheckBox();
            this.gbCPb = new System.Windows.Forms.GroupBox();
            this.tbCPbCustomAge = new System.Windows.Forms.TextBox();
            this.label13 = new System.Windows.Forms.Label();
            this.olvCPbCustomComp = new BrightIdeasSoftware.ObjectListView();
            this.olvCol_IsoComp_MassRatio = new BrightIdeasSoftware.OLVColumn();
            this.olvCol_IsoComp_RatioByAtoms = new BrightIdeasSoftware.OLVColumn();
            this.olvCol_IsoComp_RatioByMass = new BrightIdeasSoftware.OLVColumn();
            this.cboCPbComposition = new System.Windows.Forms.ComboBox();
            this.label12 = new System.Windows.Forms.Label();
            this.pbCPbStatus = new System.Windows.Forms.PictureBox();
            this.cboCPbModel = new System.Windows.Forms.ComboBox();
            this.label8 = new System.Windows.Forms.Label();
            this.gbCalcRatios = new System.Windows.Forms.GroupBox();
            this.cbUseComputed207235 = new System.Windows.Forms.CheckBox();
            this.tpRatios = new System.Windows.Forms.TabPage();
            this.gbQuantRatioOptions = new System.Windows.Forms.GroupBox();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.cbRations_GroupQuant_RepRate = new System.Windows.Forms.CheckBox();
            this.cbRations_GroupQuant_ScanRate = new System.Windows.Forms.CheckBox();
            this.cbRations_GroupQuant_Fluence = new System.Windows.Forms.CheckBox();
            this.cbRations_GroupQuant_SpotSize = new System.Windows.Forms.CheckBox();
            this.cbRations_GroupQuant_Type = new System.Windows.Forms.CheckBox();
            this.cbRations_CorrectDownHoleFract = new System.Windows.Forms.CheckBox();
            this.cbRations_UseSecStdCorrections = new System.Windows.Forms.CheckBox();
            this.tabControl1 = new System.Windows.Forms.TabControl();
            this.tpRatios_Ratios = new System.Windows.Forms.TabPage();
            this.olvRatioTable_Ratios = new BrightIdeasSoftware.ObjectListView();
            this.olvCol_QuantRatios_Ratios_MassRatio = new BrightIdeasSoftware.OLVColumn();
            this.olvCol_QuantRatios_Ratios_Mass1 = new BrightIdeasSoftware.OLVColumn();
            this.olvCol_QuantRatios_Ratios_Mass2 = new BrightIdeasSoftware.OLVColumn();
            this.olvCol_QuantRatios_Ratios_Comment = new BrightIdeasSoftware.OLVColumn();
            this.tsQuantRatios = new System.Windows.Forms.ToolStrip();
            this.toolStripButton1 = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator5 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripButton9 = new System.Windows.Forms.ToolStripButton();
            this.tpRatios_Quantification = new System.Windows.Forms.TabPage();
            this.olvRatioTable_Quant = new BrightIdeasSoftware.ObjectListView();
            this.olvColumn5 = new BrightIdeasSoftware.OLVColumn();
            this.tpRatios_SecStds = new System.Windows.Forms.TabPage();
            this.olvRatioTable_SecStds = new BrightIdeasSoftware.ObjectListView();
            this.olvColumn18 = new BrightIdeasSoftware.OLVColumn();
            this.tpRatios_DownHole = new System.Windows.Forms.TabPage();
            this.olvRatioTable_DownHole = new BrightIdeasSoftware.ObjectListView();
            this.olvColumn19 = new BrightIdeasSoftware.OLVColumn();
            this.olvColumn20 = new BrightIdeasSoftware.OLVColumn();
            this.tpInterferences = new System.Windows.Forms.TabPage();
            this.olvQSTable_IntFnc = new BrightIdeasSoftware.ObjectListView();
            this.olvCol_Int_TargetMass = new BrightIdeasSoftware.OLVColumn();
            this.olvCol_Int_SourceMass = new BrightIdeasSoftware.OLVColumn();
            this.olvCol_Int_Operation = new BrightIdeasSoftware.OLVColumn();
            this.olvCol_Int_Multiplier = new BrightIdeasSoftware.OLVColumn();
            this.olvCol_Int_MassBias = new BrightIdeasSoftware.OLVColumn();
            this.olvCol_Int_Eq = new BrightIdeasSoftware.OLVColumn();
            this.olvCol_Int_Comment = new BrightIdeasSoftware.OLVColumn();
            this.tsInterferences = new System.Windows.Forms.ToolStrip();
            this.toolStripButton3 = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator9 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripButton4 = new System.Windows.Forms.ToolStripButton();
            this.toolStripButton7 = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator10 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripButton11 = new System.Windows.Forms.ToolStripButton();
            this.btnInterferencesDecreasePrecision = new System.Windows.Forms.ToolStripButton();
            this.btnInterferencesIncreasePrecision = new System.Windows.Forms.ToolStripButton();
            this.btnInterferencesShowHideErrors = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripButton10 = new System.Windows.Forms.ToolStripButton();
            this.tpFiltering = new System.Windows.Forms.TabPage();
            this.gbFilteringOptions = new System.Windows.Forms.GroupBox();
            this.label10 = new System.Windows.Forms.Label();
            this.label9 = new System.Windows.Forms.Label();
            this.nudU238CountRateThreshold = new System.Windows.Forms.NumericUpDown();
            this.cbCompute238from235 = new System.Windows.Forms.CheckBox();
            this.tpApplicability = new System.Windows.Forms.TabPage();
            this.gbApp_Composition = new System.Windows.Forms.GroupBox();
            this.compositionRuleConfigurator1 = new LorsaNor.QuantSetups.CompositionRuleConfigurator();
            this.gbApp_Formula = new System.Windows.Forms.GroupBox();
            this.nudApp_Formula_Tolerance = new System.Windows.Forms.NumericUpDown();
            this.label7 = new System.Windows.Forms.Label();
            this.tbApp_ByFormula = new System.Windows.Forms.TextBox();
            this.label6 = new System.Windows.Forms.Label();
            this.gbApp_General = new System.Windows.Forms.GroupBox();
            this.cboApp_ApplicabilityType = new System.Windows.Forms.ComboBox();
            this.label5 = new System.Windows.Forms.Label();
            this.tpAAS = new System.Windows.Forms.TabPage();
            this.aasTuneQSPanel1 = new LorsaNor.Processing.AAS.AASTuneQSPanel();
            this.cmsTraces_CalStds.SuspendLayout();
            this.cmsTraces_ElStoich.SuspendLayout();
            this.cmsTraces_SecStds.SuspendLayout();
            this.cmsTraces_DownHole.SuspendLayout();
            this.cmsRatios_CalStds.SuspendLayout();
            this.cmsRatios_SecStds.SuspendLayout();
            this.cmsRatios_DownHole.SuspendLayout();
            this.tcQSMain.SuspendLayout();
            this.tpGeneral.SuspendLayout();
            this.gbQSGeneral.SuspendLayout();
            this.tpTraces.SuspendLayout();
            this.tcTraceQuant.SuspendLayout();
            this.tpIntStds.SuspendLayout();
            this.gbTraces_GroupCal_GroupBox.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.olvQSTable_CalStds)).BeginInit();
            this.tpStoich.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.olvQSTable_ElStoich)).BeginInit();
            this.tpSecStds.SuspendLayout();
            this.gbTraces_SecStdGroup_GroupBox.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.olvQSTable_SecStds)).BeginInit();
            this.tpDownHole.SuspendLayout();
            this.groupBox5.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.olvDownHole)).BeginInit();
            this.tpElementMapping.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.olvElementMapping)).BeginInit();
            this.gbTraceQuantOptions.SuspendLayout();
            this.tpUPb.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.olvUPb_Standards)).BeginInit();
            this.gbUPbOptions.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.gbCPb.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.olvCPbCustomComp)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbCPbStatus)).BeginInit();
            this.gbCalcRatios.SuspendLayout();
            this.tpRatios.SuspendLayout();
            this.gbQuantRatioOptions.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.tabControl1.SuspendLayout();
            this.tpRatios_Ratios.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.olvRatioTable_Ratios)).BeginInit();
            this.tsQuantRatios.SuspendLayout();
            this.tpRatios_Quantification.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.olvRatioTable_Quant)).BeginInit();
            this.tpRatios_SecStds.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.olvRatioTable_SecStds)).BeginInit();
            this.tpRatios_DownHole.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.olvRatioTable_DownHole)).BeginInit();
            this.tpInterferences.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.olvQSTable_IntFnc)).BeginInit();
            this.tsInterferences.SuspendLayout();
            this.tpFiltering.SuspendLayout();
            this.gbFilteringOptions.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nudU238CountRateThreshold)).BeginInit();
            this.tpApplicability.SuspendLayout();
            this.gbApp_Composition.SuspendLayout();
            this.gbApp_Formula.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nudApp_Formula_Tolerance)).BeginInit();
            this.gbApp_General.SuspendLayout();
            this.tpAAS.SuspendLayout();
            this.SuspendLayout();
            // 
            // cmsTraces_CalStds
            // 
            this.cmsTraces_CalStds.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.showAllStandardsToolStripMenuItem,
            this.toolStripSeparator1,
            this.setAllToThisToolStripMenuItem,
            this.fillDownToolStripMenuItem});
            this.cmsTraces_CalStds.Name = "contextMenuStrip1";
            this.cmsTraces_CalStds.Size = new System.Drawing.Size(342, 76);
            this.cmsTraces_CalStds.Opening += new System.ComponentModel.CancelEventHandler(this.cmsCalStds_Opening);
            // 
            // showAllStandardsToolStripMenuItem
            // 
            this.showAllStandardsToolStripMenuItem.Name = "showAllStandardsToolStripMenuItem";
            this.showAllStandardsToolStripMenuItem.Size = new System.Drawing.Size(341, 22);
            this.showAllStandardsToolStripMenuItem.Text = "Show All Standards";
            this.showAllStandardsToolStripMenuItem.Click += new System.EventHandler(this.showAllStandardsToolStripMenuItem_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(338, 6);
            // 
            // setAllToThisToolStripMenuItem
            // 
            this.setAllToThisToolStripMenuItem.Name = "setAllToThisToolStripMenuItem";
            this.setAllToThisToolStripMenuItem.Size = new System.Drawing.Size(341, 22);
            this.setAllToThisToolStripMenuItem.Text = "Set All Masses to Match This One";
            this.setAllToThisToolStripMenuItem.Click += new System.EventHandler(this.setAllToThisToolStripMenuItem_Click);
            // 
            // fillDownToolStripMenuItem
            // 
            this.fillDownToolStripMenuItem.Name = "fillDownToolStripMenuItem";
            this.fillDownToolStripMenuItem.Size = new System.Drawing.Size(341, 22);
            this.fillDownToolStripMenuItem.Text = "Fill Down The Top One Selected to Others Selected";
            this.fillDownToolStripMenuItem.Click += new System.EventHandler(this.fillDownToolStripMenuItem_Click);
            // 
            // cmsTraces_ElStoich
            // 
            this.cmsTraces_ElStoich.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripMenuItem1,
            this.toolStripMenuItem2,
            this.toolStripSeparator8,
            this.loadDefaultsToolStripMenuItem});
            this.cmsTraces_ElStoich.Name = "contextMenuStrip1";
            this.cmsTraces_ElStoich.Size = new System.Drawing.Size(342, 76);
            // 
            // toolStripMenuItem1
            // 
            this.toolStripMenuItem1.Name = "toolStripMenuItem1";
            this.toolStripMenuItem1.Size = new System.Drawing.Size(341, 22);
            this.toolStripMenuItem1.Text = "Set All Masses to Match This One";
            this.toolStripMenuItem1.Click += new System.EventHandler(this.toolStripMenuItem1_Click);
            // 
            // toolStripMenuItem2
            // 
            this.toolStripMenuItem2.Name = "toolStripMenuItem2";
            this.toolStripMenuItem2.Size = new System.Drawing.Size(341, 22);
            this.toolStripMenuItem2.Text = "Fill Down The Top One Selected to Others Selected";
            this.toolStripMenuItem2.Click += new System.EventHandler(this.toolStripMenuItem2_Click);
            // 
            // toolStripSeparator8
            // 
            this.toolStripSeparator8.Name = "toolStripSeparator8";
            this.toolStripSeparator8.Size = new System.Drawing.Size(338, 6);
            // 
            // loadDefaultsToolStripMenuItem
            // 
            this.loadDefaultsToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.clearToolStripMenuItem,
            this.toolStripSeparator4,
            this.oxidesToolStripMenuItem,
            this.sulfidesToolStripMenuItem,
            this.bisulfidesToolStripMenuItem,
            this.carbonatesToolStripMenuItem,
            this.orthosilicatesToolStripMenuItem});
            this.loadDefaultsToolStripMenuItem.Name = "loadDefaultsToolStripMenuItem";
            this.loadDefaultsToolStripMenuItem.Size = new System.Drawing.Size(341, 22);
            this.loadDefaultsToolStripMenuItem.Text = "Load Defaults...";
            // 
            // clearToolStripMenuItem
            // 
            this.clearToolStripMenuItem.Name = "clearToolStripMenuItem";
            this.clearToolStripMenuItem.Size = new System.Drawing.Size(208, 22);
            this.clearToolStripMenuItem.Text = "None / Metals / Elements";
            this.clearToolStripMenuItem.Click += new System.EventHandler(this.clearToolStripMenuItem_Click);
            // 
            // toolStripSeparator4
            // 
            this.toolStripSeparator4.Name = "toolStripSeparator4";
            this.toolStripSeparator4.Size = new System.Drawing.Size(205, 6);
            // 
            // oxidesToolStripMenuItem
            // 
            this.oxidesToolStripMenuItem.Name = "oxidesToolStripMenuItem";
            this.oxidesToolStripMenuItem.Size = new System.Drawing.Size(208, 22);
            this.oxidesToolStripMenuItem.Text = "Oxides";
            this.oxidesToolStripMenuItem.Click += new System.EventHandler(this.oxidesToolStripMenuItem_Click);
            // 
            // sulfidesToolStripMenuItem
            // 
            this.sulfidesToolStripMenuItem.Name = "sulfidesToolStripMenuItem";
            this.sulfidesToolStripMenuItem.Size = new System.Drawing.Size(208, 22);
            this.sulfidesToolStripMenuItem.Text = "Monosulfides";
            this.sulfidesToolStripMenuItem.Click += new System.EventHandler(this.sulfidesToolStripMenuItem_Click);
            // 
            // bisulfidesToolStripMenuItem
            // 
            this.bisulfidesToolStripMenuItem.Name = "bisulfidesToolStripMenuItem";
            this.bisulfidesToolStripMenuItem.Size = new System.Drawing.Size(208, 22);
            this.bisulfidesToolStripMenuItem.Text = "Bisulfides";
            this.bisulfidesToolStripMenuItem.Click += new System.EventHandler(this.bisulfidesToolStripMenuItem_Click);
            // 
            // carbonatesToolStripMenuItem
            // 
            this.carbonatesToolStripMenuItem.Name = "carbonatesToolStripMenuItem";
            this.carbonatesToolStripMenuItem.Size = new System.Drawing.Size(208, 22);
            this.carbonatesToolStripMenuItem.Text = "Carbonates";
            this.carbonatesToolStripMenuItem.Click += new System.EventHandler(this.carbonatesToolStripMenuItem_Click);
            // 
            // orthosilicatesToolStripMenuItem
            // 
            this.orthosilicatesToolStripMenuItem.Name = "orthosilicatesToolStripMenuItem";
            this.orthosilicatesToolStripMenuItem.Size = new System.Drawing.Size(208, 22);
            this.orthosilicatesToolStripMenuItem.Text = "Orthosilicates";
            this.orthosilicatesToolStripMenuItem.Click += new System.EventHandler(this.orthosilicatesToolStripMenuItem_Click);
            // 
            // cmsTraces_SecStds
            // 
            this.cmsTraces_SecStds.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.showAllStandardsToolStripMenuItem1,
            this.toolStripSeparator2,
            this.toolStripMenuItem3,
            this.toolStripMenuItem4});
            this.cmsTraces_SecStds.Name = "contextMenuStrip1";
            this.cmsTraces_SecStds.Size = new System.Drawing.Size(342, 76);
            this.cmsTraces_SecStds.Opening += new System.ComponentModel.CancelEventHandler(this.cmsSecStds_Opening);
            // 
            // showAllStandardsToolStripMenuItem1
            // 
            this.showAllStandardsToolStripMenuItem1.Name = "showAllStandardsToolStripMenuItem1";
            this.showAllStandardsToolStripMenuItem1.Size = new System.Drawing.Size(341, 22);
            this.showAllStandardsToolStripMenuItem1.Text = "Show All Secondary Standards";
            this.showAllStandardsToolStripMenuItem1.Click += new System.EventHandler(this.showAllStandardsToolStripMenuItem_Click);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(338, 6);
            // 
            // toolStripMenuItem3
            // 
            this.toolStripMenuItem3.Name = "toolStripMenuItem3";
            this.toolStripMenuItem3.Size = new System.Drawing.Size(341, 22);
            this.toolStripMenuItem3.Text = "Set All Masses to Match This One";
            this.toolStripMenuItem3.Click += new System.EventHandler(this.toolStripMenuItem3_Click);
            // 
            // toolStripMenuItem4
            // 
            this.toolStripMenuItem4.Name = "toolStripMenuItem4";
            this.toolStripMenuItem4.Size = new System.Drawing.Size(341, 22);
            this.toolStripMenuItem4.Text = "Fill Down The Top One Selected to Others Selected";
            this.toolStripMenuItem4.Click += new System.EventHandler(this.toolStripMenuItem4_Click);
            // 
            // cmsTraces_DownHole
            // 
            this.cmsTraces_DownHole.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripMenuItem5,
            this.toolStripMenuItem6});
            this.cmsTraces_DownHole.Name = "contextMenuStrip1";
            this.cmsTraces_DownHole.Size = new System.Drawing.Size(342, 48);
            // 
            // toolStripMenuItem5
            // 
            this.toolStripMenuItem5.Name = "toolStripMenuItem5";
            this.toolStripMenuItem5.Size = new System.Drawing.Size(341, 22);
            this.toolStripMenuItem5.Text = "Set All Masses to Match This One";
            this.toolStripMenuItem5.Click += new System.EventHandler(this.toolStripMenuItem5_Click);
            // 
            // toolStripMenuItem6
            // 
            this.toolStripMenuItem6.Name = "toolStripMenuItem6";
            this.toolStripMenuItem6.Size = new System.Drawing.Size(341, 22);
            this.toolStripMenuItem6.Text = "Fill Down The Top One Selected to Others Selected";
            this.toolStripMenuItem6.Click += new System.EventHandler(this.toolStripMenuItem6_Click);
            // 
            // cmsRatios_CalStds
            // 
            this.cmsRatios_CalStds.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripMenuItem7,
            this.toolStripSeparator6,
            this.toolStripMenuItem8,
            this.toolStripMenuItem9});
            this.cmsRatios_CalStds.Name = "contextMenuStrip1";
            this.cmsRatios_CalStds.Size = new System.Drawing.Size(342, 76);
            // 
            // toolStripMenuItem7
            // 
            this.toolStripMenuItem7.Name = "toolStripMenuItem7";
            this.toolStripMenuItem7.Size = new System.Drawing.Size(341, 22);
            this.toolStripMenuItem7.Text = "Show All Standards";
            this.toolStripMenuItem7.Click += new System.EventHandler(this.showAllStandardsToolStripMenuItem_Click);
            // 
            // toolStripSeparator6
            // 
            this.toolStripSeparator6.Name = "toolStripSeparator6";
            this.toolStripSeparator6.Size = new System.Drawing.Size(338, 6);
            // 
            // toolStripMenuItem8
            // 
            this.toolStripMenuItem8.Name = "toolStripMenuItem8";
            this.toolStripMenuItem8.Size = new System.Drawing.Size(341, 22);
            this.toolStripMenuItem8.Text = "Set All Ratios to Match This One";
            this.toolStripMenuItem8.Click += new System.EventHandler(this.toolStripMenuItem8_Click);
            // 
            // toolStripMenuItem9
            // 
            this.toolStripMenuItem9.Name = "toolStripMenuItem9";
            this.toolStripMenuItem9.Size = new System.Drawing.Size(341, 22);
            this.toolStripMenuItem9.Text = "Fill Down The Top One Selected to Others Selected";
            this.toolStripMenuItem9.Click += new System.EventHandler(this.toolStripMenuItem9_Click);
            // 
            // cmsRatios_SecStds
            // 
            this.cmsRatios_SecStds.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripMenuItem10,
            this.toolStripSeparator7,
            this.toolStripMenuItem11,
            this.toolStripMenuItem12});
            this.cmsRatios_SecStds.Name = "contextMenuStrip1";
            this.cmsRatios_SecStds.Size = new System.Drawing.Size(342, 76);
            // 
            // toolStripMenuItem10
            // 
            this.toolStripMenuItem10.Name = "toolStripMenuItem10";
            this.toolStripMenuItem10.Size = new System.Drawing.Size(341, 22);
            this.toolStripMenuItem10.Text = "Show All Secondary Standards";
            this.toolStripMenuItem10.Click += new System.EventHandler(this.showAllStandardsToolStripMenuItem_Click);
            // 
            // toolStripSeparator7
            // 
            this.toolStripSeparator7.Name = "toolStripSeparator7";
            this.toolStripSeparator7.Size = new System.Drawing.Size(338, 6);
            // 
            // toolStripMenuItem11
            // 
            this.toolStripMenuItem11.Name = "toolStripMenuItem11";
            this.toolStripMenuItem11.Size = new System.Drawing.Size(341, 22);
            this.toolStripMenuItem11.Text = "Set All Ratios to Match This One";
            this.toolStripMenuItem11.Click += new System.EventHandler(this.toolStripMenuItem11_Click);
            // 
            // toolStripMenuItem12
            // 
            this.toolStripMenuItem12.Name = "toolStripMenuItem12";
            this.toolStripMenuItem12.Size = new System.Drawing.Size(341, 22);
            this.toolStripMenuItem12.Text = "Fill Down The Top One Selected to Others Selected";
            this.toolStripMenuItem12.Click += new System.EventHandler(this.toolStripMenuItem12_Click);
            // 
            // cmsRatios_DownHole
            // 
            this.cmsRatios_DownHole.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripMenuItem13,
            this.toolStripMenuItem14});
            this.cmsRatios_DownHole.Name = "contextMenuStrip1";
            this.cmsRatios_DownHole.Size = new System.Drawing.Size(342, 48);
            // 
            // toolStripMenuItem13
            // 
            this.toolStripMenuItem13.Name = "toolStripMenuItem13";
            this.toolStripMenuItem13.Size = new System.Drawing.Size(341, 22);
            this.toolStripMenuItem13.Text = "Set All Ratios to Match This One";
            this.toolStripMenuItem13.Click += new System.EventHandler(this.toolStripMenuItem13_Click);
            // 
            // toolStripMenuItem14
            // 
            this.toolStripMenuItem14.Name = "toolStripMenuItem14";
            this.toolStripMenuItem14.Size = new System.Drawing.Size(341, 22);
            this.toolStripMenuItem14.Text = "Fill Down The Top One Selected to Others Selected";
            this.toolStripMenuItem14.Click += new System.EventHandler(this.toolStripMenuItem14_Click);
            // 
            // miniToolStrip
            // 
            this.miniToolStrip.AutoSize = false;
            this.miniToolStrip.CanOverflow = false;
            this.miniToolStrip.Dock = System.Windows.Forms.DockStyle.None;
            this.miniToolStrip.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.miniToolStrip.Location = new System.Drawing.Point(324, 10);
            this.miniToolStrip.Name = "miniToolStrip";
            this.miniToolStrip.Size = new System.Drawing.Size(561, 39);
            this.miniToolStrip.TabIndex = 24;
            // 
            // tcQSMain
            // 
            this.tcQSMain.Controls.Add(this.tpGeneral);
            this.tcQSMain.Controls.Add(this.tpTraces);
            this.tcQSMain.Controls.Add(this.tpUPb);
            this.tcQSMain.Controls.Add(this.tpRatios);
            this.tcQSMain.Controls.Add(this.tpInterferences);
            this.tcQSMain.Controls.Add(this.tpFiltering);
            this.tcQSMain.Controls.Add(this.tpApplicability);
            this.tcQSMain.Controls.Add(this.tpAAS);
            this.tcQSMain.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tcQSMain.DrawMode = System.Windows.Forms.TabDrawMode.OwnerDrawFixed;
            this.tcQSMain.Location = new System.Drawing.Point(12, 12);
            this.tcQSMain.Name = "tcQSMain";
            this.tcQSMain.Padding = new System.Drawing.Point(20, 6);
            this.tcQSMain.SelectedIndex = 0;
            this.tcQSMain.ShowToolTips = true;
            this.tcQSMain.Size = new System.Drawing.Size(917, 602);
            this.tcQSMain.TabIndex = 16;
            this.tcQSMain.SelectedIndexChanged += new System.EventHandler(this.tcQSMain_SelectedIndexChanged);
            // 
            // tpGeneral
            // 
            this.tpGeneral.Controls.Add(this.optionsPanel1);
            this.tpGeneral.Controls.Add(this.gbQSGeneral);
            this.tpGeneral.Location = new System.Drawing.Point(4, 28);
            this.tpGeneral.Name = "tpGeneral";
            this.tpGeneral.Padding = new System.Windows.Forms.Padding(3);
            this.tpGeneral.Size = new System.Drawing.Size(909, 570);
            this.tpGeneral.TabIndex = 0;
            this.tpGeneral.Text = "General";
            this.tpGeneral.UseVisualStyleBackColor = true;
            // 
            // optionsPanel1
            // 
            this.optionsPanel1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.optionsPanel1.Location = new System.Drawing.Point(3, 248);
            this.optionsPanel1.Name = "optionsPanel1";
            this.optionsPanel1.Size = new System.Drawing.Size(903, 319);
            this.optionsPanel1.TabIndex = 14;
            // 
            // gbQSGeneral
            // 
            this.gbQSGeneral.Controls.Add(this.cbGen_EnableRatioQuant);
            this.gbQSGeneral.Controls.Add(this.cbGen_EnableUPb);
            this.gbQSGeneral.Controls.Add(this.cbGen_EnableTraceElement);
            this.gbQSGeneral.Controls.Add(this.label3);
            this.gbQSGeneral.Controls.Add(this.tbNotes);
            this.gbQSGeneral.Controls.Add(this.label2);
            this.gbQSGeneral.Controls.Add(this.tbMineralName);
            this.gbQSGeneral.Controls.Add(this.label1);
            this.gbQSGeneral.Controls.Add(this.tbUniqueName);
            this.gbQSGeneral.Dock = System.Windows.Forms.DockStyle.Top;
            this.gbQSGeneral.Location = new System.Drawing.Point(3, 3);
            this.gbQSGeneral.Margin = new System.Windows.Forms.Padding(12);
            this.gbQSGeneral.Name = "gbQSGeneral";
            this.gbQSGeneral.Padding = new System.Windows.Forms.Padding(12);
            this.gbQSGeneral.Size = new System.Drawing.Size(903, 230);
            this.gbQSGeneral.TabIndex = 2;
            this.gbQSGeneral.TabStop = false;
            this.gbQSGeneral.Text = "QS Properties";
            // 
            // cbGen_EnableRatioQuant
            // 
            this.cbGen_EnableRatioQuant.AutoSize = true;
            this.cbGen_EnableRatioQuant.CheckAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.cbGen_EnableRatioQuant.Location = new System.Drawing.Point(18, 197);
            this.cbGen_EnableRatioQuant.Name = "cbGen_EnableRatioQuant";
            this.cbGen_EnableRatioQuant.Size = new System.Drawing.Size(156, 17);
            this.cbGen_EnableRatioQuant.TabIndex = 14;
            this.cbGen_EnableRatioQuant.Text = "Enable \"Quantified Ratios\":";
            this.cbGen_EnableRatioQuant.UseVisualStyleBackColor = true;
            // 
            // cbGen_EnableUPb
            // 
            this.cbGen_EnableUPb.AutoSize = true;
            this.cbGen_EnableUPb.CheckAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.cbGen_EnableUPb.Location = new System.Drawing.Point(18, 174);
            this.cbGen_EnableUPb.Name = "cbGen_EnableUPb";
            this.cbGen_EnableUPb.Size = new System.Drawing.Size(130, 17);
            this.cbGen_EnableUPb.TabIndex = 13;
            this.cbGen_EnableUPb.Text = "Enable \"UPb Dating\":";
            this.cbGen_EnableUPb.UseVisualStyleBackColor = true;
            // 
            // cbGen_EnableTraceElement
            // 
            this.cbGen_EnableTraceElement.AutoSize = true;
            this.cbGen_EnableTraceElement.CheckAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.cbGen_EnableTraceElement.Location = new System.Drawing.Point(18, 151);
            this.cbGen_EnableTraceElement.Name = "cbGen_EnableTraceElement";
            this.cbGen_EnableTraceElement.Size = new System.Drawing.Size(149, 17);
            this.cbGen_EnableTraceElement.TabIndex = 12;
            this.cbGen_EnableTraceElement.Text = "Enable \"Trace Elements\":";
            this.cbGen_EnableTraceElement.UseVisualStyleBackColor = true;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(15, 77);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(38, 13);
            this.label3.TabIndex = 4;
            this.label3.Text = "Notes:";
            // 
            // tbNotes
            // 
            this.tbNotes.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.tbNotes.Location = new System.Drawing.Point(96, 74);
            this.tbNotes.Multiline = true;
            this.tbNotes.Name = "tbNotes";
            this.tbNotes.Size = new System.Drawing.Size(792, 61);
            this.tbNotes.TabIndex = 5;
            this.tbNotes.Validated += new System.EventHandler(this.QSEditValidated_Validated);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(15, 51);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(75, 13);
            this.label2.TabIndex = 2;
            this.label2.Text = "Mineral Name:";
            // 
            // tbMineralName
            // 
            this.tbMineralName.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.tbMineralName.Location = new System.Drawing.Point(96, 48);
            this.tbMineralName.Name = "tbMineralName";
            this.tbMineralName.Size = new System.Drawing.Size(792, 20);
            this.tbMineralName.TabIndex = 3;
            this.tbMineralName.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.TextBox_KeyPress);
            this.tbMineralName.Validated += new System.EventHandler(this.QSEditValidated_Validated);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(15, 25);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(75, 13);
            this.label1.TabIndex = 0;
            this.label1.Text = "Unique Name:";
            // 
            // tbUniqueName
            // 
            this.tbUniqueName.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.tbUniqueName.Location = new System.Drawing.Point(96, 22);
            this.tbUniqueName.Name = "tbUniqueName";
            this.tbUniqueName.Size = new System.Drawing.Size(792, 20);
            this.tbUniqueName.TabIndex = 1;
            this.tbUniqueName.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.TextBox_KeyPress);
            this.tbUniqueName.Validating += new System.ComponentModel.CancelEventHandler(this.tbUniqueName_Validating);
            this.tbUniqueName.Validated += new System.EventHandler(this.QSEditValidated_Validated);
            // 
            // tpTraces
            // 
            this.tpTraces.Controls.Add(this.tcTraceQuant);
            this.tpTraces.Controls.Add(this.gbTraceQuantOptions);
            this.tpTraces.ImageIndex = 0;
            this.tpTraces.Location = new System.Drawing.Point(4, 28);
            this.tpTraces.Name = "tpTraces";
            this.tpTraces.Padding = new System.Windows.Forms.Padding(3);
            this.tpTraces.Size = new System.Drawing.Size(909, 570);
            this.tpTraces.TabIndex = 1;
            this.tpTraces.Text = "Trace Elements";
            this.tpTraces.UseVisualStyleBackColor = true;
            // 
            // tcTraceQuant
            // 
            this.tcTraceQuant.Controls.Add(this.tpIntStds);
            this.tcTraceQuant.Controls.Add(this.tpStoich);
            this.tcTraceQuant.Controls.Add(this.tpSecStds);
            this.tcTraceQuant.Controls.Add(this.tpDownHole);
            this.tcTraceQuant.Controls.Add(this.tpElementMapping);
            this.tcTraceQuant.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.tcTraceQuant.DrawMode = System.Windows.Forms.TabDrawMode.OwnerDrawFixed;
            this.tcTraceQuant.Location = new System.Drawing.Point(3, 228);
            this.tcTraceQuant.Name = "tcTraceQuant";
            this.tcTraceQuant.Padding = new System.Drawing.Point(20, 6);
            this.tcTraceQuant.SelectedIndex = 0;
            this.tcTraceQuant.ShowToolTips = true;
            this.tcTraceQuant.Size = new System.Drawing.Size(903, 339);
            this.tcTraceQuant.TabIndex = 16;
            this.tcTraceQuant.SelectedIndexChanged += new System.EventHandler(this.TcTraceQuant_SelectedIndexChanged);
            // 
            // tpIntStds
            // 
            this.tpIntStds.Controls.Add(this.gbTraces_GroupCal_GroupBox);
            this.tpIntStds.Controls.Add(this.olvQSTable_CalStds);
            this.tpIntStds.Location = new System.Drawing.Point(4, 28);
            this.tpIntStds.Name = "tpIntStds";
            this.tpIntStds.Padding = new System.Windows.Forms.Padding(3);
            this.tpIntStds.Size = new System.Drawing.Size(895, 307);
            this.tpIntStds.TabIndex = 0;
            this.tpIntStds.Text = "Quantification";
            this.tpIntStds.UseVisualStyleBackColor = true;
            // 
            // gbTraces_GroupCal_GroupBox
            // 
            this.gbTraces_GroupCal_GroupBox.Controls.Add(this.cbTraces_CalGroup_RepRate);
            this.gbTraces_GroupCal_GroupBox.Controls.Add(this.cbTraces_CalGroup_ScanRate);
            this.gbTraces_GroupCal_GroupBox.Controls.Add(this.cbTraces_CalGroup_Fluence);
            this.gbTraces_GroupCal_GroupBox.Controls.Add(this.cbTraces_CalGroup_SpotSize);
            this.gbTraces_GroupCal_GroupBox.Controls.Add(this.cbTraces_CalGroup_Type);
            this.gbTraces_GroupCal_GroupBox.Dock = System.Windows.Forms.DockStyle.Right;
            this.gbTraces_GroupCal_GroupBox.Enabled = false;
            this.gbTraces_GroupCal_GroupBox.Location = new System.Drawing.Point(712, 3);
            this.gbTraces_GroupCal_GroupBox.Name = "gbTraces_GroupCal_GroupBox";
            this.gbTraces_GroupCal_GroupBox.Padding = new System.Windows.Forms.Padding(12);
            this.gbTraces_GroupCal_GroupBox.Size = new System.Drawing.Size(180, 301);
            this.gbTraces_GroupCal_GroupBox.TabIndex = 32;
            this.gbTraces_GroupCal_GroupBox.TabStop = false;
            this.gbTraces_GroupCal_GroupBox.Text = "Calibration Models Grouped By:";
            // 
            // cbTraces_CalGroup_RepRate
            // 
            this.cbTraces_CalGroup_RepRate.AutoSize = true;
            this.cbTraces_CalGroup_RepRate.CheckAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.cbTraces_CalGroup_RepRate.Location = new System.Drawing.Point(40, 73);
            this.cbTraces_CalGroup_RepRate.Name = "cbTraces_CalGroup_RepRate";
            this.cbTraces_CalGroup_RepRate.Size = new System.Drawing.Size(75, 17);
            this.cbTraces_CalGroup_RepRate.TabIndex = 23;
            this.cbTraces_CalGroup_RepRate.Text = "Rep-Rate:";
            this.cbTraces_CalGroup_RepRate.UseVisualStyleBackColor = true;
            // 
            // cbTraces_CalGroup_ScanRate
            // 
            this.cbTraces_CalGroup_ScanRate.AutoSize = true;
            this.cbTraces_CalGroup_ScanRate.CheckAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.cbTraces_CalGroup_ScanRate.Location = new System.Drawing.Point(34, 142);
            this.cbTraces_CalGroup_ScanRate.Name = "cbTraces_CalGroup_ScanRate";
            this.cbTraces_CalGroup_ScanRate.Size = new System.Drawing.Size(80, 17);
            this.cbTraces_CalGroup_ScanRate.TabIndex = 20;
            this.cbTraces_CalGroup_ScanRate.Text = "Scan Rate:";
            this.cbTraces_CalGroup_ScanRate.UseVisualStyleBackColor = true;
            // 
            // cbTraces_CalGroup_Fluence
            // 
            this.cbTraces_CalGroup_Fluence.AutoSize = true;
            this.cbTraces_CalGroup_Fluence.CheckAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.cbTraces_CalGroup_Fluence.Location = new System.Drawing.Point(47, 96);
            this.cbTraces_CalGroup_Fluence.Name = "cbTraces_CalGroup_Fluence";
            this.cbTraces_CalGroup_Fluence.Size = new System.Drawing.Size(67, 17);
            this.cbTraces_CalGroup_Fluence.TabIndex = 22;
            this.cbTraces_CalGroup_Fluence.Text = "Fluence:";
            this.cbTraces_CalGroup_Fluence.UseVisualStyleBackColor = true;
            // 
            // cbTraces_CalGroup_SpotSize
            // 
            this.cbTraces_CalGroup_SpotSize.AutoSize = true;
            this.cbTraces_CalGroup_SpotSize.CheckAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.cbTraces_CalGroup_SpotSize.Location = new System.Drawing.Point(41, 50);
            this.cbTraces_CalGroup_SpotSize.Name = "cbTraces_CalGroup_SpotSize";
            this.cbTraces_CalGroup_SpotSize.Size = new System.Drawing.Size(74, 17);
            this.cbTraces_CalGroup_SpotSize.TabIndex = 19;
            this.cbTraces_CalGroup_SpotSize.Text = "Spot Size:";
            this.cbTraces_CalGroup_SpotSize.UseVisualStyleBackColor = true;
            // 
            // cbTraces_CalGroup_Type
            // 
            this.cbTraces_CalGroup_Type.AutoSize = true;
            this.cbTraces_CalGroup_Type.CheckAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.cbTraces_CalGroup_Type.Location = new System.Drawing.Point(62, 119);
            this.cbTraces_CalGroup_Type.Name = "cbTraces_CalGroup_Type";
            this.cbTraces_CalGroup_Type.Size = new System.Drawing.Size(53, 17);
            this.cbTraces_CalGroup_Type.TabIndex = 21;
            this.cbTraces_CalGroup_Type.Text = "Type:";
            this.cbTraces_CalGroup_Type.UseVisualStyleBackColor = true;
            // 
            // olvQSTable_CalStds
            // 
            this.olvQSTable_CalStds.AllColumns.Add(this.olvCol_QS_Mass);
            this.olvQSTable_CalStds.AllColumns.Add(this.olvCol_QS_IS_Mass);
            this.olvQSTable_CalStds.AllColumns.Add(this.olvCol_QS_ExcludeFromTotal);
            this.olvQSTable_CalStds.AllColumns.Add(this.olvCol_QS_MatrixFactor);
            this.olvQSTable_CalStds.AllColumns.Add(this.olvCol_QS_Comment);
            this.olvQSTable_CalStds.CellEditActivation = BrightIdeasSoftware.ObjectListView.CellEditActivateMode.DoubleClick;
            this.olvQSTable_CalStds.CellEditUseWholeCell = false;
            this.olvQSTable_CalStds.CheckedAspectName = "";
            this.olvQSTable_CalStds.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.olvCol_QS_Mass,
            this.olvCol_QS_IS_Mass,
            this.olvCol_QS_ExcludeFromTotal,
            this.olvCol_QS_MatrixFactor,
            this.olvCol_QS_Comment});
            this.olvQSTable_CalStds.ContextMenuStrip = this.cmsTraces_CalStds;
            this.olvQSTable_CalStds.Cursor = System.Windows.Forms.Cursors.Default;
            this.olvQSTable_CalStds.Dock = System.Windows.Forms.DockStyle.Left;
            this.olvQSTable_CalStds.EmptyListMsg = "No masses in project.";
            this.olvQSTable_CalStds.EmptyListMsgFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.olvQSTable_CalStds.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F);
            this.olvQSTable_CalStds.FullRowSelect = true;
            this.olvQSTable_CalStds.GridLines = true;
            this.olvQSTable_CalStds.HasCollapsibleGroups = false;
            this.olvQSTable_CalStds.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
            this.olvQSTable_CalStds.HideSelection = false;
            this.olvQSTable_CalStds.Location = new System.Drawing.Point(3, 3);
            this.olvQSTable_CalStds.Name = "olvQSTable_CalStds";
            this.olvQSTable_CalStds.ShowGroups = false;
            this.olvQSTable_CalStds.ShowImagesOnSubItems = true;
            this.olvQSTable_CalStds.ShowSortIndicators = false;
            this.olvQSTable_CalStds.Size = new System.Drawing.Size(691, 301);
            this.olvQSTable_CalStds.TabIndex = 13;
            this.olvQSTable_CalStds.UseAlternatingBackColors = true;
            this.olvQSTable_CalStds.UseCompatibleStateImageBehavior = false;
            this.olvQSTable_CalStds.UseSubItemCheckBoxes = true;
            this.olvQSTable_CalStds.UseTranslucentSelection = true;
            this.olvQSTable_CalStds.View = System.Windows.Forms.View.Details;
            this.olvQSTable_CalStds.CellEditFinishing += new BrightIdeasSoftware.CellEditEventHandler(this.olvQuantSetupTable_CellEditFinishing);
            this.olvQSTable_CalStds.CellEditStarting += new BrightIdeasSoftware.CellEditEventHandler(this.olvQuantSetupTable_CellEditStarting);
            // 
            // olvCol_QS_Mass
            // 
            this.olvCol_QS_Mass.AspectName = "Mass";
            this.olvCol_QS_Mass.CellEditUseWholeCell = true;
            this.olvCol_QS_Mass.IsEditable = false;
            this.olvCol_QS_Mass.Text = "Analyte";
            this.olvCol_QS_Mass.Width = 100;
            // 
            // olvCol_QS_IS_Mass
            // 
            this.olvCol_QS_IS_Mass.AspectName = "InternalStandard";
            this.olvCol_QS_IS_Mass.CellEditUseWholeCell = true;
            this.olvCol_QS_IS_Mass.Text = "Internal Standard";
            this.olvCol_QS_IS_Mass.Width = 120;
            // 
            // olvCol_QS_ExcludeFromTotal
            // 
            this.olvCol_QS_ExcludeFromTotal.AspectName = "ExcludeFromTotal";
            this.olvCol_QS_ExcludeFromTotal.CellEditUseWholeCell = true;
            this.olvCol_QS_ExcludeFromTotal.CheckBoxes = true;
            this.olvCol_QS_ExcludeFromTotal.Text = "Exclude From Total";
            this.olvCol_QS_ExcludeFromTotal.Width = 130;
            // 
            // olvCol_QS_MatrixFactor
            // 
            this.olvCol_QS_MatrixFactor.AspectName = "";
            this.olvCol_QS_MatrixFactor.AspectToStringFormat = "";
            this.olvCol_QS_MatrixFactor.CellEditUseWholeCell = true;
            this.olvCol_QS_MatrixFactor.Text = "Matrix Correction Factor";
            this.olvCol_QS_MatrixFactor.Width = 160;
            // 
            // olvCol_QS_Comment
            // 
            this.olvCol_QS_Comment.AspectName = "CommentCalib";
            this.olvCol_QS_Comment.Text = "Comment";
            this.olvCol_QS_Comment.Width = 80;
            // 
            // tpStoich
            // 
            this.tpStoich.Controls.Add(this.olvQSTable_ElStoich);
            this.tpStoich.Location = new System.Drawing.Point(4, 28);
            this.tpStoich.Name = "tpStoich";
            this.tpStoich.Padding = new System.Windows.Forms.Padding(3);
            this.tpStoich.Size = new System.Drawing.Size(895, 307);
            this.tpStoich.TabIndex = 1;
            this.tpStoich.Text = "Element Stoichiometry";
            this.tpStoich.UseVisualStyleBackColor = true;
            // 
            // olvQSTable_ElStoich
            // 
            this.olvQSTable_ElStoich.AllColumns.Add(this.olvCol_Stoich_Mass);
            this.olvQSTable_ElStoich.AllColumns.Add(this.olvCol_Stoich_Compound);
            this.olvQSTable_ElStoich.AllColumns.Add(this.olvCol_Stoich_Ratio);
            this.olvQSTable_ElStoich.AllColumns.Add(this.olvCol_Stoich_Formula);
            this.olvQSTable_ElStoich.AllColumns.Add(this.olvCol_Stoich_Comment);
            this.olvQSTable_ElStoich.CellEditActivation = BrightIdeasSoftware.ObjectListView.CellEditActivateMode.DoubleClick;
            this.olvQSTable_ElStoich.CellEditUseWholeCell = false;
            this.olvQSTable_ElStoich.CheckedAspectName = "";
            this.olvQSTable_ElStoich.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.olvCol_Stoich_Mass,
            this.olvCol_Stoich_Compound,
            this.olvCol_Stoich_Ratio,
            this.olvCol_Stoich_Formula,
            this.olvCol_Stoich_Comment});
            this.olvQSTable_ElStoich.ContextMenuStrip = this.cmsTraces_ElStoich;
            this.olvQSTable_ElStoich.Cursor = System.Windows.Forms.Cursors.Default;
            this.olvQSTable_ElStoich.Dock = System.Windows.Forms.DockStyle.Fill;
            this.olvQSTable_ElStoich.EmptyListMsg = "No masses in project.";
            this.olvQSTable_ElStoich.EmptyListMsgFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.olvQSTable_ElStoich.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F);
            this.olvQSTable_ElStoich.FullRowSelect = true;
            this.olvQSTable_ElStoich.GridLines = true;
            this.olvQSTable_ElStoich.HasCollapsibleGroups = false;
            this.olvQSTable_ElStoich.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
            this.olvQSTable_ElStoich.HideSelection = false;
            this.olvQSTable_ElStoich.Location = new System.Drawing.Point(3, 3);
            this.olvQSTable_ElStoich.Name = "olvQSTable_ElStoich";
            this.olvQSTable_ElStoich.ShowGroups = false;
            this.olvQSTable_ElStoich.ShowImagesOnSubItems = true;
            this.olvQSTable_ElStoich.ShowSortIndicators = false;
            this.olvQSTable_ElStoich.Size = new System.Drawing.Size(889, 301);
            this.olvQSTable_ElStoich.TabIndex = 14;
            this.olvQSTable_ElStoich.UseAlternatingBackColors = true;
            this.olvQSTable_ElStoich.UseCompatibleStateImageBehavior = false;
            this.olvQSTable_ElStoich.UseSubItemCheckBoxes = true;
            this.olvQSTable_ElStoich.UseTranslucentSelection = true;
            this.olvQSTable_ElStoich.View = System.Windows.Forms.View.Details;
            this.olvQSTable_ElStoich.CellEditFinishing += new BrightIdeasSoftware.CellEditEventHandler(this.olvQuantSetupTable_CellEditFinishing);
            this.olvQSTable_ElStoich.CellEditStarting += new BrightIdeasSoftware.CellEditEventHandler(this.olvQuantSetupTable_CellEditStarting);
            this.olvQSTable_ElStoich.FormatRow += new System.EventHandler<BrightIdeasSoftware.FormatRowEventArgs>(this.olvQSTable_ElStoich_FormatRow);
            // 
            // olvCol_Stoich_Mass
            // 
            this.olvCol_Stoich_Mass.AspectName = "Mass";
            this.olvCol_Stoich_Mass.CellEditUseWholeCell = true;
            this.olvCol_Stoich_Mass.IsEditable = false;
            this.olvCol_Stoich_Mass.Text = "Analyte";
            this.olvCol_Stoich_Mass.Width = 100;
            // 
            // olvCol_Stoich_Compound
            // 
            this.olvCol_Stoich_Compound.AspectName = "";
            this.olvCol_Stoich_Compound.CellEditUseWholeCell = true;
            this.olvCol_Stoich_Compound.Text = "Compound";
            this.olvCol_Stoich_Compound.Width = 100;
            // 
            // olvCol_Stoich_Ratio
            // 
            this.olvCol_Stoich_Ratio.AspectName = "StoichiometryRatio";
            this.olvCol_Stoich_Ratio.CellEditUseWholeCell = true;
            this.olvCol_Stoich_Ratio.Text = "Analyte/Compound Ratio ";
            this.olvCol_Stoich_Ratio.Width = 170;
            // 
            // olvCol_Stoich_Formula
            // 
            this.olvCol_Stoich_Formula.AspectName = "";
            this.olvCol_Stoich_Formula.CellEditUseWholeCell = true;
            this.olvCol_Stoich_Formula.IsEditable = false;
            this.olvCol_Stoich_Formula.Text = "Formula";
            this.olvCol_Stoich_Formula.Width = 80;
            // 
            // olvCol_Stoich_Comment
            // 
            this.olvCol_Stoich_Comment.AspectName = "CommentStoich";
            this.olvCol_Stoich_Comment.Text = "Comment";
            this.olvCol_Stoich_Comment.Width = 80;
            // 
            // tpSecStds
            // 
            this.tpSecStds.Controls.Add(this.gbTraces_SecStdGroup_GroupBox);
            this.tpSecStds.Controls.Add(this.olvQSTable_SecStds);
            this.tpSecStds.Location = new System.Drawing.Point(4, 28);
            this.tpSecStds.Name = "tpSecStds";
            this.tpSecStds.Padding = new System.Windows.Forms.Padding(3);
            this.tpSecStds.Size = new System.Drawing.Size(895, 307);
            this.tpSecStds.TabIndex = 2;
            this.tpSecStds.Text = "Secondary Standards";
            this.tpSecStds.UseVisualStyleBackColor = true;
            // 
            // gbTraces_SecStdGroup_GroupBox
            // 
            this.gbTraces_SecStdGroup_GroupBox.Controls.Add(this.cbTraces_SSGroup_RepRate);
            this.gbTraces_SecStdGroup_GroupBox.Controls.Add(this.cbTraces_SSGroup_ScanRate);
            this.gbTraces_SecStdGroup_GroupBox.Controls.Add(this.cbTraces_SSGroup_Fluence);
            this.gbTraces_SecStdGroup_GroupBox.Controls.Add(this.cbTraces_SSGroup_SpotSize);
            this.gbTraces_SecStdGroup_GroupBox.Controls.Add(this.cbTraces_SSGroup_Type);
            this.gbTraces_SecStdGroup_GroupBox.Dock = System.Windows.Forms.DockStyle.Right;
            this.gbTraces_SecStdGroup_GroupBox.Enabled = false;
            this.gbTraces_SecStdGroup_GroupBox.Location = new System.Drawing.Point(712, 3);
            this.gbTraces_SecStdGroup_GroupBox.Name = "gbTraces_SecStdGroup_GroupBox";
            this.gbTraces_SecStdGroup_GroupBox.Padding = new System.Windows.Forms.Padding(12);
            this.gbTraces_SecStdGroup_GroupBox.Size = new System.Drawing.Size(180, 301);
            this.gbTraces_SecStdGroup_GroupBox.TabIndex = 31;
            this.gbTraces_SecStdGroup_GroupBox.TabStop = false;
            this.gbTraces_SecStdGroup_GroupBox.Text = "Secondary Standard Corrections Grouped By:";
            // 
            // cbTraces_SSGroup_RepRate
            // 
            this.cbTraces_SSGroup_RepRate.AutoSize = true;
            this.cbTraces_SSGroup_RepRate.CheckAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.cbTraces_SSGroup_RepRate.Location = new System.Drawing.Point(41, 73);
            this.cbTraces_SSGroup_RepRate.Name = "cbTraces_SSGroup_RepRate";
            this.cbTraces_SSGroup_RepRate.Size = new System.Drawing.Size(75, 17);
            this.cbTraces_SSGroup_RepRate.TabIndex = 23;
            this.cbTraces_SSGroup_RepRate.Text = "Rep-Rate:";
            this.cbTraces_SSGroup_RepRate.UseVisualStyleBackColor = true;
            // 
            // cbTraces_SSGroup_ScanRate
            // 
            this.cbTraces_SSGroup_ScanRate.AutoSize = true;
            this.cbTraces_SSGroup_ScanRate.CheckAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.cbTraces_SSGroup_ScanRate.Location = new System.Drawing.Point(36, 142);
            this.cbTraces_SSGroup_ScanRate.Name = "cbTraces_SSGroup_ScanRate";
            this.cbTraces_SSGroup_ScanRate.Size = new System.Drawing.Size(80, 17);
            this.cbTraces_SSGroup_ScanRate.TabIndex = 20;
            this.cbTraces_SSGroup_ScanRate.Text = "Scan Rate:";
            this.cbTraces_SSGroup_ScanRate.UseVisualStyleBackColor = true;
            // 
            // cbTraces_SSGroup_Fluence
            // 
            this.cbTraces_SSGroup_Fluence.AutoSize = true;
            this.cbTraces_SSGroup_Fluence.CheckAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.cbTraces_SSGroup_Fluence.Location = new System.Drawing.Point(49, 96);
            this.cbTraces_SSGroup_Fluence.Name = "cbTraces_SSGroup_Fluence";
            this.cbTraces_SSGroup_Fluence.Size = new System.Drawing.Size(67, 17);
            this.cbTraces_SSGroup_Fluence.TabIndex = 22;
            this.cbTraces_SSGroup_Fluence.Text = "Fluence:";
            this.cbTraces_SSGroup_Fluence.UseVisualStyleBackColor = true;
            // 
            // cbTraces_SSGroup_SpotSize
            // 
            this.cbTraces_SSGroup_SpotSize.AutoSize = true;
            this.cbTraces_SSGroup_SpotSize.CheckAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.cbTraces_SSGroup_SpotSize.Location = new System.Drawing.Point(41, 50);
            this.cbTraces_SSGroup_SpotSize.Name = "cbTraces_SSGroup_SpotSize";
            this.cbTraces_SSGroup_SpotSize.Size = new System.Drawing.Size(74, 17);
            this.cbTraces_SSGroup_SpotSize.TabIndex = 19;
            this.cbTraces_SSGroup_SpotSize.Text = "Spot Size:";
            this.cbTraces_SSGroup_SpotSize.UseVisualStyleBackColor = true;
            // 
            // cbTraces_SSGroup_Type
            // 
            this.cbTraces_SSGroup_Type.AutoSize = true;
            this.cbTraces_SSGroup_Type.CheckAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.cbTraces_SSGroup_Type.Location = new System.Drawing.Point(63, 119);
            this.cbTraces_SSGroup_Type.Name = "cbTraces_SSGroup_Type";
            this.cbTraces_SSGroup_Type.Size = new System.Drawing.Size(53, 17);
            this.cbTraces_SSGroup_Type.TabIndex = 21;
            this.cbTraces_SSGroup_Type.Text = "Type:";
            this.cbTraces_SSGroup_Type.UseVisualStyleBackColor = true;
            // 
            // olvQSTable_SecStds
            // 
            this.olvQSTable_SecStds.AllColumns.Add(this.olvCol_SecStds_Mass);
            this.olvQSTable_SecStds.AllColumns.Add(this.olvCol_SecStds_Comment);
            this.olvQSTable_SecStds.CellEditActivation = BrightIdeasSoftware.ObjectListView.CellEditActivateMode.DoubleClick;
            this.olvQSTable_SecStds.CellEditUseWholeCell = false;
            this.olvQSTable_SecStds.CheckedAspectName = "";
            this.olvQSTable_SecStds.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.olvCol_SecStds_Mass,
            this.olvCol_SecStds_Comment});
            this.olvQSTable_SecStds.ContextMenuStrip = this.cmsTraces_SecStds;
            this.olvQSTable_SecStds.Cursor = System.Windows.Forms.Cursors.Default;
            this.olvQSTable_SecStds.Dock = System.Windows.Forms.DockStyle.Left;
            this.olvQSTable_SecStds.EmptyListMsg = "No masses in project.";
            this.olvQSTable_SecStds.EmptyListMsgFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.olvQSTable_SecStds.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F);
            this.olvQSTable_SecStds.FullRowSelect = true;
            this.olvQSTable_SecStds.GridLines = true;
            this.olvQSTable_SecStds.HasCollapsibleGroups = false;
            this.olvQSTable_SecStds.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
            this.olvQSTable_SecStds.HideSelection = false;
            this.olvQSTable_SecStds.Location = new System.Drawing.Point(3, 3);
            this.olvQSTable_SecStds.Name = "olvQSTable_SecStds";
            this.olvQSTable_SecStds.ShowGroups = false;
            this.olvQSTable_SecStds.ShowImagesOnSubItems = true;
            this.olvQSTable_SecStds.ShowSortIndicators = false;
            this.olvQSTable_SecStds.Size = new System.Drawing.Size(668, 301);
            this.olvQSTable_SecStds.TabIndex = 14;
            this.olvQSTable_SecStds.UseAlternatingBackColors = true;
            this.olvQSTable_SecStds.UseCellFormatEvents = true;
            this.olvQSTable_SecStds.UseCompatibleStateImageBehavior = false;
            this.olvQSTable_SecStds.UseSubItemCheckBoxes = true;
            this.olvQSTable_SecStds.UseTranslucentSelection = true;
            this.olvQSTable_SecStds.View = System.Windows.Forms.View.Details;
            this.olvQSTable_SecStds.FormatCell += new System.EventHandler<BrightIdeasSoftware.FormatCellEventArgs>(this.OlvQSTable_SecStds_FormatCell);
            this.olvQSTable_SecStds.FormatRow += new System.EventHandler<BrightIdeasSoftware.FormatRowEventArgs>(this.olvQSTable_SecStds_FormatRow);
            // 
            // olvCol_SecStds_Mass
            // 
            this.olvCol_SecStds_Mass.AspectName = "Mass";
            this.olvCol_SecStds_Mass.HeaderTextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            this.olvCol_SecStds_Mass.IsEditable = false;
            this.olvCol_SecStds_Mass.Text = "Analyte";
            this.olvCol_SecStds_Mass.Width = 80;
            // 
            // olvCol_SecStds_Comment
            // 
            this.olvCol_SecStds_Comment.AspectName = "CommentSecStds";
            this.olvCol_SecStds_Comment.Text = "Comment";
            this.olvCol_SecStds_Comment.Width = 80;
            // 
            // tpDownHole
            // 
            this.tpDownHole.Controls.Add(this.groupBox5);
            this.tpDownHole.Controls.Add(this.olvDownHole);
            this.tpDownHole.Location = new System.Drawing.Point(4, 28);
            this.tpDownHole.Name = "tpDownHole";
            this.tpDownHole.Padding = new System.Windows.Forms.Padding(3);
            this.tpDownHole.Size = new System.Drawing.Size(895, 307);
            this.tpDownHole.TabIndex = 3;
            this.tpDownHole.Text = "Down-Hole";
            this.tpDownHole.UseVisualStyleBackColor = true;
            // 
            // groupBox5
            // 
            this.groupBox5.Controls.Add(this.cbTraces_DHGroup_RepRate);
            this.groupBox5.Controls.Add(this.cbTraces_DHGroup_ScanRate);
            this.groupBox5.Controls.Add(this.cbTraces_DHGroup_Fluence);
            this.groupBox5.Controls.Add(this.cbTraces_DHGroup_SpotSize);
            this.groupBox5.Controls.Add(this.cbTraces_DHGroup_Type);
            this.groupBox5.Dock = System.Windows.Forms.DockStyle.Right;
            this.groupBox5.Enabled = false;
            this.groupBox5.Location = new System.Drawing.Point(712, 3);
            this.groupBox5.Name = "groupBox5";
            this.groupBox5.Padding = new System.Windows.Forms.Padding(12);
            this.groupBox5.Size = new System.Drawing.Size(180, 301);
            this.groupBox5.TabIndex = 33;
            this.groupBox5.TabStop = false;
            this.groupBox5.Text = "Down-Hole Models Grouped By:";
            // 
            // cbTraces_DHGroup_RepRate
            // 
            this.cbTraces_DHGroup_RepRate.AutoSize = true;
            this.cbTraces_DHGroup_RepRate.CheckAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.cbTraces_DHGroup_RepRate.Location = new System.Drawing.Point(41, 73);
            this.cbTraces_DHGroup_RepRate.Name = "cbTraces_DHGroup_RepRate";
            this.cbTraces_DHGroup_RepRate.Size = new System.Drawing.Size(75, 17);
            this.cbTraces_DHGroup_RepRate.TabIndex = 23;
            this.cbTraces_DHGroup_RepRate.Text = "Rep-Rate:";
            this.cbTraces_DHGroup_RepRate.UseVisualStyleBackColor = true;
            // 
            // cbTraces_DHGroup_ScanRate
            // 
            this.cbTraces_DHGroup_ScanRate.AutoSize = true;
            this.cbTraces_DHGroup_ScanRate.CheckAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.cbTraces_DHGroup_ScanRate.Location = new System.Drawing.Point(36, 142);
            this.cbTraces_DHGroup_ScanRate.Name = "cbTraces_DHGroup_ScanRate";
            this.cbTraces_DHGroup_ScanRate.Size = new System.Drawing.Size(80, 17);
            this.cbTraces_DHGroup_ScanRate.TabIndex = 20;
            this.cbTraces_DHGroup_ScanRate.Text = "Scan Rate:";
            this.cbTraces_DHGroup_ScanRate.UseVisualStyleBackColor = true;
            // 
            // cbTraces_DHGroup_Fluence
            // 
            this.cbTraces_DHGroup_Fluence.AutoSize = true;
            this.cbTraces_DHGroup_Fluence.CheckAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.cbTraces_DHGroup_Fluence.Location = new System.Drawing.Point(49, 96);
            this.cbTraces_DHGroup_Fluence.Name = "cbTraces_DHGroup_Fluence";
            this.cbTraces_DHGroup_Fluence.Size = new System.Drawing.Size(67, 17);
            this.cbTraces_DHGroup_Fluence.TabIndex = 22;
            this.cbTraces_DHGroup_Fluence.Text = "Fluence:";
            this.cbTraces_DHGroup_Fluence.UseVisualStyleBackColor = true;
            // 
            // cbTraces_DHGroup_SpotSize
            // 
            this.cbTraces_DHGroup_SpotSize.AutoSize = true;
            this.cbTraces_DHGroup_SpotSize.CheckAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.cbTraces_DHGroup_SpotSize.Location = new System.Drawing.Point(41, 50);
            this.cbTraces_DHGroup_SpotSize.Name = "cbTraces_DHGroup_SpotSize";
            this.cbTraces_DHGroup_SpotSize.Size = new System.Drawing.Size(74, 17);
            this.cbTraces_DHGroup_SpotSize.TabIndex = 19;
            this.cbTraces_DHGroup_SpotSize.Text = "Spot Size:";
            this.cbTraces_DHGroup_SpotSize.UseVisualStyleBackColor = true;
            // 
            // cbTraces_DHGroup_Type
            // 
            this.cbTraces_DHGroup_Type.AutoSize = true;
            this.cbTraces_DHGroup_Type.CheckAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.cbTraces_DHGroup_Type.Location = new System.Drawing.Point(63, 119);
            this.cbTraces_DHGroup_Type.Name = "cbTraces_DHGroup_Type";
            this.cbTraces_DHGroup_Type.Size = new System.Drawing.Size(53, 17);
            this.cbTraces_DHGroup_Type.TabIndex = 21;
            this.cbTraces_DHGroup_Type.Text = "Type:";
            this.cbTraces_DHGroup_Type.UseVisualStyleBackColor = true;
            // 
            // olvDownHole
            // 
            this.olvDownHole.AllColumns.Add(this.olvCol_DownHole_Mass);
            this.olvDownHole.AllColumns.Add(this.olvCol_DownHole_Model);
            this.olvDownHole.AllColumns.Add(this.olvCol_DownHole_Comment);
            this.olvDownHole.CellEditActivation = BrightIdeasSoftware.ObjectListView.CellEditActivateMode.DoubleClick;
            this.olvDownHole.CellEditUseWholeCell = false;
            this.olvDownHole.CheckedAspectName = "";
            this.olvDownHole.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.olvCol_DownHole_Mass,
            this.olvCol_DownHole_Model,
            this.olvCol_DownHole_Comment});
            this.olvDownHole.ContextMenuStrip = this.cmsTraces_DownHole;
            this.olvDownHole.Cursor = System.Windows.Forms.Cursors.Default;
            this.olvDownHole.Dock = System.Windows.Forms.DockStyle.Left;
            this.olvDownHole.EmptyListMsg = "No masses in project.";
            this.olvDownHole.EmptyListMsgFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.olvDownHole.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F);
            this.olvDownHole.FullRowSelect = true;
            this.olvDownHole.GridLines = true;
            this.olvDownHole.HasCollapsibleGroups = false;
            this.olvDownHole.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
            this.olvDownHole.HideSelection = false;
            this.olvDownHole.Location = new System.Drawing.Point(3, 3);
            this.olvDownHole.Name = "olvDownHole";
            this.olvDownHole.ShowGroups = false;
            this.olvDownHole.ShowImagesOnSubItems = true;
            this.olvDownHole.ShowSortIndicators = false;
            this.olvDownHole.Size = new System.Drawing.Size(687, 301);
            this.olvDownHole.TabIndex = 15;
            this.olvDownHole.UseAlternatingBackColors = true;
            this.olvDownHole.UseCompatibleStateImageBehavior = false;
            this.olvDownHole.UseSubItemCheckBoxes = true;
            this.olvDownHole.UseTranslucentSelection = true;
            this.olvDownHole.View = System.Windows.Forms.View.Details;
            this.olvDownHole.FormatRow += new System.EventHandler<BrightIdeasSoftware.FormatRowEventArgs>(this.olvDownHole_FormatRow);
            // 
            // olvCol_DownHole_Mass
            // 
            this.olvCol_DownHole_Mass.AspectName = "Mass";
            this.olvCol_DownHole_Mass.CellEditUseWholeCell = true;
            this.olvCol_DownHole_Mass.IsEditable = false;
            this.olvCol_DownHole_Mass.Text = "Analyte";
            this.olvCol_DownHole_Mass.Width = 80;
            // 
            // olvCol_DownHole_Model
            // 
            this.olvCol_DownHole_Model.AspectName = "DownHoleModel";
            this.olvCol_DownHole_Model.CellEditUseWholeCell = true;
            this.olvCol_DownHole_Model.Text = "Down-Hole Correction";
            this.olvCol_DownHole_Model.Width = 200;
            // 
            // olvCol_DownHole_Comment
            // 
            this.olvCol_DownHole_Comment.AspectName = "CommentDownHole";
            this.olvCol_DownHole_Comment.Text = "Comment";
            this.olvCol_DownHole_Comment.Width = 80;
            // 
            // tpElementMapping
            // 
            this.tpElementMapping.Controls.Add(this.olvElementMapping);
            this.tpElementMapping.Location = new System.Drawing.Point(4, 28);
            this.tpElementMapping.Name = "tpElementMapping";
            this.tpElementMapping.Padding = new System.Windows.Forms.Padding(3);
            this.tpElementMapping.Size = new System.Drawing.Size(895, 307);
            this.tpElementMapping.TabIndex = 4;
            this.tpElementMapping.Text = "Elements";
            this.tpElementMapping.UseVisualStyleBackColor = true;
            // 
            // olvElementMapping
            // 
            this.olvElementMapping.AllColumns.Add(this.olvCol_ElMap_Element);
            this.olvElementMapping.AllColumns.Add(this.olvCol_ElMap_Operation);
            this.olvElementMapping.AllColumns.Add(this.olvCol_ElMap_Masses);
            this.olvElementMapping.AllColumns.Add(this.olvCol_ElMap_Comment);
            this.olvElementMapping.CellEditActivation = BrightIdeasSoftware.ObjectListView.CellEditActivateMode.DoubleClick;
            this.olvElementMapping.CellEditUseWholeCell = false;
            this.olvElementMapping.CheckedAspectName = "";
            this.olvElementMapping.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.olvCol_ElMap_Element,
            this.olvCol_ElMap_Operation,
            this.olvCol_ElMap_Masses,
            this.olvCol_ElMap_Comment});
            this.olvElementMapping.ContextMenuStrip = this.cmsTraces_CalStds;
            this.olvElementMapping.Cursor = System.Windows.Forms.Cursors.Default;
            this.olvElementMapping.Dock = System.Windows.Forms.DockStyle.Fill;
            this.olvElementMapping.EmptyListMsg = "No masses in project.";
            this.olvElementMapping.EmptyListMsgFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.olvElementMapping.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F);
            this.olvElementMapping.FullRowSelect = true;
            this.olvElementMapping.GridLines = true;
            this.olvElementMapping.HasCollapsibleGroups = false;
            this.olvElementMapping.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
            this.olvElementMapping.HideSelection = false;
            this.olvElementMapping.Location = new System.Drawing.Point(3, 3);
            this.olvElementMapping.Name = "olvElementMapping";
            this.olvElementMapping.ShowGroups = false;
            this.olvElementMapping.ShowImagesOnSubItems = true;
            this.olvElementMapping.ShowSortIndicators = false;
            this.olvElementMapping.Size = new System.Drawing.Size(889, 301);
            this.olvElementMapping.TabIndex = 14;
            this.olvElementMapping.UseAlternatingBackColors = true;
            this.olvElementMapping.UseCompatibleStateImageBehavior = false;
            this.olvElementMapping.UseSubItemCheckBoxes = true;
            this.olvElementMapping.UseTranslucentSelection = true;
            this.olvElementMapping.View = System.Windows.Forms.View.Details;
            // 
            // olvCol_ElMap_Element
            // 
            this.olvCol_ElMap_Element.AspectName = "Element";
            this.olvCol_ElMap_Element.CellEditUseWholeCell = true;
            this.olvCol_ElMap_Element.IsEditable = false;
            this.olvCol_ElMap_Element.Text = "Element";
            this.olvCol_ElMap_Element.Width = 100;
            // 
            // olvCol_ElMap_Operation
            // 
            this.olvCol_ElMap_Operation.AspectName = "Operation";
            this.olvCol_ElMap_Operation.Text = "Operation";
            this.olvCol_ElMap_Operation.Width = 100;
            // 
            // olvCol_ElMap_Masses
            // 
            this.olvCol_ElMap_Masses.AspectName = "AspectMasses";
            this.olvCol_ElMap_Masses.Text = "Masses";
            this.olvCol_ElMap_Masses.Width = 300;
            // 
            // olvCol_ElMap_Comment
            // 
            this.olvCol_ElMap_Comment.AspectName = "CommentElements";
            this.olvCol_ElMap_Comment.Text = "Comment";
            this.olvCol_ElMap_Comment.Width = 80;
            // 
            // gbTraceQuantOptions
            // 
            this.gbTraceQuantOptions.Controls.Add(this.textBox1);
            this.gbTraceQuantOptions.Controls.Add(this.cbTraces_DownHole);
            this.gbTraceQuantOptions.Controls.Add(this.cbTraces_SecStds);
            this.gbTraceQuantOptions.Controls.Add(this.label4);
            this.gbTraceQuantOptions.Controls.Add(this.comboBox1);
            this.gbTraceQuantOptions.Controls.Add(this.Lbl_Quant_Type);
            this.gbTraceQuantOptions.Dock = System.Windows.Forms.DockStyle.Top;
            this.gbTraceQuantOptions.Location = new System.Drawing.Point(3, 3);
            this.gbTraceQuantOptions.Margin = new System.Windows.Forms.Padding(12);
            this.gbTraceQuantOptions.Name = "gbTraceQuantOptions";
            this.gbTraceQuantOptions.Padding = new System.Windows.Forms.Padding(12);
            this.gbTraceQuantOptions.Size = new System.Drawing.Size(903, 210);
            this.gbTraceQuantOptions.TabIndex = 17;
            this.gbTraceQuantOptions.TabStop = false;
            this.gbTraceQuantOptions.Text = "Quantification Options";
            // 
            // textBox1
            // 
            this.textBox1.Location = new System.Drawing.Point(123, 53);
            this.textBox1.Name = "textBox1";
            this.textBox1.Size = new System.Drawing.Size(127, 20);
            this.textBox1.TabIndex = 13;
            this.textBox1.Validating += new System.ComponentModel.CancelEventHandler(this.textBox1_Validating);
            this.textBox1.Validated += new System.EventHandler(this.QSEditValidated_Validated);
            // 
            // cbTraces_DownHole
            // 
            this.cbTraces_DownHole.AutoSize = true;
            this.cbTraces_DownHole.CheckAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.cbTraces_DownHole.Location = new System.Drawing.Point(18, 137);
            this.cbTraces_DownHole.Name = "cbTraces_DownHole";
            this.cbTraces_DownHole.Size = new System.Drawing.Size(183, 17);
            this.cbTraces_DownHole.TabIndex = 12;
            this.cbTraces_DownHole.Text = "Correct Down-Hole Fractionation:";
            this.cbTraces_DownHole.UseVisualStyleBackColor = true;
            // 
            // cbTraces_SecStds
            // 
            this.cbTraces_SecStds.AutoSize = true;
            this.cbTraces_SecStds.CheckAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.cbTraces_SecStds.Location = new System.Drawing.Point(18, 160);
            this.cbTraces_SecStds.Name = "cbTraces_SecStds";
            this.cbTraces_SecStds.Size = new System.Drawing.Size(198, 17);
            this.cbTraces_SecStds.TabIndex = 11;
            this.cbTraces_SecStds.Text = "Use Secondary Standard correction:";
            this.cbTraces_SecStds.UseVisualStyleBackColor = true;
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(15, 56);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(93, 13);
            this.label4.TabIndex = 8;
            this.label4.Text = "Default Total wt%:";
            // 
            // comboBox1
            // 
            this.comboBox1.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBox1.FormattingEnabled = true;
            this.comboBox1.Location = new System.Drawing.Point(123, 21);
            this.comboBox1.Name = "comboBox1";
            this.comboBox1.Size = new System.Drawing.Size(252, 21);
            this.comboBox1.TabIndex = 7;
            this.comboBox1.Validated += new System.EventHandler(this.QSEditValidated_Validated);
            // 
            // Lbl_Quant_Type
            // 
            this.Lbl_Quant_Type.AutoSize = true;
            this.Lbl_Quant_Type.Location = new System.Drawing.Point(15, 25);
            this.Lbl_Quant_Type.Name = "Lbl_Quant_Type";
            this.Lbl_Quant_Type.Size = new System.Drawing.Size(102, 13);
            this.Lbl_Quant_Type.TabIndex = 6;
            this.Lbl_Quant_Type.Text = "Quantification Type:";
            // 
            // tpUPb
            // 
            this.tpUPb.Controls.Add(this.olvUPb_Standards);
            this.tpUPb.Controls.Add(this.gbUPbOptions);
            this.tpUPb.ImageIndex = 0;
            this.tpUPb.Location = new System.Drawing.Point(4, 28);
            this.tpUPb.Name = "tpUPb";
            this.tpUPb.Padding = new System.Windows.Forms.Padding(3);
            this.tpUPb.Size = new System.Drawing.Size(909, 570);
            this.tpUPb.TabIndex = 2;
            this.tpUPb.Text = "UPb Dating";
            this.tpUPb.UseVisualStyleBackColor = true;
            // 
            // olvUPb_Standards
            // 
            this.olvUPb_Standards.AllColumns.Add(this.olvCol_UPb_Name);
            this.olvUPb_Standards.AllColumns.Add(this.olvCol_UPb_Enabled);
            this.olvUPb_Standards.AllColumns.Add(this.olvCol_UPb_Ratio);
            this.olvUPb_Standards.AllColumns.Add(this.olvCol_UPb_MeasuredRatio);
            this.olvUPb_Standards.AllColumns.Add(this.olvCol_UPb_SRMName);
            this.olvUPb_Standards.AllColumns.Add(this.olvCol_UPb_DownHole);
            this.olvUPb_Standards.AllColumns.Add(this.olvCol_UPb_ExcessUncertainty);
            this.olvUPb_Standards.AllColumns.Add(this.olvCol_UPb_Description);
            this.olvUPb_Standards.CellEditActivation = BrightIdeasSoftware.ObjectListView.CellEditActivateMode.DoubleClick;
            this.olvUPb_Standards.CellEditUseWholeCell = false;
            this.olvUPb_Standards.CheckedAspectName = "";
            this.olvUPb_Standards.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.olvCol_UPb_Name,
            this.olvCol_UPb_Enabled,
            this.olvCol_UPb_Ratio,
            this.olvCol_UPb_MeasuredRatio,
            this.olvCol_UPb_SRMName,
            this.olvCol_UPb_DownHole,
            this.olvCol_UPb_ExcessUncertainty,
            this.olvCol_UPb_Description});
            this.olvUPb_Standards.Cursor = System.Windows.Forms.Cursors.Default;
            this.olvUPb_Standards.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.olvUPb_Standards.EmptyListMsg = "No masses in project.";
            this.olvUPb_Standards.EmptyListMsgFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.olvUPb_Standards.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F);
            this.olvUPb_Standards.FullRowSelect = true;
            this.olvUPb_Standards.GridLines = true;
            this.olvUPb_Standards.HasCollapsibleGroups = false;
            this.olvUPb_Standards.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
            this.olvUPb_Standards.HideSelection = false;
            this.olvUPb_Standards.Location = new System.Drawing.Point(3, 228);
            this.olvUPb_Standards.Name = "olvUPb_Standards";
            this.olvUPb_Standards.ShowGroups = false;
            this.olvUPb_Standards.ShowImagesOnSubItems = true;
            this.olvUPb_Standards.ShowSortIndicators = false;
            this.olvUPb_Standards.Size = new System.Drawing.Size(903, 339);
            this.olvUPb_Standards.TabIndex = 14;
            this.olvUPb_Standards.UseAlternatingBackColors = true;
            this.olvUPb_Standards.UseCellFormatEvents = true;
            this.olvUPb_Standards.UseCompatibleStateImageBehavior = false;
            this.olvUPb_Standards.UseSubItemCheckBoxes = true;
            this.olvUPb_Standards.UseTranslucentSelection = true;
            this.olvUPb_Standards.View = System.Windows.Forms.View.Details;
            this.olvUPb_Standards.CellEditFinished += new BrightIdeasSoftware.CellEditEventHandler(this.olvUPb_Standards_CellEditFinished);
            this.olvUPb_Standards.CellEditFinishing += new BrightIdeasSoftware.CellEditEventHandler(this.olvUPb_Standards_CellEditFinishing);
            this.olvUPb_Standards.CellEditStarting += new BrightIdeasSoftware.CellEditEventHandler(this.olvUPb_Standards_CellEditStarting);
            this.olvUPb_Standards.FormatRow += new System.EventHandler<BrightIdeasSoftware.FormatRowEventArgs>(this.olvUPb_Standards_FormatRow);
            // 
            // olvCol_UPb_Name
            // 
            this.olvCol_UPb_Name.AspectName = "Name";
            this.olvCol_UPb_Name.CellEditUseWholeCell = true;
            this.olvCol_UPb_Name.IsEditable = false;
            this.olvCol_UPb_Name.Text = "Name";
            this.olvCol_UPb_Name.Width = 160;
            // 
            // olvCol_UPb_Enabled
            // 
            this.olvCol_UPb_Enabled.AspectName = "";
            this.olvCol_UPb_Enabled.CellEditUseWholeCell = true;
            this.olvCol_UPb_Enabled.CheckBoxes = true;
            this.olvCol_UPb_Enabled.Text = "Enabled";
            this.olvCol_UPb_Enabled.TriStateCheckBoxes = true;
            this.olvCol_UPb_Enabled.Width = 80;
            // 
            // olvCol_UPb_Ratio
            // 
            this.olvCol_UPb_Ratio.AspectName = "Ratio.MassRatioString";
            this.olvCol_UPb_Ratio.CellEditUseWholeCell = true;
            this.olvCol_UPb_Ratio.IsEditable = false;
            this.olvCol_UPb_Ratio.Text = "Nominal Ratio";
            this.olvCol_UPb_Ratio.Width = 120;
            // 
            // olvCol_UPb_MeasuredRatio
            // 
            this.olvCol_UPb_MeasuredRatio.AspectName = "MeasuredRatio";
            this.olvCol_UPb_MeasuredRatio.CellEditUseWholeCell = true;
            this.olvCol_UPb_MeasuredRatio.IsEditable = false;
            this.olvCol_UPb_MeasuredRatio.Text = "Measured Ratio";
            this.olvCol_UPb_MeasuredRatio.Width = 120;
            // 
            // olvCol_UPb_SRMName
            // 
            this.olvCol_UPb_SRMName.AspectName = "SRMName";
            this.olvCol_UPb_SRMName.CellEditUseWholeCell = true;
            this.olvCol_UPb_SRMName.Text = "RM";
            this.olvCol_UPb_SRMName.Width = 120;
            // 
            // olvCol_UPb_DownHole
            // 
            this.olvCol_UPb_DownHole.AspectName = "DownHoleModel";
            this.olvCol_UPb_DownHole.CellEditUseWholeCell = true;
            this.olvCol_UPb_DownHole.Text = "Down-Hole Model";
            this.olvCol_UPb_DownHole.Width = 100;
            // 
            // olvCol_UPb_ExcessUncertainty
            // 
            this.olvCol_UPb_ExcessUncertainty.AspectName = "ExcessUncertainty";
            this.olvCol_UPb_ExcessUncertainty.AspectToStringFormat = "{0:0.000}";
            this.olvCol_UPb_ExcessUncertainty.CellEditUseWholeCell = true;
            this.olvCol_UPb_ExcessUncertainty.Text = "Excess Uncertainty (%)";
            this.olvCol_UPb_ExcessUncertainty.Width = 80;
            // 
            // olvCol_UPb_Description
            // 
            this.olvCol_UPb_Description.AspectName = "Description";
            this.olvCol_UPb_Description.CellEditUseWholeCell = true;
            this.olvCol_UPb_Description.Text = "Comment";
            this.olvCol_UPb_Description.Width = 120;
            // 
            // gbUPbOptions
            // 
            this.gbUPbOptions.Controls.Add(this.groupBox1);
            this.gbUPbOptions.Controls.Add(this.gbCPb);
            this.gbUPbOptions.Controls.Add(this.gbCalcRatios);
            this.gbUPbOptions.Dock = System.Windows.Forms.DockStyle.Top;
            this.gbUPbOptions.Location = new System.Drawing.Point(3, 3);
            this.gbUPbOptions.Margin = new System.Windows.Forms.Padding(12);
            this.gbUPbOptions.Name = "gbUPbOptions";
            this.gbUPbOptions.Padding = new System.Windows.Forms.Padding(12);
            this.gbUPbOptions.Size = new System.Drawing.Size(903, 210);
            this.gbUPbOptions.TabIndex = 10;
            this.gbUPbOptions.TabStop = false;
            this.gbUPbOptions.Text = "Quantification Options";
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.cbUPb_DownHole_SpotSize);
            this.groupBox1.Controls.Add(this.cbUPb_DownHole_ScanRate);
            this.groupBox1.Controls.Add(this.cbUPb_DownHole_Type);
            this.groupBox1.Controls.Add(this.cbUPb_DownHole_Fluence);
            this.groupBox1.Controls.Add(this.cbUPb_DownHole_RepRate);
            this.groupBox1.Location = new System.Drawing.Point(18, 20);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Padding = new System.Windows.Forms.Padding(12);
            this.groupBox1.Size = new System.Drawing.Size(264, 101);
            this.groupBox1.TabIndex = 21;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Group Down-Hole and Calibrations Models By:";
            // 
            // cbUPb_DownHole_SpotSize
            // 
            this.cbUPb_DownHole_SpotSize.AutoSize = true;
            this.cbUPb_DownHole_SpotSize.CheckAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.cbUPb_DownHole_SpotSize.Location = new System.Drawing.Point(15, 28);
            this.cbUPb_DownHole_SpotSize.Name = "cbUPb_DownHole_SpotSize";
            this.cbUPb_DownHole_SpotSize.Size = new System.Drawing.Size(74, 17);
            this.cbUPb_DownHole_SpotSize.TabIndex = 13;
            this.cbUPb_DownHole_SpotSize.Text = "Spot Size:";
            this.cbUPb_DownHole_SpotSize.UseVisualStyleBackColor = true;
            // 
            // cbUPb_DownHole_ScanRate
            // 
            this.cbUPb_DownHole_ScanRate.AutoSize = true;
            this.cbUPb_DownHole_ScanRate.CheckAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.cbUPb_DownHole_ScanRate.Location = new System.Drawing.Point(121, 51);
            this.cbUPb_DownHole_ScanRate.Name = "cbUPb_DownHole_ScanRate";
            this.cbUPb_DownHole_ScanRate.Size = new System.Drawing.Size(80, 17);
            this.cbUPb_DownHole_ScanRate.TabIndex = 14;
            this.cbUPb_DownHole_ScanRate.Text = "Scan Rate:";
            this.cbUPb_DownHole_ScanRate.UseVisualStyleBackColor = true;
            // 
            // cbUPb_DownHole_Type
            // 
            this.cbUPb_DownHole_Type.AutoSize = true;
            this.cbUPb_DownHole_Type.CheckAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.cbUPb_DownHole_Type.Location = new System.Drawing.Point(148, 28);
            this.cbUPb_DownHole_Type.Name = "cbUPb_DownHole_Type";
            this.cbUPb_DownHole_Type.Size = new System.Drawing.Size(53, 17);
            this.cbUPb_DownHole_Type.TabIndex = 15;
            this.cbUPb_DownHole_Type.Text = "Type:";
            this.cbUPb_DownHole_Type.UseVisualStyleBackColor = true;
            // 
            // cbUPb_DownHole_Fluence
            // 
            this.cbUPb_DownHole_Fluence.AutoSize = true;
            this.cbUPb_DownHole_Fluence.CheckAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.cbUPb_DownHole_Fluence.Location = new System.Drawing.Point(22, 74);
            this.cbUPb_DownHole_Fluence.Name = "cbUPb_DownHole_Fluence";
            this.cbUPb_DownHole_Fluence.Size = new System.Drawing.Size(67, 17);
            this.cbUPb_DownHole_Fluence.TabIndex = 16;
            this.cbUPb_DownHole_Fluence.Text = "Fluence:";
            this.cbUPb_DownHole_Fluence.UseVisualStyleBackColor = true;
            // 
            // cbUPb_DownHole_RepRate
            // 
            this.cbUPb_DownHole_RepRate.AutoSize = true;
            this.cbUPb_DownHole_RepRate.CheckAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.cbUPb_DownHole_RepRate.Location = new System.Drawing.Point(14, 51);
            this.cbUPb_DownHole_RepRate.Name = "cbUPb_DownHole_RepRate";
            this.cbUPb_DownHole_RepRate.Size = new System.Drawing.Size(75, 17);
            this.cbUPb_DownHole_RepRate.TabIndex = 17;
            this.cbUPb_DownHole_RepRate.Text = "Rep-Rate:";
            this.cbUPb_DownHole_RepRate.UseVisualStyleBackColor = true;
            // 
            // gbCPb
            // 
            this.gbCPb.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.gbCPb.Controls.Add(this.tbCPbCustomAge);
            this.gbCPb.Controls.Add(this.label13);
            this.gbCPb.Controls.Add(this.olvCPbCustomComp);
            this.gbCPb.Controls.Add(this.cboCPbComposition);
            this.gbCPb.Controls.Add(this.label12);
            this.gbCPb.Controls.Add(this.pbCPbStatus);
            this.gbCPb.Controls.Add(this.cboCPbModel);
            this.gbCPb.Controls.Add(this.label8);
            this.gbCPb.Location = new System.Drawing.Point(288, 20);
            this.gbCPb.Name = "gbCPb";
            this.gbCPb.Padding = new System.Windows.Forms.Padding(12);
            this.gbCPb.Size = new System.Drawing.Size(600, 173);
            this.gbCPb.TabIndex = 20;
            this.gbCPb.TabStop = false;
            this.gbCPb.Text = "Common Lead Removal From Calibration RMs";
            // 
            // tbCPbCustomAge
            // 
            this.tbCPbCustomAge.Location = new System.Drawing.Point(79, 138);
            this.tbCPbCustomAge.Name = "tbCPbCustomAge";
            this.tbCPbCustomAge.Size = new System.Drawing.Size(183, 20);
            this.tbCPbCustomAge.TabIndex = 8;
            this.tbCPbCustomAge.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.TextBox_KeyPress);
            this.tbCPbCustomAge.Validated += new System.EventHandler(this.tbCPbCustomAge_Validated);
            // 
            // label13
            // 
            this.label13.AutoSize = true;
            this.label13.Location = new System.Drawing.Point(15, 120);
            this.label13.Name = "label13";
            this.label13.Size = new System.Drawing.Size(162, 13);
            this.label13.TabIndex = 7;
            this.label13.Text = "Custom Common Lead Age (Ma):";
            // 
            // olvCPbCustomComp
            // 
            this.olvCPbCustomComp.AllColumns.Add(this.olvCol_IsoComp_MassRatio);
            this.olvCPbCustomComp.AllColumns.Add(this.olvCol_IsoComp_RatioByAtoms);
            this.olvCPbCustomComp.AllColumns.Add(this.olvCol_IsoComp_RatioByMass);
            this.olvCPbCustomComp.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.olvCPbCustomComp.CellEditActivation = BrightIdeasSoftware.ObjectListView.CellEditActivateMode.DoubleClick;
            this.olvCPbCustomComp.CellEditUseWholeCell = false;
            this.olvCPbCustomComp.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.olvCol_IsoComp_MassRatio,
            this.olvCol_IsoComp_RatioByAtoms,
            this.olvCol_IsoComp_RatioByMass});
            this.olvCPbCustomComp.Cursor = System.Windows.Forms.Cursors.Default;
            this.olvCPbCustomComp.EmptyListMsg = "Common Lead Custom Composition";
            this.olvCPbCustomComp.EmptyListMsgFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.olvCPbCustomComp.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.olvCPbCustomComp.FullRowSelect = true;
            this.olvCPbCustomComp.GridLines = true;
            this.olvCPbCustomComp.HasCollapsibleGroups = false;
            this.olvCPbCustomComp.HideSelection = false;
            this.olvCPbCustomComp.Location = new System.Drawing.Point(294, 18);
            this.olvCPbCustomComp.Name = "olvCPbCustomComp";
            this.olvCPbCustomComp.ShowGroups = false;
            this.olvCPbCustomComp.Size = new System.Drawing.Size(291, 140);
            this.olvCPbCustomComp.TabIndex = 6;
            this.olvCPbCustomComp.UseAlternatingBackColors = true;
            this.olvCPbCustomComp.UseCompatibleStateImageBehavior = false;
            this.olvCPbCustomComp.UseHotItem = true;
            this.olvCPbCustomComp.UseOverlays = false;
            this.olvCPbCustomComp.UseTranslucentHotItem = true;
            this.olvCPbCustomComp.UseTranslucentSelection = true;
            this.olvCPbCustomComp.View = System.Windows.Forms.View.Details;
            this.olvCPbCustomComp.CellEditFinished += new BrightIdeasSoftware.CellEditEventHandler(this.olvCPbCustomComp_CellEditFinished);
            // 
            // olvCol_IsoComp_MassRatio
            // 
            this.olvCol_IsoComp_MassRatio.AspectName = "MassRatio.MassRatioString";
            this.olvCol_IsoComp_MassRatio.Groupable = false;
            this.olvCol_IsoComp_MassRatio.IsEditable = false;
            this.olvCol_IsoComp_MassRatio.Text = "Isotopes";
            this.olvCol_IsoComp_MassRatio.Width = 120;
            // 
            // olvCol_IsoComp_RatioByAtoms
            // 
            this.olvCol_IsoComp_RatioByAtoms.AspectName = "";
            this.olvCol_IsoComp_RatioByAtoms.Groupable = false;
            this.olvCol_IsoComp_RatioByAtoms.Text = "Ratio (By Atoms)";
            this.olvCol_IsoComp_RatioByAtoms.ToolTipText = "Num Atoms of Isotope 1 / Num Atoms of Isotope 2";
            this.olvCol_IsoComp_RatioByAtoms.Width = 120;
            // 
            // olvCol_IsoComp_RatioByMass
            // 
            this.olvCol_IsoComp_RatioByMass.AspectName = "";
            this.olvCol_IsoComp_RatioByMass.Text = "Ratio (By Mass)";
            this.olvCol_IsoComp_RatioByMass.ToolTipText = "Total Mass of Isotope 1 / Total Mass of Isotope 2";
            this.olvCol_IsoComp_RatioByMass.Width = 120;
            // 
            // cboCPbComposition
            // 
            this.cboCPbComposition.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboCPbComposition.FormattingEnabled = true;
            this.cboCPbComposition.Location = new System.Drawing.Point(52, 85);
            this.cboCPbComposition.Name = "cboCPbComposition";
            this.cboCPbComposition.Size = new System.Drawing.Size(210, 21);
            this.cboCPbComposition.TabIndex = 4;
            // 
            // label12
            // 
            this.label12.AutoSize = true;
            this.label12.Location = new System.Drawing.Point(15, 68);
            this.label12.Name = "label12";
            this.label12.Size = new System.Drawing.Size(138, 13);
            this.label12.TabIndex = 3;
            this.label12.Text = "Common Lead Composition:";
            // 
            // pbCPbStatus
            // 
            this.pbCPbStatus.Image = LorsaNor_Icons_v1.ErrWarning_16;
            this.pbCPbStatus.Location = new System.Drawing.Point(246, 29);
            this.pbCPbStatus.Name = "pbCPbStatus";
            this.pbCPbStatus.Size = new System.Drawing.Size(16, 16);
            this.pbCPbStatus.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.pbCPbStatus.TabIndex = 2;
            this.pbCPbStatus.TabStop = false;
            // 
            // cboCPbModel
            // 
            this.cboCPbModel.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboCPbModel.FormattingEnabled = true;
            this.cboCPbModel.Location = new System.Drawing.Point(79, 28);
            this.cboCPbModel.Name = "cboCPbModel";
            this.cboCPbModel.Size = new System.Drawing.Size(161, 21);
            this.cboCPbModel.TabIndex = 1;
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Location = new System.Drawing.Point(15, 32);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(52, 13);
            this.label8.TabIndex = 0;
            this.label8.Text = "Removal:";
            // 
            // gbCalcRatios
            // 
            this.gbCalcRatios.Controls.Add(this.cbUseComputed207235);
            this.gbCalcRatios.Location = new System.Drawing.Point(18, 127);
            this.gbCalcRatios.Name = "gbCalcRatios";
            this.gbCalcRatios.Padding = new System.Windows.Forms.Padding(12);
            this.gbCalcRatios.Size = new System.Drawing.Size(264, 66);
            this.gbCalcRatios.TabIndex = 19;
            this.gbCalcRatios.TabStop = false;
            this.gbCalcRatios.Text = "Calculated UPb Ratios";
            // 
            // cbUseComputed207235
            // 
            this.cbUseComputed207235.AutoSize = true;
            this.cbUseComputed207235.Location = new System.Drawing.Point(15, 30);
            this.cbUseComputed207235.Name = "cbUseComputed207235";
            this.cbUseComputed207235.Size = new System.Drawing.Size(221, 17);
            this.cbUseComputed207235.TabIndex = 23;
            this.cbUseComputed207235.Text = "Compute 207Pb/235U from 207Pb/238U";
            this.cbUseComputed207235.UseVisualStyleBackColor = true;
            // 
            // tpRatios
            // 
            this.tpRatios.Controls.Add(this.gbQuantRatioOptions);
            this.tpRatios.Controls.Add(this.tabControl1);
            this.tpRatios.Location = new System.Drawing.Point(4, 28);
            this.tpRatios.Name = "tpRatios";
            this.tpRatios.Padding = new System.Windows.Forms.Padding(3);
            this.tpRatios.Size = new System.Drawing.Size(909, 570);
            this.tpRatios.TabIndex = 3;
            this.tpRatios.Text = "Quantified Ratios";
            this.tpRatios.UseVisualStyleBackColor = true;
            // 
            // gbQuantRatioOptions
            // 
            this.gbQuantRatioOptions.Controls.Add(this.groupBox2);
            this.gbQuantRatioOptions.Controls.Add(this.cbRations_CorrectDownHoleFract);
            this.gbQuantRatioOptions.Controls.Add(this.cbRations_UseSecStdCorrections);
            this.gbQuantRatioOptions.Dock = System.Windows.Forms.DockStyle.Top;
            this.gbQuantRatioOptions.Location = new System.Drawing.Point(3, 3);
            this.gbQuantRatioOptions.Margin = new System.Windows.Forms.Padding(12);
            this.gbQuantRatioOptions.Name = "gbQuantRatioOptions";
            this.gbQuantRatioOptions.Padding = new System.Windows.Forms.Padding(12);
            this.gbQuantRatioOptions.Size = new System.Drawing.Size(903, 210);
            this.gbQuantRatioOptions.TabIndex = 19;
            this.gbQuantRatioOptions.TabStop = false;
            this.gbQuantRatioOptions.Text = "Quantification Options";
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.cbRations_GroupQuant_RepRate);
            this.groupBox2.Controls.Add(this.cbRations_GroupQuant_ScanRate);
            this.groupBox2.Controls.Add(this.cbRations_GroupQuant_Fluence);
            this.groupBox2.Controls.Add(this.cbRations_GroupQuant_SpotSize);
            this.groupBox2.Controls.Add(this.cbRations_GroupQuant_Type);
            this.groupBox2.Location = new System.Drawing.Point(18, 20);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Padding = new System.Windows.Forms.Padding(12);
            this.groupBox2.Size = new System.Drawing.Size(264, 101);
            this.groupBox2.TabIndex = 25;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "Group Down-Hole and Calibrations Models By:";
            // 
            // cbRations_GroupQuant_RepRate
            // 
            this.cbRations_GroupQuant_RepRate.AutoSize = true;
            this.cbRations_GroupQuant_RepRate.CheckAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.cbRations_GroupQuant_RepRate.Location = new System.Drawing.Point(14, 51);
            this.cbRations_GroupQuant_RepRate.Name = "cbRations_GroupQuant_RepRate";
            this.cbRations_GroupQuant_RepRate.Size = new System.Drawing.Size(75, 17);
            this.cbRations_GroupQuant_RepRate.TabIndex = 23;
            this.cbRations_GroupQuant_RepRate.Text = "Rep-Rate:";
            this.cbRations_GroupQuant_RepRate.UseVisualStyleBackColor = true;
            // 
            // cbRations_GroupQuant_ScanRate
            // 
            this.cbRations_GroupQuant_ScanRate.AutoSize = true;
            this.cbRations_GroupQuant_ScanRate.CheckAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.cbRations_GroupQuant_ScanRate.Location = new System.Drawing.Point(121, 51);
            this.cbRations_GroupQuant_ScanRate.Name = "cbRations_GroupQuant_ScanRate";
            this.cbRations_GroupQuant_ScanRate.Size = new System.Drawing.Size(80, 17);
            this.cbRations_GroupQuant_ScanRate.TabIndex = 20;
            this.cbRations_GroupQuant_ScanRate.Text = "Scan Rate:";
            this.cbRations_GroupQuant_ScanRate.UseVisualStyleBackColor = true;
            // 
            // cbRations_GroupQuant_Fluence
            // 
            this.cbRations_GroupQuant_Fluence.AutoSize = true;
            this.cbRations_GroupQuant_Fluence.CheckAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.cbRations_GroupQuant_Fluence.Location = new System.Drawing.Point(22, 74);
            this.cbRations_GroupQuant_Fluence.Name = "cbRations_GroupQuant_Fluence";
            this.cbRations_GroupQuant_Fluence.Size = new System.Drawing.Size(67, 17);
            this.cbRations_GroupQuant_Fluence.TabIndex = 22;
            this.cbRations_GroupQuant_Fluence.Text = "Fluence:";
            this.cbRations_GroupQuant_Fluence.UseVisualStyleBackColor = true;
            // 
            // cbRations_GroupQuant_SpotSize
            // 
            this.cbRations_GroupQuant_SpotSize.AutoSize = true;
            this.cbRations_GroupQuant_SpotSize.CheckAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.cbRations_GroupQuant_SpotSize.Location = new System.Drawing.Point(15, 28);
            this.cbRations_GroupQuant_SpotSize.Name = "cbRations_GroupQuant_SpotSize";
            this.cbRations_GroupQuant_SpotSize.Size = new System.Drawing.Size(74, 17);
            this.cbRations_GroupQuant_SpotSize.TabIndex = 19;
            this.cbRations_GroupQuant_SpotSize.Text = "Spot Size:";
            this.cbRations_GroupQuant_SpotSize.UseVisualStyleBackColor = true;
            // 
            // cbRations_GroupQuant_Type
            // 
            this.cbRations_GroupQuant_Type.AutoSize = true;
            this.cbRations_GroupQuant_Type.CheckAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.cbRations_GroupQuant_Type.Location = new System.Drawing.Point(148, 28);
            this.cbRations_GroupQuant_Type.Name = "cbRations_GroupQuant_Type";
            this.cbRations_GroupQuant_Type.Size = new System.Drawing.Size(53, 17);
            this.cbRations_GroupQuant_Type.TabIndex = 21;
            this.cbRations_GroupQuant_Type.Text = "Type:";
            this.cbRations_GroupQuant_Type.UseVisualStyleBackColor = true;
            // 
            // cbRations_CorrectDownHoleFract
            // 
            this.cbRations_CorrectDownHoleFract.AutoSize = true;
            this.cbRations_CorrectDownHoleFract.CheckAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.cbRations_CorrectDownHoleFract.Location = new System.Drawing.Point(18, 137);
            this.cbRations_CorrectDownHoleFract.Name = "cbRations_CorrectDownHoleFract";
            this.cbRations_CorrectDownHoleFract.Size = new System.Drawing.Size(183, 17);
            this.cbRations_CorrectDownHoleFract.TabIndex = 12;
            this.cbRations_CorrectDownHoleFract.Text = "Correct Down-Hole Fractionation:";
            this.cbRations_CorrectDownHoleFract.UseVisualStyleBackColor = true;
            // 
            // cbRations_UseSecStdCorrections
            // 
            this.cbRations_UseSecStdCorrections.AutoSize = true;
            this.cbRations_UseSecStdCorrections.CheckAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.cbRations_UseSecStdCorrections.Enabled = false;
            this.cbRations_UseSecStdCorrections.Location = new System.Drawing.Point(18, 160);
            this.cbRations_UseSecStdCorrections.Name = "cbRations_UseSecStdCorrections";
            this.cbRations_UseSecStdCorrections.Size = new System.Drawing.Size(198, 17);
            this.cbRations_UseSecStdCorrections.TabIndex = 11;
            this.cbRations_UseSecStdCorrections.Text = "Use Secondary Standard correction:";
            this.cbRations_UseSecStdCorrections.UseVisualStyleBackColor = true;
            // 
            // tabControl1
            // 
            this.tabControl1.Controls.Add(this.tpRatios_Ratios);
            this.tabControl1.Controls.Add(this.tpRatios_Quantification);
            this.tabControl1.Controls.Add(this.tpRatios_SecStds);
            this.tabControl1.Controls.Add(this.tpRatios_DownHole);
            this.tabControl1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.tabControl1.Location = new System.Drawing.Point(3, 228);
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.Padding = new System.Drawing.Point(20, 6);
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.Size = new System.Drawing.Size(903, 339);
            this.tabControl1.TabIndex = 18;
            this.tabControl1.SelectedIndexChanged += new System.EventHandler(this.tcQSMain_SelectedIndexChanged);
            // 
            // tpRatios_Ratios
            // 
            this.tpRatios_Ratios.Controls.Add(this.olvRatioTable_Ratios);
            this.tpRatios_Ratios.Controls.Add(this.tsQuantRatios);
            this.tpRatios_Ratios.Location = new System.Drawing.Point(4, 28);
            this.tpRatios_Ratios.Name = "tpRatios_Ratios";
            this.tpRatios_Ratios.Padding = new System.Windows.Forms.Padding(3);
            this.tpRatios_Ratios.Size = new System.Drawing.Size(895, 307);
            this.tpRatios_Ratios.TabIndex = 4;
            this.tpRatios_Ratios.Text = "Ratios";
            this.tpRatios_Ratios.UseVisualStyleBackColor = true;
            // 
            // olvRatioTable_Ratios
            // 
            this.olvRatioTable_Ratios.AllColumns.Add(this.olvCol_QuantRatios_Ratios_MassRatio);
            this.olvRatioTable_Ratios.AllColumns.Add(this.olvCol_QuantRatios_Ratios_Mass1);
            this.olvRatioTable_Ratios.AllColumns.Add(this.olvCol_QuantRatios_Ratios_Mass2);
            this.olvRatioTable_Ratios.AllColumns.Add(this.olvCol_QuantRatios_Ratios_Comment);
            this.olvRatioTable_Ratios.CellEditActivation = BrightIdeasSoftware.ObjectListView.CellEditActivateMode.DoubleClick;
            this.olvRatioTable_Ratios.CellEditUseWholeCell = false;
            this.olvRatioTable_Ratios.CheckedAspectName = "";
            this.olvRatioTable_Ratios.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.olvCol_QuantRatios_Ratios_MassRatio,
            this.olvCol_QuantRatios_Ratios_Mass1,
            this.olvCol_QuantRatios_Ratios_Mass2,
            this.olvCol_QuantRatios_Ratios_Comment});
            this.olvRatioTable_Ratios.Cursor = System.Windows.Forms.Cursors.Default;
            this.olvRatioTable_Ratios.Dock = System.Windows.Forms.DockStyle.Fill;
            this.olvRatioTable_Ratios.EmptyListMsg = "No masses in project.";
            this.olvRatioTable_Ratios.EmptyListMsgFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.olvRatioTable_Ratios.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F);
            this.olvRatioTable_Ratios.FullRowSelect = true;
            this.olvRatioTable_Ratios.GridLines = true;
            this.olvRatioTable_Ratios.HasCollapsibleGroups = false;
            this.olvRatioTable_Ratios.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
            this.olvRatioTable_Ratios.HideSelection = false;
            this.olvRatioTable_Ratios.Location = new System.Drawing.Point(3, 42);
            this.olvRatioTable_Ratios.Name = "olvRatioTable_Ratios";
            this.olvRatioTable_Ratios.ShowGroups = false;
            this.olvRatioTable_Ratios.ShowImagesOnSubItems = true;
            this.olvRatioTable_Ratios.ShowSortIndicators = false;
            this.olvRatioTable_Ratios.Size = new System.Drawing.Size(889, 262);
            this.olvRatioTable_Ratios.TabIndex = 14;
            this.olvRatioTable_Ratios.UseAlternatingBackColors = true;
            this.olvRatioTable_Ratios.UseCompatibleStateImageBehavior = false;
            this.olvRatioTable_Ratios.UseSubItemCheckBoxes = true;
            this.olvRatioTable_Ratios.UseTranslucentSelection = true;
            this.olvRatioTable_Ratios.View = System.Windows.Forms.View.Details;
            this.olvRatioTable_Ratios.CellEditFinishing += new BrightIdeasSoftware.CellEditEventHandler(this.olvRatioTable_Ratios_CellEditFinishing);
            this.olvRatioTable_Ratios.CellEditStarting += new BrightIdeasSoftware.CellEditEventHandler(this.olvRatioTable_Ratios_CellEditStarting);
            // 
            // olvCol_QuantRatios_Ratios_MassRatio
            // 
            this.olvCol_QuantRatios_Ratios_MassRatio.AspectName = "MassRatio.MassRatioString";
            this.olvCol_QuantRatios_Ratios_MassRatio.IsEditable = false;
            this.olvCol_QuantRatios_Ratios_MassRatio.Text = "Ratio";
            this.olvCol_QuantRatios_Ratios_MassRatio.Width = 100;
            // 
            // olvCol_QuantRatios_Ratios_Mass1
            // 
            this.olvCol_QuantRatios_Ratios_Mass1.AspectName = "MassRatio.Mass1";
            this.olvCol_QuantRatios_Ratios_Mass1.Text = "Mass 1";
            this.olvCol_QuantRatios_Ratios_Mass1.Width = 100;
            // 
            // olvCol_QuantRatios_Ratios_Mass2
            // 
            this.olvCol_QuantRatios_Ratios_Mass2.AspectName = "MassRatio.Mass2";
            this.olvCol_QuantRatios_Ratios_Mass2.Text = "Mass 2";
            this.olvCol_QuantRatios_Ratios_Mass2.Width = 100;
            // 
            // olvCol_QuantRatios_Ratios_Comment
            // 
            this.olvCol_QuantRatios_Ratios_Comment.AspectName = "Description";
            this.olvCol_QuantRatios_Ratios_Comment.Text = "Comment";
            this.olvCol_QuantRatios_Ratios_Comment.Width = 200;
            // 
            // tsQuantRatios
            // 
            this.tsQuantRatios.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.tsQuantRatios.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripButton1,
            this.toolStripSeparator5,
            this.toolStripButton9});
            this.tsQuantRatios.Location = new System.Drawing.Point(3, 3);
            this.tsQuantRatios.Name = "tsQuantRatios";
            this.tsQuantRatios.Size = new System.Drawing.Size(889, 39);
            this.tsQuantRatios.TabIndex = 25;
            this.tsQuantRatios.Text = "toolStrip2";
            // 
            // toolStripButton1
            // 
            this.toolStripButton1.AutoToolTip = false;
            this.toolStripButton1.Image = LorsaNor_Icons_v1.ListAdd_32;
            this.toolStripButton1.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.toolStripButton1.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButton1.Name = "toolStripButton1";
            this.toolStripButton1.Size = new System.Drawing.Size(92, 36);
            this.toolStripButton1.Text = "Add New";
            this.toolStripButton1.Click += new System.EventHandler(this.toolStripButton1_Click);
            // 
            // toolStripSeparator5
            // 
            this.toolStripSeparator5.Name = "toolStripSeparator5";
            this.toolStripSeparator5.Size = new System.Drawing.Size(6, 39);
            // 
            // toolStripButton9
            // 
            this.toolStripButton9.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.toolStripButton9.AutoToolTip = false;
            this.toolStripButton9.Image = LorsaNor_Icons_v1.ListRemove_32;
            this.toolStripButton9.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.toolStripButton9.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButton9.Name = "toolStripButton9";
            this.toolStripButton9.Size = new System.Drawing.Size(76, 36);
            this.toolStripButton9.Text = "Delete";
            this.toolStripButton9.Click += new System.EventHandler(this.toolStripButton9_Click);
            // 
            // tpRatios_Quantification
            // 
            this.tpRatios_Quantification.Controls.Add(this.olvRatioTable_Quant);
            this.tpRatios_Quantification.Location = new System.Drawing.Point(4, 28);
            this.tpRatios_Quantification.Name = "tpRatios_Quantification";
            this.tpRatios_Quantification.Padding = new System.Windows.Forms.Padding(3);
            this.tpRatios_Quantification.Size = new System.Drawing.Size(895, 307);
            this.tpRatios_Quantification.TabIndex = 0;
            this.tpRatios_Quantification.Text = "Quantification";
            this.tpRatios_Quantification.UseVisualStyleBackColor = true;
            // 
            // olvRatioTable_Quant
            // 
            this.olvRatioTable_Quant.AllColumns.Add(this.olvColumn5);
            this.olvRatioTable_Quant.CellEditActivation = BrightIdeasSoftware.ObjectListView.CellEditActivateMode.DoubleClick;
            this.olvRatioTable_Quant.CellEditUseWholeCell = false;
            this.olvRatioTable_Quant.CheckedAspectName = "";
            this.olvRatioTable_Quant.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.olvColumn5});
            this.olvRatioTable_Quant.ContextMenuStrip = this.cmsRatios_CalStds;
            this.olvRatioTable_Quant.Cursor = System.Windows.Forms.Cursors.Default;
            this.olvRatioTable_Quant.Dock = System.Windows.Forms.DockStyle.Fill;
            this.olvRatioTable_Quant.EmptyListMsg = "No masses in project.";
            this.olvRatioTable_Quant.EmptyListMsgFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.olvRatioTable_Quant.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F);
            this.olvRatioTable_Quant.FullRowSelect = true;
            this.olvRatioTable_Quant.GridLines = true;
            this.olvRatioTable_Quant.HasCollapsibleGroups = false;
            this.olvRatioTable_Quant.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
            this.olvRatioTable_Quant.HideSelection = false;
            this.olvRatioTable_Quant.Location = new System.Drawing.Point(3, 3);
            this.olvRatioTable_Quant.Name = "olvRatioTable_Quant";
            this.olvRatioTable_Quant.ShowGroups = false;
            this.olvRatioTable_Quant.ShowImagesOnSubItems = true;
            this.olvRatioTable_Quant.ShowSortIndicators = false;
            this.olvRatioTable_Quant.Size = new System.Drawing.Size(889, 301);
            this.olvRatioTable_Quant.TabIndex = 13;
            this.olvRatioTable_Quant.UseAlternatingBackColors = true;
            this.olvRatioTable_Quant.UseCompatibleStateImageBehavior = false;
            this.olvRatioTable_Quant.UseSubItemCheckBoxes = true;
            this.olvRatioTable_Quant.UseTranslucentSelection = true;
            this.olvRatioTable_Quant.View = System.Windows.Forms.View.Details;
            // 
            // olvColumn5
            // 
            this.olvColumn5.AspectName = "MassRatio.MassRatioString";
            this.olvColumn5.IsEditable = false;
            this.olvColumn5.Text = "Ratio";
            this.olvColumn5.Width = 100;
            // 
            // tpRatios_SecStds
            // 
            this.tpRatios_SecStds.Controls.Add(this.olvRatioTable_SecStds);
            this.tpRatios_SecStds.Location = new System.Drawing.Point(4, 28);
            this.tpRatios_SecStds.Name = "tpRatios_SecStds";
            this.tpRatios_SecStds.Padding = new System.Windows.Forms.Padding(3);
            this.tpRatios_SecStds.Size = new System.Drawing.Size(895, 307);
            this.tpRatios_SecStds.TabIndex = 2;
            this.tpRatios_SecStds.Text = "Secondary Standards";
            this.tpRatios_SecStds.UseVisualStyleBackColor = true;
            // 
            // olvRatioTable_SecStds
            // 
            this.olvRatioTable_SecStds.AllColumns.Add(this.olvColumn18);
            this.olvRatioTable_SecStds.CellEditActivation = BrightIdeasSoftware.ObjectListView.CellEditActivateMode.DoubleClick;
            this.olvRatioTable_SecStds.CellEditUseWholeCell = false;
            this.olvRatioTable_SecStds.CheckedAspectName = "";
            this.olvRatioTable_SecStds.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.olvColumn18});
            this.olvRatioTable_SecStds.ContextMenuStrip = this.cmsRatios_SecStds;
            this.olvRatioTable_SecStds.Cursor = System.Windows.Forms.Cursors.Default;
            this.olvRatioTable_SecStds.Dock = System.Windows.Forms.DockStyle.Fill;
            this.olvRatioTable_SecStds.EmptyListMsg = "No masses in project.";
            this.olvRatioTable_SecStds.EmptyListMsgFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.olvRatioTable_SecStds.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F);
            this.olvRatioTable_SecStds.FullRowSelect = true;
            this.olvRatioTable_SecStds.GridLines = true;
            this.olvRatioTable_SecStds.HasCollapsibleGroups = false;
            this.olvRatioTable_SecStds.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
            this.olvRatioTable_SecStds.HideSelection = false;
            this.olvRatioTable_SecStds.Location = new System.Drawing.Point(3, 3);
            this.olvRatioTable_SecStds.Name = "olvRatioTable_SecStds";
            this.olvRatioTable_SecStds.ShowGroups = false;
            this.olvRatioTable_SecStds.ShowImagesOnSubItems = true;
            this.olvRatioTable_SecStds.ShowSortIndicators = false;
            this.olvRatioTable_SecStds.Size = new System.Drawing.Size(889, 301);
            this.olvRatioTable_SecStds.TabIndex = 14;
            this.olvRatioTable_SecStds.UseAlternatingBackColors = true;
            this.olvRatioTable_SecStds.UseCompatibleStateImageBehavior = false;
            this.olvRatioTable_SecStds.UseSubItemCheckBoxes = true;
            this.olvRatioTable_SecStds.UseTranslucentSelection = true;
            this.olvRatioTable_SecStds.View = System.Windows.Forms.View.Details;
            // 
            // olvColumn18
            // 
            this.olvColumn18.AspectName = "MassRatio.MassRatioString";
            this.olvColumn18.IsEditable = false;
            this.olvColumn18.Text = "Ratio";
            this.olvColumn18.Width = 100;
            // 
            // tpRatios_DownHole
            // 
            this.tpRatios_DownHole.Controls.Add(this.olvRatioTable_DownHole);
            this.tpRatios_DownHole.Location = new System.Drawing.Point(4, 28);
            this.tpRatios_DownHole.Name = "tpRatios_DownHole";
            this.tpRatios_DownHole.Padding = new System.Windows.Forms.Padding(3);
            this.tpRatios_DownHole.Size = new System.Drawing.Size(895, 307);
            this.tpRatios_DownHole.TabIndex = 3;
            this.tpRatios_DownHole.Text = "Down-Hole";
            this.tpRatios_DownHole.UseVisualStyleBackColor = true;
            // 
            // olvRatioTable_DownHole
            // 
            this.olvRatioTable_DownHole.AllColumns.Add(this.olvColumn19);
            this.olvRatioTable_DownHole.AllColumns.Add(this.olvColumn20);
            this.olvRatioTable_DownHole.CellEditActivation = BrightIdeasSoftware.ObjectListView.CellEditActivateMode.DoubleClick;
            this.olvRatioTable_DownHole.CellEditUseWholeCell = false;
            this.olvRatioTable_DownHole.CheckedAspectName = "";
            this.olvRatioTable_DownHole.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.olvColumn19,
            this.olvColumn20});
            this.olvRatioTable_DownHole.ContextMenuStrip = this.cmsRatios_DownHole;
            this.olvRatioTable_DownHole.Cursor = System.Windows.Forms.Cursors.Default;
            this.olvRatioTable_DownHole.Dock = System.Windows.Forms.DockStyle.Fill;
            this.olvRatioTable_DownHole.EmptyListMsg = "No masses in project.";
            this.olvRatioTable_DownHole.EmptyListMsgFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.olvRatioTable_DownHole.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F);
            this.olvRatioTable_DownHole.FullRowSelect = true;
            this.olvRatioTable_DownHole.GridLines = true;
            this.olvRatioTable_DownHole.HasCollapsibleGroups = false;
            this.olvRatioTable_DownHole.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
            this.olvRatioTable_DownHole.HideSelection = false;
            this.olvRatioTable_DownHole.Location = new System.Drawing.Point(3, 3);
            this.olvRatioTable_DownHole.Name = "olvRatioTable_DownHole";
            this.olvRatioTable_DownHole.ShowGroups = false;
            this.olvRatioTable_DownHole.ShowImagesOnSubItems = true;
            this.olvRatioTable_DownHole.ShowSortIndicators = false;
            this.olvRatioTable_DownHole.Size = new System.Drawing.Size(889, 301);
            this.olvRatioTable_DownHole.TabIndex = 15;
            this.olvRatioTable_DownHole.UseAlternatingBackColors = true;
            this.olvRatioTable_DownHole.UseCompatibleStateImageBehavior = false;
            this.olvRatioTable_DownHole.UseSubItemCheckBoxes = true;
            this.olvRatioTable_DownHole.UseTranslucentSelection = true;
            this.olvRatioTable_DownHole.View = System.Windows.Forms.View.Details;
            // 
            // olvColumn19
            // 
            this.olvColumn19.AspectName = "MassRatio.MassRatioString";
            this.olvColumn19.IsEditable = false;
            this.olvColumn19.Text = "Ratio";
            this.olvColumn19.Width = 100;
            // 
            // olvColumn20
            // 
            this.olvColumn20.AspectName = "DownHoleModel";
            this.olvColumn20.CellEditUseWholeCell = true;
            this.olvColumn20.Text = "Down-Hole Correction";
            this.olvColumn20.Width = 200;
            // 
            // tpInterferences
            // 
            this.tpInterferences.Controls.Add(this.olvQSTable_IntFnc);
            this.tpInterferences.Controls.Add(this.tsInterferences);
            this.tpInterferences.Location = new System.Drawing.Point(4, 28);
            this.tpInterferences.Name = "tpInterferences";
            this.tpInterferences.Padding = new System.Windows.Forms.Padding(3);
            this.tpInterferences.Size = new System.Drawing.Size(909, 570);
            this.tpInterferences.TabIndex = 4;
            this.tpInterferences.Text = "Interferences";
            this.tpInterferences.UseVisualStyleBackColor = true;
            // 
            // olvQSTable_IntFnc
            // 
            this.olvQSTable_IntFnc.AllColumns.Add(this.olvCol_Int_TargetMass);
            this.olvQSTable_IntFnc.AllColumns.Add(this.olvCol_Int_SourceMass);
            this.olvQSTable_IntFnc.AllColumns.Add(this.olvCol_Int_Operation);
            this.olvQSTable_IntFnc.AllColumns.Add(this.olvCol_Int_Multiplier);
            this.olvQSTable_IntFnc.AllColumns.Add(this.olvCol_Int_MassBias);
            this.olvQSTable_IntFnc.AllColumns.Add(this.olvCol_Int_Eq);
            this.olvQSTable_IntFnc.AllColumns.Add(this.olvCol_Int_Comment);
            this.olvQSTable_IntFnc.CellEditActivation = BrightIdeasSoftware.ObjectListView.CellEditActivateMode.DoubleClick;
            this.olvQSTable_IntFnc.CellEditUseWholeCell = false;
            this.olvQSTable_IntFnc.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.olvCol_Int_TargetMass,
            this.olvCol_Int_SourceMass,
            this.olvCol_Int_Operation,
            this.olvCol_Int_Multiplier,
            this.olvCol_Int_MassBias,
            this.olvCol_Int_Eq,
            this.olvCol_Int_Comment});
            this.olvQSTable_IntFnc.Cursor = System.Windows.Forms.Cursors.Default;
            this.olvQSTable_IntFnc.Dock = System.Windows.Forms.DockStyle.Fill;
            this.olvQSTable_IntFnc.FullRowSelect = true;
            this.olvQSTable_IntFnc.GridLines = true;
            this.olvQSTable_IntFnc.HasCollapsibleGroups = false;
            this.olvQSTable_IntFnc.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
            this.olvQSTable_IntFnc.HideSelection = false;
            this.olvQSTable_IntFnc.Location = new System.Drawing.Point(3, 42);
            this.olvQSTable_IntFnc.Name = "olvQSTable_IntFnc";
            this.olvQSTable_IntFnc.ShowGroups = false;
            this.olvQSTable_IntFnc.Size = new System.Drawing.Size(903, 525);
            this.olvQSTable_IntFnc.TabIndex = 25;
            this.olvQSTable_IntFnc.UseCompatibleStateImageBehavior = false;
            this.olvQSTable_IntFnc.UseTranslucentSelection = true;
            this.olvQSTable_IntFnc.View = System.Windows.Forms.View.Details;
            this.olvQSTable_IntFnc.CellEditFinishing += new BrightIdeasSoftware.CellEditEventHandler(this.olvIntTable_CellEditFinishing);
            this.olvQSTable_IntFnc.CellEditStarting += new BrightIdeasSoftware.CellEditEventHandler(this.olvIntTable_CellEditStarting);
            // 
            // olvCol_Int_TargetMass
            // 
            this.olvCol_Int_TargetMass.AspectName = "TargetMass";
            this.olvCol_Int_TargetMass.CellEditUseWholeCell = true;
            this.olvCol_Int_TargetMass.Text = "Target Mass";
            this.olvCol_Int_TargetMass.Width = 80;
            // 
            // olvCol_Int_SourceMass
            // 
            this.olvCol_Int_SourceMass.AspectName = "SourceMass";
            this.olvCol_Int_SourceMass.CellEditUseWholeCell = true;
            this.olvCol_Int_SourceMass.Text = "Source Mass";
            this.olvCol_Int_SourceMass.Width = 80;
            // 
            // olvCol_Int_Operation
            // 
            this.olvCol_Int_Operation.AspectName = "Operation";
            this.olvCol_Int_Operation.CellEditUseWholeCell = true;
            this.olvCol_Int_Operation.IsEditable = false;
            this.olvCol_Int_Operation.Text = "Operation";
            // 
            // olvCol_Int_Multiplier
            // 
            this.olvCol_Int_Multiplier.AspectName = "";
            this.olvCol_Int_Multiplier.CellEditUseWholeCell = true;
            this.olvCol_Int_Multiplier.Text = "Multiplier";
            this.olvCol_Int_Multiplier.Width = 100;
            // 
            // olvCol_Int_MassBias
            // 
            this.olvCol_Int_MassBias.AspectName = "";
            this.olvCol_Int_MassBias.Text = "Mass Bias";
            this.olvCol_Int_MassBias.Width = 100;
            // 
            // olvCol_Int_Eq
            // 
            this.olvCol_Int_Eq.AspectName = "";
            this.olvCol_Int_Eq.CellEditUseWholeCell = true;
            this.olvCol_Int_Eq.IsEditable = false;
            this.olvCol_Int_Eq.Text = "Equation";
            this.olvCol_Int_Eq.Width = 300;
            // 
            // olvCol_Int_Comment
            // 
            this.olvCol_Int_Comment.AspectName = "Comment";
            this.olvCol_Int_Comment.CellEditUseWholeCell = true;
            this.olvCol_Int_Comment.Text = "Comment";
            this.olvCol_Int_Comment.Width = 200;
            // 
            // tsInterferences
            // 
            this.tsInterferences.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.tsInterferences.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripButton3,
            this.toolStripSeparator9,
            this.toolStripButton4,
            this.toolStripButton7,
            this.toolStripSeparator10,
            this.toolStripButton11,
            this.btnInterferencesDecreasePrecision,
            this.btnInterferencesIncreasePrecision,
            this.btnInterferencesShowHideErrors,
            this.toolStripSeparator3,
            this.toolStripButton10});
            this.tsInterferences.Location = new System.Drawing.Point(3, 3);
            this.tsInterferences.Name = "tsInterferences";
            this.tsInterferences.Size = new System.Drawing.Size(903, 39);
            this.tsInterferences.TabIndex = 26;
            this.tsInterferences.Text = "toolStrip3";
            // 
            // toolStripButton3
            // 
            this.toolStripButton3.AutoToolTip = false;
            this.toolStripButton3.Image = LorsaNor_Icons_v1.ListAdd_32;
            this.toolStripButton3.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.toolStripButton3.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButton3.Name = "toolStripButton3";
            this.toolStripButton3.Size = new System.Drawing.Size(92, 36);
            this.toolStripButton3.Text = "Add New";
            this.toolStripButton3.Click += new System.EventHandler(this.tsbInt_AddNew_Click);
            // 
            // toolStripSeparator9
            // 
            this.toolStripSeparator9.Name = "toolStripSeparator9";
            this.toolStripSeparator9.Size = new System.Drawing.Size(6, 39);
            // 
            // toolStripButton4
            // 
            this.toolStripButton4.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButton4.Enabled = false;
            this.toolStripButton4.Image = LorsaNor_Icons_v1.GoToUp_32;
            this.toolStripButton4.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.toolStripButton4.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButton4.Name = "toolStripButton4";
            this.toolStripButton4.Size = new System.Drawing.Size(36, 36);
            this.toolStripButton4.Text = "toolStripButton1";
            this.toolStripButton4.Click += new System.EventHandler(this.tsbInt_ShiftUp_Click);
            // 
            // toolStripButton7
            // 
            this.toolStripButton7.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButton7.Enabled = false;
            this.toolStripButton7.Image = LorsaNor_Icons_v1.GoToDown_32;
            this.toolStripButton7.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.toolStripButton7.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButton7.Name = "toolStripButton7";
            this.toolStripButton7.Size = new System.Drawing.Size(36, 36);
            this.toolStripButton7.Text = "toolStripButton2";
            this.toolStripButton7.Click += new System.EventHandler(this.tsbInt_ShiftDOwn_Click);
            // 
            // toolStripSeparator10
            // 
            this.toolStripSeparator10.Name = "toolStripSeparator10";
            this.toolStripSeparator10.Size = new System.Drawing.Size(6, 39);
            // 
            // toolStripButton11
            // 
            this.toolStripButton11.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.toolStripButton11.AutoToolTip = false;
            this.toolStripButton11.Image = LorsaNor_Icons_v1.ListRemove_32;
            this.toolStripButton11.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.toolStripButton11.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButton11.Name = "toolStripButton11";
            this.toolStripButton11.Size = new System.Drawing.Size(76, 36);
            this.toolStripButton11.Text = "Delete";
            this.toolStripButton11.Click += new System.EventHandler(this.tsbInt_Delete);
            // 
            // btnInterferencesDecreasePrecision
            // 
            this.btnInterferencesDecreasePrecision.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.btnInterferencesDecreasePrecision.Image = LorsaNor_Icons_v1.DecimalsDecrease_32;
            this.btnInterferencesDecreasePrecision.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.btnInterferencesDecreasePrecision.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnInterferencesDecreasePrecision.Name = "btnInterferencesDecreasePrecision";
            this.btnInterferencesDecreasePrecision.Size = new System.Drawing.Size(36, 36);
            this.btnInterferencesDecreasePrecision.Text = "Fewer Significant Figures";
            this.btnInterferencesDecreasePrecision.Click += new System.EventHandler(this.btnDecreasePrecision_Click);
            // 
            // btnInterferencesIncreasePrecision
            // 
            this.btnInterferencesIncreasePrecision.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.btnInterferencesIncreasePrecision.Image = LorsaNor_Icons_v1.DecimalsIncrease_32;
            this.btnInterferencesIncreasePrecision.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.btnInterferencesIncreasePrecision.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnInterferencesIncreasePrecision.Name = "btnInterferencesIncreasePrecision";
            this.btnInterferencesIncreasePrecision.Size = new System.Drawing.Size(36, 36);
            this.btnInterferencesIncreasePrecision.Text = "More Significant Figures";
            this.btnInterferencesIncreasePrecision.Click += new System.EventHandler(this.btnIncreasePrecision_Click);
            // 
            // btnInterferencesShowHideErrors
            // 
            this.btnInterferencesShowHideErrors.Image = LorsaNor_Icons_v1.CheckTrue_32;
            this.btnInterferencesShowHideErrors.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.btnInterferencesShowHideErrors.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnInterferencesShowHideErrors.Name = "btnInterferencesShowHideErrors";
            this.btnInterferencesShowHideErrors.Size = new System.Drawing.Size(135, 36);
            this.btnInterferencesShowHideErrors.Text = "Show/Hide Errors";
            this.btnInterferencesShowHideErrors.Click += new System.EventHandler(this.btnErrors_Click);
            // 
            // toolStripSeparator3
            // 
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            this.toolStripSeparator3.Size = new System.Drawing.Size(6, 39);
            // 
            // toolStripButton10
            // 
            this.toolStripButton10.AutoToolTip = false;
            this.toolStripButton10.Image = LorsaNor_Icons_v1.AutomaticAction_32;
            this.toolStripButton10.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.toolStripButton10.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButton10.Name = "toolStripButton10";
            this.toolStripButton10.Size = new System.Drawing.Size(148, 36);
            this.toolStripButton10.Text = "Automatic Overlaps";
            this.toolStripButton10.Click += new System.EventHandler(this.tsbInt_Auto);
            // 
            // tpFiltering
            // 
            this.tpFiltering.Controls.Add(this.gbFilteringOptions);
            this.tpFiltering.Location = new System.Drawing.Point(4, 28);
            this.tpFiltering.Name = "tpFiltering";
            this.tpFiltering.Padding = new System.Windows.Forms.Padding(3);
            this.tpFiltering.Size = new System.Drawing.Size(909, 570);
            this.tpFiltering.TabIndex = 5;
            this.tpFiltering.Text = "Filtering";
            this.tpFiltering.UseVisualStyleBackColor = true;
            // 
            // gbFilteringOptions
            // 
            this.gbFilteringOptions.Controls.Add(this.label10);
            this.gbFilteringOptions.Controls.Add(this.label9);
            this.gbFilteringOptions.Controls.Add(this.nudU238CountRateThreshold);
            this.gbFilteringOptions.Controls.Add(this.cbCompute238from235);
            this.gbFilteringOptions.Dock = System.Windows.Forms.DockStyle.Top;
            this.gbFilteringOptions.Location = new System.Drawing.Point(3, 3);
            this.gbFilteringOptions.Margin = new System.Windows.Forms.Padding(12);
            this.gbFilteringOptions.Name = "gbFilteringOptions";
            this.gbFilteringOptions.Padding = new System.Windows.Forms.Padding(12);
            this.gbFilteringOptions.Size = new System.Drawing.Size(903, 141);
            this.gbFilteringOptions.TabIndex = 11;
            this.gbFilteringOptions.TabStop = false;
            this.gbFilteringOptions.Text = "Filtering Options";
            // 
            // label10
            // 
            this.label10.AutoSize = true;
            this.label10.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Italic, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label10.Location = new System.Drawing.Point(12, 50);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(307, 13);
            this.label10.TabIndex = 27;
            this.label10.Text = "When enabled, filtering is applied to all calculations using U238.";
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.Location = new System.Drawing.Point(417, 31);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(28, 13);
            this.label9.TabIndex = 26;
            this.label9.Text = "CPS";
            // 
            // nudU238CountRateThreshold
            // 
            this.nudU238CountRateThreshold.Location = new System.Drawing.Point(315, 27);
            this.nudU238CountRateThreshold.Maximum = new decimal(new int[] {
            1000000000,
            0,
            0,
            0});
            this.nudU238CountRateThreshold.Name = "nudU238CountRateThreshold";
            this.nudU238CountRateThreshold.Size = new System.Drawing.Size(96, 20);
            this.nudU238CountRateThreshold.TabIndex = 25;
            this.nudU238CountRateThreshold.ThousandsSeparator = true;
            this.nudU238CountRateThreshold.Value = new decimal(new int[] {
            1000000,
            0,
            0,
            0});
            // 
            // cbCompute238from235
            // 
            this.cbCompute238from235.AutoSize = true;
            this.cbCompute238from235.Location = new System.Drawing.Point(15, 28);
            this.cbCompute238from235.Name = "cbCompute238from235";
            this.cbCompute238from235.Size = new System.Drawing.Size(294, 17);
            this.cbCompute238from235.TabIndex = 24;
            this.cbCompute238from235.Text = "Compute U238 from U235 when U238 count rate above:";
            this.cbCompute238from235.UseVisualStyleBackColor = true;
            // 
            // tpApplicability
            // 
            this.tpApplicability.Controls.Add(this.gbApp_Composition);
            this.tpApplicability.Controls.Add(this.gbApp_Formula);
            this.tpApplicability.Controls.Add(this.gbApp_General);
            this.tpApplicability.Location = new System.Drawing.Point(4, 28);
            this.tpApplicability.Name = "tpApplicability";
            this.tpApplicability.Padding = new System.Windows.Forms.Padding(3);
            this.tpApplicability.Size = new System.Drawing.Size(909, 570);
            this.tpApplicability.TabIndex = 6;
            this.tpApplicability.Text = "Applicability";
            this.tpApplicability.UseVisualStyleBackColor = true;
            // 
            // gbApp_Composition
            // 
            this.gbApp_Composition.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.gbApp_Composition.Controls.Add(this.compositionRuleConfigurator1);
            this.gbApp_Composition.Location = new System.Drawing.Point(6, 112);
            this.gbApp_Composition.Name = "gbApp_Composition";
            this.gbApp_Composition.Size = new System.Drawing.Size(897, 452);
            this.gbApp_Composition.TabIndex = 2;
            this.gbApp_Composition.TabStop = false;
            this.gbApp_Composition.Text = "By Composition";
            // 
            // compositionRuleConfigurator1
            // 
            this.compositionRuleConfigurator1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.compositionRuleConfigurator1.Location = new System.Drawing.Point(3, 16);
            this.compositionRuleConfigurator1.Name = "compositionRuleConfigurator1";
            this.compositionRuleConfigurator1.Size = new System.Drawing.Size(891, 433);
            this.compositionRuleConfigurator1.TabIndex = 0;
            // 
            // gbApp_Formula
            // 
            this.gbApp_Formula.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.gbApp_Formula.Controls.Add(this.nudApp_Formula_Tolerance);
            this.gbApp_Formula.Controls.Add(this.label7);
            this.gbApp_Formula.Controls.Add(this.tbApp_ByFormula);
            this.gbApp_Formula.Controls.Add(this.label6);
            this.gbApp_Formula.Location = new System.Drawing.Point(237, 6);
            this.gbApp_Formula.Name = "gbApp_Formula";
            this.gbApp_Formula.Size = new System.Drawing.Size(666, 100);
            this.gbApp_Formula.TabIndex = 1;
            this.gbApp_Formula.TabStop = false;
            this.gbApp_Formula.Text = "By Formula";
            // 
            // nudApp_Formula_Tolerance
            // 
            this.nudApp_Formula_Tolerance.DecimalPlaces = 1;
            this.nudApp_Formula_Tolerance.Location = new System.Drawing.Point(105, 59);
            this.nudApp_Formula_Tolerance.Name = "nudApp_Formula_Tolerance";
            this.nudApp_Formula_Tolerance.Size = new System.Drawing.Size(67, 20);
            this.nudApp_Formula_Tolerance.TabIndex = 4;
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(6, 61);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(75, 13);
            this.label7.TabIndex = 3;
            this.label7.Text = "Tolerance (%):";
            // 
            // tbApp_ByFormula
            // 
            this.tbApp_ByFormula.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tbApp_ByFormula.Location = new System.Drawing.Point(105, 27);
            this.tbApp_ByFormula.Name = "tbApp_ByFormula";
            this.tbApp_ByFormula.Size = new System.Drawing.Size(555, 20);
            this.tbApp_ByFormula.TabIndex = 2;
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(6, 31);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(93, 13);
            this.label6.TabIndex = 1;
            this.label6.Text = "Chemical Formula:";
            // 
            // gbApp_General
            // 
            this.gbApp_General.Controls.Add(this.cboApp_ApplicabilityType);
            this.gbApp_General.Controls.Add(this.label5);
            this.gbApp_General.Location = new System.Drawing.Point(6, 6);
            this.gbApp_General.Name = "gbApp_General";
            this.gbApp_General.Size = new System.Drawing.Size(225, 100);
            this.gbApp_General.TabIndex = 0;
            this.gbApp_General.TabStop = false;
            this.gbApp_General.Text = "General";
            // 
            // cboApp_ApplicabilityType
            // 
            this.cboApp_ApplicabilityType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboApp_ApplicabilityType.FormattingEnabled = true;
            this.cboApp_ApplicabilityType.Items.AddRange(new object[] {
            "Always",
            "Never",
            "By Formula",
            "By Composition"});
            this.cboApp_ApplicabilityType.Location = new System.Drawing.Point(77, 31);
            this.cboApp_ApplicabilityType.Name = "cboApp_ApplicabilityType";
            this.cboApp_ApplicabilityType.Size = new System.Drawing.Size(142, 21);
            this.cboApp_ApplicabilityType.TabIndex = 1;
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(6, 34);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(65, 13);
            this.label5.TabIndex = 0;
            this.label5.Text = "Applicability:";
            // 
            // tpAAS
            // 
            this.tpAAS.Controls.Add(this.aasTuneQSPanel1);
            this.tpAAS.Location = new System.Drawing.Point(4, 28);
            this.tpAAS.Name = "tpAAS";
            this.tpAAS.Padding = new System.Windows.Forms.Padding(3);
            this.tpAAS.Size = new System.Drawing.Size(909, 570);
            this.tpAAS.TabIndex = 7;
            this.tpAAS.Text = "AAS";
            this.tpAAS.UseVisualStyleBackColor = true;
            // 
            // aasTuneQSPanel1
            // 
            this.aasTuneQSPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.aasTuneQSPanel1.Location = new System.Drawing.Point(3, 3);
            this.aasTuneQSPanel1.Name = "aasTuneQSPanel1";
            this.aasTuneQSPanel1.SingleValueParam = 10;
            this.aasTuneQSPanel1.Size = new System.Drawing.Size(903, 564);
            this.aasTuneQSPanel1.TabIndex = 0;
            // 
            // QSconfigurator
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.tcQSMain);
            this.Name = "QSconfigurator";
            this.Padding = new System.Windows.Forms.Padding(12);
            this.Size = new System.Drawing.Size(941, 626);
            this.Resize += new System.EventHandler(this.QuantSetupConfigurator_Resize);
            this.cmsTraces_CalStds.ResumeLayout(false);
            this.cmsTraces_ElStoich.ResumeLayout(false);
            this.cmsTraces_SecStds.ResumeLayout(false);
            this.cmsTraces_DownHole.ResumeLayout(false);
            this.cmsRatios_CalStds.ResumeLayout(false);
            this.cmsRatios_SecStds.ResumeLayout(false);
            this.cmsRatios_DownHole.ResumeLayout(false);
            this.tcQSMain.ResumeLayout(false);
            this.tpGeneral.ResumeLayout(false);
            this.gbQSGeneral.ResumeLayout(false);
            this.gbQSGeneral.PerformLayout();
            this.tpTraces.ResumeLayout(false);
            this.tcTraceQuant.ResumeLayout(false);
            this.tpIntStds.ResumeLayout(false);
            this.gbTraces_GroupCal_GroupBox.ResumeLayout(false);
            this.gbTraces_GroupCal_GroupBox.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.olvQSTable_CalStds)).EndInit();
            this.tpStoich.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.olvQSTable_ElStoich)).EndInit();
            this.tpSecStds.ResumeLayout(false);
            this.gbTraces_SecStdGroup_GroupBox.ResumeLayout(false);
            this.gbTraces_SecStdGroup_GroupBox.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.olvQSTable_SecStds)).EndInit();
            this.tpDownHole.ResumeLayout(false);
            this.groupBox5.ResumeLayout(false);
            this.groupBox5.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.olvDownHole)).EndInit();
            this.tpElementMapping.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.olvElementMapping)).EndInit();
            this.gbTraceQuantOptions.ResumeLayout(false);
            this.gbTraceQuantOptions.PerformLayout();
            this.tpUPb.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.olvUPb_Standards)).EndInit();
            this.gbUPbOptions.ResumeLayout(false);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.gbCPb.ResumeLayout(false);
            this.gbCPb.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.olvCPbCustomComp)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbCPbStatus)).EndInit();
            this.gbCalcRatios.ResumeLayout(false);
            this.gbCalcRatios.PerformLayout();
            this.tpRatios.ResumeLayout(false);
            this.gbQuantRatioOptions.ResumeLayout(false);
            this.gbQuantRatioOptions.PerformLayout();
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.tabControl1.ResumeLayout(false);
            this.tpRatios_Ratios.ResumeLayout(false);
            this.tpRatios_Ratios.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.olvRatioTable_Ratios)).EndInit();
            this.tsQuantRatios.ResumeLayout(false);
            this.tsQuantRatios.PerformLayout();
            this.tpRatios_Quantification.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.olvRatioTable_Quant)).EndInit();
            this.tpRatios_SecStds.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.olvRatioTable_SecStds)).EndInit();
            this.tpRatios_DownHole.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.olvRatioTable_DownHole)).EndInit();
            this.tpInterferences.ResumeLayout(false);
            this.tpInterferences.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.olvQSTable_IntFnc)).EndInit();
            this.tsInterferences.ResumeLayout(false);
            this.tsInterferences.PerformLayout();
            this.tpFiltering.ResumeLayout(false);
            this.gbFilteringOptions.ResumeLayout(false);
            this.gbFilteringOptions.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nudU238CountRateThreshold)).EndInit();
            this.tpApplicability.ResumeLayout(false);
            this.gbApp_Composition.ResumeLayout(false);
            this.gbApp_Formula.ResumeLayout(false);
            this.gbApp_Formula.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nudApp_Formula_Tolerance)).EndInit();
            this.gbApp_General.ResumeLayout(false);
            this.gbApp_General.PerformLayout();
            this.tpAAS.ResumeLayout(false);
            this.ResumeLayout(false);

        }



    }
}
