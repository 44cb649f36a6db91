namespace MPT3Configurator.Dialogs
{
    partial class SetupDialog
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
            this.labelSerialPort = new System.Windows.Forms.Label();
            this.comboBoxSerialPort = new System.Windows.Forms.ComboBox();
            this.checkBoxSoftwareFlowControl = new System.Windows.Forms.CheckBox();
            this.checkBoxHideSingleSerialPortExceptions = new System.Windows.Forms.CheckBox();
            this.checkBoxAlwaysClearConfigurationChangedFlagAfterWrite = new System.Windows.Forms.CheckBox();
            this.checkBoxSetCurrentConfigAsDefaultAfterWrite = new System.Windows.Forms.CheckBox();
            this.buttonOK = new System.Windows.Forms.Button();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // labelSerialPort
            // 
            this.labelSerialPort.AutoSize = true;
            this.labelSerialPort.Location = new System.Drawing.Point(12, 15);
            this.labelSerialPort.Name = "labelSerialPort";
            this.labelSerialPort.Size = new System.Drawing.Size(55, 13);
            this.labelSerialPort.TabIndex = 0;
            this.labelSerialPort.Text = "Serial port";
            // 
            // comboBoxSerialPort
            // 
            this.comboBoxSerialPort.Location = new System.Drawing.Point(110, 12);
            this.comboBoxSerialPort.Name = "comboBoxSerialPort";
            this.comboBoxSerialPort.Size = new System.Drawing.Size(121, 21);
            this.comboBoxSerialPort.TabIndex = 1;
            // 
            // checkBoxSoftwareFlowControl
            // 
            this.checkBoxSoftwareFlowControl.AutoSize = true;
            this.checkBoxSoftwareFlowControl.Location = new System.Drawing.Point(12, 45);
            this.checkBoxSoftwareFlowControl.Name = "checkBoxSoftwareFlowControl";
            this.checkBoxSoftwareFlowControl.Size = new System.Drawing.Size(127, 17);
            this.checkBoxSoftwareFlowControl.TabIndex = 2;
            this.checkBoxSoftwareFlowControl.Text = "Software flow control";
            this.checkBoxSoftwareFlowControl.UseVisualStyleBackColor = true;
            // 
            // checkBoxHideSingleSerialPortExceptions
            // 
            this.checkBoxHideSingleSerialPortExceptions.AutoSize = true;
            this.checkBoxHideSingleSerialPortExceptions.Location = new System.Drawing.Point(12, 68);
            this.checkBoxHideSingleSerialPortExceptions.Name = "checkBoxHideSingleSerialPortExceptions";
            this.checkBoxHideSingleSerialPortExceptions.Size = new System.Drawing.Size(185, 17);
            this.checkBoxHideSingleSerialPortExceptions.TabIndex = 3;
            this.checkBoxHideSingleSerialPortExceptions.Text = "Hide single serial port exceptions";
            this.checkBoxHideSingleSerialPortExceptions.UseVisualStyleBackColor = true;
            // 
            // checkBoxAlwaysClearConfigurationChangedFlagAfterWrite
            // 
            this.checkBoxAlwaysClearConfigurationChangedFlagAfterWrite.AutoSize = true;
            this.checkBoxAlwaysClearConfigurationChangedFlagAfterWrite.Location = new System.Drawing.Point(12, 91);
            this.checkBoxAlwaysClearConfigurationChangedFlagAfterWrite.Name = "checkBoxAlwaysClearConfigurationChangedFlagAfterWrite";
            this.checkBoxAlwaysClearConfigurationChangedFlagAfterWrite.Size = new System.Drawing.Size(272, 17);
            this.checkBoxAlwaysClearConfigurationChangedFlagAfterWrite.TabIndex = 4;
            this.checkBoxAlwaysClearConfigurationChangedFlagAfterWrite.Text = "Always clear configuration changed flag after write";
            this.checkBoxAlwaysClearConfigurationChangedFlagAfterWrite.UseVisualStyleBackColor = true;
            // 
            // checkBoxSetCurrentConfigAsDefaultAfterWrite
            // 
            this.checkBoxSetCurrentConfigAsDefaultAfterWrite.AutoSize = true;
            this.checkBoxSetCurrentConfigAsDefaultAfterWrite.Location = new System.Drawing.Point(12, 114);
            this.checkBoxSetCurrentConfigAsDefaultAfterWrite.Name = "checkBoxSetCurrentConfigAsDefaultAfterWrite";
            this.checkBoxSetCurrentConfigAsDefaultAfterWrite.Size = new System.Drawing.Size(262, 17);
            this.checkBoxSetCurrentConfigAsDefaultAfterWrite.TabIndex = 5;
            this.checkBoxSetCurrentConfigAsDefaultAfterWrite.Text = "Set current configuration as default after write";
            this.checkBoxSetCurrentConfigAsDefaultAfterWrite.UseVisualStyleBackColor = true;
            // 
            // buttonOK
            // 
            this.buttonOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.buttonOK.Location = new System.Drawing.Point(136, 145);
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Size = new System.Drawing.Size(75, 23);
            this.buttonOK.TabIndex = 6;
            this.buttonOK.Text = "OK";
            this.buttonOK.UseVisualStyleBackColor = true;
            // 
            // buttonCancel
            // 
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCancel.Location = new System.Drawing.Point(217, 145);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(75, 23);
            this.buttonCancel.TabIndex = 7;
            this.buttonCancel.Text = "Cancel";
            this.buttonCancel.UseVisualStyleBackColor = true;
            // 
            // SetupDialog
            // 
            this.AcceptButton = this.buttonOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.buttonCancel;
            this.ClientSize = new System.Drawing.Size(304, 180);
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.buttonOK);
            this.Controls.Add(this.checkBoxSetCurrentConfigAsDefaultAfterWrite);
            this.Controls.Add(this.checkBoxAlwaysClearConfigurationChangedFlagAfterWrite);
            this.Controls.Add(this.checkBoxHideSingleSerialPortExceptions);
            this.Controls.Add(this.checkBoxSoftwareFlowControl);
            this.Controls.Add(this.comboBoxSerialPort);
            this.Controls.Add(this.labelSerialPort);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "SetupDialog";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Options";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Label labelSerialPort;
        private System.Windows.Forms.ComboBox comboBoxSerialPort;
        private System.Windows.Forms.CheckBox checkBoxSoftwareFlowControl;
        private System.Windows.Forms.CheckBox checkBoxHideSingleSerialPortExceptions;
        private System.Windows.Forms.CheckBox checkBoxAlwaysClearConfigurationChangedFlagAfterWrite;
        private System.Windows.Forms.CheckBox checkBoxSetCurrentConfigAsDefaultAfterWrite;
        private System.Windows.Forms.Button buttonOK;
        private System.Windows.Forms.Button buttonCancel;
    }
}
