using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace LorsaNor
{
    partial class DataChart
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
            this.contextMenuStrip1 = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.saveChartToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.screenResolutionToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.x2LargerToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.x3LargerToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.vectorFormatToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.scaleToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.linearToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.logToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.showToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.cursorToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.gridToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.laserTimesToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.downHoleWindowToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.legendToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.pointMarkersToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.scaleToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.sumDataToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.ancillaryDataToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.selectMassesToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem7 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem11 = new System.Windows.Forms.ToolStripMenuItem();
            this.viewToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.stackedRawSignalsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.rawSignalsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.cleanedUpRawSignalToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.backgroundSubtractedSignalsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.tsbGBSubAndISNorm = new System.Windows.Forms.ToolStripMenuItem();
            this.GBSubISNormAndDownHoleCorrectedFromQSToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.tsbISNormAndCleanedUp = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.numberOfPassesToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem2 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem3 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem4 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem5 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem6 = new System.Windows.Forms.ToolStripMenuItem();
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.splitContainer2 = new System.Windows.Forms.SplitContainer();
            this.dataChartScaler1 = new LorsaNor.DataChartScaler();
            this.simpleDataChart = new LorsaNor.SimpleDataChart();
            this.dataChartSlider1 = new LorsaNor.DataChartSlider();
            this.massList1 = new LorsaNor.MassList();
            this.saveFileDialog1 = new System.Windows.Forms.SaveFileDialog();
            this.saveFileDialog2 = new System.Windows.Forms.SaveFileDialog();
            this.contextMenuStrip1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).BeginInit();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer2)).BeginInit();
            this.splitContainer2.Panel1.SuspendLayout();
            this.splitContainer2.Panel2.SuspendLayout();
            this.splitContainer2.SuspendLayout();
            this.SuspendLayout();
            // 
            // contextMenuStrip1
            // 
            this.contextMenuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.saveChartToolStripMenuItem,
            this.scaleToolStripMenuItem,
            this.showToolStripMenuItem,
            this.selectMassesToolStripMenuItem,
            this.toolStripMenuItem1,
            this.viewToolStripMenuItem});
            this.contextMenuStrip1.Name = "contextMenuStrip1";
            this.contextMenuStrip1.Size = new System.Drawing.Size(197, 254);
            this.contextMenuStrip1.Opening += new System.ComponentModel.CancelEventHandler(this.contextMenuStrip1_Opening);
            // 
            // saveChartToolStripMenuItem
            // 
            this.saveChartToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.screenResolutionToolStripMenuItem,
            this.x2LargerToolStripMenuItem,
            this.x3LargerToolStripMenuItem,
            this.toolStripSeparator2,
            this.vectorFormatToolStripMenuItem});
            this.saveChartToolStripMenuItem.Image = global::LorsaNor.LorsaNor_Icons_v1.FileSaveAs_32;
            this.saveChartToolStripMenuItem.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.saveChartToolStripMenuItem.Name = "saveChartToolStripMenuItem";
            this.saveChartToolStripMenuItem.Size = new System.Drawing.Size(196, 38);
            this.saveChartToolStripMenuItem.Text = "Save Chart As...";
            // 
            // screenResolutionToolStripMenuItem
            // 
            this.screenResolutionToolStripMenuItem.Name = "screenResolutionToolStripMenuItem";
            this.screenResolutionToolStripMenuItem.Size = new System.Drawing.Size(180, 22);
            this.screenResolutionToolStripMenuItem.Text = "Screen Resolution";
            this.screenResolutionToolStripMenuItem.Click += new System.EventHandler(this.screenResolutionToolStripMenuItem_Click);
            // 
            // x2LargerToolStripMenuItem
            // 
            this.x2LargerToolStripMenuItem.Name = "x2LargerToolStripMenuItem";
            this.x2LargerToolStripMenuItem.Size = new System.Drawing.Size(180, 22);
            this.x2LargerToolStripMenuItem.Text = "x2 Larger";
            this.x2LargerToolStripMenuItem.Click += new System.EventHandler(this.x2LargerToolStripMenuItem_Click);
            // 
            // x3LargerToolStripMenuItem
            // 
            this.x3LargerToolStripMenuItem.Name = "x3LargerToolStripMenuItem";
            this.x3LargerToolStripMenuItem.Size = new System.Drawing.Size(180, 22);
            this.x3LargerToolStripMenuItem.Text = "x3 Larger";
            this.x3LargerToolStripMenuItem.Click += new System.EventHandler(this.x3LargerToolStripMenuItem_Click);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(177, 6);
            // 
            // vectorFormatToolStripMenuItem
            // 
            this.vectorFormatToolStripMenuItem.Name = "vectorFormatToolStripMenuItem";
            this.vectorFormatToolStripMenuItem.Size = new System.Drawing.Size(180, 22);
            this.vectorFormatToolStripMenuItem.Text = "Vector Format";
            this.vectorFormatToolStripMenuItem.Click += new System.EventHandler(this.vectorFormatToolStripMenuItem_Click);
            // 
            // scaleToolStripMenuItem
            // 
            this.scaleToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.linearToolStripMenuItem,
            this.logToolStripMenuItem});
            this.scaleToolStripMenuItem.Name = "scaleToolStripMenuItem";
            this.scaleToolStripMenuItem.Size = new System.Drawing.Size(196, 38);
            this.scaleToolStripMenuItem.Text = "Scale...";
            // 
            // linearToolStripMenuItem
            // 
            this.linearToolStripMenuItem.Name = "linearToolStripMenuItem";
            this.linearToolStripMenuItem.Size = new System.Drawing.Size(180, 22);
            this.linearToolStripMenuItem.Text = "Linear";
            this.linearToolStripMenuItem.Click += new System.EventHandler(this.linearToolStripMenuItem_Click);
            // 
            // logToolStripMenuItem
            // 
            this.logToolStripMenuItem.Name = "logToolStripMenuItem";
            this.logToolStripMenuItem.Size = new System.Drawing.Size(180, 22);
            this.logToolStripMenuItem.Text = "Log";
            this.logToolStripMenuItem.Click += new System.EventHandler(this.logToolStripMenuItem_Click);
            // 
            // showToolStripMenuItem
            // 
            this.showToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.cursorToolStripMenuItem,
            this.gridToolStripMenuItem,
            this.laserTimesToolStripMenuItem,
            this.downHoleWindowToolStripMenuItem,
            this.legendToolStripMenuItem,
            this.pointMarkersToolStripMenuItem,
            this.scaleToolStripMenuItem1,
            this.sumDataToolStripMenuItem,
            this.ancillaryDataToolStripMenuItem});
            this.showToolStripMenuItem.Name = "showToolStripMenuItem";
            this.showToolStripMenuItem.Size = new System.Drawing.Size(196, 38);
            this.showToolStripMenuItem.Text = "Show...";
            // 
            // cursorToolStripMenuItem
            // 
            this.cursorToolStripMenuItem.Name = "cursorToolStripMenuItem";
            this.cursorToolStripMenuItem.Size = new System.Drawing.Size(182, 22);
            this.cursorToolStripMenuItem.Text = "Cursor";
            this.cursorToolStripMenuItem.Click += new System.EventHandler(this.cursorToolStripMenuItem_Click);
            // 
            // gridToolStripMenuItem
            // 
            this.gridToolStripMenuItem.Name = "gridToolStripMenuItem";
            this.gridToolStripMenuItem.Size = new System.Drawing.Size(182, 22);
            this.gridToolStripMenuItem.Text = "Grid";
            this.gridToolStripMenuItem.Click += new System.EventHandler(this.gridToolStripMenuItem_Click);
            // 
            // laserTimesToolStripMenuItem
            // 
            this.laserTimesToolStripMenuItem.Name = "laserTimesToolStripMenuItem";
            this.laserTimesToolStripMenuItem.Size = new System.Drawing.Size(182, 22);
            this.laserTimesToolStripMenuItem.Text = "Laser Times";
            this.laserTimesToolStripMenuItem.Click += new System.EventHandler(this.laserTimesToolStripMenuItem_Click);
            // 
            // downHoleWindowToolStripMenuItem
            // 
            this.downHoleWindowToolStripMenuItem.Name = "downHoleWindowToolStripMenuItem";
            this.downHoleWindowToolStripMenuItem.Size = new System.Drawing.Size(182, 22);
            this.downHoleWindowToolStripMenuItem.Text = "Down-Hole Window";
            this.downHoleWindowToolStripMenuItem.Click += new System.EventHandler(this.downHoleWindowToolStripMenuItem_Click);
            // 
            // legendToolStripMenuItem
            // 
            this.legendToolStripMenuItem.Name = "legendToolStripMenuItem";
            this.legendToolStripMenuItem.Size = new System.Drawing.Size(182, 22);
            this.legendToolStripMenuItem.Text = "Legend";
            this.legendToolStripMenuItem.Click += new System.EventHandler(this.legendToolStripMenuItem_Click);
            // 
            // pointMarkersToolStripMenuItem
            // 
            this.pointMarkersToolStripMenuItem.Name = "pointMarkersToolStripMenuItem";
            this.pointMarkersToolStripMenuItem.Size = new System.Drawing.Size(182, 22);
            this.pointMarkersToolStripMenuItem.Text = "Point Markers";
            this.pointMarkersToolStripMenuItem.Click += new System.EventHandler(this.pointMarkersToolStripMenuItem_Click);
            // 
            // scaleToolStripMenuItem1
            // 
            this.scaleToolStripMenuItem1.Name = "scaleToolStripMenuItem1";
            this.scaleToolStripMenuItem1.Size = new System.Drawing.Size(182, 22);
            this.scaleToolStripMenuItem1.Text = "Scale";
            this.scaleToolStripMenuItem1.Click += new System.EventHandler(this.scaleToolStripMenuItem1_Click);
            // 
            // sumDataToolStripMenuItem
            // 
            this.sumDataToolStripMenuItem.Name = "sumDataToolStripMenuItem";
            this.sumDataToolStripMenuItem.Size = new System.Drawing.Size(182, 22);
            this.sumDataToolStripMenuItem.Text = "Sum Data";
            this.sumDataToolStripMenuItem.Click += new System.EventHandler(this.sumDataToolStripMenuItem_Click);
            // 
            // ancillaryDataToolStripMenuItem
            // 
            this.ancillaryDataToolStripMenuItem.Name = "ancillaryDataToolStripMenuItem";
            this.ancillaryDataToolStripMenuItem.Size = new System.Drawing.Size(182, 22);
            this.ancillaryDataToolStripMenuItem.Text = "Ancillary Data";
            this.ancillaryDataToolStripMenuItem.Click += new System.EventHandler(this.ancillaryDataToolStripMenuItem_Click);
            // 
            // selectMassesToolStripMenuItem
            // 
            this.selectMassesToolStripMenuItem.Image = global::LorsaNor.LorsaNor_Icons_v1.PeriodicTable_32;
            this.selectMassesToolStripMenuItem.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.selectMassesToolStripMenuItem.Name = "selectMassesToolStripMenuItem";
            this.selectMassesToolStripMenuItem.Size = new System.Drawing.Size(196, 38);
            this.selectMassesToolStripMenuItem.Text = "Masses";
            this.selectMassesToolStripMenuItem.Click += new System.EventHandler(this.selectMassesToolStripMenuItem_Click);
            // 
            // toolStripMenuItem1
            // 
            this.toolStripMenuItem1.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripMenuItem7,
            this.toolStripMenuItem11});
            this.toolStripMenuItem1.Name = "toolStripMenuItem1";
            this.toolStripMenuItem1.Size = new System.Drawing.Size(196, 38);
            this.toolStripMenuItem1.Text = "View...";
            this.toolStripMenuItem1.DropDownOpening += new System.EventHandler(this.toolStripMenuItem1_DropDownOpening);
            // 
            // toolStripMenuItem7
            // 
            this.toolStripMenuItem7.Name = "toolStripMenuItem7";
            this.toolStripMenuItem7.Size = new System.Drawing.Size(326, 22);
            this.toolStripMenuItem7.Text = "Raw Signals";
            this.toolStripMenuItem7.Click += new System.EventHandler(this.rawSignalsToolStripMenuItem_Click);
            // 
            // toolStripMenuItem11
            // 
            this.toolStripMenuItem11.Name = "toolStripMenuItem11";
            this.toolStripMenuItem11.Size = new System.Drawing.Size(326, 22);
            this.toolStripMenuItem11.Text = "GB Sub and IS Norm and Cleaned Up From QS...";
            // 
            // viewToolStripMenuItem
            // 
            this.viewToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.stackedRawSignalsToolStripMenuItem,
            this.rawSignalsToolStripMenuItem,
            this.cleanedUpRawSignalToolStripMenuItem,
            this.backgroundSubtractedSignalsToolStripMenuItem,
            this.tsbGBSubAndISNorm,
            this.GBSubISNormAndDownHoleCorrectedFromQSToolStripMenuItem,
            this.tsbISNormAndCleanedUp,
            this.toolStripSeparator1,
            this.numberOfPassesToolStripMenuItem});
            this.viewToolStripMenuItem.Name = "viewToolStripMenuItem";
            this.viewToolStripMenuItem.Size = new System.Drawing.Size(196, 38);
            this.viewToolStripMenuItem.Text = "DEVEL View...";
            this.viewToolStripMenuItem.DropDownOpening += new System.EventHandler(this.viewToolStripMenuItem_DropDownOpening);
            // 
            // stackedRawSignalsToolStripMenuItem
            // 
            this.stackedRawSignalsToolStripMenuItem.Name = "stackedRawSignalsToolStripMenuItem";
            this.stackedRawSignalsToolStripMenuItem.Size = new System.Drawing.Size(381, 22);
            this.stackedRawSignalsToolStripMenuItem.Text = "Overlay Raw Signals";
            this.stackedRawSignalsToolStripMenuItem.Click += new System.EventHandler(this.stackedRawSignalsToolStripMenuItem_Click);
            // 
            // rawSignalsToolStripMenuItem
            // 
            this.rawSignalsToolStripMenuItem.Name = "rawSignalsToolStripMenuItem";
            this.rawSignalsToolStripMenuItem.Size = new System.Drawing.Size(381, 22);
            this.rawSignalsToolStripMenuItem.Text = "Raw Signals";
            this.rawSignalsToolStripMenuItem.Click += new System.EventHandler(this.rawSignalsToolStripMenuItem_Click);
            // 
            // cleanedUpRawSignalToolStripMenuItem
            // 
            this.cleanedUpRawSignalToolStripMenuItem.Name = "cleanedUpRawSignalToolStripMenuItem";
            this.cleanedUpRawSignalToolStripMenuItem.Size = new System.Drawing.Size(381, 22);
            this.cleanedUpRawSignalToolStripMenuItem.Text = "Cleaned Up Raw Signal";
            this.cleanedUpRawSignalToolStripMenuItem.Click += new System.EventHandler(this.cleanedUpRawSignalToolStripMenuItem_Click);
            // 
            // backgroundSubtractedSignalsToolStripMenuItem
            // 
            this.backgroundSubtractedSignalsToolStripMenuItem.Name = "backgroundSubtractedSignalsToolStripMenuItem";
            this.backgroundSubtractedSignalsToolStripMenuItem.Size = new System.Drawing.Size(381, 22);
            this.backgroundSubtractedSignalsToolStripMenuItem.Text = "GB Sub Signals";
            this.backgroundSubtractedSignalsToolStripMenuItem.Click += new System.EventHandler(this.backgroundSubtractedSignalsToolStripMenuItem_Click);
            // 
            // tsbGBSubAndISNorm
            // 
            this.tsbGBSubAndISNorm.Name = "tsbGBSubAndISNorm";
            this.tsbGBSubAndISNorm.Size = new System.Drawing.Size(381, 22);
            this.tsbGBSubAndISNorm.Text = "GB Sub and IS Norm From QS...";
            // 
            // GBSubISNormAndDownHoleCorrectedFromQSToolStripMenuItem
            // 
            this.GBSubISNormAndDownHoleCorrectedFromQSToolStripMenuItem.Name = "GBSubISNormAndDownHoleCorrectedFromQSToolStripMenuItem";
            this.GBSubISNormAndDownHoleCorrectedFromQSToolStripMenuItem.Size = new System.Drawing.Size(381, 22);
            this.GBSubISNormAndDownHoleCorrectedFromQSToolStripMenuItem.Text = "GB Sub and IS Norm and Down-Hole Corrected From QS...";
            // 
            // tsbISNormAndCleanedUp
            // 
            this.tsbISNormAndCleanedUp.Name = "tsbISNormAndCleanedUp";
            this.tsbISNormAndCleanedUp.Size = new System.Drawing.Size(381, 22);
            this.tsbISNormAndCleanedUp.Text = "GB Sub and IS Norm and Cleaned Up From QS...";
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(378, 6);
            // 
            // numberOfPassesToolStripMenuItem
            // 
            this.numberOfPassesToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripMenuItem2,
            this.toolStripMenuItem3,
            this.toolStripMenuItem4,
            this.toolStripMenuItem5,
            this.toolStripMenuItem6});
            this.numberOfPassesToolStripMenuItem.Name = "numberOfPassesToolStripMenuItem";
            this.numberOfPassesToolStripMenuItem.Size = new System.Drawing.Size(381, 22);
            this.numberOfPassesToolStripMenuItem.Text = "Number of Clean Up Passes...";
            // 
            // toolStripMenuItem2
            // 
            this.toolStripMenuItem2.Name = "toolStripMenuItem2";
            this.toolStripMenuItem2.Size = new System.Drawing.Size(80, 22);
            this.toolStripMenuItem2.Text = "1";
            this.toolStripMenuItem2.Click += new System.EventHandler(this.toolStripMenuItem2_Click);
            // 
            // toolStripMenuItem3
            // 
            this.toolStripMenuItem3.Name = "toolStripMenuItem3";
            this.toolStripMenuItem3.Size = new System.Drawing.Size(80, 22);
            this.toolStripMenuItem3.Text = "2";
            this.toolStripMenuItem3.Click += new System.EventHandler(this.toolStripMenuItem3_Click);
            // 
            // toolStripMenuItem4
            // 
            this.toolStripMenuItem4.Name = "toolStripMenuItem4";
            this.toolStripMenuItem4.Size = new System.Drawing.Size(80, 22);
            this.toolStripMenuItem4.Text = "3";
            this.toolStripMenuItem4.Click += new System.EventHandler(this.toolStripMenuItem4_Click);
            // 
            // toolStripMenuItem5
            // 
            this.toolStripMenuItem5.Name = "toolStripMenuItem5";
            this.toolStripMenuItem5.Size = new System.Drawing.Size(80, 22);
            this.toolStripMenuItem5.Text = "4";
            this.toolStripMenuItem5.Click += new System.EventHandler(this.toolStripMenuItem5_Click);
            // 
            // toolStripMenuItem6
            // 
            this.toolStripMenuItem6.Name = "toolStripMenuItem6";
            this.toolStripMenuItem6.Size = new System.Drawing.Size(80, 22);
            this.toolStripMenuItem6.Text = "5";
            this.toolStripMenuItem6.Click += new System.EventHandler(this.toolStripMenuItem6_Click);
            // 
            // splitContainer1
            // 
            this.splitContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer1.Location = new System.Drawing.Point(0, 0);
            this.splitContainer1.Name = "splitContainer1";
            // 
            // splitContainer1.Panel1
            // 
            this.splitContainer1.Panel1.Controls.Add(this.splitContainer2);
            this.splitContainer1.Panel1MinSize = 10;
            // 
            // splitContainer1.Panel2
            // 
            this.splitContainer1.Panel2.Controls.Add(this.massList1);
            this.splitContainer1.Panel2MinSize = 10;
            this.splitContainer1.Size = new System.Drawing.Size(800, 400);
            this.splitContainer1.SplitterDistance = 650;
            this.splitContainer1.TabIndex = 6;
            // 
            // splitContainer2
            // 
            this.splitContainer2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer2.Location = new System.Drawing.Point(0, 0);
            this.splitContainer2.Name = "splitContainer2";
            this.splitContainer2.Orientation = System.Windows.Forms.Orientation.Horizontal;
            // 
            // splitContainer2.Panel1
            // 
            this.splitContainer2.Panel1.Controls.Add(this.dataChartScaler1);
            this.splitContainer2.Panel1.Controls.Add(this.simpleDataChart);
            this.splitContainer2.Panel1.SizeChanged += new System.EventHandler(this.splitContainer2_Panel1_SizeChanged);
            this.splitContainer2.Panel1MinSize = 10;
            // 
            // splitContainer2.Panel2
            // 
            this.splitContainer2.Panel2.Controls.Add(this.dataChartSlider1);
            this.splitContainer2.Panel2MinSize = 10;
            this.splitContainer2.Size = new System.Drawing.Size(650, 400);
            this.splitContainer2.SplitterDistance = 350;
            this.splitContainer2.TabIndex = 6;
            // 
            // dataChartScaler1
            // 
            this.dataChartScaler1.Dock = System.Windows.Forms.DockStyle.Right;
            this.dataChartScaler1.Location = new System.Drawing.Point(625, 0);
            this.dataChartScaler1.Name = "dataChartScaler1";
            this.dataChartScaler1.Size = new System.Drawing.Size(25, 350);
            this.dataChartScaler1.TabIndex = 8;
            // 
            // simpleDataChart
            // 
            this.simpleDataChart.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this.simpleDataChart.ContextMenuStrip = this.contextMenuStrip1;
            this.simpleDataChart.Location = new System.Drawing.Point(93, 65);
            this.simpleDataChart.Name = "simpleDataChart";
            this.simpleDataChart.Size = new System.Drawing.Size(297, 200);
            this.simpleDataChart.TabIndex = 0;
            // 
            // dataChartSlider1
            // 
            this.dataChartSlider1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dataChartSlider1.Location = new System.Drawing.Point(0, 0);
            this.dataChartSlider1.Name = "dataChartSlider1";
            this.dataChartSlider1.Size = new System.Drawing.Size(650, 46);
            this.dataChartSlider1.TabIndex = 5;
            // 
            // massList1
            // 
            this.massList1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.massList1.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.massList1.Location = new System.Drawing.Point(0, 0);
            this.massList1.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.massList1.Name = "massList1";
            this.massList1.Size = new System.Drawing.Size(146, 400);
            this.massList1.TabIndex = 5;
            this.massList1.Tag = "";
            this.massList1.ViewOnly = false;
            // 
            // saveFileDialog1
            // 
            this.saveFileDialog1.DefaultExt = "png";
            this.saveFileDialog1.Filter = "PNG Files|*.png";
            this.saveFileDialog1.RestoreDirectory = true;
            this.saveFileDialog1.Title = "Save Chart As Bitmap...";
            // 
            // saveFileDialog2
            // 
            this.saveFileDialog2.DefaultExt = "emf";
            this.saveFileDialog2.Filter = "EMF Files|*.emf";
            this.saveFileDialog2.RestoreDirectory = true;
            this.saveFileDialog2.Title = "Save Chart As Vector...";
            // 
            // DataChart
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.ControlLight;
            this.Controls.Add(this.splitContainer1);
            this.Name = "DataChart";
            this.Size = new System.Drawing.Size(800, 400);
            this.contextMenuStrip1.ResumeLayout(false);
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).EndInit();
            this.splitContainer1.ResumeLayout(false);
            this.splitContainer2.Panel1.ResumeLayout(false);
            this.splitContainer2.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer2)).EndInit();
            this.splitContainer2.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.ContextMenuStrip contextMenuStrip1;
        private System.Windows.Forms.ToolStripMenuItem scaleToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem linearToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem logToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem showToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem gridToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem scaleToolStripMenuItem1;
        private MassList massList1;
        private System.Windows.Forms.ToolStripMenuItem selectMassesToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem cursorToolStripMenuItem;
        public SimpleDataChart simpleDataChart;
        private System.Windows.Forms.SplitContainer splitContainer1;
        private System.Windows.Forms.ToolStripMenuItem viewToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem rawSignalsToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem backgroundSubtractedSignalsToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem tsbISNormAndCleanedUp;
        private DataChartSlider dataChartSlider1;
        private System.Windows.Forms.SplitContainer splitContainer2;
        private DataChartScaler dataChartScaler1;
        private System.Windows.Forms.ToolStripMenuItem pointMarkersToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem tsbGBSubAndISNorm;
        private System.Windows.Forms.ToolStripMenuItem numberOfPassesToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem2;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem3;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem4;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem5;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem6;
        private ToolStripMenuItem cleanedUpRawSignalToolStripMenuItem;
        private ToolStripSeparator toolStripSeparator1;
        private ToolStripMenuItem toolStripMenuItem1;
        private ToolStripMenuItem toolStripMenuItem7;
        private ToolStripMenuItem toolStripMenuItem11;
        private ToolStripMenuItem laserTimesToolStripMenuItem;
        private ToolStripMenuItem sumDataToolStripMenuItem;
        private ToolStripMenuItem GBSubISNormAndDownHoleCorrectedFromQSToolStripMenuItem;
        private ToolStripMenuItem saveChartToolStripMenuItem;
        private SaveFileDialog saveFileDialog1;
        private ToolStripMenuItem screenResolutionToolStripMenuItem;
        private ToolStripMenuItem x2LargerToolStripMenuItem;
        private ToolStripMenuItem x3LargerToolStripMenuItem;
        private ToolStripMenuItem legendToolStripMenuItem;
        private ToolStripMenuItem stackedRawSignalsToolStripMenuItem;
        private ToolStripMenuItem ancillaryDataToolStripMenuItem;
        private SaveFileDialog saveFileDialog2;
        private ToolStripSeparator toolStripSeparator2;
        private ToolStripMenuItem vectorFormatToolStripMenuItem;
        private ToolStripMenuItem downHoleWindowToolStripMenuItem;
    }
}
