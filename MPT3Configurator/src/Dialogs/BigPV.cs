/*
 * A tool window that shows the primary variable and the current in large labels next to their
 * units. Callers pass ready-formatted strings through write-only setters, and the OK flags colour
 * each value blue when true and red when false. The checkbox keeps the window above others while
 * it is ticked.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace MPT3Configurator.Dialogs
{
    public partial class BigPV : Form
    {
        public BigPV()
        {
            InitializeComponent();
        }

        public String PrimaryVariable
        {
            set
            {
                labelPVValue.Text = value;
            }
        }

        public String Current
        {
            set
            {
                labelCurrentValue.Text = value;
            }
        }

        public String PVUnit
        {
            set
            {
                labelPVUnit.Text = value;
            }
        }

        /// <summary>
        /// Wired to the checkbox's CheckedChanged event in InitializeComponent.
        /// </summary>
        private void checkBox1_CheckedChanged(object sender, EventArgs e)
        {
            this.TopMost = checkBoxAlwaysOnTop.Checked;
        }

        public bool PrimaryVariableOK
        {
            set
            {
                if (value)
                {
                    labelPVValue.ForeColor = Color.Blue;
                }
                else
                    labelPVValue.ForeColor = Color.Red;
            }
        }

        public bool CurrentOK
        {
            set
            {
                if (value)
                {
                    labelCurrentValue.ForeColor = Color.Blue;
                }
                else
                    labelCurrentValue.ForeColor = Color.Red;
            }
        }
    }
}
