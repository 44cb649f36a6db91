/*
 * A menu item whose DoClick lets code raise the Click event just as a user click would.
 */
using System;
using System.Windows.Forms;

namespace MPT3Configurator
{
    class MyToolStripMenuItem : ToolStripMenuItem
    {
        public MyToolStripMenuItem()
        {
        }

        public MyToolStripMenuItem(string text)
            : base(text)
        {
        }

        public void DoClick()
        {
            this.OnClick(new EventArgs());
        }
    }
}
