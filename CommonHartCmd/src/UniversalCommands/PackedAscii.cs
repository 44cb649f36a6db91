namespace CommonHartCmd.UniversalCommands
{
    using System;
    using System.Text;

    /// <summary>
    /// The string contains 8 bit ASCII characters in a packed form of 6 bit characters.
    /// The most significent two bits are filled with zeros.Hence, only 64 ASCII characters 
    /// are allowed.Attempting to transmit a prohibited character in the hart protocol will 
    /// result in an invalid character being sent at that position (the character transmitted 
    /// will be a code within the allowed range).In addition, the string is filled with 0x20 characters if
    /// required.
    /// </summary>
    public class PackedAscii : IComparable<PackedAscii>
    {
        /// <summary>
        /// A buffer of storing packed data of ASCII string.
        /// </summary>
        byte[] packed;

        /// <summary>
        /// Initializes a new instance of the <see cref="PackedAscii"/> class.
        /// </summary>
        /// <param name="ascii">ASCII string.</param>
        public PackedAscii(string ascii)
        {
            // The input is converted to upper case before packing because 6-bit text has no
            // lower-case letters. Characters outside ASCII become '?' when encoded.
            byte[] buffer = System.Text.Encoding.ASCII.GetBytes(ascii.ToUpper());
            DataToPacked(buffer);
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="PackedAscii"/> class
        /// with a packed string.
        /// </summary>
        /// <param name="packed">Packed ASCII string.</param>
        public PackedAscii(byte[] packed)
        {
            // The bytes are copied, so later changes to the caller's array do not affect this
            // instance.
            this.packed = new byte[packed.Length];
            packed.CopyTo(this.packed, 0);
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="PackedAscii"/> class
        /// with a packed string.
        /// </summary>
        /// <param name="packed">An array of bytes which contains packed ASCII string.</param>
        /// <param name="index">The start index of the packed string in the packed array.</param>
        /// <param name="length">The length of bytes in packed ASCII string.</param>
        public PackedAscii(byte[] packed, int index, int length)
        {
            this.packed = new byte[length];
            Array.Copy(packed, index, this.packed, 0, length);
        }

        #region Class methods

        /// <summary>
        /// Gets ASCII string.
        /// </summary>
        public override string ToString()
        {
            byte[] buffer;
            PackedToData(out buffer);
            return Encoding.ASCII.GetString(buffer, 0, buffer.Length);
        }

        /// <summary>
        /// Buffer whick conatins passed ASCII string.
        /// </summary>
        public byte[] Buffer
        {
            get { return this.packed; }
        }

        /// <summary>
        /// Gets the bit value of packed buffer by the char index in the ASCII string.
        /// </summary>
        bool GetPackedBit(int index)
        {
            // Every 3 packed bytes hold 4 characters, which is 24 bits. shape gives the bit
            // position and octet the byte within each group for each character bit, taken low bit
            // first. Character 0 fills bits 2 to 7 of byte 0, and character 1 is split between
            // byte 1 and the low two bits of byte 0.
            int[] shape = new int[] {2, 3, 4, 5, 6, 7,
                                     4, 5, 6, 7, 0, 1, 
                                     6, 7, 0, 1, 2, 3, 
                                     0, 1, 2, 3, 4, 5 };
            int[] octet = new int[] {0, 0, 0, 0, 0, 0,
                                     1, 1, 1, 1, 0, 0,
                                     2, 2, 1, 1, 1, 1,
                                     2, 2, 2, 2, 2, 2 };
            int j = index % 24;
            int k = shape[j];
            // For example, index 30 gives j = 6, so the bit is bit 4 of byte 1 + 3 = byte 4.
            int i = octet[j] + (index / 24) * 3;
            byte mask = this.packed[i];
            mask = (byte)((mask >> k) & 0x1);
            return (mask == 1);
        }

        /// <summary>
        /// Sets the bit value of packed buffer by the char index in the ASCII string.
        /// </summary>
        void SetPackedBit(int index, bool value)
        {
            int[] shape = new int[] {2, 3, 4, 5, 6, 7,
                                     4, 5, 6, 7, 0, 1, 
                                     6, 7, 0, 1, 2, 3, 
                                     0, 1, 2, 3, 4, 5 };
            int[] octet = new int[] {0, 0, 0, 0, 0, 0,
                                     1, 1, 1, 1, 0, 0,
                                     2, 2, 1, 1, 1, 1,
                                     2, 2, 2, 2, 2, 2 };
            int j = index % 24;
            int k = shape[j];
            int i = octet[j] + (index / 24) * 3;
            byte mask = (byte)(1 << k);
            if (value)
                packed[i] |= mask;
            else
                packed[i] &= ((byte)(mask ^ 0xFF));
        }

        /// <summary>
        /// Gets a bit value from the buffer by the bit index.
        /// </summary>
        bool GetDataBit(int index, byte[] data)
        {
            int shift;
            // Only the low 6 bits of each ASCII byte are read, so the top two bits are dropped
            // when packing.
            int i = System.Math.DivRem(index, 6, out shift);
            byte mask = (byte)((data[i] >> shift) & 0x1);
            return (mask == 1);
        }

        /// <summary>
        /// Sets a bit value into the buffer by the bit index.
        /// </summary>
        void SetDataBit(int index, bool value, byte[] data)
        {
            int shift;
            int i = System.Math.DivRem(index, 6, out shift);
            byte mask = (byte)(1 << shift);
            if (value)
                data[i] |= mask;
            else
                data[i] &= ((byte)(mask ^ 0xFF));
        }

        /// <summary>
        /// Converts bytes of ASCII string into packed data of ASCII string.
        /// </summary>
        void DataToPacked(byte[] ascii)
        {
            int length = ascii.Length * 6;
            // The buffer size is rounded up. For example, 8 characters need 48 bits, which is 6
            // bytes, and 5 characters need 30 bits, which rounds up to 4 bytes.
            int nBytes = (int)Math.Ceiling((double)length / 8);
            packed = new byte[nBytes];  // Buffer has zero-values
            for (int i = 0; i < length; i++)
            {
                bool value = GetDataBit(i, ascii);
                SetPackedBit(i, value);
            }
        }

        /// <summary>
        /// Converts data of packed ASCII string into bytes of ASCII data with leading zeros.
        /// </summary>
        void PackedToData(out byte[] ascii)
        {
            // For example, 6 packed bytes give 8 characters. A length that is not a multiple of 3
            // reads past the last full group of 24 bits and can go past the end of the buffer.
            int nBytes = packed.Length * 8 / 6;
            int length = nBytes * 6;
            ascii = new byte[nBytes];
            for (int i = 0; i < length; i++)
            {
                bool value = GetPackedBit(i);
                SetDataBit(i, value, ascii);
            }
            // Rebuilds bit 6 of each character: a 6-bit code without bit 5 maps to 0x40 and above
            // (for example 0x01 becomes 'A'), and a code with bit 5 stays in the 0x20 to 0x3F
            // range.
            for (int i = 0; i < ascii.Length; i++)
                if ((ascii[i] & 0x20) == 0)
                    ascii[i] |= 0x40;
        }

        /// <summary>
        /// Compares the packed bytes of this string with those of another packed string.
        /// </summary>
        public int CompareTo(PackedAscii other)
        {
            // Bytes are compared in order and the first difference decides. If one buffer is a
            // prefix of the other, the shorter one sorts first.
            for (int i = 0; (i < packed.Length) && (i < other.packed.Length); i++)
            {
                if (packed[i] != other.packed[i])
                    return packed[i] - other.packed[i];
            }
            return packed.Length - other.packed.Length;
        }

        #endregion
    }
}
