/*
 * Implements the menu, memory-view and monitoring parts of the main window for the presenter. Menu
 * handlers open the update, help, calibration and options dialogs; the options handler asks the
 * presenter to reopen the serial port when the port settings change. Memory properties convert
 * between hex text in the form and numbers or byte arrays. Setters that a worker thread may call
 * are marshalled onto the UI thread through Invoke and the SetBoolean or GetBoolean delegates. The
 * auto-refresh, big PV window and block-read checkboxes keep each other's checked and enabled
 * states in step.
 */
using System;
using System.IO.Ports;
using System.Text;
using System.Windows.Forms;

using MPT2HartCmd2;
using MPT3HartCmd;

using LightUIFramework;

using MPT3Configurator.MPT2;
using MPT3Configurator.Services;
using MPT3Configurator.Views;
using MPT3Configurator.Presenters;
using MPT3Configurator.Dialogs;
using MPT3Configurator.Updates;

using System.Diagnostics;

namespace MPT3Configurator
{
	public partial class MainForm : Form, IMpt3DeviceView
	{
		#region Controls actions

		/// <summary>
		/// Opens the download location only when the update dialog closes with OK; any other result
		/// does nothing.
		/// </summary>
		void checkUpdatesToolStripMenuItem_Click(
			object sender, EventArgs e)
		{
            CheckForUpdates dlg = new CheckForUpdates();

            if (dlg.ShowDialog() == DialogResult.OK)
            {
                try
                {
                    Process.Start(Properties.Settings.Default.DownloadPath);
                }
                catch (System.ComponentModel.Win32Exception)
                {
                    // As for the web site link (MainForm.DeviceView.cs): xdg-open where Mono cannot.
                    Process.Start("xdg-open", Properties.Settings.Default.DownloadPath);
                }
            }
		}
		
		void helpIndexToolStripMenuItem_Click(object sender, EventArgs e)
		{
            Help.ShowHelp(this, helpProvider1.HelpNamespace);
		}
		
		#endregion

        #region IMpt3DeviceMemoryView Members

        /// <summary>
        /// Reads and writes the start address as hexadecimal with no prefix: the text 1F0 gives
        /// 496, and setting 496 writes 1F0. Non-hex text throws FormatException, and values above
        /// FFFF throw OverflowException.
        /// </summary>
        public ushort MemoryFromAddress 
        {
            get { return UInt16.Parse(this.comboBoxMemoryFromAddress.Text, System.Globalization.NumberStyles.HexNumber); }
            set { this.comboBoxMemoryFromAddress.Text = value.ToString("X"); }
        }
        public bool RAM { get { return this.radioButtonRAM.Checked; } }
        public bool EEPROM { get { return this.radioButtonEEPROM.Checked; } }

        public byte[] Memory
        {
            get
            {
                // Line breaks become spaces so that a multi-line dump from the setter splits into
                // single tokens. Double spaces, or the setter's trailing line break, leave empty
                // tokens, which the loop skips.
                string strMemBytes = this.textBoxMemory.Text.Replace("\r\n", " ");
                string[] bytesTab = strMemBytes.Split(' ');
                byte[] buf = new byte[bytesTab.Length];
                int cnt = 0;
                foreach (string val in bytesTab)
                {
                    if (val != String.Empty)
                    {
                        // Each token is parsed as a hex byte. A value above FF throws
                        // OverflowException and non-hex text throws FormatException. Example: 0A
                        // FF, a new line, then 10 gives the bytes 0x0A, 0xFF and 0x10.
                        buf[cnt++] = Byte.Parse(val, System.Globalization.NumberStyles.HexNumber);
                    }
                }
                // buf was sized by the token count, which includes skipped empty tokens, so only
                // the first cnt parsed bytes are copied out.
                byte[] buf1 = new byte[cnt];
                Array.Copy(buf, buf1, cnt);
                return buf1;
            }
            set
            {
                int i = 0;

                StringBuilder strBld = new StringBuilder();
                // Writes 32 bytes per line, so 70 bytes give lines of 32, 32 and 6. BitConverter
                // joins bytes with dashes, which are turned into spaces so the getter can split
                // them back.
                for (i = 0; i < value.Length; i += 32)
                {
                    int len = Math.Min(32, value.Length - i);
                    byte[] buf = new byte[len];
                    Array.Copy(value, i, buf, 0, len);
                    strBld.AppendLine(BitConverter.ToString(buf).Replace("-", " "));
                }
                this.textBoxMemory.Text = strBld.ToString();

            }
        }

