/*
 * Lets the user edit the beam and acquisition settings of the project's first image geometry and
 * shows the map size derived from them. InitForm copies the geometry into the controls. Each edit
 * then runs UpdateGUI, which writes every editable value back to the geometry, syncs the maps to
 * the logbook and refreshes the read-only Width, Height and scan-line boxes. The
 * FormBeingInitialized flag keeps these two directions from running into each other while InitForm
 * loads the controls.
 */
using LADRlib;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using LADRlib.Imaging;
using LorsaNor.Helpers;
using LorsaNor.Mapping;

namespace LorsaNor
{
	//Form for Showing and Editing the map geometry in the project
	public class GeometryEditForm : LorsaNorForm
    {
        private IContainer components;
        private ToolStrip toolStrip2;
        private ToolStripButton toolStripButton1;
        private ToolStripSeparator toolStripSeparator1;
        private ToolStripButton toolStripButton3;
        private ToolStripButton toolStripButton4;
        private GroupBox groupBox1;
        private NumericUpDown nudWidth;
        private Label label1;
        private NumericUpDown nudScanLines;
        private Label label4;
        private NumericUpDown nudHeight;
        private Label label3;
        private GroupBox groupBox2;
        private MapGeometryVisualisation mapGeometryVisualisation1;
        private NumericUpDown nudSpotHeight;
        private Label label2;
        private NumericUpDown nudSpotWidth;
        private Label label5;
        private ComboBox comboBox1;
        private Label label6;
        private NumericUpDown nudScanSpeed;
        private Label label7;
        private NumericUpDown nudScanSpacing;
        private Label label8;
        private GroupBox groupBox3;
        private NumericUpDown nudRepRate;
        private Label label9;
        /// <summary>
        /// True only while InitForm is filling the controls, so that UpdateGUI returns at once
        /// during that time.
        /// </summary>
        private bool FormBeingInitialized;

        public GeometryEditForm(Profile WorkingProfile, Project WorkingProject)
        {
            InitializeComponent();
            // Runs after InitializeComponent, so the controls exist before the base class receives
            // the project.
            EstablishProfileAndProject(WorkingProfile, WorkingProject, FormCloningLevel.Project_ProfileNone);
		}

        public override void InitForm()
        {
            // Setting a control's Value or Text fires UpdateObjects. Without this flag, loading
            // SpotWidth would write the still-unloaded SpotHeight and other values back into the
            // geometry and overwrite them.
            FormBeingInitialized = true;
            // Only the first image's geometry is read and edited, so the project must hold at
            // least one image.
            LAImageGeometry imGeo = FormProject.Images.ImageList[0].ImageGeometry;
            nudSpotWidth.Value = (decimal)imGeo.SpotWidth;
            nudSpotHeight.Value = (decimal)imGeo.SpotHeight;
            nudScanSpeed.Value = (decimal)imGeo.ScanSpeed;
            nudScanSpacing.Value = (decimal)imGeo.ScanLineSpacing;
            nudRepRate.Value = (decimal)imGeo.RepetitionRate;
            switch (imGeo.BeamShape.Shape)
            {
                case BeamShape.Ellipse:
                    comboBox1.Text = "Ellipse";
                    break;
                case BeamShape.Rectangle:
                    comboBox1.Text = "Rectangle";
                    break;
                // Any shape other than Rectangle is shown as Ellipse.
                default:
                    comboBox1.Text = "Ellipse";
                    break;
            }
            FormBeingInitialized = false;
            // Called once after loading, so the geometry and the summary boxes are synced a single
            // time.
            UpdateGUI();
        }

