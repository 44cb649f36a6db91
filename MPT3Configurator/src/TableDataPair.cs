using System;
using System.Windows.Forms;

namespace MPT3Configurator
{
    /// <summary>
    /// One row of the user table: its one-based row number and an X and a Y edit box.
    /// </summary>
    public partial class TableDataPair : UserControl
    {
        private int index;
        private float xValue;
        private float yValue;

        public event EventHandler ValueChanged;

        public TableDataPair()
        {
            InitializeComponent();
        }

        public int Index
        {
            get
            {
                return index;
            }
            set
            {
                index = value;
                indexLabel.Text = index.ToString();
            }
        }

        public float XValue
        {
            get
            {
                float value;
                if (float.TryParse(xTextBox.Text, out value))
                {
                    xValue = value;
                }
                return xValue;
            }
            set
            {
                xValue = value;
                xTextBox.Text = xValue.ToString();
            }
        }

        public float YValue
        {
            get
            {
                float value;
                if (float.TryParse(yTextBox.Text, out value))
                {
                    yValue = value;
                }
                return yValue;
            }
            set
            {
                yValue = value;
                yTextBox.Text = yValue.ToString();
            }
        }

        /// <summary>
        /// True while either edit box has focus; UserTableEditor picks the row to insert or
        /// remove by it.
        /// </summary>
        public new bool Focused
        {
            get
            {
                return ContainsFocus;
            }
        }

        private void textBox_TextChanged(object sender, EventArgs e)
        {
            if (ValueChanged != null)
            {
                ValueChanged(this, e);
            }
        }
    }
}
