namespace MPT3Configurator.Dialogs
{
    partial class CalibrationDialog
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
            this.labelValue = new System.Windows.Forms.Label();
            this.valueTextBox = new System.Windows.Forms.TextBox();
            this.zeroButton = new System.Windows.Forms.Button();
            this.gainButton = new System.Windows.Forms.Button();
            this.closeButton = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // labelValue
            // 
            this.labelValue.AutoSize = true;
            this.labelValue.Location = new System.Drawing.Point(12, 15);
            this.labelValue.Name = "labelValue";
            this.labelValue.Size = new System.Drawing.Size(84, 13);
            this.labelValue.TabIndex = 0;
            this.labelValue.Text = "Reference value";
            // 
            // valueTextBox
            // 
            this.valueTextBox.Location = new System.Drawing.Point(110, 12);
            this.valueTextBox.Name = "valueTextBox";
            this.valueTextBox.Size = new System.Drawing.Size(100, 20);
            this.valueTextBox.TabIndex = 1;
            this.valueTextBox.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // zeroButton
            // 
            this.zeroButton.Location = new System.Drawing.Point(12, 45);
            this.zeroButton.Name = "zeroButton";
            this.zeroButton.Size = new System.Drawing.Size(75, 23);
            this.zeroButton.TabIndex = 2;
            this.zeroButton.Text = "Zero";
            this.zeroButton.UseVisualStyleBackColor = true;
            // 
            // gainButton
            // 
            this.gainButton.Location = new System.Drawing.Point(93, 45);
            this.gainButton.Name = "gainButton";
            this.gainButton.Size = new System.Drawing.Size(75, 23);
            this.gainButton.TabIndex = 3;
            this.gainButton.Text = "Gain";
            this.gainButton.UseVisualStyleBackColor = true;
            // 
            // closeButton
            // 
            this.closeButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.closeButton.Location = new System.Drawing.Point(174, 45);
            this.closeButton.Name = "closeButton";
            this.closeButton.Size = new System.Drawing.Size(75, 23);
            this.closeButton.TabIndex = 4;
            this.closeButton.Text = "Close";
            this.closeButton.UseVisualStyleBackColor = true;
            // 
            // CalibrationDialog
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.closeButton;
            this.ClientSize = new System.Drawing.Size(261, 80);
            this.Controls.Add(this.closeButton);
            this.Controls.Add(this.gainButton);
            this.Controls.Add(this.zeroButton);
            this.Controls.Add(this.valueTextBox);
            this.Controls.Add(this.labelValue);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "CalibrationDialog";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Calibration";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Label labelValue;
        private System.Windows.Forms.TextBox valueTextBox;
        private System.Windows.Forms.Button zeroButton;
        private System.Windows.Forms.Button gainButton;
        private System.Windows.Forms.Button closeButton;
    }
}
