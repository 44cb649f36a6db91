using System;
using System.Windows.Forms;

namespace MPT3Configurator.Dialogs
{
    /// <summary>
    /// About box: the product name and version of the running program.
    /// </summary>
    public partial class AboutBox : Form
    {
        public AboutBox()
        {
            InitializeComponent();
            labelProductName.Text = Application.ProductName;
            labelVersion.Text = "Version " + Application.ProductVersion;
        }
    }
}
