/*
 * Models HART frames as preambles, start character, address, command, byte count, optional status
 * bytes, data and a one-byte XOR checksum. HartFrame holds the fields and serialises them through
 * Buffer and Length; subclasses only fix the start character, address size and whether status
 * bytes exist. Requests are built by setting Address, Command and Data and reading Buffer; replies
 * come from TryParse, which skips preambles and checks start character, byte count, length and
 * checksum.
 */
using System;
using System.Collections.Generic;

namespace CommonHartCmd.HartFrames
{
    public abstract class HartFrame
    {
        /// <summary>
        /// Left null here; every subclass constructor allocates it, 5 bytes for long frames and 1
        /// for short ones, and Buffer and Length rely on that.
        /// </summary>
        protected byte[] address;
        private byte command;
        protected byte[] data;
        /// <summary>
        /// Null in request frames and a 2-byte array in reply frames; ByteCount and Buffer include
        /// status bytes only when it is non-null.
        /// </summary>
        protected byte[] status;
        /// <summary>
        /// Number of 0xFF bytes written ahead of the start character when no count is given to the
        /// constructor.
        /// </summary>
        private int preambles = 5;
        /// <summary>
        /// Subclasses overwrite this: 0x82 for long requests, 0x86 for long replies, 0x02 for short
        /// requests and 0x06 for short replies.
        /// </summary>
        protected byte startChar = 0x02;

        public HartFrame() { }

        public HartFrame(int preambles)
        {
            this.preambles = preambles;
        }

        public int Preambles
        {
            get
            {
                return this.preambles;
            }
            set
            {
                this.preambles = value;
            }
        }

        public byte StartChar
        {
            get
            {
                return this.startChar;
            }
        }

        public byte Command
        {
            get { return this.command; }
            set { this.command = value; }
        }

        /// <summary>
        /// Counts status plus data bytes: a reply with 2 status bytes and 4 data bytes gives 6, and
        /// a request with no data gives 0.
        /// </summary>
        public byte ByteCount
        {
            get
            {
                if (this.status != null && this.data != null)
                    return (byte)(this.data.Length + 2);
                else if (this.data != null)
                    return (byte)this.data.Length;
                else if (this.status != null)
                    return 2;
                else
                    return 0;
            }
        }

        public byte[] Status
        {
            get { return this.status; }
            set { this.status = value; }
        }

        public byte[] Data
        {
            // Returns an empty array instead of null so callers can read Length and copy without
            // checking, although the stored field itself can still be null.
            get
            {
                if (this.data != null)
                    return this.data;
                else
                    return new byte[0];
            }
            set
            {
                // The 25-byte limit matches the largest byte count of 27 that
                // LongReplyFrame.TryParse accepts once the 2 status bytes are taken off.
                if (value.Length > 25)
                    throw new ArgumentException("Data Length is too large");

                this.data = value;
            }
        }

        public byte[] Buffer
        {
            get
            {
                // Each read builds a new array sized by Length, so later changes to the frame do
                // not show in a buffer already taken.
                byte[] buffer = new byte[this.Length];
                int cnt = 0;

                while (cnt < this.Preambles)
                    buffer[cnt++] = 0xFF;

                buffer[cnt++] = this.StartChar;
                this.address.CopyTo(buffer, cnt);
                cnt += this.address.Length;
                buffer[cnt++] = this.Command;
                buffer[cnt++] = this.ByteCount;
                if (this.status != null)
                {
                    buffer[cnt++] = this.status[0];
                    buffer[cnt++] = this.status[1];
                }
                if (this.Data != null)
                {
                    this.Data.CopyTo(buffer, cnt);
                    cnt += this.Data.Length;
                }
                // The checksum XORs from the start character, just past the preambles, up to but
                // not including the last byte, which receives the result.
                buffer[cnt] = HartFrame.CalcCrc(buffer, this.preambles,
                    this.Length - 1);
                return buffer;
            }
        }

