using System;
using System.Windows.Forms;
using MPT2HartCmd2;

namespace MPT3Configurator.Components
{
    /// <summary>
    /// Read-only display of one ds33 block value: the number and its ds33 status.
    /// </summary>
    public partial class Ds33ValueEditBox : UserControl
    {
        public Ds33ValueEditBox()
        {
            InitializeComponent();
        }

        public FloatReading Value
        {
            set
            {
                valueTextBox.Text = value.Value.ToString();
                statusLabel.Text = value.Status.ToString();
            }
        }
    }
}
