using System;

namespace MPT3Configurator
{
    /// <summary>
    /// The port name and flow-control choice the presenter's OpenPort opens with.
    /// </summary>
    public class OpenPortEventArgs : EventArgs
    {
        private string portName;
        private bool softwareFlowControl;

        /// <summary>
        /// Both values are fixed at construction and exposed read-only, so every handler of the
        /// event sees the same port and flow-control choice.
        /// </summary>
        public OpenPortEventArgs(string portName, bool softwareFlowControl)
        {
            this.portName = portName;
            this.softwareFlowControl = softwareFlowControl;
        }

        public string PortName
        {
            get
            {
                return portName;
            }
        }

        public bool SoftwareFlowControl
        {
            get
            {
                return softwareFlowControl;
            }
        }
    }
}