        public int MemorySize
        {
            // Parsed as decimal, unlike the hex start address; non-numeric text throws
            // FormatException.
            get { return int.Parse(this.textBoxMemorySize.Text); }
        }

		public string ModPrzetwornika
        {
            get { return this.textBoxModPrzetwornika.Text; }
            set { this.textBoxModPrzetwornika.Text = value; }
        }

        #endregion

		#region IMainFormView Members
		
		public Progress.IProgressCallback ProgressBar
		{ get { return this.toolStripProgressBar1; } }
        /// <summary>
        /// The getter reads only groupBoxInput, while the setter switches all four input group
        /// boxes together. Off the UI thread, the setter goes through Invoke because WinForms
        /// controls may be changed only on the thread that created them.
        /// </summary>
        public bool InputEnabled 
        {
            get { return groupBoxInput.Enabled; }
            set
            {
                SetBoolean callback;
                if(InvokeRequired)
                {
                    callback = delegate(bool enabled) 
                    {
                        groupBoxInput.Enabled = enabled;
                        groupBoxInputRange.Enabled = enabled;
                        groupBoxSensorConnection.Enabled = enabled;
                        groupBoxExtendedPAram.Enabled = enabled;
                    };
                    this.Invoke(callback, value);
                }
                else
                {
                    groupBoxInput.Enabled = value;
                    groupBoxInputRange.Enabled = value;
                    groupBoxSensorConnection.Enabled = value;
                    groupBoxExtendedPAram.Enabled = value;
                }
            }
        }

        public bool TimerEnabled { get { return timer1.Enabled; } 
            set
            {
                SetBoolean callback;
                if (InvokeRequired)
                {
                    callback = delegate(bool enabled) { timer1.Enabled = enabled; };
                    this.Invoke(callback, value);
                }
                else timer1.Enabled = value;
            }
        }

