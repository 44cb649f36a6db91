using System;
using System.Windows.Forms;

namespace MPT3Configurator.Dialogs
{
    /// <summary>
    /// Calibration dialog: the reference value and the Zero and Gain buttons, which the main form
    /// binds to the calibration commands.
    /// </summary>
    public partial class CalibrationDialog : Form
    {
        public CalibrationDialog()
        {
            InitializeComponent();
        }

        public Button ZeroButton
        {
            get
            {
                return zeroButton;
            }
        }

        public Button GainButton
        {
            get
            {
                return gainButton;
            }
        }

        public string Value
        {
            get
            {
                return valueTextBox.Text;
            }
            set
            {
                valueTextBox.Text = value;
            }
        }
    }
}
