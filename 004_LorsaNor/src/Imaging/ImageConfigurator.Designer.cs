namespace LorsaNor.Imaging
{
    partial class ImageConfigurator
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
            this.pnlSettings = new System.Windows.Forms.TableLayoutPanel();
            this.lblName = new System.Windows.Forms.Label();
            this.tbName = new System.Windows.Forms.TextBox();
            this.lblComment = new System.Windows.Forms.Label();
            this.tbComment = new System.Windows.Forms.TextBox();
            this.lblColourMap = new System.Windows.Forms.Label();
            this.cboColourMap = new System.Windows.Forms.ComboBox();
            this.cbReverse = new System.Windows.Forms.CheckBox();
            this.lblScale = new System.Windows.Forms.Label();
            this.cboScale = new System.Windows.Forms.ComboBox();
            this.lblResolution = new System.Windows.Forms.Label();
            this.nudResolution = new System.Windows.Forms.NumericUpDown();
            this.lblBinning = new System.Windows.Forms.Label();
            this.cboBinning = new System.Windows.Forms.ComboBox();
            this.lblFormat = new System.Windows.Forms.Label();
            this.cboFormat = new System.Windows.Forms.ComboBox();
            this.cbOverview = new System.Windows.Forms.CheckBox();
            this.colourMapEditor1 = new LorsaNor.Imaging.ColourMapEditor();
            this.simpleImageViewer1 = new LorsaNor.Imaging.SimpleImageViewer();
            this.pnlSettings.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nudResolution)).BeginInit();
            this.SuspendLayout();
            // 
            // pnlSettings
            // 
            this.pnlSettings.ColumnCount = 4;
            this.pnlSettings.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 80F));
            this.pnlSettings.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.pnlSettings.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 80F));
            this.pnlSettings.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.pnlSettings.Controls.Add(this.lblName, 0, 0);
            this.pnlSettings.Controls.Add(this.tbName, 1, 0);
            this.pnlSettings.Controls.Add(this.lblComment, 2, 0);
            this.pnlSettings.Controls.Add(this.tbComment, 3, 0);
            this.pnlSettings.Controls.Add(this.lblColourMap, 0, 1);
            this.pnlSettings.Controls.Add(this.cboColourMap, 1, 1);
            this.pnlSettings.Controls.Add(this.cbReverse, 3, 1);
            this.pnlSettings.Controls.Add(this.lblScale, 0, 2);
            this.pnlSettings.Controls.Add(this.cboScale, 1, 2);
            this.pnlSettings.Controls.Add(this.lblResolution, 2, 2);
            this.pnlSettings.Controls.Add(this.nudResolution, 3, 2);
            this.pnlSettings.Controls.Add(this.lblBinning, 0, 3);
            this.pnlSettings.Controls.Add(this.cboBinning, 1, 3);
            this.pnlSettings.Controls.Add(this.lblFormat, 2, 3);
            this.pnlSettings.Controls.Add(this.cboFormat, 3, 3);
            this.pnlSettings.Controls.Add(this.cbOverview, 1, 4);
            this.pnlSettings.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnlSettings.Location = new System.Drawing.Point(0, 0);
            this.pnlSettings.Name = "pnlSettings";
            this.pnlSettings.RowCount = 5;
            this.pnlSettings.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 27F));
            this.pnlSettings.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 27F));
            this.pnlSettings.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 27F));
            this.pnlSettings.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 27F));
            this.pnlSettings.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 27F));
            this.pnlSettings.Size = new System.Drawing.Size(692, 140);
            this.pnlSettings.TabIndex = 0;
            // 
            // lblName
            // 
            this.lblName.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.lblName.AutoSize = true;
            this.lblName.Name = "lblName";
            this.lblName.Text = "Name:";
            // 
            // lblComment
            // 
            this.lblComment.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.lblComment.AutoSize = true;
            this.lblComment.Name = "lblComment";
            this.lblComment.Text = "Comment:";
            // 
            // lblColourMap
            // 
            this.lblColourMap.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.lblColourMap.AutoSize = true;
            this.lblColourMap.Name = "lblColourMap";
            this.lblColourMap.Text = "Colour map:";
            // 
            // lblScale
            // 
            this.lblScale.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.lblScale.AutoSize = true;
            this.lblScale.Name = "lblScale";
            this.lblScale.Text = "Scale:";
            // 
            // lblResolution
            // 
            this.lblResolution.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.lblResolution.AutoSize = true;
            this.lblResolution.Name = "lblResolution";
            this.lblResolution.Text = "Pixels / mm:";
            // 
            // lblBinning
            // 
            this.lblBinning.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.lblBinning.AutoSize = true;
            this.lblBinning.Name = "lblBinning";
            this.lblBinning.Text = "Binning:";
            // 
            // lblFormat
            // 
            this.lblFormat.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.lblFormat.AutoSize = true;
            this.lblFormat.Name = "lblFormat";
            this.lblFormat.Text = "File format:";
            // 
            // tbName
            // 
            this.tbName.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tbName.Name = "tbName";
            this.tbName.TabIndex = 0;
            this.tbName.Validated += new System.EventHandler(this.TextBox_Validated);
            // 
            // tbComment
            // 
            this.tbComment.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tbComment.Name = "tbComment";
            this.tbComment.TabIndex = 1;
            this.tbComment.Validated += new System.EventHandler(this.TextBox_Validated);
            // 
            // cboColourMap
            // 
            this.cboColourMap.Dock = System.Windows.Forms.DockStyle.Fill;
            this.cboColourMap.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboColourMap.Name = "cboColourMap";
            this.cboColourMap.TabIndex = 2;
            this.cboColourMap.SelectedIndexChanged += new System.EventHandler(this.Setting_Changed);
            // 
            // cboScale
            // 
            this.cboScale.Dock = System.Windows.Forms.DockStyle.Fill;
            this.cboScale.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboScale.Name = "cboScale";
            this.cboScale.TabIndex = 3;
            this.cboScale.SelectedIndexChanged += new System.EventHandler(this.Setting_Changed);
            // 
            // cboBinning
            // 
            this.cboBinning.Dock = System.Windows.Forms.DockStyle.Fill;
            this.cboBinning.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboBinning.Name = "cboBinning";
            this.cboBinning.TabIndex = 4;
            this.cboBinning.SelectedIndexChanged += new System.EventHandler(this.Setting_Changed);
            // 
            // cboFormat
            // 
            this.cboFormat.Dock = System.Windows.Forms.DockStyle.Fill;
            this.cboFormat.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboFormat.Name = "cboFormat";
            this.cboFormat.TabIndex = 5;
            this.cboFormat.SelectedIndexChanged += new System.EventHandler(this.Setting_Changed);
            // 
            // cbReverse
            // 
            this.cbReverse.AutoSize = true;
            this.cbReverse.Name = "cbReverse";
            this.cbReverse.TabIndex = 6;
            this.cbReverse.Text = "Reversed";
            this.cbReverse.CheckedChanged += new System.EventHandler(this.Setting_Changed);
            // 
            // cbOverview
            // 
            this.cbOverview.AutoSize = true;
            this.cbOverview.Name = "cbOverview";
            this.cbOverview.TabIndex = 7;
            this.cbOverview.Text = "Save an overview image";
            this.cbOverview.CheckedChanged += new System.EventHandler(this.Setting_Changed);
            // 
            // nudResolution
            // 
            this.nudResolution.DecimalPlaces = 1;
            this.nudResolution.Maximum = new decimal(new int[] { 10000, 0, 0, 0 });
            this.nudResolution.Minimum = new decimal(new int[] { 1, 0, 0, 65536 });
            this.nudResolution.Name = "nudResolution";
            this.nudResolution.Size = new System.Drawing.Size(80, 20);
            this.nudResolution.TabIndex = 8;
            this.nudResolution.Value = new decimal(new int[] { 10, 0, 0, 0 });
            this.nudResolution.ValueChanged += new System.EventHandler(this.Setting_Changed);
            // 
            // colourMapEditor1
            // 
            this.colourMapEditor1.Dock = System.Windows.Forms.DockStyle.Top;
            this.colourMapEditor1.Location = new System.Drawing.Point(0, 140);
            this.colourMapEditor1.Name = "colourMapEditor1";
            this.colourMapEditor1.Size = new System.Drawing.Size(692, 150);
            this.colourMapEditor1.TabIndex = 9;
            this.colourMapEditor1.Visible = false;
            // 
            // simpleImageViewer1
            // 
            this.simpleImageViewer1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.simpleImageViewer1.Location = new System.Drawing.Point(0, 290);
            this.simpleImageViewer1.Name = "simpleImageViewer1";
            this.simpleImageViewer1.Size = new System.Drawing.Size(692, 313);
            this.simpleImageViewer1.TabIndex = 10;
            // 
            // ImageConfigurator
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.simpleImageViewer1);
            this.Controls.Add(this.colourMapEditor1);
            this.Controls.Add(this.pnlSettings);
            this.Name = "ImageConfigurator";
            this.Size = new System.Drawing.Size(692, 603);
            this.pnlSettings.ResumeLayout(false);
            this.pnlSettings.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nudResolution)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion

        private System.Windows.Forms.TableLayoutPanel pnlSettings;
        private System.Windows.Forms.Label lblName;
        private System.Windows.Forms.TextBox tbName;
        private System.Windows.Forms.Label lblComment;
        private System.Windows.Forms.TextBox tbComment;
        private System.Windows.Forms.Label lblColourMap;
        private System.Windows.Forms.ComboBox cboColourMap;
        private System.Windows.Forms.CheckBox cbReverse;
        private System.Windows.Forms.Label lblScale;
        private System.Windows.Forms.ComboBox cboScale;
        private System.Windows.Forms.Label lblResolution;
        private System.Windows.Forms.NumericUpDown nudResolution;
        private System.Windows.Forms.Label lblBinning;
        private System.Windows.Forms.ComboBox cboBinning;
        private System.Windows.Forms.Label lblFormat;
        private System.Windows.Forms.ComboBox cboFormat;
        private System.Windows.Forms.CheckBox cbOverview;
        private LorsaNor.Imaging.ColourMapEditor colourMapEditor1;
        public LorsaNor.Imaging.SimpleImageViewer simpleImageViewer1;
    }
}