        public override void UpdateGUI()
        {
            if (FormBeingInitialized)
                return;
            LAImageGeometry imGeo = FormProject.Images.ImageList[0].ImageGeometry;
            imGeo.SpotWidth = (double)nudSpotWidth.Value;
            imGeo.SpotHeight = (double)nudSpotHeight.Value;
            imGeo.ScanSpeed = (double)nudScanSpeed.Value;
            imGeo.ScanLineSpacing = (double)nudScanSpacing.Value;
            imGeo.RepetitionRate = (double)nudRepRate.Value;
            string comboString = comboBox1.Text;
            switch (comboString)
            {
                case "Ellipse":
                    imGeo.BeamShape.Shape = BeamShape.Ellipse;
                    break;
                case "Rectangle":
                    imGeo.BeamShape.Shape = BeamShape.Rectangle;
                    break;
                default:
                    imGeo.BeamShape.Shape = BeamShape.Ellipse;
                    break;
            }
            // Runs after all fields are written and before the derived sizes are read back.
            FormProject.SyncMapsToLogbook();

            //Update the Geometry Summaries in the GUI.
            try
            {
                nudWidth.Value = (decimal)imGeo.Width;
            }
            catch
            {
                nudWidth.Value = nudWidth.Minimum;
            }
            try
            {
                nudHeight.Value = (decimal)imGeo.Height;
            }
            catch
            {
                nudHeight.Value = nudHeight.Minimum;
            }
            try
            {
                nudScanLines.Value = (decimal)imGeo.NumScanLines;
            }
            catch
            {
                nudScanLines.Value = nudScanLines.Minimum;
            }
            // Marks overlapping scan lines. For example, a spacing of 5 with a beam height of 10
            // turns both boxes red and bold, while a spacing of 10 leaves them in the normal
            // style.
            if(nudScanSpacing.Value < nudSpotHeight.Value)
            {
                nudScanSpacing.ForeColor = Color.Red;
                nudSpotHeight.ForeColor = Color.Red;
                nudScanSpacing.Font = new Font(nudScanSpacing.Font, FontStyle.Bold);
                nudSpotHeight.Font = new Font(nudSpotHeight.Font, FontStyle.Bold);
            }
            else
            {
                nudScanSpacing.ForeColor = SystemColors.WindowText;
                nudSpotHeight.ForeColor = SystemColors.WindowText;
                nudScanSpacing.Font = new Font(nudScanSpacing.Font, FontStyle.Regular);
                nudSpotHeight.Font = new Font(nudSpotHeight.Font, FontStyle.Regular);
            }
        }

        //If the user clicks the cancel button, close the form without changing anything.
        private void toolStripButton1_Click(object sender, EventArgs e)
        {
            CancelForm();
        }

        //If the user clicks the revert button, revert the geometry.
        private void toolStripButton3_Click(object sender, EventArgs e)
        {
            // RevertForm does not refresh the controls, so InitForm reloads them from the reverted
            // geometry.
            RevertForm();
            InitForm(); //Reinitialize form to match reverted geometry.
        }