        /// <summary>
        /// For a LongFrame with 5 preambles and 4 data bytes this gives 5 + 1 + 5 + 1 + 1 + 4 + 1 =
        /// 18 bytes.
        /// </summary>
        public int Length
        {
            get
            {
                // The status bytes are counted inside ByteCount.
                return this.Preambles + 1 + this.address.Length + 1 + 1 +
                    this.ByteCount + 1;
            }
        }

        /// <summary>
        /// The loop runs up to the position given by end, so that argument is an end index, not
        /// a count.
        /// </summary>
        public static byte CalcCrc(byte[] buffer, int index, int end)
        {
            byte crc = 0;

            for (int cnt = index; cnt < end; cnt++)
                crc ^= buffer[cnt];

            return crc;
        }
    }


    /// <summary>
    /// Request frame with a 5-byte address; HartCommonCmdsDevice fills Address, Command and Data
    /// and sends Buffer.
    /// </summary>
    public class LongFrame : HartFrame
    {
        public LongFrame()
        {
            this.startChar = 0x82;
            this.address = new byte[5];
        }

        public LongFrame(int preambles) : base(preambles)
        {
            this.startChar = 0x82;
            this.address = new byte[5];
        }

        /// <summary>
        /// Replaces the array reference rather than copying it, and rejects any length other than
        /// 5.
        /// </summary>
        public byte[] Address
        {
            get { return this.address; }
            set
            {
                if (value.Length != 5)
                    throw new ArgumentException("Invalid buffer length");

                this.address = value;
            }
        }
    }

    /// <summary>
    /// Reply frame with a 5-byte address and 2 status bytes, normally obtained through TryParse
    /// rather than built by hand.
    /// </summary>
    public class LongReplyFrame : HartFrame
    {
        public LongReplyFrame()
        {
            this.startChar = 0x86;
            this.address = new byte[5];
            this.status = new byte[2];
        }

        public LongReplyFrame(int preambles) : base(preambles)
        {
            this.startChar = 0x86;
            this.address = new byte[5];
            this.status = new byte[2];
        }

        public byte[] Address
        {
            get { return this.address; }
            set
            {
                if (value.Length != 5)
                    throw new ArgumentException("Invalid buffer length");

                this.address = value;
            }
        }

        public static bool TryParse(byte[] buffer, out LongReplyFrame frame)
        {
            int index = 0;
            frame = null;

            // Counts leading 0xFF preamble bytes; the 22nd consecutive one makes the parse fail,
            // so at most 21 preambles are accepted.
            foreach (byte b in buffer)
            {
                if (b != 0xFF)
                    break;
                index++;
                if (index > 21)
                    return false;
            }

            // Fixed fields length = 11
            if (index + 11 >= buffer.Length) // needs at least 1 byte in data
                return false;

            int contIndex = index;

            // initial start char
            if (buffer[contIndex++] != 0x86)
                return false;

            byte[] address = new byte[5];
            address[0] = buffer[contIndex++];
            address[1] = buffer[contIndex++];
            address[2] = buffer[contIndex++];
            address[3] = buffer[contIndex++];
            address[4] = buffer[contIndex++];

            byte command = buffer[contIndex++];

            int bytecount = buffer[contIndex++];
            // A byte count under 2 cannot hold the status bytes, and one above 27 would leave more
            // than the 25 data bytes that Data allows.
            if (bytecount < 2) // needs at least 2 bytes for status
                return false;
            if (bytecount > 27)
                return false;

            // For example, 5 preambles and a byte count of 6 give 5+9+6=20 bytes, and the
            // checksum sits at index 19.
            int msgLength = index + 9 + bytecount;
            if (buffer.Length < msgLength)
                return false;

            // The checksum covers the start character through the last data byte, matching how
            // Buffer computes it for outgoing frames.
            byte crc = HartFrame.CalcCrc(buffer, index, msgLength - 1);
            if (crc != buffer[msgLength - 1])
                return false;

            // The frame's Preambles is set to the counted number, so reading its Buffer reproduces
            // the received preamble length.
            frame = new LongReplyFrame(index);
            frame.Address = address;
            frame.Command = command;
            // Offsets from the start character: address at 1 to 5, command at 6, byte count at 7,
            // status at 8 and 9, data from 10.
            frame.Status[0] = buffer[index + 8];
            frame.Status[1] = buffer[index + 9];
            frame.Data = new byte[bytecount - 2];
            Array.Copy(buffer, index + 10, frame.Data, 0, bytecount - 2);

            return true;
        }

