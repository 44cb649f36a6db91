using System;
using System.Windows.Forms;

namespace MPT3Configurator.Dialogs
{
    /// <summary>
    /// Asks for the old and the new customer security code (hex text).
    /// </summary>
    public partial class ChangeSecurityCodeDlg : Form
    {
        public ChangeSecurityCodeDlg()
        {
            InitializeComponent();
        }

        public string OldSecurityCode
        {
            get
            {
                return textBoxOldSecurityCode.Text;
            }
        }

        public string NewSecurityCode
        {
            get
            {
                return textBoxNewSecurityCode.Text;
            }
        }
    }
}
