using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace LorsaNor.AnalysisLog
{
    partial class AnalysisLogNavigator
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
                components.Dispose();
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.toolStrip2 = new System.Windows.Forms.ToolStrip();
            this.tsbNav_Samples_FirstItem = new System.Windows.Forms.ToolStripButton();
            this.tsbNav_Samples_PrevItem = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator10 = new System.Windows.Forms.ToolStripSeparator();
            this.tsddNav_CalibStandard = new System.Windows.Forms.ToolStripDropDownButton();
            this.firstToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.previousToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.nextToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.lastToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator4 = new System.Windows.Forms.ToolStripSeparator();
            this.sampleToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.tsddNav_InterferStandards = new System.Windows.Forms.ToolStripDropDownButton();
            this.toolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem2 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem3 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem4 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator6 = new System.Windows.Forms.ToolStripSeparator();
            this.sampleToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.tsddNav_SecStandards = new System.Windows.Forms.ToolStripDropDownButton();
            this.toolStripMenuItem5 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem6 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem7 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem8 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator9 = new System.Windows.Forms.ToolStripSeparator();
            this.sampleToolStripMenuItem2 = new System.Windows.Forms.ToolStripMenuItem();
            this.tsddNav_Unknowns = new System.Windows.Forms.ToolStripDropDownButton();
            this.toolStripMenuItem9 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem10 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem11 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem12 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator12 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripMenuItem13 = new System.Windows.Forms.ToolStripMenuItem();
            this.tsddNav_Map = new System.Windows.Forms.ToolStripDropDownButton();
            this.toolStripMenuItem19 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem20 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem21 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem22 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator14 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripMenuItem23 = new System.Windows.Forms.ToolStripMenuItem();
            this.tsddNav_GasBlank = new System.Windows.Forms.ToolStripDropDownButton();
            this.toolStripMenuItem14 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem15 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem16 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem17 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator13 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripMenuItem18 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.tsbNav_Samples_NextItem = new System.Windows.Forms.ToolStripButton();
            this.tsbNav_Samples_LastItem = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator8 = new System.Windows.Forms.ToolStripSeparator();
            this.tsbNav_Samples_SampleLabel = new System.Windows.Forms.ToolStripLabel();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.btnJumpTo = new System.Windows.Forms.ToolStripButton();
            this.tsbJumpToInput = new System.Windows.Forms.ToolStripTextBox();
            this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripSeparator11 = new System.Windows.Forms.ToolStripSeparator();
            this.tsbNav_AnalysisList_Top = new System.Windows.Forms.ToolStripButton();
            this.tsbNav_AnalysisList_Prev = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator5 = new System.Windows.Forms.ToolStripSeparator();
            this.tsbNav_AnalysisList_Next = new System.Windows.Forms.ToolStripButton();
            this.tsbNav_AnalysisList_Bottom = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator7 = new System.Windows.Forms.ToolStripSeparator();
            this.tsbNav_Analyses_AnalysisLabel = new System.Windows.Forms.ToolStripLabel();
            this.toolStripSplitButton1 = new System.Windows.Forms.ToolStripSplitButton();
            this.automaticToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStrip2.SuspendLayout();
            this.SuspendLayout();
            // 
            // toolStrip2
            // 
            this.toolStrip2.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsbNav_Samples_FirstItem,
            this.tsbNav_Samples_PrevItem,
            this.toolStripSeparator10,
            this.tsddNav_CalibStandard,
            this.tsddNav_InterferStandards,
            this.tsddNav_SecStandards,
            this.tsddNav_Unknowns,
            this.tsddNav_Map,
            this.tsddNav_GasBlank,
            this.toolStripSeparator2,
            this.tsbNav_Samples_NextItem,
            this.tsbNav_Samples_LastItem,
            this.toolStripSeparator8,
            this.tsbNav_Samples_SampleLabel,
            this.toolStripSeparator1,
            this.btnJumpTo,
            this.tsbJumpToInput,
            this.toolStripSeparator3,
            this.toolStripSeparator11,
            this.tsbNav_AnalysisList_Top,
            this.tsbNav_AnalysisList_Prev,
            this.toolStripSeparator5,
            this.tsbNav_AnalysisList_Next,
            this.tsbNav_AnalysisList_Bottom,
            this.toolStripSeparator7,
            this.tsbNav_Analyses_AnalysisLabel,
            this.toolStripSplitButton1});
            this.toolStrip2.Location = new System.Drawing.Point(0, 0);
            this.toolStrip2.Name = "toolStrip2";
            this.toolStrip2.Size = new System.Drawing.Size(1200, 39);
            this.toolStrip2.TabIndex = 7;
            this.toolStrip2.Text = "toolStrip2";
            // 
            // tsbNav_Samples_FirstItem
            // 
            this.tsbNav_Samples_FirstItem.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsbNav_Samples_FirstItem.Image = LorsaNor_Icons_v1.GoToLeftFirst_32;
            this.tsbNav_Samples_FirstItem.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.tsbNav_Samples_FirstItem.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbNav_Samples_FirstItem.Name = "tsbNav_Samples_FirstItem";
            this.tsbNav_Samples_FirstItem.Size = new System.Drawing.Size(36, 36);
            this.tsbNav_Samples_FirstItem.Text = "First Log Book Entry";
            // 
            // tsbNav_Samples_PrevItem
            // 
            this.tsbNav_Samples_PrevItem.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsbNav_Samples_PrevItem.Image = LorsaNor_Icons_v1.GoToLeft_32;
            this.tsbNav_Samples_PrevItem.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.tsbNav_Samples_PrevItem.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbNav_Samples_PrevItem.Name = "tsbNav_Samples_PrevItem";
            this.tsbNav_Samples_PrevItem.Size = new System.Drawing.Size(36, 36);
            this.tsbNav_Samples_PrevItem.Text = "Previous Log Book Entry";
            // 
            // toolStripSeparator10
            // 
            this.toolStripSeparator10.Name = "toolStripSeparator10";
            this.toolStripSeparator10.Size = new System.Drawing.Size(6, 39);
            // 
            // tsddNav_CalibStandard
            // 
            this.tsddNav_CalibStandard.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsddNav_CalibStandard.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.firstToolStripMenuItem,
            this.previousToolStripMenuItem,
            this.nextToolStripMenuItem,
            this.lastToolStripMenuItem,
            this.toolStripSeparator4,
            this.sampleToolStripMenuItem});
            this.tsddNav_CalibStandard.Image = LorsaNor_Icons_v1.SampleType_CalibrationStandard_32;
            this.tsddNav_CalibStandard.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.tsddNav_CalibStandard.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsddNav_CalibStandard.Name = "tsddNav_CalibStandard";
            this.tsddNav_CalibStandard.Size = new System.Drawing.Size(45, 36);
            // 
            // firstToolStripMenuItem
            // 
            this.firstToolStripMenuItem.Image = LorsaNor_Icons_v1.GoToLeftFirst_32;
            this.firstToolStripMenuItem.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.firstToolStripMenuItem.Name = "firstToolStripMenuItem";
            this.firstToolStripMenuItem.Size = new System.Drawing.Size(138, 38);
            this.firstToolStripMenuItem.Text = "First";
            // 
            // previousToolStripMenuItem
            // 
            this.previousToolStripMenuItem.Image = LorsaNor_Icons_v1.GoToLeft_32;
            this.previousToolStripMenuItem.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.previousToolStripMenuItem.Name = "previousToolStripMenuItem";
            this.previousToolStripMenuItem.Size = new System.Drawing.Size(138, 38);
            this.previousToolStripMenuItem.Text = "Previous";
            // 
            // nextToolStripMenuItem
            // 
            this.nextToolStripMenuItem.Image = LorsaNor_Icons_v1.GoToRight_32;
            this.nextToolStripMenuItem.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.nextToolStripMenuItem.Name = "nextToolStripMenuItem";
            this.nextToolStripMenuItem.Size = new System.Drawing.Size(138, 38);
            this.nextToolStripMenuItem.Text = "Next";
            // 
            // lastToolStripMenuItem
            // 
            this.lastToolStripMenuItem.Image = LorsaNor_Icons_v1.GoToRightLast_32;
            this.lastToolStripMenuItem.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.lastToolStripMenuItem.Name = "lastToolStripMenuItem";
            this.lastToolStripMenuItem.Size = new System.Drawing.Size(138, 38);
            this.lastToolStripMenuItem.Text = "Last";
            // 
            // toolStripSeparator4
            // 
            this.toolStripSeparator4.Name = "toolStripSeparator4";
            this.toolStripSeparator4.Size = new System.Drawing.Size(135, 6);
            // 
            // sampleToolStripMenuItem
            // 
            this.sampleToolStripMenuItem.Name = "sampleToolStripMenuItem";
            this.sampleToolStripMenuItem.Size = new System.Drawing.Size(138, 38);
            this.sampleToolStripMenuItem.Text = "Sample...";
            // 
            // tsddNav_InterferStandards
            // 
            this.tsddNav_InterferStandards.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsddNav_InterferStandards.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripMenuItem1,
            this.toolStripMenuItem2,
            this.toolStripMenuItem3,
            this.toolStripMenuItem4,
            this.toolStripSeparator6,
            this.sampleToolStripMenuItem1});
            this.tsddNav_InterferStandards.Image = LorsaNor_Icons_v1.SampleType_InterferenceStandard_32;
            this.tsddNav_InterferStandards.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.tsddNav_InterferStandards.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsddNav_InterferStandards.Name = "tsddNav_InterferStandards";
            this.tsddNav_InterferStandards.Size = new System.Drawing.Size(45, 36);
            // 
            // toolStripMenuItem1
            // 
            this.toolStripMenuItem1.Image = LorsaNor_Icons_v1.GoToLeftFirst_32;
            this.toolStripMenuItem1.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.toolStripMenuItem1.Name = "toolStripMenuItem1";
            this.toolStripMenuItem1.Size = new System.Drawing.Size(138, 38);
            this.toolStripMenuItem1.Text = "First";
            // 
            // toolStripMenuItem2
            // 
            this.toolStripMenuItem2.Image = LorsaNor_Icons_v1.GoToLeft_32;
            this.toolStripMenuItem2.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.toolStripMenuItem2.Name = "toolStripMenuItem2";
            this.toolStripMenuItem2.Size = new System.Drawing.Size(138, 38);
            this.toolStripMenuItem2.Text = "Previous";
            // 
            // toolStripMenuItem3
            // 
            this.toolStripMenuItem3.Image = LorsaNor_Icons_v1.GoToRight_32;
            this.toolStripMenuItem3.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.toolStripMenuItem3.Name = "toolStripMenuItem3";
            this.toolStripMenuItem3.Size = new System.Drawing.Size(138, 38);
            this.toolStripMenuItem3.Text = "Next";
            // 
            // toolStripMenuItem4
            // 
            this.toolStripMenuItem4.Image = LorsaNor_Icons_v1.GoToRightLast_32;
            this.toolStripMenuItem4.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.toolStripMenuItem4.Name = "toolStripMenuItem4";
            this.toolStripMenuItem4.Size = new System.Drawing.Size(138, 38);
            this.toolStripMenuItem4.Text = "Last";
            // 
            // toolStripSeparator6
            // 
            this.toolStripSeparator6.Name = "toolStripSeparator6";
            this.toolStripSeparator6.Size = new System.Drawing.Size(135, 6);
            // 
            // sampleToolStripMenuItem1
            // 
            this.sampleToolStripMenuItem1.Name = "sampleToolStripMenuItem1";
            this.sampleToolStripMenuItem1.Size = new System.Drawing.Size(138, 38);
            this.sampleToolStripMenuItem1.Text = "Sample...";
            // 
            // tsddNav_SecStandards
            // 
            this.tsddNav_SecStandards.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsddNav_SecStandards.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripMenuItem5,
            this.toolStripMenuItem6,
            this.toolStripMenuItem7,
            this.toolStripMenuItem8,
            this.toolStripSeparator9,
            this.sampleToolStripMenuItem2});
            this.tsddNav_SecStandards.Image = LorsaNor_Icons_v1.SampleType_SecondaryStandard_32;
            this.tsddNav_SecStandards.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.tsddNav_SecStandards.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsddNav_SecStandards.Name = "tsddNav_SecStandards";
            this.tsddNav_SecStandards.Size = new System.Drawing.Size(45, 36);
            // 
            // toolStripMenuItem5
            // 
            this.toolStripMenuItem5.Image = LorsaNor_Icons_v1.GoToLeftFirst_32;
            this.toolStripMenuItem5.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.toolStripMenuItem5.Name = "toolStripMenuItem5";
            this.toolStripMenuItem5.Size = new System.Drawing.Size(138, 38);
            this.toolStripMenuItem5.Text = "First";
            // 
            // toolStripMenuItem6
            // 
            this.toolStripMenuItem6.Image = LorsaNor_Icons_v1.GoToLeft_32;
            this.toolStripMenuItem6.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.toolStripMenuItem6.Name = "toolStripMenuItem6";
            this.toolStripMenuItem6.Size = new System.Drawing.Size(138, 38);
            this.toolStripMenuItem6.Text = "Previous";
            // 
            // toolStripMenuItem7
            // 
            this.toolStripMenuItem7.Image = LorsaNor_Icons_v1.GoToRight_32;
            this.toolStripMenuItem7.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.toolStripMenuItem7.Name = "toolStripMenuItem7";
            this.toolStripMenuItem7.Size = new System.Drawing.Size(138, 38);
            this.toolStripMenuItem7.Text = "Next";
            // 
            // toolStripMenuItem8
            // 
            this.toolStripMenuItem8.Image = LorsaNor_Icons_v1.GoToRightLast_32;
            this.toolStripMenuItem8.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.toolStripMenuItem8.Name = "toolStripMenuItem8";
            this.toolStripMenuItem8.Size = new System.Drawing.Size(138, 38);
            this.toolStripMenuItem8.Text = "Last";
            // 
            // toolStripSeparator9
            // 
            this.toolStripSeparator9.Name = "toolStripSeparator9";
            this.toolStripSeparator9.Size = new System.Drawing.Size(135, 6);
            // 
            // sampleToolStripMenuItem2
            // 
            this.sampleToolStripMenuItem2.Name = "sampleToolStripMenuItem2";
            this.sampleToolStripMenuItem2.Size = new System.Drawing.Size(138, 38);
            this.sampleToolStripMenuItem2.Text = "Sample...";
            // 
            // tsddNav_Unknowns
            // 
            this.tsddNav_Unknowns.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsddNav_Unknowns.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripMenuItem9,
            this.toolStripMenuItem10,
            this.toolStripMenuItem11,
            this.toolStripMenuItem12,
            this.toolStripSeparator12,
            this.toolStripMenuItem13});
            this.tsddNav_Unknowns.Image = LorsaNor_Icons_v1.SampleType_Unknown_32;
            this.tsddNav_Unknowns.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.tsddNav_Unknowns.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsddNav_Unknowns.Name = "tsddNav_Unknowns";
            this.tsddNav_Unknowns.Size = new System.Drawing.Size(45, 36);
            // 
            // toolStripMenuItem9
            // 
            this.toolStripMenuItem9.Image = LorsaNor_Icons_v1.GoToLeftFirst_32;
            this.toolStripMenuItem9.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.toolStripMenuItem9.Name = "toolStripMenuItem9";
            this.toolStripMenuItem9.Size = new System.Drawing.Size(138, 38);
            this.toolStripMenuItem9.Text = "First";
            // 
            // toolStripMenuItem10
            // 
            this.toolStripMenuItem10.Image = LorsaNor_Icons_v1.GoToLeft_32;
            this.toolStripMenuItem10.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.toolStripMenuItem10.Name = "toolStripMenuItem10";
            this.toolStripMenuItem10.Size = new System.Drawing.Size(138, 38);
            this.toolStripMenuItem10.Text = "Previous";
            // 
            // toolStripMenuItem11
            // 
            this.toolStripMenuItem11.Image = LorsaNor_Icons_v1.GoToRight_32;
            this.toolStripMenuItem11.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.toolStripMenuItem11.Name = "toolStripMenuItem11";
            this.toolStripMenuItem11.Size = new System.Drawing.Size(138, 38);
            this.toolStripMenuItem11.Text = "Next";
            // 
            // toolStripMenuItem12
            // 
            this.toolStripMenuItem12.Image = LorsaNor_Icons_v1.GoToRightLast_32;
            this.toolStripMenuItem12.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.toolStripMenuItem12.Name = "toolStripMenuItem12";
            this.toolStripMenuItem12.Size = new System.Drawing.Size(138, 38);
            this.toolStripMenuItem12.Text = "Last";
            // 
            // toolStripSeparator12
            // 
            this.toolStripSeparator12.Name = "toolStripSeparator12";
            this.toolStripSeparator12.Size = new System.Drawing.Size(135, 6);
            // 
            // toolStripMenuItem13
            // 
            this.toolStripMenuItem13.Name = "toolStripMenuItem13";
            this.toolStripMenuItem13.Size = new System.Drawing.Size(138, 38);
            this.toolStripMenuItem13.Text = "Sample...";
            // 
            // tsddNav_Map
            // 
            this.tsddNav_Map.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsddNav_Map.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripMenuItem19,
            this.toolStripMenuItem20,
            this.toolStripMenuItem21,
            this.toolStripMenuItem22,
            this.toolStripSeparator14,
            this.toolStripMenuItem23});
            this.tsddNav_Map.Image = LorsaNor_Icons_v1.SampleType_Map_32;
            this.tsddNav_Map.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.tsddNav_Map.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsddNav_Map.Name = "tsddNav_Map";
            this.tsddNav_Map.Size = new System.Drawing.Size(45, 36);
            // 
            // toolStripMenuItem19
            // 
            this.toolStripMenuItem19.Image = LorsaNor_Icons_v1.GoToLeftFirst_32;
            this.toolStripMenuItem19.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.toolStripMenuItem19.Name = "toolStripMenuItem19";
            this.toolStripMenuItem19.Size = new System.Drawing.Size(138, 38);
            this.toolStripMenuItem19.Text = "First";
            // 
            // toolStripMenuItem20
            // 
            this.toolStripMenuItem20.Image = LorsaNor_Icons_v1.GoToLeft_32;
            this.toolStripMenuItem20.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.toolStripMenuItem20.Name = "toolStripMenuItem20";
            this.toolStripMenuItem20.Size = new System.Drawing.Size(138, 38);
            this.toolStripMenuItem20.Text = "Previous";
            // 
            // toolStripMenuItem21
            // 
            this.toolStripMenuItem21.Image = LorsaNor_Icons_v1.GoToRight_32;
            this.toolStripMenuItem21.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.toolStripMenuItem21.Name = "toolStripMenuItem21";
            this.toolStripMenuItem21.Size = new System.Drawing.Size(138, 38);
            this.toolStripMenuItem21.Text = "Next";
            // 
            // toolStripMenuItem22
            // 
            this.toolStripMenuItem22.Image = LorsaNor_Icons_v1.GoToRightLast_32;
            this.toolStripMenuItem22.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.toolStripMenuItem22.Name = "toolStripMenuItem22";
            this.toolStripMenuItem22.Size = new System.Drawing.Size(138, 38);
            this.toolStripMenuItem22.Text = "Last";
            // 
            // toolStripSeparator14
            // 
            this.toolStripSeparator14.Name = "toolStripSeparator14";
            this.toolStripSeparator14.Size = new System.Drawing.Size(135, 6);
            // 
            // toolStripMenuItem23
            // 
            this.toolStripMenuItem23.Name = "toolStripMenuItem23";
            this.toolStripMenuItem23.Size = new System.Drawing.Size(138, 38);
            this.toolStripMenuItem23.Text = "Sample...";
            // 
            // tsddNav_GasBlank
            // 
            this.tsddNav_GasBlank.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsddNav_GasBlank.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripMenuItem14,
            this.toolStripMenuItem15,
            this.toolStripMenuItem16,
            this.toolStripMenuItem17,
            this.toolStripSeparator13,
            this.toolStripMenuItem18});
            this.tsddNav_GasBlank.Image = LorsaNor_Icons_v1.SampleType_Background_32;
            this.tsddNav_GasBlank.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.tsddNav_GasBlank.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsddNav_GasBlank.Name = "tsddNav_GasBlank";
            this.tsddNav_GasBlank.Size = new System.Drawing.Size(45, 36);
            // 
            // toolStripMenuItem14
            // 
            this.toolStripMenuItem14.Image = LorsaNor_Icons_v1.GoToLeftFirst_32;
            this.toolStripMenuItem14.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.toolStripMenuItem14.Name = "toolStripMenuItem14";
            this.toolStripMenuItem14.Size = new System.Drawing.Size(138, 38);
            this.toolStripMenuItem14.Text = "First";
            // 
            // toolStripMenuItem15
            // 
            this.toolStripMenuItem15.Image = LorsaNor_Icons_v1.GoToLeft_32;
            this.toolStripMenuItem15.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.toolStripMenuItem15.Name = "toolStripMenuItem15";
            this.toolStripMenuItem15.Size = new System.Drawing.Size(138, 38);
            this.toolStripMenuItem15.Text = "Previous";
            // 
            // toolStripMenuItem16
            // 
            this.toolStripMenuItem16.Image = LorsaNor_Icons_v1.GoToRight_32;
            this.toolStripMenuItem16.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.toolStripMenuItem16.Name = "toolStripMenuItem16";
            this.toolStripMenuItem16.Size = new System.Drawing.Size(138, 38);
            this.toolStripMenuItem16.Text = "Next";
            // 
            // toolStripMenuItem17
            // 
            this.toolStripMenuItem17.Image = LorsaNor_Icons_v1.GoToRightLast_32;
            this.toolStripMenuItem17.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.toolStripMenuItem17.Name = "toolStripMenuItem17";
            this.toolStripMenuItem17.Size = new System.Drawing.Size(138, 38);
            this.toolStripMenuItem17.Text = "Last";
            // 
            // toolStripSeparator13
            // 
            this.toolStripSeparator13.Name = "toolStripSeparator13";
            this.toolStripSeparator13.Size = new System.Drawing.Size(135, 6);
            // 
            // toolStripMenuItem18
            // 
            this.toolStripMenuItem18.Name = "toolStripMenuItem18";
            this.toolStripMenuItem18.Size = new System.Drawing.Size(138, 38);
            this.toolStripMenuItem18.Text = "Sample...";
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(6, 39);
            // 
            // tsbNav_Samples_NextItem
            // 
            this.tsbNav_Samples_NextItem.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsbNav_Samples_NextItem.Image = LorsaNor_Icons_v1.GoToRight_32;
            this.tsbNav_Samples_NextItem.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.tsbNav_Samples_NextItem.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbNav_Samples_NextItem.Name = "tsbNav_Samples_NextItem";
            this.tsbNav_Samples_NextItem.Size = new System.Drawing.Size(36, 36);
            this.tsbNav_Samples_NextItem.Text = "Next Log Book Entry";
            // 
            // tsbNav_Samples_LastItem
            // 
            this.tsbNav_Samples_LastItem.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsbNav_Samples_LastItem.Image = LorsaNor_Icons_v1.GoToRightLast_32;
            this.tsbNav_Samples_LastItem.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.tsbNav_Samples_LastItem.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbNav_Samples_LastItem.Name = "tsbNav_Samples_LastItem";
            this.tsbNav_Samples_LastItem.Size = new System.Drawing.Size(36, 36);
            this.tsbNav_Samples_LastItem.Text = "Last Log Book Entry";
            // 
            // toolStripSeparator8
            // 
            this.toolStripSeparator8.Name = "toolStripSeparator8";
            this.toolStripSeparator8.Size = new System.Drawing.Size(6, 39);
            // 
            // tsbNav_Samples_SampleLabel
            // 
            this.tsbNav_Samples_SampleLabel.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.tsbNav_Samples_SampleLabel.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.tsbNav_Samples_SampleLabel.Name = "tsbNav_Samples_SampleLabel";
            this.tsbNav_Samples_SampleLabel.Padding = new System.Windows.Forms.Padding(12, 0, 12, 0);
            this.tsbNav_Samples_SampleLabel.Size = new System.Drawing.Size(102, 36);
            this.tsbNav_Samples_SampleLabel.Text = "Sample 1 / 10";
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(6, 39);
            // 
            // btnJumpTo
            // 
            this.btnJumpTo.Image = LorsaNor_Icons_v1.Search_32;
            this.btnJumpTo.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.btnJumpTo.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnJumpTo.Name = "btnJumpTo";
            this.btnJumpTo.Size = new System.Drawing.Size(102, 36);
            this.btnJumpTo.Text = "Find Next...";
            // 
            // tsbJumpToInput
            // 
            this.tsbJumpToInput.Name = "tsbJumpToInput";
            this.tsbJumpToInput.Size = new System.Drawing.Size(100, 39);
            this.tsbJumpToInput.ToolTipText = "Enter file number or part of filename";
            // 
            // toolStripSeparator3
            // 
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            this.toolStripSeparator3.Size = new System.Drawing.Size(6, 39);
            // 
            // toolStripSeparator11
            // 
            this.toolStripSeparator11.Name = "toolStripSeparator11";
            this.toolStripSeparator11.Size = new System.Drawing.Size(6, 39);
            // 
            // tsbNav_AnalysisList_Top
            // 
            this.tsbNav_AnalysisList_Top.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsbNav_AnalysisList_Top.Image = LorsaNor_Icons_v1.GoToTop_32;
            this.tsbNav_AnalysisList_Top.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.tsbNav_AnalysisList_Top.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbNav_AnalysisList_Top.Name = "tsbNav_AnalysisList_Top";
            this.tsbNav_AnalysisList_Top.Size = new System.Drawing.Size(36, 36);
            this.tsbNav_AnalysisList_Top.Text = "First Analysis Log Entry";
            // 
            // tsbNav_AnalysisList_Prev
            // 
            this.tsbNav_AnalysisList_Prev.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsbNav_AnalysisList_Prev.Image = LorsaNor_Icons_v1.GoToUp_32;
            this.tsbNav_AnalysisList_Prev.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.tsbNav_AnalysisList_Prev.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbNav_AnalysisList_Prev.Name = "tsbNav_AnalysisList_Prev";
            this.tsbNav_AnalysisList_Prev.Size = new System.Drawing.Size(36, 36);
            this.tsbNav_AnalysisList_Prev.Text = "Previous Analysis Log Entry";
            // 
            // toolStripSeparator5
            // 
            this.toolStripSeparator5.Name = "toolStripSeparator5";
            this.toolStripSeparator5.Size = new System.Drawing.Size(6, 39);
            // 
            // tsbNav_AnalysisList_Next
            // 
            this.tsbNav_AnalysisList_Next.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsbNav_AnalysisList_Next.Image = LorsaNor_Icons_v1.GoToDown_32;
            this.tsbNav_AnalysisList_Next.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.tsbNav_AnalysisList_Next.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbNav_AnalysisList_Next.Name = "tsbNav_AnalysisList_Next";
            this.tsbNav_AnalysisList_Next.Size = new System.Drawing.Size(36, 36);
            this.tsbNav_AnalysisList_Next.Text = "Next Analysis Log Entry";
            // 
            // tsbNav_AnalysisList_Bottom
            // 
            this.tsbNav_AnalysisList_Bottom.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsbNav_AnalysisList_Bottom.Image = LorsaNor_Icons_v1.GoToBottom_32;
            this.tsbNav_AnalysisList_Bottom.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.tsbNav_AnalysisList_Bottom.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbNav_AnalysisList_Bottom.Name = "tsbNav_AnalysisList_Bottom";
            this.tsbNav_AnalysisList_Bottom.Size = new System.Drawing.Size(36, 36);
            this.tsbNav_AnalysisList_Bottom.Text = "Last Analysis Log Entry";
            // 
            // toolStripSeparator7
            // 
            this.toolStripSeparator7.Name = "toolStripSeparator7";
            this.toolStripSeparator7.Size = new System.Drawing.Size(6, 39);
            // 
            // tsbNav_Analyses_AnalysisLabel
            // 
            this.tsbNav_Analyses_AnalysisLabel.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.tsbNav_Analyses_AnalysisLabel.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.tsbNav_Analyses_AnalysisLabel.Name = "tsbNav_Analyses_AnalysisLabel";
            this.tsbNav_Analyses_AnalysisLabel.Padding = new System.Windows.Forms.Padding(12, 0, 12, 0);
            this.tsbNav_Analyses_AnalysisLabel.Size = new System.Drawing.Size(106, 36);
            this.tsbNav_Analyses_AnalysisLabel.Text = "Analysis 1 / 10";
            // 
            // toolStripSplitButton1
            // 
            this.toolStripSplitButton1.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.toolStripSplitButton1.AutoToolTip = false;
            this.toolStripSplitButton1.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripSplitButton1.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.automaticToolStripMenuItem});
            this.toolStripSplitButton1.Image = LorsaNor_Icons_v1.ZoomOptimal_32;
            this.toolStripSplitButton1.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.toolStripSplitButton1.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripSplitButton1.Name = "toolStripSplitButton1";
            this.toolStripSplitButton1.Overflow = System.Windows.Forms.ToolStripItemOverflow.Never;
            this.toolStripSplitButton1.Size = new System.Drawing.Size(48, 36);
            this.toolStripSplitButton1.Text = "Fit to Signal";
            // 
            // automaticToolStripMenuItem
            // 
            this.automaticToolStripMenuItem.Checked = true;
            this.automaticToolStripMenuItem.CheckOnClick = true;
            this.automaticToolStripMenuItem.CheckState = System.Windows.Forms.CheckState.Checked;
            this.automaticToolStripMenuItem.Name = "automaticToolStripMenuItem";
            this.automaticToolStripMenuItem.Size = new System.Drawing.Size(180, 22);
            this.automaticToolStripMenuItem.Text = "Automatic";
            this.automaticToolStripMenuItem.Click += new System.EventHandler(this.automaticToolStripMenuItem_Click);
            // 
            // AnalysisLogNavigator
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.toolStrip2);
            this.Name = "AnalysisLogNavigator";
            this.Size = new System.Drawing.Size(1200, 39);
            this.toolStrip2.ResumeLayout(false);
            this.toolStrip2.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion


        private ToolStrip toolStrip2;
        private ToolStripButton tsbNav_Samples_FirstItem;
        private ToolStripButton tsbNav_Samples_PrevItem;
        private ToolStripSeparator toolStripSeparator2;
        private ToolStripButton tsbNav_Samples_NextItem;
        private ToolStripButton tsbNav_Samples_LastItem;
        private ToolStripSeparator toolStripSeparator8;
        private ToolStripLabel tsbNav_Samples_SampleLabel;
        private ToolStripSeparator toolStripSeparator1;
        private ToolStripSeparator toolStripSeparator3;
        private ToolStripButton tsbNav_AnalysisList_Bottom;
        private ToolStripButton tsbNav_AnalysisList_Next;
        private ToolStripSeparator toolStripSeparator5;
        private ToolStripButton tsbNav_AnalysisList_Prev;
        private ToolStripButton tsbNav_AnalysisList_Top;
        private ToolStripSeparator toolStripSeparator7;
        private ToolStripLabel tsbNav_Analyses_AnalysisLabel;
        private ToolStripSeparator toolStripSeparator10;
        private ToolStripButton btnJumpTo;
        private ToolStripTextBox tsbJumpToInput;
        private ToolStripDropDownButton tsddNav_CalibStandard;
        private ToolStripMenuItem firstToolStripMenuItem;
        private ToolStripMenuItem previousToolStripMenuItem;
        private ToolStripMenuItem nextToolStripMenuItem;
        private ToolStripMenuItem lastToolStripMenuItem;
        private ToolStripSeparator toolStripSeparator4;
        private ToolStripMenuItem sampleToolStripMenuItem;
        private ToolStripDropDownButton tsddNav_InterferStandards;
        private ToolStripMenuItem toolStripMenuItem1;
        private ToolStripMenuItem toolStripMenuItem2;
        private ToolStripMenuItem toolStripMenuItem3;
        private ToolStripMenuItem toolStripMenuItem4;
        private ToolStripSeparator toolStripSeparator6;
        private ToolStripMenuItem sampleToolStripMenuItem1;
        private ToolStripDropDownButton tsddNav_SecStandards;
        private ToolStripMenuItem toolStripMenuItem5;
        private ToolStripMenuItem toolStripMenuItem6;
        private ToolStripMenuItem toolStripMenuItem7;
        private ToolStripMenuItem toolStripMenuItem8;
        private ToolStripSeparator toolStripSeparator9;
        private ToolStripMenuItem sampleToolStripMenuItem2;
        private ToolStripDropDownButton tsddNav_Unknowns;
        private ToolStripMenuItem toolStripMenuItem9;
        private ToolStripMenuItem toolStripMenuItem10;
        private ToolStripMenuItem toolStripMenuItem11;
        private ToolStripMenuItem toolStripMenuItem12;
        private ToolStripSeparator toolStripSeparator11;
        private ToolStripSeparator toolStripSeparator12;
        private ToolStripMenuItem toolStripMenuItem13;
        private ToolStripDropDownButton tsddNav_Map;
        private ToolStripMenuItem toolStripMenuItem19;
        private ToolStripMenuItem toolStripMenuItem20;
        private ToolStripMenuItem toolStripMenuItem21;
        private ToolStripMenuItem toolStripMenuItem22;
        private ToolStripSeparator toolStripSeparator14;
        private ToolStripMenuItem toolStripMenuItem23;
        private ToolStripDropDownButton tsddNav_GasBlank;
        private ToolStripMenuItem toolStripMenuItem14;
        private ToolStripMenuItem toolStripMenuItem15;
        private ToolStripMenuItem toolStripMenuItem16;
        private ToolStripMenuItem toolStripMenuItem17;
        private ToolStripSeparator toolStripSeparator13;
        private ToolStripMenuItem toolStripMenuItem18;
        private ToolStripSplitButton toolStripSplitButton1;
        private ToolStripMenuItem automaticToolStripMenuItem;
    }
}