        void timer1_Tick(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Only the marshalled branch, used when another thread sets the value, also unchecks the
        /// big PV checkbox and re-enables the refresh checkbox when refresh is turned off. The
        /// UI-thread branch changes only the check state.
        /// </summary>
        public bool AutoReadPVEnabled {
            get { return this.checkBoxRefreshPV.Checked; }
            set 
            {
                SetBoolean callback;
                if (InvokeRequired)
                {
                    callback = delegate(bool val) 
                    { 
                        this.checkBoxRefreshPV.Checked = val;
                        if (!val)
                        {
                            this.checkBox1.Checked = false;
                            this.checkBoxRefreshPV.Enabled = true;
                        }
                    };
                    this.Invoke(callback, value);
                }
                else this.checkBoxRefreshPV.Checked = value; 
            }
		}
		
		/// <summary>
		/// Checking triggers an immediate refresh and disables the manual button. Unchecking asks
		/// the progress bar to abort its current work and enables the button again.
		/// </summary>
		void checkBoxRefreshPV_CheckedChanged(object sender, EventArgs e)
		{
            if (this.checkBoxRefreshPV.Checked)
			{
                this.btnRefreshPV.DoClick();
				this.btnRefreshPV.Enabled = false;
			}
			else
			{
                this.toolStripProgressBar1.AbortWork();
				this.btnRefreshPV.Enabled = true;
			}
		}
		
		/// <summary>
		/// Runs however the big PV window closes. Clearing PVViewWindow lets the next check create
		/// a new window, and unchecking checkBox1 keeps the checkbox in step with the window.
		/// </summary>
		void BigPV_FormClosing(object sender, FormClosingEventArgs e)
		{
			this.PVViewWindow = null;
			this.checkBox1.Checked = false;
			this.checkBoxRefreshPV.Enabled = true;
		}
		
		/// <summary>
		/// The window is created once and filled with the values already on screen, so it shows
		/// data before the next refresh. Checking also forces auto refresh on and locks that
		/// checkbox. Unchecking closes the window, and its FormClosing handler then resets the
		/// related state.
		/// </summary>
		void checkBox1_CheckedChanged(object sender, EventArgs e)
		{
			if(this.checkBox1.Checked)
			{
				if(this.PVViewWindow == null)
				{
					this.PVViewWindow = new BigPV();
					this.PVViewWindow.FormClosing += new FormClosingEventHandler(BigPV_FormClosing);
					this.PVViewWindow.PrimaryVariable = this.pvWithUnitEditBox.ValueTextBox.Text;
					this.PVViewWindow.PVUnit = this.pvWithUnitEditBox.UnitLabel.Text;
					this.PVViewWindow.Current = this.textBoxCurrent.Text;
					this.PVViewWindow.PrimaryVariableOK = this.primaryVariableOK;
					this.PVViewWindow.CurrentOK = this.currentOK;
				}
								
				this.PVViewWindow.Show();
				this.PVViewWindow.Activate();
				
				this.checkBoxRefreshPV.Checked = true;
				this.checkBoxRefreshPV.Enabled = false;
			}
			else
			{
				if(this.PVViewWindow != null)
					this.PVViewWindow.Close();
			}
		}

        /// <summary>
        /// Write-only; both error counter setters parse this text back as their divisor, so it must
        /// be set before them.
        /// </summary>
        public int FrameSendedCounter 
        {
            set { this.textBoxSendedFramesCounter.Text = value.ToString(); }
        }

        public int ReceivingErrorsCounter
        {
            set 
            {
                // Percent is errors divided by sent frames, times 100: 5 errors out of 200 frames
                // shows 2.50%. The sent text must be an integer, or int.Parse throws. With 0 sent
                // frames the double division gives Infinity, or NaN for 0 errors, and throws no
                // exception.
                int sentFrames = int.Parse(this.textBoxSendedFramesCounter.Text);
                double percent = ((double)value / sentFrames) * 100.0;

                this.textBoxReceiveingErrorsCounter.Text = value.ToString();
                this.labelReceivingErrorsPercent.Text = percent.ToString("0.00") + "%";
            }
        }

        public int SendingErrorsCounter
        {
            set 
            {
                // Same calculation as the receiving counter, written to the sending text box and
                // label.
                int sentFrames = int.Parse(this.textBoxSendedFramesCounter.Text);
                double percent = ((double)value / sentFrames) * 100.0;

                this.textBoxSendingErrorsCounter.Text = value.ToString();
                this.labelSendingErrorsPercent.Text = percent.ToString("0.00") + "%";
            }
        }

        public bool RefreshCmd255
        {
            get 
            {
                // When another thread asks, the check state is read through Invoke; Invoke returns
                // the delegate's result boxed as object, hence the cast.
                GetBoolean callback;
                if (InvokeRequired)
                {
                    callback = delegate() { return this.checkBoxRefreshCmd255.Checked; };
                    return (bool)this.Invoke(callback);
                }
                else return this.checkBoxRefreshCmd255.Checked;
            }
        }

        public string LogFileName { get { return this.logFileNameTextBox.Text; } }

        public bool CompensationBlockReadEnabled { get { return this.compBlockReadEnabledCheckBox.Checked; } }
        public bool InputBlockReadEnabled { get { return this.inputBlockReadEnabledCheckBox.Checked; } }
        public bool CalibrationBlockReadEnabled { get { return this.calBlockReadEnabledCheckBox.Checked; } }
        public bool CJCBlockReadEnabled { get { return this.cjcBlockReadEnabledCheckBox.Checked; } }
        public bool LinearyzationBlockReadEnabled { get { return this.linBlockReadEnabledCheckBox.Checked; } }
        public bool ArithmeticsBlockReadEnabled { get { return this.arithmetBlockReadEnabledCheckBox.Checked; } }
        public bool OutputBlockReadEnabled { get { return this.outputBlockReadEnabledCheckBox.Checked; } }

        public string FilterThreshold 
        {
            get { return this.thresholdFilterValueTextBox.Text; }
            set { this.thresholdFilterValueTextBox.Text = value; }
        }

        public DigitalFiltersEnableMask FilterEnabledMask 
        { 
            get 
            {
                // Starts from zero and ORs in one flag for each checked box, so with both boxes
                // unchecked the result is 0.
                DigitalFiltersEnableMask mask = 0;
                if (this.burnoutFilterEnabledCheckBox.Checked)
                {
                    mask |= DigitalFiltersEnableMask.BurnOutFilterEnabled;
                }
                if (this.thresholdFilterEnabledCheckBox.Checked)
                {
                    mask |= DigitalFiltersEnableMask.ThresholdFilterEnabled;
                }
                return mask;
            }
            set
            {
                Boolean val;
                // Each checkbox is set from whether its flag bit is present once both values are
                // cast to byte; any bits beyond these two flags are ignored.
                val = ((byte)value & (byte)DigitalFiltersEnableMask.BurnOutFilterEnabled) == 0 ? false : true;
                this.burnoutFilterEnabledCheckBox.Checked = val;
                val = ((byte)value & (byte)DigitalFiltersEnableMask.ThresholdFilterEnabled) == 0 ? false : true;
                this.thresholdFilterEnabledCheckBox.Checked = val;
            }
        }

        public Boolean DigitalFiltersEnabled { set { this.filtersGroupBox.Enabled = value; } }

        #endregion

		#region Calibration routine

		void calibrationToolStripMenuItem_Click(object sender, EventArgs e)
		{
            this.ShowCalibrationDialog(this.calibrationDlg);
		}

        void sv1CalibrationToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.ShowCalibrationDialog(this.sv1CalibrationDlg);
        }

