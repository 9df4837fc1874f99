namespace LorsaNor.Help
{
    partial class RegistrationForm
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        private System.Windows.Forms.Label labelLicenceType;
        private System.Windows.Forms.TextBox textBoxLicenceType;
        private System.Windows.Forms.Label labelLicenceOwner;
        private System.Windows.Forms.TextBox textBoxLicenceOwner;
        private System.Windows.Forms.Label labelLicenceKey;
        private System.Windows.Forms.TextBox textBoxLicenceKey;
        private System.Windows.Forms.Label labelUserKey;
        private System.Windows.Forms.TextBox textBoxUserKey;
        private System.Windows.Forms.Label labelMachineKey;
        private System.Windows.Forms.TextBox textBoxMachineKey;
        private System.Windows.Forms.Button buttonClose;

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
            this.labelLicenceType = new System.Windows.Forms.Label();
            this.textBoxLicenceType = new System.Windows.Forms.TextBox();
            this.labelLicenceOwner = new System.Windows.Forms.Label();
            this.textBoxLicenceOwner = new System.Windows.Forms.TextBox();
            this.labelLicenceKey = new System.Windows.Forms.Label();
            this.textBoxLicenceKey = new System.Windows.Forms.TextBox();
            this.labelUserKey = new System.Windows.Forms.Label();
            this.textBoxUserKey = new System.Windows.Forms.TextBox();
            this.labelMachineKey = new System.Windows.Forms.Label();
            this.textBoxMachineKey = new System.Windows.Forms.TextBox();
            this.buttonClose = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // labelLicenceType
            // 
            this.labelLicenceType.AutoSize = true;
            this.labelLicenceType.Location = new System.Drawing.Point(12, 18);
            this.labelLicenceType.Name = "labelLicenceType";
            this.labelLicenceType.Size = new System.Drawing.Size(80, 13);
            this.labelLicenceType.TabIndex = 0;
            this.labelLicenceType.Text = "Licence type:";
            // 
            // textBoxLicenceType
            // 
            this.textBoxLicenceType.Location = new System.Drawing.Point(110, 15);
            this.textBoxLicenceType.Name = "textBoxLicenceType";
            this.textBoxLicenceType.ReadOnly = true;
            this.textBoxLicenceType.Size = new System.Drawing.Size(302, 20);
            this.textBoxLicenceType.TabIndex = 1;
            // 
            // labelLicenceOwner
            // 
            this.labelLicenceOwner.AutoSize = true;
            this.labelLicenceOwner.Location = new System.Drawing.Point(12, 46);
            this.labelLicenceOwner.Name = "labelLicenceOwner";
            this.labelLicenceOwner.Size = new System.Drawing.Size(80, 13);
            this.labelLicenceOwner.TabIndex = 2;
            this.labelLicenceOwner.Text = "Licence owner:";
            // 
            // textBoxLicenceOwner
            // 
            this.textBoxLicenceOwner.Location = new System.Drawing.Point(110, 43);
            this.textBoxLicenceOwner.Name = "textBoxLicenceOwner";
            this.textBoxLicenceOwner.ReadOnly = true;
            this.textBoxLicenceOwner.Size = new System.Drawing.Size(302, 20);
            this.textBoxLicenceOwner.TabIndex = 3;
            // 
            // labelLicenceKey
            // 
            this.labelLicenceKey.AutoSize = true;
            this.labelLicenceKey.Location = new System.Drawing.Point(12, 74);
            this.labelLicenceKey.Name = "labelLicenceKey";
            this.labelLicenceKey.Size = new System.Drawing.Size(80, 13);
            this.labelLicenceKey.TabIndex = 4;
            this.labelLicenceKey.Text = "Licence key:";
            // 
            // textBoxLicenceKey
            // 
            this.textBoxLicenceKey.Location = new System.Drawing.Point(110, 71);
            this.textBoxLicenceKey.Name = "textBoxLicenceKey";
            this.textBoxLicenceKey.ReadOnly = true;
            this.textBoxLicenceKey.Size = new System.Drawing.Size(302, 20);
            this.textBoxLicenceKey.TabIndex = 5;
            // 
            // labelUserKey
            // 
            this.labelUserKey.AutoSize = true;
            this.labelUserKey.Location = new System.Drawing.Point(12, 102);
            this.labelUserKey.Name = "labelUserKey";
            this.labelUserKey.Size = new System.Drawing.Size(80, 13);
            this.labelUserKey.TabIndex = 6;
            this.labelUserKey.Text = "User key:";
            // 
            // textBoxUserKey
            // 
            this.textBoxUserKey.Location = new System.Drawing.Point(110, 99);
            this.textBoxUserKey.Name = "textBoxUserKey";
            this.textBoxUserKey.ReadOnly = true;
            this.textBoxUserKey.Size = new System.Drawing.Size(302, 20);
            this.textBoxUserKey.TabIndex = 7;
            // 
            // labelMachineKey
            // 
            this.labelMachineKey.AutoSize = true;
            this.labelMachineKey.Location = new System.Drawing.Point(12, 130);
            this.labelMachineKey.Name = "labelMachineKey";
            this.labelMachineKey.Size = new System.Drawing.Size(80, 13);
            this.labelMachineKey.TabIndex = 8;
            this.labelMachineKey.Text = "Machine key:";
            // 
            // textBoxMachineKey
            // 
            this.textBoxMachineKey.Location = new System.Drawing.Point(110, 127);
            this.textBoxMachineKey.Name = "textBoxMachineKey";
            this.textBoxMachineKey.ReadOnly = true;
            this.textBoxMachineKey.Size = new System.Drawing.Size(302, 20);
            this.textBoxMachineKey.TabIndex = 9;
            // 
            // buttonClose
            // 
            this.buttonClose.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.buttonClose.Location = new System.Drawing.Point(337, 157);
            this.buttonClose.Name = "buttonClose";
            this.buttonClose.Size = new System.Drawing.Size(75, 23);
            this.buttonClose.TabIndex = 10;
            this.buttonClose.Text = "Close";
            this.buttonClose.UseVisualStyleBackColor = true;
            this.buttonClose.Click += new System.EventHandler(this.buttonClose_Click);
            // 
            // RegistrationForm
            // 
            this.AcceptButton = this.buttonClose;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(424, 192);
            this.Controls.Add(this.labelLicenceType);
            this.Controls.Add(this.textBoxLicenceType);
            this.Controls.Add(this.labelLicenceOwner);
            this.Controls.Add(this.textBoxLicenceOwner);
            this.Controls.Add(this.labelLicenceKey);
            this.Controls.Add(this.textBoxLicenceKey);
            this.Controls.Add(this.labelUserKey);
            this.Controls.Add(this.textBoxUserKey);
            this.Controls.Add(this.labelMachineKey);
            this.Controls.Add(this.textBoxMachineKey);
            this.Controls.Add(this.buttonClose);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "RegistrationForm";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Registration";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