        //If the user chooses save, update the datapoint geometry and save the form.
        private void toolStripButton4_Click(object sender, EventArgs e) 
		{
            string Msg = "";
            // A failed update only shows the message; SaveForm still runs afterwards.
            if(!FormProject.UpdateDatapointGeometry(out Msg))
            {
                CrossThreadDialogManager.ShowPopUp(this, "Error updating geometry: " + Msg, "Error", MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
            SaveForm();
        }

        //Every Time that a numeric up/down control is updated, update the form.
        private void UpdateObjects(object sender, EventArgs e) 
		{
            UpdateGUI();
		}

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Every editable numeric box and the shape combo box are wired to UpdateObjects. The
        /// derived Width, Height and scan-line boxes are disabled and have no handler. The
        /// DropDownList style limits the shape text to the two listed items.
        /// </summary>
        private void InitializeComponent()
        {
            mapGeometryVisualisation1 = new MapGeometryVisualisation();
            groupBox2 = new System.Windows.Forms.GroupBox();
            comboBox1 = new System.Windows.Forms.ComboBox();
            label6 = new System.Windows.Forms.Label();
            nudSpotHeight = new System.Windows.Forms.NumericUpDown();
            label2 = new System.Windows.Forms.Label();
            nudSpotWidth = new System.Windows.Forms.NumericUpDown();
            label5 = new System.Windows.Forms.Label();
            groupBox1 = new System.Windows.Forms.GroupBox();
            nudScanSpacing = new System.Windows.Forms.NumericUpDown();
            label8 = new System.Windows.Forms.Label();
            nudScanLines = new System.Windows.Forms.NumericUpDown();
            label4 = new System.Windows.Forms.Label();
            nudHeight = new System.Windows.Forms.NumericUpDown();
            label3 = new System.Windows.Forms.Label();
            nudWidth = new System.Windows.Forms.NumericUpDown();
            label1 = new System.Windows.Forms.Label();
            nudScanSpeed = new System.Windows.Forms.NumericUpDown();
            label7 = new System.Windows.Forms.Label();
            toolStrip2 = new System.Windows.Forms.ToolStrip();
            toolStripButton1 = new System.Windows.Forms.ToolStripButton();
            toolStripButton4 = new System.Windows.Forms.ToolStripButton();
            toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            toolStripButton3 = new System.Windows.Forms.ToolStripButton();
            groupBox3 = new System.Windows.Forms.GroupBox();
            nudRepRate = new System.Windows.Forms.NumericUpDown();
            label9 = new System.Windows.Forms.Label();
            groupBox2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(nudSpotHeight)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(nudSpotWidth)).BeginInit();
            groupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(nudScanSpacing)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(nudScanLines)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(nudHeight)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(nudWidth)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(nudScanSpeed)).BeginInit();
            toolStrip2.SuspendLayout();
            groupBox3.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(nudRepRate)).BeginInit();
            this.SuspendLayout();
            // 
            // mapGeometryVisualisation1
            // 
            mapGeometryVisualisation1.BackColor = System.Drawing.Color.White;
            mapGeometryVisualisation1.BorderStyle = BorderStyle.FixedSingle;
            mapGeometryVisualisation1.Location = new System.Drawing.Point(300, 21);
            mapGeometryVisualisation1.Name = "mapGeometryVisualisation1";
            mapGeometryVisualisation1.Size = new System.Drawing.Size(472, 448);
            mapGeometryVisualisation1.TabIndex = 12;
            // 
            // groupBox2
            // 
            groupBox2.Controls.Add(this.comboBox1);
            groupBox2.Controls.Add(this.label6);
            groupBox2.Controls.Add(this.nudSpotHeight);
            groupBox2.Controls.Add(this.label2);
            groupBox2.Controls.Add(this.nudSpotWidth);
            groupBox2.Controls.Add(this.label5);
            groupBox2.Location = new System.Drawing.Point(12, 184);
            groupBox2.Name = "groupBox2";
            groupBox2.Padding = new System.Windows.Forms.Padding(12);
            groupBox2.Size = new System.Drawing.Size(270, 122);
            groupBox2.TabIndex = 11;
            groupBox2.TabStop = false;
            groupBox2.Text = "Laser Beam Geometry";
            // 
            // comboBox1
            // 
            this.comboBox1.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBox1.FormattingEnabled = true;
            this.comboBox1.Items.AddRange(new object[] {
            "Ellipse",
            "Rectangle"});
            this.comboBox1.Location = new System.Drawing.Point(153, 86);
            this.comboBox1.Name = "comboBox1";
            this.comboBox1.Size = new System.Drawing.Size(102, 21);
            this.comboBox1.TabIndex = 9;
            this.comboBox1.SelectedIndexChanged += new System.EventHandler(this.UpdateObjects);
            // 
            // label6
            // 
            label6.AutoSize = true;
            label6.Location = new System.Drawing.Point(18, 89);
            label6.Name = "label6";
            label6.Size = new System.Drawing.Size(71, 13);
            label6.TabIndex = 8;
            label6.Text = "Beam Shape:";
            // 
            // nudSpotHeight
            // 
            this.nudSpotHeight.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            this.nudSpotHeight.Location = new System.Drawing.Point(153, 57);
            this.nudSpotHeight.Maximum = new decimal(new int[] {
            1410065408,
            2,
            0,
            0});
            this.nudSpotHeight.Name = "nudSpotHeight";
            this.nudSpotHeight.Size = new System.Drawing.Size(102, 20);
            this.nudSpotHeight.TabIndex = 7;
            this.nudSpotHeight.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.nudSpotHeight.ValueChanged += new System.EventHandler(this.UpdateObjects);
            // 
            // label2
            // 
            label2.AutoSize = true;
            label2.Location = new System.Drawing.Point(18, 59);
            label2.Name = "label2";
            label2.Size = new System.Drawing.Size(94, 13);
            label2.TabIndex = 6;
            label2.Text = "Beam Height (μm):";
            // 
            // nudSpotWidth
            // 
            this.nudSpotWidth.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            this.nudSpotWidth.Location = new System.Drawing.Point(153, 28);
            this.nudSpotWidth.Maximum = new decimal(new int[] {
            1410065408,
            2,
            0,
            0});
            this.nudSpotWidth.Name = "nudSpotWidth";
            this.nudSpotWidth.Size = new System.Drawing.Size(102, 20);
            this.nudSpotWidth.TabIndex = 5;
            this.nudSpotWidth.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.nudSpotWidth.ValueChanged += new System.EventHandler(this.UpdateObjects);
            // 
            // label5
            // 
            label5.AutoSize = true;
            label5.Location = new System.Drawing.Point(18, 30);
            label5.Name = "label5";
            label5.Size = new System.Drawing.Size(91, 13);
            label5.TabIndex = 4;
            label5.Text = "Beam Width (μm):";
            // 
            // groupBox1
            // 
            groupBox1.Controls.Add(this.nudScanSpacing);
            groupBox1.Controls.Add(this.label8);
            groupBox1.Controls.Add(this.nudScanLines);
            groupBox1.Controls.Add(this.label4);
            groupBox1.Controls.Add(this.nudHeight);
            groupBox1.Controls.Add(this.label3);
            groupBox1.Controls.Add(this.nudWidth);
            groupBox1.Controls.Add(this.label1);
            groupBox1.Location = new System.Drawing.Point(12, 21);
            groupBox1.Name = "groupBox1";
            groupBox1.Padding = new System.Windows.Forms.Padding(12);
            groupBox1.Size = new System.Drawing.Size(270, 157);
            groupBox1.TabIndex = 10;
            groupBox1.TabStop = false;
            groupBox1.Text = "Map Geometry";
            // 
            // nudScanSpacing
            // 
            this.nudScanSpacing.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            this.nudScanSpacing.Location = new System.Drawing.Point(153, 122);
            this.nudScanSpacing.Maximum = new decimal(new int[] {
            1410065408,
            2,
            0,
            0});
            this.nudScanSpacing.Name = "nudScanSpacing";
            this.nudScanSpacing.Size = new System.Drawing.Size(102, 20);
            this.nudScanSpacing.TabIndex = 7;
            this.nudScanSpacing.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.nudScanSpacing.ValueChanged += new System.EventHandler(this.UpdateObjects);
            // 
            // label8
            // 
            label8.AutoSize = true;
            label8.Location = new System.Drawing.Point(18, 124);
            label8.Name = "label8";
            label8.Size = new System.Drawing.Size(100, 13);
            label8.TabIndex = 6;
            label8.Text = "Scan Spacing (μm):";
            // 
            // nudScanLines
            // 
            this.nudScanLines.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            this.nudScanLines.Enabled = false;
            this.nudScanLines.Location = new System.Drawing.Point(153, 90);
            this.nudScanLines.Maximum = new decimal(new int[] {
            1410065408,
            2,
            0,
            0});
            this.nudScanLines.Name = "nudScanLines";
            this.nudScanLines.ReadOnly = true;
            this.nudScanLines.Size = new System.Drawing.Size(102, 20);
            this.nudScanLines.TabIndex = 5;
            this.nudScanLines.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // label4
            // 
            label4.AutoSize = true;
            label4.Location = new System.Drawing.Point(18, 92);
            label4.Name = "label4";
            label4.Size = new System.Drawing.Size(73, 13);
            label4.TabIndex = 4;
            label4.Text = "# Scan Lines:";
            // 
            // nudHeight
            // 
            this.nudHeight.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            this.nudHeight.Enabled = false;
            this.nudHeight.Location = new System.Drawing.Point(153, 59);
            this.nudHeight.Maximum = new decimal(new int[] {
            1410065408,
            2,
            0,
            0});
            this.nudHeight.Name = "nudHeight";
            this.nudHeight.ReadOnly = true;
            this.nudHeight.Size = new System.Drawing.Size(102, 20);
            this.nudHeight.TabIndex = 3;
            this.nudHeight.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // label3
            // 
            label3.AutoSize = true;
            label3.Location = new System.Drawing.Point(18, 61);
            label3.Name = "label3";
            label3.Size = new System.Drawing.Size(64, 13);
            label3.TabIndex = 2;
            label3.Text = "Height (μm):";
            // 
            // nudWidth
            // 
            this.nudWidth.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            this.nudWidth.Enabled = false;
            this.nudWidth.Location = new System.Drawing.Point(153, 28);
            this.nudWidth.Maximum = new decimal(new int[] {
            1410065408,
            2,
            0,
            0});
            this.nudWidth.Name = "nudWidth";
            this.nudWidth.ReadOnly = true;
            this.nudWidth.Size = new System.Drawing.Size(102, 20);
            this.nudWidth.TabIndex = 1;
            this.nudWidth.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // label1
            // 
            label1.AutoSize = true;
            label1.Location = new System.Drawing.Point(18, 30);
            label1.Name = "label1";
            label1.Size = new System.Drawing.Size(61, 13);
            label1.TabIndex = 0;
            label1.Text = "Width (μm):";
            // 
            // nudScanSpeed
            // 
            nudScanSpeed.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            nudScanSpeed.DecimalPlaces = 3;
            nudScanSpeed.Location = new System.Drawing.Point(153, 28);
            nudScanSpeed.Maximum = new decimal(new int[] {
            1410065408,
            2,
            0,
            0});
            nudScanSpeed.Name = "nudScanSpeed";
            nudScanSpeed.Size = new System.Drawing.Size(102, 20);
            nudScanSpeed.TabIndex = 7;
            nudScanSpeed.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            nudScanSpeed.ValueChanged += new System.EventHandler(UpdateObjects);
            // 
            // label7
            // 
            label7.AutoSize = true;
            label7.Location = new System.Drawing.Point(18, 30);
            label7.Name = "label7";
            label7.Size = new System.Drawing.Size(102, 13);
            label7.TabIndex = 6;
            label7.Text = "Scan Speed (μm/s):";
            // 
            // toolStrip2
            // 
            toolStrip2.Dock = System.Windows.Forms.DockStyle.Bottom;
            toolStrip2.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripButton1,
            this.toolStripButton4,
            this.toolStripSeparator1,
            this.toolStripButton3});
            toolStrip2.Location = new System.Drawing.Point(0, 523);
            toolStrip2.Name = "toolStrip2";
            toolStrip2.Size = new System.Drawing.Size(784, 39);
            toolStrip2.TabIndex = 9;
            toolStrip2.Text = "toolStrip2";
            // 
            // toolStripButton1
            // 
            toolStripButton1.AutoToolTip = false;
            toolStripButton1.Image = ((System.Drawing.Image)(LorsaNor_Icons_v1.ActionCancel_32));
            toolStripButton1.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            toolStripButton1.ImageTransparentColor = System.Drawing.Color.Magenta;
            toolStripButton1.Name = "toolStripButton1";
            toolStripButton1.Size = new System.Drawing.Size(79, 36);
            toolStripButton1.Text = "Cancel";
            toolStripButton1.Click += new System.EventHandler(toolStripButton1_Click);
            // 
            // toolStripButton4
            // 
            toolStripButton4.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            toolStripButton4.AutoToolTip = false;
            toolStripButton4.Image = ((System.Drawing.Image)(LorsaNor_Icons_v1.ActionConfirm_32));
            toolStripButton4.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            toolStripButton4.ImageTransparentColor = System.Drawing.Color.Magenta;
            toolStripButton4.Name = "toolStripButton4";
            toolStripButton4.Size = new System.Drawing.Size(249, 36);
            toolStripButton4.Text = "Save (Will Update Datapoint Geometry)";
            toolStripButton4.Click += new System.EventHandler(toolStripButton4_Click);
            // 
            // toolStripSeparator1
            // 
            toolStripSeparator1.Name = "toolStripSeparator1";
            toolStripSeparator1.Size = new System.Drawing.Size(6, 39);
            // 
            // toolStripButton3
            // 
            toolStripButton3.AutoToolTip = false;
            toolStripButton3.Image = ((System.Drawing.Image)(LorsaNor_Icons_v1.ActionRevert_32));
            toolStripButton3.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            toolStripButton3.ImageTransparentColor = System.Drawing.Color.Magenta;
            toolStripButton3.Name = "toolStripButton3";
            toolStripButton3.Size = new System.Drawing.Size(76, 36);
            toolStripButton3.Text = "Revert";
            toolStripButton3.Click += new System.EventHandler(toolStripButton3_Click);
            // 
            // groupBox3
            // 
            groupBox3.Controls.Add(this.nudRepRate);
            groupBox3.Controls.Add(this.label9);
            groupBox3.Controls.Add(nudScanSpeed);
            groupBox3.Controls.Add(label7);
            groupBox3.Location = new System.Drawing.Point(12, 312);
            groupBox3.Name = "groupBox3";
            groupBox3.Padding = new System.Windows.Forms.Padding(12);
            groupBox3.Size = new System.Drawing.Size(270, 157);
            groupBox3.TabIndex = 13;
            groupBox3.TabStop = false;
            groupBox3.Text = "Map Acquisition";
            // 
            // nudRepRate
            // 
            this.nudRepRate.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            this.nudRepRate.DecimalPlaces = 3;
            this.nudRepRate.Location = new System.Drawing.Point(153, 54);
            this.nudRepRate.Maximum = new decimal(new int[] {
            1410065408,
            2,
            0,
            0});
            this.nudRepRate.Name = "nudRepRate";
            this.nudRepRate.Size = new System.Drawing.Size(102, 20);
            this.nudRepRate.TabIndex = 9;
            this.nudRepRate.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.nudRepRate.ValueChanged += new System.EventHandler(this.UpdateObjects);
            // 
            // label9
            // 
            label9.AutoSize = true;
            label9.Location = new System.Drawing.Point(18, 56);
            label9.Name = "label9";
            label9.Size = new System.Drawing.Size(106, 13);
            label9.TabIndex = 8;
            label9.Text = "Repetition Rate (Hz):";
            // 
            // GeometryEditForm
            // 
            this.AllowDrop = true;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(784, 562);
            this.Controls.Add(groupBox3);
            this.Controls.Add(mapGeometryVisualisation1);
            this.Controls.Add(groupBox2);
            this.Controls.Add(groupBox1);
            this.Controls.Add(toolStrip2);
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(800, 600);
            this.Name = "GeometryEditForm";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Text = "Define Map Geometry";
            groupBox2.ResumeLayout(false);
            groupBox2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(nudSpotHeight)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(nudSpotWidth)).EndInit();
            groupBox1.ResumeLayout(false);
            groupBox1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(nudScanSpacing)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(nudScanLines)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(nudHeight)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(nudWidth)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(nudScanSpeed)).EndInit();
            toolStrip2.ResumeLayout(false);
            toolStrip2.PerformLayout();
            groupBox3.ResumeLayout(false);
            groupBox3.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(nudRepRate)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
