using System;
using System.Windows.Forms;

namespace MPT3Configurator.Dialogs
{
    /// <summary>
    /// Asks for the customer security code (hex text).
    /// </summary>
    public partial class EnterSecurityCodeDlg : Form
    {
        public EnterSecurityCodeDlg()
        {
            InitializeComponent();
        }

        public string CustomerSecurityCode
        {
            get
            {
                return textBoxSecurityCode.Text;
            }
        }
    }
}
