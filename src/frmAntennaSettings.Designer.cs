namespace AntennaSwitch_RunOnce
{
    partial class frmAntennaSettings
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose (bool disposing)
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
        private void InitializeComponent ()
        {
            this.lblUpper = new System.Windows.Forms.Label();
            this.lblLower = new System.Windows.Forms.Label();
            this.cmbUpper = new System.Windows.Forms.ComboBox();
            this.cmbLower = new System.Windows.Forms.ComboBox();
            this.btnOK = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.chkScript = new System.Windows.Forms.CheckBox();
            this.chkReg = new System.Windows.Forms.CheckBox();
            this.chkApply = new System.Windows.Forms.CheckBox();
            this.SuspendLayout();
            // 
            // lblUpper
            // 
            this.lblUpper.AutoSize = true;
            this.lblUpper.Location = new System.Drawing.Point(13, 13);
            this.lblUpper.Name = "lblUpper";
            this.lblUpper.Size = new System.Drawing.Size(79, 13);
            this.lblUpper.TabIndex = 0;
            this.lblUpper.Text = "&Upper Antenna";
            // 
            // lblLower
            // 
            this.lblLower.AutoSize = true;
            this.lblLower.Location = new System.Drawing.Point(13, 49);
            this.lblLower.Name = "lblLower";
            this.lblLower.Size = new System.Drawing.Size(79, 13);
            this.lblLower.TabIndex = 1;
            this.lblLower.Text = "&Lower Antenna";
            // 
            // cmbUpper
            // 
            this.cmbUpper.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbUpper.FormattingEnabled = true;
            this.cmbUpper.Location = new System.Drawing.Point(132, 13);
            this.cmbUpper.Name = "cmbUpper";
            this.cmbUpper.Size = new System.Drawing.Size(154, 21);
            this.cmbUpper.TabIndex = 2;
            // 
            // cmbLower
            // 
            this.cmbLower.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbLower.FormattingEnabled = true;
            this.cmbLower.Location = new System.Drawing.Point(132, 49);
            this.cmbLower.Name = "cmbLower";
            this.cmbLower.Size = new System.Drawing.Size(154, 21);
            this.cmbLower.TabIndex = 3;
            // 
            // btnOK
            // 
            this.btnOK.Location = new System.Drawing.Point(132, 161);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(75, 23);
            this.btnOK.TabIndex = 20;
            this.btnOK.Text = "OK";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.Location = new System.Drawing.Point(214, 161);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 25;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // chkScript
            // 
            this.chkScript.AutoSize = true;
            this.chkScript.Location = new System.Drawing.Point(16, 78);
            this.chkScript.Name = "chkScript";
            this.chkScript.Size = new System.Drawing.Size(266, 17);
            this.chkScript.TabIndex = 4;
            this.chkScript.Text = "&Save settings and create an auto executable script";
            this.chkScript.UseVisualStyleBackColor = true;
            // 
            // chkReg
            // 
            this.chkReg.AutoSize = true;
            this.chkReg.Location = new System.Drawing.Point(16, 102);
            this.chkReg.Name = "chkReg";
            this.chkReg.Size = new System.Drawing.Size(222, 17);
            this.chkReg.TabIndex = 9;
            this.chkReg.Text = "&Register to run Antenna Utility next reboot";
            this.chkReg.UseVisualStyleBackColor = true;
            // 
            // chkApply
            // 
            this.chkApply.AutoSize = true;
            this.chkApply.Location = new System.Drawing.Point(16, 126);
            this.chkApply.Name = "chkApply";
            this.chkApply.Size = new System.Drawing.Size(159, 17);
            this.chkApply.TabIndex = 10;
            this.chkApply.Text = "&Apply settings to current unit";
            this.chkApply.UseVisualStyleBackColor = true;
            // 
            // frmAntennaSettings
            // 
            this.AcceptButton = this.btnOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(304, 196);
            this.Controls.Add(this.chkApply);
            this.Controls.Add(this.chkReg);
            this.Controls.Add(this.chkScript);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.cmbLower);
            this.Controls.Add(this.cmbUpper);
            this.Controls.Add(this.lblLower);
            this.Controls.Add(this.lblUpper);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmAntennaSettings";
            this.Text = "Antenna Switch";
            this.Load += new System.EventHandler(this.frmAntennaSettings_Load);
            this.Shown += new System.EventHandler(this.frmAntennaSettings_Shown);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
        private System.Windows.Forms.Label lblUpper;
        private System.Windows.Forms.Label lblLower;
        private System.Windows.Forms.ComboBox cmbUpper;
        private System.Windows.Forms.ComboBox cmbLower;
        private System.Windows.Forms.Button btnOK;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.CheckBox chkScript;
        private System.Windows.Forms.CheckBox chkReg;
        private System.Windows.Forms.CheckBox chkApply;
    }
}