        void sv2CalibrationToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.ShowCalibrationDialog(this.sv2CalibrationDlg);
        }

        /// <summary>
        /// All three calibration menu items share this confirmation. The given dialog instance
        /// opens modally only on Yes and is reused on every call.
        /// </summary>
        private void ShowCalibrationDialog(CalibrationDialog dialog)
        {
            if (MessageBox.Show(
                "To perform the calibration you will need precision instruments.\r\n"
                + "Do you really want to continue?\r\n" + ("\r\n" +
                ("You can restore current calibration by invoking \"Return to factory settings\" procedure.\r\n")),
                "Calibration", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
            {
                dialog.ShowDialog();
            }

        }

		#endregion
		
		#region Options dialog
		
		void optionsToolStripMenuItem_Click(object sender, EventArgs e)
		{
			// The dialog is preloaded with the current settings and the serial ports present at
			// this moment, so the user edits from the current state.
			SetupDialog dlg = new SetupDialog();
			dlg.SerialPortsList = System.IO.Ports.SerialPort.GetPortNames();
			dlg.SerialPortName = this.SerialPort;
            dlg.SoftwareFlowControl = this.SerialPortSoftwareFlowControl;
			dlg.HideSingleSerialPortExceptions = this.HideSingleSerialPortExceptions;
			dlg.AlwaysClearConfigurationChangedFlagAfterWrite = 
				this.AlwaysClearConfigurationChangedFlagAfterWrite;
			dlg.SetCurrentConfigAsDefaultAfterWrite = 
				this.SetCurrentConfigAsDefaultAfterWrite;
			
			if(dlg.ShowDialog() == DialogResult.OK)
			{
				// The presenter reopens the port only if the name or flow control changed or the
				// port is closed, so OK with unchanged settings leaves an open connection as it
				// is.
				if(dlg.SerialPortName != this.SerialPort
				   || dlg.SoftwareFlowControl != this.SerialPortSoftwareFlowControl
					  || !this.presenter.SerialPortOpen)
					this.presenter.OpenPort(
						sender, 
						new OpenPortEventArgs(
							dlg.SerialPortName,
							dlg.SoftwareFlowControl));
				
				this.HideSingleSerialPortExceptions = dlg.HideSingleSerialPortExceptions;
                this.AlwaysClearConfigurationChangedFlagAfterWrite = dlg.AlwaysClearConfigurationChangedFlagAfterWrite;
                this.SetCurrentConfigAsDefaultAfterWrite = dlg.SetCurrentConfigAsDefaultAfterWrite;
			}
			dlg.Dispose();
		}

		#endregion
		
		void exitToolStripMenuItem_Click(object sender, EventArgs e)
		{
			this.Close();
		}
		
		void DeviceStateChanged(object sender, EventArgs e)
		{
			// Sets Modified on every device state change, whatever the sender.
			this.Modified = true;
		}
	

        void toolStripStatusLabelModified_Click(object sender, EventArgs e)
        {

        }

		
		/// <summary>
		/// Delegates with these signatures let Invoke run an anonymous method on the UI thread with
		/// typed parameters and return values.
		/// </summary>
		delegate DialogResult DisplayMessageBoxDelegate(
			string message, string title, 
			MessageBoxButtons buttons,
			MessageBoxIcon icon, MessageBoxDefaultButton defBtn);

        delegate bool GetBoolean();

        delegate void SetBoolean(bool value);

        public delegate void ShowMessageDelegate(string message, string title);

        void checkBoxRefreshCmd255_CheckedChanged(object sender, EventArgs e)
        {
            // While command 255 refresh is checked, the log file name and every block selector are
            // locked; clearing the box unlocks them.
            logFileNameTextBox.Enabled = !this.checkBoxRefreshCmd255.Checked;
            compBlockReadEnabledCheckBox.Enabled = !this.checkBoxRefreshCmd255.Checked;
            inputBlockReadEnabledCheckBox.Enabled = !this.checkBoxRefreshCmd255.Checked;
            calBlockReadEnabledCheckBox.Enabled = !this.checkBoxRefreshCmd255.Checked;
            cjcBlockReadEnabledCheckBox.Enabled = !this.checkBoxRefreshCmd255.Checked;
            linBlockReadEnabledCheckBox.Enabled = !this.checkBoxRefreshCmd255.Checked;
            arithmetBlockReadEnabledCheckBox.Enabled = !this.checkBoxRefreshCmd255.Checked;
            outputBlockReadEnabledCheckBox.Enabled = !this.checkBoxRefreshCmd255.Checked;
        }

        void compBlockReadEnabledCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            // Recomputes the enabled state of every block's value boxes from all seven block
            // checkboxes, so the result is the same whichever checkbox changed. Each group of
            // boxes follows its own checkbox.
            label10.Enabled = compBlockReadEnabledCheckBox.Checked;
            textBoxADCTemp2.Enabled = compBlockReadEnabledCheckBox.Checked;
            ds33ValueEditBoxAin1NoComp.Enabled = compBlockReadEnabledCheckBox.Checked;
            ds33ValueEditBoxAin2NoComp.Enabled = compBlockReadEnabledCheckBox.Checked;
            ds33ValueEditBoxAin1Comp.Enabled = compBlockReadEnabledCheckBox.Checked;
            ds33ValueEditBoxAin2Comp.Enabled = compBlockReadEnabledCheckBox.Checked;

            ds33ValueEditBoxChan0NoCal.Enabled = inputBlockReadEnabledCheckBox.Checked;
            ds33ValueEditBoxChan1NoCal.Enabled = inputBlockReadEnabledCheckBox.Checked;
            ds33ValueEditBoxCJRez.Enabled = inputBlockReadEnabledCheckBox.Checked;
            ds33ValueEditBoxCJTemp.Enabled = inputBlockReadEnabledCheckBox.Checked;

            ds33ValueEditBoxChan0.Enabled = calBlockReadEnabledCheckBox.Checked;
            ds33ValueEditBoxChan1.Enabled = calBlockReadEnabledCheckBox.Checked;

            ds33ValueEditBoxChan0CJC.Enabled = cjcBlockReadEnabledCheckBox.Checked;
            ds33ValueEditBoxChan1CJC.Enabled = cjcBlockReadEnabledCheckBox.Checked;

            ds33ValueEditBoxChan0Lin.Enabled = linBlockReadEnabledCheckBox.Checked;
            ds33ValueEditBoxChan1Lin.Enabled = linBlockReadEnabledCheckBox.Checked;

            ds33ValueEditBoxPrimaryValue.Enabled = arithmetBlockReadEnabledCheckBox.Checked;
            ds33ValueEditBoxSecondaryValue1.Enabled = arithmetBlockReadEnabledCheckBox.Checked;
            ds33ValueEditBoxSecondaryValue2.Enabled = arithmetBlockReadEnabledCheckBox.Checked;

            ds33ValueEditBoxPV.Enabled = outputBlockReadEnabledCheckBox.Checked;
            ds33ValueEditBoxPVPR.Enabled = outputBlockReadEnabledCheckBox.Checked;
            ds33ValueEditBoxI.Enabled = outputBlockReadEnabledCheckBox.Checked;
            ds33ValueEditBoxICal.Enabled = outputBlockReadEnabledCheckBox.Checked;
        }

        void btnInputBlockRead_EnabledChanged(object sender, EventArgs e)
        {
            // The command 255 refresh checkbox is usable only while the input block read button is
            // enabled.
            checkBoxRefreshCmd255.Enabled = btnInputBlockRead.Enabled;
        }

        void thresholdFilterEnabledCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            // The threshold value controls are enabled only while the threshold filter is checked.
            thresholdValueLabel.Enabled = thresholdFilterEnabledCheckBox.Checked;
            thresholdFilterValueTextBox.Enabled = thresholdFilterEnabledCheckBox.Checked;
            thresholdValuePercentLabel.Enabled = thresholdFilterEnabledCheckBox.Checked;

        }

        void headSyncBankComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Asks the presenter to recompute command visibility after each bank change.
            this.presenter.SetCommandsVisibility();
        }

    }
}