        /// <summary>
        /// Throwing counterpart of TryParse: returns the frame typed as HartFrame or throws
        /// ArgumentException for any rejected buffer.
        /// </summary>
        public static HartFrame Parse(byte[] buffer)
        {
            LongReplyFrame frame;
            if (LongReplyFrame.TryParse(buffer, out frame))
                return frame;

            throw new ArgumentException("Invalid frame");
        }
    }

    public class ShortFrame : HartFrame
    {
        public ShortFrame()
        {
            this.startChar = 0x02;
            this.address = new byte[1];
        }

        public ShortFrame(int preambles) : base(preambles)
        {
            this.startChar = 0x02;
            this.address = new byte[1];
        }

        public byte Address
        {
            get { return this.address[0]; }
            set { this.address[0] = value; }
        }
    }

    /// <summary>
    /// Reply frame with a one-byte address and 2 status bytes, parsed by the same steps as
    /// LongReplyFrame with shorter fixed fields.
    /// </summary>
    public class ShortReplyFrame : HartFrame
    {
        public ShortReplyFrame()
        {
            this.startChar = 0x06;
            this.address = new byte[1];
            this.status = new byte[2];
        }

        public ShortReplyFrame(int preambles) : base(preambles)
        {
            this.startChar = 0x06;
            this.address = new byte[1];
            this.status = new byte[2];
        }

        public byte Address
        {
            get { return this.address[0]; }
            set { this.address[0] = value; }
        }

        public static bool TryParse(byte[] buffer, out ShortReplyFrame frame)
        {
            int index = 0;
            frame = null;
            foreach (byte b in buffer)
            {
                if (b != 0xFF)
                    break;
                index++;
                if (index > 21)
                    return false;
            }

            // Fixed fields length = 7
            if (index + 7 >= buffer.Length) // needs at least 1 byte in data
                return false;

            int contIndex = index;

            // initial start char
            if (buffer[contIndex++] != 0x06)
                return false;

            byte address = buffer[contIndex++];

            byte command = buffer[contIndex++];

            // Here bytecount already excludes the 2 status bytes, so it is the data length; a
            // received count of 6 gives 4.
            int bytecount = buffer[contIndex++] - 2;
            if (bytecount < 0) // needs at least 2 bytes for status
                return false;
            if (bytecount > 25)
                return false;

            // As in the long reply frame, msgLength includes the checksum byte.
            int msgLength = index + 5 + 2 + bytecount;
            // For example, 5 preambles and 4 data bytes give 5 + 7 + 4 = 16 bytes, with the
            // checksum at index 15.
            if (buffer.Length < msgLength)
                return false;

            byte crc = HartFrame.CalcCrc(buffer, index, msgLength - 1);
            if (crc != buffer[msgLength - 1])
                return false;

            frame = new ShortReplyFrame(index);
            frame.Address = address;
            frame.Command = command;
            // Offsets from the start character: address at 1, command at 2, byte count at 3,
            // status at 4 and 5, data from 6.
            frame.Status[0] = buffer[index + 4];
            frame.Status[1] = buffer[index + 5];
            frame.Data = new byte[bytecount];
            Array.Copy(buffer, index + 6, frame.Data, 0, bytecount);

            return true;
        }

        public static HartFrame Parse(byte[] buffer)
        {
            ShortReplyFrame frame;
            if (ShortReplyFrame.TryParse(buffer, out frame))
                return frame;

            throw new ArgumentException("Invalid frame");
        }
    }

}
