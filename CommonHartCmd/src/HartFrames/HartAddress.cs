using System;
using System.Collections.Generic;
using System.Text;

namespace CommonHartCmd.HartFrames
{
    /// <summary>
    /// Class to control access to a HART Address
    /// </summary>
    public class HartAddress
    {
        private byte[] buffer;

        /// <summary>
        /// Class constructor for use with short frames
        /// </summary>
        /// <param name="address">Polling address</param>
        public HartAddress(byte address)
        {
            // A polling address must be from 0 to 15; the top bit marks the byte as a short
            // address.
            if (address > 15)
                throw new ArgumentException("Invalid polling address");

            this.buffer = new byte[1];
            this.buffer[0] = (byte)(0x80 + address);
        }

        /// <summary>
        /// Class constructpr for use with long frames
        /// </summary>
        /// <param name="address">Address previously obtained with command 0</param>
        public HartAddress(byte[] address)
        {
            this.buffer = new byte[5];
            // The input must have at most 5 bytes, or CopyTo throws; a shorter array leaves the
            // remaining bytes as zero.
            address.CopyTo(this.buffer, 0);
        }

        /// <summary>
        /// Class constructor for use with long frames with master, burst and
        /// manufacturer information
        /// <param name="master">False=Primary Master, True=Secondary Master</param>
        /// <param name="burst">False=No burst, True=Supporting Burst Transmission</param>
        /// <param name="manufacturer">Manufacturer code</param>
        /// <param name="deviceType">Device type code</param>
        /// <param name="deviceIdent">Device identificator code</param>
        /// </summary>
        public HartAddress(bool master, bool burst, byte manufacturer,
            byte deviceType, int deviceIdent)
        {
            // The manufacturer code must fit in 6 bits, because bits 7 and 6 carry the master and
            // burst flags.
            if (manufacturer > 63)
                throw new ArgumentException("Invalid manufacturer code");

            this.buffer = new byte[5];
            this.buffer[0] = (byte)((master ? 0x80 : 0x00) + (burst ? 0x40 : 0x00) + manufacturer);
            this.buffer[1] = deviceType;
            // Only the low 3 bytes of the identifier are used, stored most significant first, so
            // the top byte is dropped.
            byte[] ident = BitConverter.GetBytes(deviceIdent);
            this.buffer[2] = ident[2];
            this.buffer[3] = ident[1];
            this.buffer[4] = ident[0];
        }

        /// <summary>
        /// Gets the address of the buffer
        /// </summary>
        public byte[] Buffer
        {
            get { return this.buffer; }
            set
            {
                // The setter accepts only a 1-byte short address or a 5-byte long address.
                if (value.Length != 1 && value.Length != 5)
                    throw new ArgumentException("Invalid address length");

                this.buffer = value;
            }
        }
    }
}
