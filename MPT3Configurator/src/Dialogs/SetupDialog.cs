using System;
using System.Windows.Forms;

namespace MPT3Configurator.Dialogs
{
    /// <summary>
    /// Options dialog: the serial port, its flow control and three behaviour flags. The caller
    /// fills it, shows it and reads the values back on OK.
    /// </summary>
    public partial class SetupDialog : Form
    {
        /// <summary>
        /// Fields are only valid after InitializeComponent, so it must run before any property
        /// below is used.
        /// </summary>
        public SetupDialog()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Write-only. Replaces the whole item list, and AddRange throws on a null array.
        /// </summary>
        public string[] SerialPortsList
        {
            set
            {
                comboBoxSerialPort.Items.Clear();
                comboBoxSerialPort.Items.AddRange(value);
            }
        }

        /// <summary>
        /// Reads the combo text rather than the selected item, so a name typed by hand that is not
        /// in the list comes back as typed.
        /// </summary>
        public string SerialPortName
        {
            get
            {
                return comboBoxSerialPort.Text;
            }
            set
            {
                comboBoxSerialPort.Text = value;
            }
        }

        public bool SoftwareFlowControl
        {
            get
            {
                return checkBoxSoftwareFlowControl.Checked;
            }
            set
            {
                checkBoxSoftwareFlowControl.Checked = value;
            }
        }

        public bool HideSingleSerialPortExceptions
        {
            get
            {
                return checkBoxHideSingleSerialPortExceptions.Checked;
            }
            set
            {
                checkBoxHideSingleSerialPortExceptions.Checked = value;
            }
        }

        public bool AlwaysClearConfigurationChangedFlagAfterWrite
        {
            get
            {
                return checkBoxAlwaysClearConfigurationChangedFlagAfterWrite.Checked;
            }
            set
            {
                checkBoxAlwaysClearConfigurationChangedFlagAfterWrite.Checked = value;
            }
        }

        public bool SetCurrentConfigAsDefaultAfterWrite
        {
            get
            {
                return checkBoxSetCurrentConfigAsDefaultAfterWrite.Checked;
            }
            set
            {
                checkBoxSetCurrentConfigAsDefaultAfterWrite.Checked = value;
            }
        }
    }
}
