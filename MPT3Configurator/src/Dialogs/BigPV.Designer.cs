namespace MPT3Configurator.Dialogs
{
    partial class BigPV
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
            this.labelPV = new System.Windows.Forms.Label();
            this.labelPVValue = new System.Windows.Forms.Label();
            this.labelPVUnit = new System.Windows.Forms.Label();
            this.labelCurrentUnit = new System.Windows.Forms.Label();
            this.labelCurrentValue = new System.Windows.Forms.Label();
            this.labelCurrent = new System.Windows.Forms.Label();
            this.checkBoxAlwaysOnTop = new System.Windows.Forms.CheckBox();
            this.SuspendLayout();
            // 
            // labelPV
            // 
            this.labelPV.AutoSize = true;
            this.labelPV.Location = new System.Drawing.Point(19, 43);
            this.labelPV.Margin = new System.Windows.Forms.Padding(10, 0, 10, 0);
            this.labelPV.Name = "labelPV";
            this.labelPV.Size = new System.Drawing.Size(60, 37);
            this.labelPV.TabIndex = 0;
            this.labelPV.Text = "PV";
            // 
            // labelPVValue
            // 
            this.labelPVValue.Font = new System.Drawing.Font("Microsoft Sans Serif", 56F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.labelPVValue.ForeColor = System.Drawing.Color.Blue;
            this.labelPVValue.Location = new System.Drawing.Point(69, 9);
            this.labelPVValue.Margin = new System.Windows.Forms.Padding(10, 0, 10, 0);
            this.labelPVValue.Name = "labelPVValue";
            this.labelPVValue.Size = new System.Drawing.Size(344, 90);
            this.labelPVValue.TabIndex = 1;
            this.labelPVValue.Text = "-,---";
            this.labelPVValue.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // labelPVUnit
            // 
            this.labelPVUnit.AutoSize = true;
            this.labelPVUnit.Location = new System.Drawing.Point(417, 43);
            this.labelPVUnit.Margin = new System.Windows.Forms.Padding(10, 0, 10, 0);
            this.labelPVUnit.Name = "labelPVUnit";
            this.labelPVUnit.Size = new System.Drawing.Size(66, 37);
            this.labelPVUnit.TabIndex = 2;
            this.labelPVUnit.Text = "mV";
            // 
            // labelCurrentUnit
            // 
            this.labelCurrentUnit.AutoSize = true;
            this.labelCurrentUnit.Location = new System.Drawing.Point(417, 137);
            this.labelCurrentUnit.Margin = new System.Windows.Forms.Padding(10, 0, 10, 0);
            this.labelCurrentUnit.Name = "labelCurrentUnit";
            this.labelCurrentUnit.Size = new System.Drawing.Size(66, 37);
            this.labelCurrentUnit.TabIndex = 5;
            this.labelCurrentUnit.Text = "mA";
            // 
            // labelCurrentValue
            // 
            this.labelCurrentValue.Font = new System.Drawing.Font("Microsoft Sans Serif", 56F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.labelCurrentValue.ForeColor = System.Drawing.Color.Blue;
            this.labelCurrentValue.Location = new System.Drawing.Point(133, 103);
            this.labelCurrentValue.Margin = new System.Windows.Forms.Padding(10, 0, 10, 0);
            this.labelCurrentValue.Name = "labelCurrentValue";
            this.labelCurrentValue.Size = new System.Drawing.Size(280, 90);
            this.labelCurrentValue.TabIndex = 4;
            this.labelCurrentValue.Text = "-,--";
            this.labelCurrentValue.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // labelCurrent
            // 
            this.labelCurrent.AutoSize = true;
            this.labelCurrent.Location = new System.Drawing.Point(19, 137);
            this.labelCurrent.Margin = new System.Windows.Forms.Padding(10, 0, 10, 0);
            this.labelCurrent.Name = "labelCurrent";
            this.labelCurrent.Size = new System.Drawing.Size(124, 37);
            this.labelCurrent.TabIndex = 3;
            this.labelCurrent.Text = "Current";
            // 
            // checkBoxAlwaysOnTop
            // 
            this.checkBoxAlwaysOnTop.AutoSize = true;
            this.checkBoxAlwaysOnTop.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.checkBoxAlwaysOnTop.Location = new System.Drawing.Point(12, 194);
            this.checkBoxAlwaysOnTop.Name = "checkBoxAlwaysOnTop";
            this.checkBoxAlwaysOnTop.Size = new System.Drawing.Size(92, 17);
            this.checkBoxAlwaysOnTop.TabIndex = 6;
            this.checkBoxAlwaysOnTop.Text = "Always on top";
            this.checkBoxAlwaysOnTop.UseVisualStyleBackColor = true;
            this.checkBoxAlwaysOnTop.CheckedChanged += new System.EventHandler(this.checkBox1_CheckedChanged);
            // 
            // BigPV
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(19F, 37F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(495, 212);
            this.Controls.Add(this.checkBoxAlwaysOnTop);
            this.Controls.Add(this.labelCurrentUnit);
            this.Controls.Add(this.labelCurrentValue);
            this.Controls.Add(this.labelCurrent);
            this.Controls.Add(this.labelPVUnit);
            this.Controls.Add(this.labelPVValue);
            this.Controls.Add(this.labelPV);
            this.Font = new System.Drawing.Font("Microsoft Sans Serif", 24F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.Location = new System.Drawing.Point(0, 1);
            this.Margin = new System.Windows.Forms.Padding(10, 9, 10, 9);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "BigPV";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.Text = "LI-24/Hart Confiurator - PV and Current View";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Label labelPV;
        private System.Windows.Forms.Label labelPVValue;
        private System.Windows.Forms.Label labelPVUnit;
        private System.Windows.Forms.Label labelCurrentUnit;
        private System.Windows.Forms.Label labelCurrentValue;
        private System.Windows.Forms.Label labelCurrent;
        private System.Windows.Forms.CheckBox checkBoxAlwaysOnTop;
    }
}
