using System;
using System.Collections.Generic;
using System.Windows.Forms;
using LADRlib;
using System.Drawing;
using LADRlib.DataIO;
using LADRlib.Misc;
using BrightIdeasSoftware;
using System.IO;
using LorsaNor.Helpers;
using System.Xml.XPath;
using static LADRlib.LADRlibSystem;
using OfficeOpenXml;


namespace LorsaNor.FileLoading
{
    partial class TTconfigurator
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

        #region Windows Form Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(TTconfigurator));
            this.olvTimingTemplateEntryTable = new BrightIdeasSoftware.ObjectListView();
            this.Mass = new BrightIdeasSoftware.OLVColumn();
            this.olvCol_DwellTime = new BrightIdeasSoftware.OLVColumn();
            this.olvCol_JumpTime = new BrightIdeasSoftware.OLVColumn();
            this.contextMenuStrip1 = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.fillDownDwellTimeToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.fillDownJumpTimeToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.btnComputeJumpTimesProportional = new System.Windows.Forms.Button();
            this.btnComputeDwellTimes = new System.Windows.Forms.Button();
            this.btnComputeJumpTimesSimple = new System.Windows.Forms.Button();
            this.gbSweepTime = new System.Windows.Forms.GroupBox();
            this.lblSumJumpTimes = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.lblSumDwellTimes = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.lblCalcSweepTime = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.nudFileSweepTime = new System.Windows.Forms.NumericUpDown();
            this.btnUpdateTotals = new System.Windows.Forms.Button();
            this.label1 = new System.Windows.Forms.Label();
            this.gbGeneral = new System.Windows.Forms.GroupBox();
            this.tbFormat = new System.Windows.Forms.TextBox();
            this.label7 = new System.Windows.Forms.Label();
            this.tbNotes = new System.Windows.Forms.TextBox();
            this.label5 = new System.Windows.Forms.Label();
            this.tbName = new System.Windows.Forms.TextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.openFileAgilentXML = new System.Windows.Forms.OpenFileDialog();
            this.openFileElementFIN = new System.Windows.Forms.OpenFileDialog();
            this.toolStrip1 = new System.Windows.Forms.ToolStrip();
            this.toolStripDropDownButton1 = new System.Windows.Forms.ToolStripDropDownButton();
            this.agilentMasshunterAcqMethodxmlFileToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.elementFINFileToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            ((System.ComponentModel.ISupportInitialize)(this.olvTimingTemplateEntryTable)).BeginInit();
            this.contextMenuStrip1.SuspendLayout();
            this.gbSweepTime.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nudFileSweepTime)).BeginInit();
            this.gbGeneral.SuspendLayout();
            this.toolStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // olvTimingTemplateEntryTable
            // 
            this.olvTimingTemplateEntryTable.AllColumns.Add(this.Mass);
            this.olvTimingTemplateEntryTable.AllColumns.Add(this.olvCol_DwellTime);
            this.olvTimingTemplateEntryTable.AllColumns.Add(this.olvCol_JumpTime);
            this.olvTimingTemplateEntryTable.AlternateRowBackColor = System.Drawing.Color.LightYellow;
            this.olvTimingTemplateEntryTable.CellEditActivation = BrightIdeasSoftware.ObjectListView.CellEditActivateMode.SingleClick;
            this.olvTimingTemplateEntryTable.CellEditUseWholeCell = false;
            this.olvTimingTemplateEntryTable.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.Mass,
            this.olvCol_DwellTime,
            this.olvCol_JumpTime});
            this.olvTimingTemplateEntryTable.ContextMenuStrip = this.contextMenuStrip1;
            this.olvTimingTemplateEntryTable.Cursor = System.Windows.Forms.Cursors.Default;
            this.olvTimingTemplateEntryTable.Dock = System.Windows.Forms.DockStyle.Right;
            this.olvTimingTemplateEntryTable.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.olvTimingTemplateEntryTable.FullRowSelect = true;
            this.olvTimingTemplateEntryTable.GridLines = true;
        	this.olvTimingTemplateEntryTable.HeaderStyle = ColumnHeaderStyle.Nonclickable;
            this.olvTimingTemplateEntryTable.HideSelection = false;
            this.olvTimingTemplateEntryTable.Location = new System.Drawing.Point(337, 42);
            this.olvTimingTemplateEntryTable.Name = "olvTimingTemplateEntryTable";
            this.olvTimingTemplateEntryTable.ShowGroups = false;
            this.olvTimingTemplateEntryTable.ShowSortIndicators = false;
            this.olvTimingTemplateEntryTable.Size = new System.Drawing.Size(605, 528);
            this.olvTimingTemplateEntryTable.TabIndex = 1;
            this.olvTimingTemplateEntryTable.UseAlternatingBackColors = true;
            this.olvTimingTemplateEntryTable.UseCellFormatEvents = true;
            this.olvTimingTemplateEntryTable.UseCompatibleStateImageBehavior = false;
            this.olvTimingTemplateEntryTable.UseOverlays = false;
            this.olvTimingTemplateEntryTable.UseTranslucentSelection = true;
            this.olvTimingTemplateEntryTable.View = System.Windows.Forms.View.Details;
            this.olvTimingTemplateEntryTable.CellEditStarting += new BrightIdeasSoftware.CellEditEventHandler(this.olvTimingTemplateEdit_CellEditStarting);
            this.olvTimingTemplateEntryTable.SubItemChecking += new EventHandler<SubItemCheckingEventArgs>(this.olvTimingTemplateEdit_SubItemChecking);
            this.olvTimingTemplateEntryTable.FormatCell += new EventHandler<FormatCellEventArgs>(this.olvTimingTemplateEdit_FormatCell);
            this.olvTimingTemplateEntryTable.FormatRow += new System.EventHandler<BrightIdeasSoftware.FormatRowEventArgs>(this.olvTimingTemplateEdit_FormatRow);
            // 
            // Mass
            // 
            this.Mass.AspectName = "Mass";
            this.Mass.IsEditable = false;
            this.Mass.Text = "Mass";
            this.Mass.Width = 120;
            // 
            // olvCol_DwellTime
            // 
            this.olvCol_DwellTime.AspectName = "DwellTime_ms";
            this.olvCol_DwellTime.AspectToStringFormat = "{0:0.000000}";
            this.olvCol_DwellTime.Text = "Dwell Time (ms)";
            this.olvCol_DwellTime.Width = 120;
            // 
            // olvCol_JumpTime
            // 
            this.olvCol_JumpTime.AspectName = "JumpTime_ms";
            this.olvCol_JumpTime.AspectToStringFormat = "{0:0.000000}";
            this.olvCol_JumpTime.Text = "Jump Time (ms)";
            this.olvCol_JumpTime.Width = 120;
            // 
            // contextMenuStrip1
            // 
            this.contextMenuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.fillDownDwellTimeToolStripMenuItem,
            this.fillDownJumpTimeToolStripMenuItem});
            this.contextMenuStrip1.Name = "contextMenuStrip1";
            this.contextMenuStrip1.Size = new System.Drawing.Size(186, 48);
            // 
            // fillDownDwellTimeToolStripMenuItem
            // 
            this.fillDownDwellTimeToolStripMenuItem.Name = "fillDownDwellTimeToolStripMenuItem";
            this.fillDownDwellTimeToolStripMenuItem.Size = new System.Drawing.Size(185, 22);
            this.fillDownDwellTimeToolStripMenuItem.Text = "Fill Down Dwell Time";
            this.fillDownDwellTimeToolStripMenuItem.Click += new System.EventHandler(this.fillDownDwellTimeToolStripMenuItem_Click);
            // 
            // fillDownJumpTimeToolStripMenuItem
            // 
            this.fillDownJumpTimeToolStripMenuItem.Name = "fillDownJumpTimeToolStripMenuItem";
            this.fillDownJumpTimeToolStripMenuItem.Size = new System.Drawing.Size(185, 22);
            this.fillDownJumpTimeToolStripMenuItem.Text = "Fill Down Jump Time";
            this.fillDownJumpTimeToolStripMenuItem.Click += new System.EventHandler(this.fillDownJumpTimeToolStripMenuItem_Click);
            // 
            // btnComputeJumpTimesProportional
            // 
            this.btnComputeJumpTimesProportional.Image = ((System.Drawing.Image)(resources.GetObject("btnComputeJumpTimesProportional.Image")));
            this.btnComputeJumpTimesProportional.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnComputeJumpTimesProportional.Location = new System.Drawing.Point(19, 287);
            this.btnComputeJumpTimesProportional.Name = "btnComputeJumpTimesProportional";
            this.btnComputeJumpTimesProportional.Size = new System.Drawing.Size(291, 46);
            this.btnComputeJumpTimesProportional.TabIndex = 16;
            this.btnComputeJumpTimesProportional.Text = "Compute Jump Times (Proportional)";
            this.btnComputeJumpTimesProportional.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.btnComputeJumpTimesProportional.UseVisualStyleBackColor = true;
            this.btnComputeJumpTimesProportional.Click += new System.EventHandler(this.button4_Click);
            // 
            // btnComputeDwellTimes
            // 
            this.btnComputeDwellTimes.Image = ((System.Drawing.Image)(resources.GetObject("btnComputeDwellTimes.Image")));
            this.btnComputeDwellTimes.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnComputeDwellTimes.Location = new System.Drawing.Point(19, 183);
            this.btnComputeDwellTimes.Name = "btnComputeDwellTimes";
            this.btnComputeDwellTimes.Size = new System.Drawing.Size(291, 46);
            this.btnComputeDwellTimes.TabIndex = 15;
            this.btnComputeDwellTimes.Text = "Compute Dwell Times";
            this.btnComputeDwellTimes.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.btnComputeDwellTimes.UseVisualStyleBackColor = true;
            this.btnComputeDwellTimes.Click += new System.EventHandler(this.button3_Click);
            // 
            // btnComputeJumpTimesSimple
            // 
            this.btnComputeJumpTimesSimple.Image = ((System.Drawing.Image)(resources.GetObject("btnComputeJumpTimesSimple.Image")));
            this.btnComputeJumpTimesSimple.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnComputeJumpTimesSimple.Location = new System.Drawing.Point(19, 235);
            this.btnComputeJumpTimesSimple.Name = "btnComputeJumpTimesSimple";
            this.btnComputeJumpTimesSimple.Size = new System.Drawing.Size(291, 46);
            this.btnComputeJumpTimesSimple.TabIndex = 14;
            this.btnComputeJumpTimesSimple.Text = "Compute Jump Times (Simple)";
            this.btnComputeJumpTimesSimple.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.btnComputeJumpTimesSimple.UseVisualStyleBackColor = true;
            this.btnComputeJumpTimesSimple.Click += new System.EventHandler(this.button1_Click);
            // 
            // gbSweepTime
            // 
            this.gbSweepTime.Controls.Add(this.btnComputeJumpTimesProportional);
            this.gbSweepTime.Controls.Add(this.lblSumJumpTimes);
            this.gbSweepTime.Controls.Add(this.btnComputeDwellTimes);
            this.gbSweepTime.Controls.Add(this.btnComputeJumpTimesSimple);
            this.gbSweepTime.Controls.Add(this.label6);
            this.gbSweepTime.Controls.Add(this.lblSumDwellTimes);
            this.gbSweepTime.Controls.Add(this.label4);
            this.gbSweepTime.Controls.Add(this.lblCalcSweepTime);
            this.gbSweepTime.Controls.Add(this.label2);
            this.gbSweepTime.Controls.Add(this.nudFileSweepTime);
            this.gbSweepTime.Controls.Add(this.btnUpdateTotals);
            this.gbSweepTime.Controls.Add(this.label1);
            this.gbSweepTime.Location = new System.Drawing.Point(6, 202);
            this.gbSweepTime.Name = "gbSweepTime";
            this.gbSweepTime.Padding = new System.Windows.Forms.Padding(12);
            this.gbSweepTime.Size = new System.Drawing.Size(325, 355);
            this.gbSweepTime.TabIndex = 11;
            this.gbSweepTime.TabStop = false;
            this.gbSweepTime.Text = "Sweep Time";
            // 
            // lblSumJumpTimes
            // 
            this.lblSumJumpTimes.AutoSize = true;
            this.lblSumJumpTimes.Location = new System.Drawing.Point(285, 103);
            this.lblSumJumpTimes.Name = "lblSumJumpTimes";
            this.lblSumJumpTimes.Size = new System.Drawing.Size(25, 13);
            this.lblSumJumpTimes.TabIndex = 15;
            this.lblSumJumpTimes.Text = "100";
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(19, 103);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(116, 13);
            this.label6.TabIndex = 14;
            this.label6.Text = "Sum of Jump Times (s):";
            // 
            // lblSumDwellTimes
            // 
            this.lblSumDwellTimes.AutoSize = true;
            this.lblSumDwellTimes.Location = new System.Drawing.Point(285, 83);
            this.lblSumDwellTimes.Name = "lblSumDwellTimes";
            this.lblSumDwellTimes.Size = new System.Drawing.Size(25, 13);
            this.lblSumDwellTimes.TabIndex = 13;
            this.lblSumDwellTimes.Text = "100";
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(19, 83);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(117, 13);
            this.label4.TabIndex = 12;
            this.label4.Text = "Sum of Dwell Times (s):";
            // 
            // lblCalcSweepTime
            // 
            this.lblCalcSweepTime.AutoSize = true;
            this.lblCalcSweepTime.Location = new System.Drawing.Point(285, 63);
            this.lblCalcSweepTime.Name = "lblCalcSweepTime";
            this.lblCalcSweepTime.Size = new System.Drawing.Size(25, 13);
            this.lblCalcSweepTime.TabIndex = 3;
            this.lblCalcSweepTime.Text = "100";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(19, 63);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(127, 13);
            this.label2.TabIndex = 2;
            this.label2.Text = "Summed Sweep Time (s):";
            // 
            // nudFileSweepTime
            // 
            this.nudFileSweepTime.DecimalPlaces = 6;
            this.nudFileSweepTime.Location = new System.Drawing.Point(131, 28);
            this.nudFileSweepTime.Maximum = new decimal(new int[] {
            1410065408,
            2,
            0,
            0});
            this.nudFileSweepTime.Name = "nudFileSweepTime";
            this.nudFileSweepTime.Size = new System.Drawing.Size(179, 20);
            this.nudFileSweepTime.TabIndex = 1;
            this.nudFileSweepTime.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.nudFileSweepTime.Validated += new System.EventHandler(this.TTEditValidated_Validated);
            // 
            // btnUpdateTotals
            // 
            this.btnUpdateTotals.Image = ((System.Drawing.Image)(resources.GetObject("btnUpdateTotals.Image")));
            this.btnUpdateTotals.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnUpdateTotals.Location = new System.Drawing.Point(19, 131);
            this.btnUpdateTotals.Name = "btnUpdateTotals";
            this.btnUpdateTotals.Size = new System.Drawing.Size(291, 46);
            this.btnUpdateTotals.TabIndex = 11;
            this.btnUpdateTotals.Text = "Update Summed Totals";
            this.btnUpdateTotals.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.btnUpdateTotals.UseVisualStyleBackColor = true;
            this.btnUpdateTotals.Click += new System.EventHandler(this.button2_Click);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(19, 30);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(102, 13);
            this.label1.TabIndex = 0;
            this.label1.Text = "File Sweep Time (s):";
            // 
            // gbGeneral
            // 
            this.gbGeneral.Controls.Add(this.tbFormat);
            this.gbGeneral.Controls.Add(this.label7);
            this.gbGeneral.Controls.Add(this.tbNotes);
            this.gbGeneral.Controls.Add(this.label5);
            this.gbGeneral.Controls.Add(this.tbName);
            this.gbGeneral.Controls.Add(this.label3);
            this.gbGeneral.Location = new System.Drawing.Point(6, 47);
            this.gbGeneral.Name = "gbGeneral";
            this.gbGeneral.Padding = new System.Windows.Forms.Padding(12);
            this.gbGeneral.Size = new System.Drawing.Size(325, 149);
            this.gbGeneral.TabIndex = 12;
            this.gbGeneral.TabStop = false;
            this.gbGeneral.Text = "General";
            // 
            // tbFormat
            // 
            this.tbFormat.Location = new System.Drawing.Point(66, 49);
            this.tbFormat.Name = "tbFormat";
            this.tbFormat.ReadOnly = true;
            this.tbFormat.Size = new System.Drawing.Size(244, 20);
            this.tbFormat.TabIndex = 5;
            this.tbFormat.Validated += new System.EventHandler(this.TTEditValidated_Validated);
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(19, 52);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(42, 13);
            this.label7.TabIndex = 4;
            this.label7.Text = "Format:";
            // 
            // tbNotes
            // 
            this.tbNotes.Location = new System.Drawing.Point(19, 87);
            this.tbNotes.Multiline = true;
            this.tbNotes.Name = "tbNotes";
            this.tbNotes.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.tbNotes.Size = new System.Drawing.Size(291, 47);
            this.tbNotes.TabIndex = 3;
            this.tbNotes.Validated += new System.EventHandler(this.TTEditValidated_Validated);
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(19, 73);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(38, 13);
            this.label5.TabIndex = 2;
            this.label5.Text = "Notes:";
            // 
            // tbName
            // 
            this.tbName.Location = new System.Drawing.Point(66, 22);
            this.tbName.Name = "tbName";
            this.tbName.Size = new System.Drawing.Size(244, 20);
            this.tbName.TabIndex = 1;
            this.tbName.Validating += new System.ComponentModel.CancelEventHandler(this.tbName_Validating);
            this.tbName.Validated += new System.EventHandler(this.TTEditValidated_Validated);
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(19, 25);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(38, 13);
            this.label3.TabIndex = 0;
            this.label3.Text = "Name:";
            // 
            // openFileAgilentXML
            // 
            this.openFileAgilentXML.FileName = "AcqMethod.xml";
            this.openFileAgilentXML.Filter = "Agilent Method File|*.xml|Agilent AcqMethod.xml File|AcqMethod.xml";
            this.openFileAgilentXML.Title = "Load Agilent MassHunter AcqMethod.xml File";
            // 
            // openFileElementFIN
            // 
            this.openFileElementFIN.Filter = "Element FIN File|*.fin";
            this.openFileElementFIN.Title = "Load Element FIN File";
            // 
            // toolStrip1
            // 
            this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripDropDownButton1});
            this.toolStrip1.Location = new System.Drawing.Point(3, 3);
            this.toolStrip1.Name = "toolStrip1";
            this.toolStrip1.Size = new System.Drawing.Size(939, 39);
            this.toolStrip1.TabIndex = 13;
            this.toolStrip1.Text = "toolStrip1";
            // 
            // toolStripDropDownButton1
            // 
            this.toolStripDropDownButton1.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.agilentMasshunterAcqMethodxmlFileToolStripMenuItem,
            this.elementFINFileToolStripMenuItem});
            this.toolStripDropDownButton1.Image = global::LorsaNor_Icons_v1.Import_32;
            this.toolStripDropDownButton1.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.toolStripDropDownButton1.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripDropDownButton1.Name = "toolStripDropDownButton1";
            this.toolStripDropDownButton1.Size = new System.Drawing.Size(88, 36);
            this.toolStripDropDownButton1.Text = "Import";
            // 
            // agilentMasshunterAcqMethodxmlFileToolStripMenuItem
            // 
            this.agilentMasshunterAcqMethodxmlFileToolStripMenuItem.Name = "agilentMasshunterAcqMethodxmlFileToolStripMenuItem";
            this.agilentMasshunterAcqMethodxmlFileToolStripMenuItem.Size = new System.Drawing.Size(286, 22);
            this.agilentMasshunterAcqMethodxmlFileToolStripMenuItem.Text = "Agilent Masshunter AcqMethod.xml File";
            this.agilentMasshunterAcqMethodxmlFileToolStripMenuItem.Click += new System.EventHandler(this.btnOpenMassHunterXML_Click);
            // 
            // elementFINFileToolStripMenuItem
            // 
            this.elementFINFileToolStripMenuItem.Name = "elementFINFileToolStripMenuItem";
            this.elementFINFileToolStripMenuItem.Size = new System.Drawing.Size(286, 22);
            this.elementFINFileToolStripMenuItem.Text = "Element FIN File";
            this.elementFINFileToolStripMenuItem.Click += new System.EventHandler(this.btnOpenElementFIN_Click);
            // 
            // TTconfigurator
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.gbGeneral);
            this.Controls.Add(this.gbSweepTime);
            this.Controls.Add(this.olvTimingTemplateEntryTable);
            this.Controls.Add(this.toolStrip1);
            this.MinimumSize = new System.Drawing.Size(520, 400);
            this.Name = "TTconfigurator";
            this.Padding = new System.Windows.Forms.Padding(3);
            this.Size = new System.Drawing.Size(945, 573);
            this.Resize += new System.EventHandler(this.TTconfigurator_Resize);
            ((System.ComponentModel.ISupportInitialize)(this.olvTimingTemplateEntryTable)).EndInit();
            this.contextMenuStrip1.ResumeLayout(false);
            this.gbSweepTime.ResumeLayout(false);
            this.gbSweepTime.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nudFileSweepTime)).EndInit();
            this.gbGeneral.ResumeLayout(false);
            this.gbGeneral.PerformLayout();
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private ObjectListView olvTimingTemplateEntryTable;
        private OLVColumn Mass;
        private OLVColumn olvCol_DwellTime;
        private OLVColumn olvCol_JumpTime;
        private GroupBox gbSweepTime;
        private Label lblSumJumpTimes;
        private Label label6;
        private Label lblSumDwellTimes;
        private Label label4;
        private Label lblCalcSweepTime;
        private Label label2;
        private NumericUpDown nudFileSweepTime;
        private Button btnUpdateTotals;
        private Label label1;
        private Button btnComputeJumpTimesProportional;
        private Button btnComputeDwellTimes;
        private Button btnComputeJumpTimesSimple;
        private ContextMenuStrip contextMenuStrip1;
        private ToolStripMenuItem fillDownDwellTimeToolStripMenuItem;
        private ToolStripMenuItem fillDownJumpTimeToolStripMenuItem;
        private GroupBox gbGeneral;
        private Label label7;
        private TextBox tbNotes;
        private Label label5;
        private TextBox tbName;
        private Label label3;
        private TextBox tbFormat;
        private OpenFileDialog openFileAgilentXML;
        private OpenFileDialog openFileElementFIN;
        private ToolStrip toolStrip1;
        private ToolStripDropDownButton toolStripDropDownButton1;
        private ToolStripMenuItem agilentMasshunterAcqMethodxmlFileToolStripMenuItem;
        private ToolStripMenuItem elementFINFileToolStripMenuItem;
    }
}
