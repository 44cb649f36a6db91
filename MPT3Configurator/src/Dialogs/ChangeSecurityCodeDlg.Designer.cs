namespace MPT3Configurator.Dialogs
{
    partial class ChangeSecurityCodeDlg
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

        private void InitializeComponent()
        {
            this.labelOldSecurityCode = new System.Windows.Forms.Label();
            this.textBoxOldSecurityCode = new System.Windows.Forms.TextBox();
            this.labelNewSecurityCode = new System.Windows.Forms.Label();
            this.textBoxNewSecurityCode = new System.Windows.Forms.TextBox();
            this.buttonOK = new System.Windows.Forms.Button();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // labelOldSecurityCode
            // 
            this.labelOldSecurityCode.AutoSize = true;
            this.labelOldSecurityCode.Location = new System.Drawing.Point(12, 15);
            this.labelOldSecurityCode.Name = "labelOldSecurityCode";
            this.labelOldSecurityCode.Size = new System.Drawing.Size(92, 13);
            this.labelOldSecurityCode.TabIndex = 0;
            this.labelOldSecurityCode.Text = "Old security code";
            // 
            // textBoxOldSecurityCode
            // 
            this.textBoxOldSecurityCode.Location = new System.Drawing.Point(120, 12);
            this.textBoxOldSecurityCode.Name = "textBoxOldSecurityCode";
            this.textBoxOldSecurityCode.Size = new System.Drawing.Size(100, 20);
            this.textBoxOldSecurityCode.TabIndex = 1;
            // 
            // labelNewSecurityCode
            // 
            this.labelNewSecurityCode.AutoSize = true;
            this.labelNewSecurityCode.Location = new System.Drawing.Point(12, 41);
            this.labelNewSecurityCode.Name = "labelNewSecurityCode";
            this.labelNewSecurityCode.Size = new System.Drawing.Size(98, 13);
            this.labelNewSecurityCode.TabIndex = 2;
            this.labelNewSecurityCode.Text = "New security code";
            // 
            // textBoxNewSecurityCode
            // 
            this.textBoxNewSecurityCode.Location = new System.Drawing.Point(120, 38);
            this.textBoxNewSecurityCode.Name = "textBoxNewSecurityCode";
            this.textBoxNewSecurityCode.Size = new System.Drawing.Size(100, 20);
            this.textBoxNewSecurityCode.TabIndex = 3;
            // 
            // buttonOK
            // 
            this.buttonOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.buttonOK.Location = new System.Drawing.Point(64, 70);
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Size = new System.Drawing.Size(75, 23);
            this.buttonOK.TabIndex = 4;
            this.buttonOK.Text = "OK";
            this.buttonOK.UseVisualStyleBackColor = true;
            // 
            // buttonCancel
            // 
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCancel.Location = new System.Drawing.Point(145, 70);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(75, 23);
            this.buttonCancel.TabIndex = 5;
            this.buttonCancel.Text = "Cancel";
            this.buttonCancel.UseVisualStyleBackColor = true;
            // 
            // ChangeSecurityCodeDlg
            // 
            this.AcceptButton = this.buttonOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.buttonCancel;
            this.ClientSize = new System.Drawing.Size(232, 105);
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.buttonOK);
            this.Controls.Add(this.textBoxNewSecurityCode);
            this.Controls.Add(this.labelNewSecurityCode);
            this.Controls.Add(this.textBoxOldSecurityCode);
            this.Controls.Add(this.labelOldSecurityCode);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ChangeSecurityCodeDlg";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Change security code";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Label labelOldSecurityCode;
        private System.Windows.Forms.TextBox textBoxOldSecurityCode;
        private System.Windows.Forms.Label labelNewSecurityCode;
        private System.Windows.Forms.TextBox textBoxNewSecurityCode;
        private System.Windows.Forms.Button buttonOK;
        private System.Windows.Forms.Button buttonCancel;
    }
}
