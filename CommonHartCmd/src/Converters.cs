using System;

namespace CommonHartCmd
{
    /// <summary>
    /// Converts values between host byte order and the big-endian wire order, and between IEEE 754
    /// and MSP430 floats. The code assumes BitConverter is little-endian.
    /// </summary>
    public static class Converters
    {
        /// <summary>
        /// Swaps the bytes of a buffer
        /// <param name="buf">Original buffer</param>
        /// <returns>Buffer with the swaped bytes</returns>
        /// </summary>
        public static byte[] SwapBytes(byte[] buf)
        {
            // Reverses the order of the bytes, for example 01 02 03 04 becomes 04 03 02 01; the
            // input array is left unchanged.
            byte[] tmp = new byte[buf.Length];
            for (int i = 0, j = buf.Length - 1; i < buf.Length; i++, j--)
            {
                tmp[j] = buf[i];
            }
            return tmp;
        }

        /// <summary>
        /// Gets a float from a buffer starting at the specified index
        /// </summary>
        /// <param name="buffer">Buffer where to get the float</param>
        /// <param name="index">Index where to start geting the float</param>
        /// <returns>A float representing the value contained at the buffer</returns>
        public static float GetFloat(byte[] buffer, int index)
        {
            // Reads 4 big-endian bytes; the caller must make sure index+3 lies inside the buffer.
            byte[] temp = new byte[4];
            temp[3] = buffer[index++];
            temp[2] = buffer[index++];
            temp[1] = buffer[index++];
            temp[0] = buffer[index++];
            return BitConverter.ToSingle(temp, 0);
        }

        /// <summary>
        /// Sets a float in a buffer starting at the specified index.
        /// </summary>
        /// <param name="value">Value to be copied.</param>
        /// <param name="buffer">Buffer where to store the value.</param>
        /// <param name="index">Index where to start copying the value.</param>
        public static void SetFloat(float value, byte[] buffer, int index)
        {
            byte[] buf = BitConverter.GetBytes(value);
            buffer[index++] = buf[3];
            buffer[index++] = buf[2];
            buffer[index++] = buf[1];
            buffer[index] = buf[0];
        }

        /// <summary>
        /// Gets an UInt16 from a buffer starting at the specified index
        /// </summary>
        /// <param name="buffer">Buffer where to get the value</param>
        /// <param name="index">Index where to start geting the value</param>
        /// <returns>An UInt16 representing the value contained at the buffer</returns>
        public static ushort GetUInt16(byte[] buffer, int index)
        {
            // Reads a big-endian unsigned 16-bit value, for example 01 02 gives 258.
            byte[] temp = new byte[2];
            temp[1] = buffer[index++];
            temp[0] = buffer[index++];
            return BitConverter.ToUInt16(temp, 0);
        }

        /// <summary>
        /// Swaps the bytes inside each 16-bit word, so 0 1 2 3 becomes 1 0 3 2; an input shorter
        /// than 4 bytes gives four zero bytes.
        /// </summary>
        private static byte[] Word2TwoByte(byte[] _int)
        {
            byte[] _new = new byte[4];
            if (_int.Length >= 4)
            {
                _new[0] = _int[1];
                _new[1] = _int[0];
                _new[2] = _int[3];
                _new[3] = _int[2];
            }
            return _new;
        }

        /// <summary>
        /// Converts an IEEE 754 floating point to an MSP430 floating point,
        /// bytes will be ordered as the MSP430 needs them.
        /// </summary>
        /// <param name="value">Value to be converted.</param>
        /// <returns>An array of bytes representing the MSP430 floating point.</returns>
        public static byte[] IEE754_2_MSP430(float value)
        {
            // After the swap, tbuf[0] holds the sign and the top exponent bits, and tbuf[1] holds
            // the lowest exponent bit and the top mantissa bits.
            byte[] temp = BitConverter.GetBytes(value); // bytes le msb -> lsb
            temp = SwapBytes(temp); // bytes be lsb -> msb

            // create a buffer of 4 bytes and copy the array
            byte[] tbuf = new byte[4];
            temp.CopyTo(tbuf, 0);

            // check for bits
            Boolean top4bit = ((tbuf[1] & 0x80) == 0x80) ? true : false;
            Boolean sixthbit = ((tbuf[0] & 0x80) == 0x80) ? true : false;

            // Moves the exponent into a whole byte and places the sign in the top bit of byte 1.
            // The order matters: both bits are read before any byte is changed.
            tbuf[0] = (byte)(tbuf[0] << 1); // first we do a shift left by one bit
            if (top4bit)
                tbuf[0] |= 0x01; // we copy the last bit of the 4th byte into the first bit of the 3rd byte
            else
                tbuf[0] &= 0xFE; // we clear the bit copying a zero into the first bit of the 3rd byte
            if (sixthbit)
                tbuf[1] |= 0x80;  // we copy the sixth bit of the fisrt byte into the last bit of the fourth byte
            else
                tbuf[1] &= 0x7F;  // we clear the bit copying a zero into the last bit of the fourth byte

            // A zero byte is left as zero so that 0.0 stays zero; any other byte gets the exponent
            // bias adjusted by one.
            if (tbuf[0] != 0)
                tbuf[0]++; // Finally we need to increment the exponent by one

            // The result is returned in word-swapped order for the target.
            return Word2TwoByte(tbuf);
        }

        /// <summary>
        /// Converts an IEEE 754 floating point to an MSP430 floating point
        /// and stores it in the provided buffer at the specified index.
        /// </summary>
        /// <param name="value">Value to be converted and stored.</param>
        /// <param name="buffer">Buffer where to store the value.</param>
        /// <param name="index">Index where to start storing the value.</param>
        public static void IEE754_2_MSP430(float value, byte[] buffer, int index)
        {
            byte[] msp430 = IEE754_2_MSP430(value);
            msp430.CopyTo(buffer, index);
        }

        /// <summary>
        /// Converts an MSP430 floating point into an IEE754 floating point.
        /// </summary>
        /// <param name="msp430">Buffer where the MPS430 floating point is stored.</param>
        /// <param name="index">Index in the buffer where the MPS430 floating point is.</param>
        /// <returns>A float stored as an IEE754 floating point.</returns>
        public static float MSP430_2_IEE754(byte[] msp430, int index)
        {
            // Assumes word-swapped (little-endian) input by default.
            return MSP430_2_IEE754(msp430, index, true);
        }

        /// <summary>
        /// Converts an MSP430 floating point into an IEE754 floating point.
        /// </summary>
        /// <param name="msp430">Buffer where the MPS430 floating point is stored.</param>
        /// <param name="index">Index in the buffer where the MPS430 floating point is.</param>
        /// <param name="little_endian">Little endian order was used for the MSP430 floating point.</param>
        /// <returns>A float stored as an IEE754 floating point.</returns>
        public static float MSP430_2_IEE754(byte[] msp430, int index, bool little_endian)
        {
            // create a buffer of 4 bytes and copy the array
            byte[] tbuf = new byte[4];
            // Needs 4 bytes at index, or Array.Copy throws.
            Array.Copy(msp430, index, tbuf, 0, 4);

            if (little_endian)
                tbuf = Word2TwoByte(tbuf);

            // Undoes the +1 applied during encoding, before the bits are moved back. This is the
            // reverse order of IEE754_2_MSP430.
            if (tbuf[0] != 0)
                tbuf[0]--; // Finally we need to decrement the exponent by one

            // check for bits
            bool top4bit = ((tbuf[1] & 0x80) == 0x80) ? true : false;
            bool firstbit = ((tbuf[0] & 0x01) == 0x01) ? true : false;

            // Restores the IEEE layout: the lowest exponent bit goes back into byte 1 and the sign
            // goes back into the top bit of byte 0.
            tbuf[0] = (byte)(tbuf[0] >> 1); // first we do a shift rigth by one bit
            if (firstbit)
                tbuf[1] |= 0x80; // we copy the fisrt bit of the third byte into the last bit of the second byte
            else
                tbuf[1] &= 0x7F; // we clear the bit copying a zero into the last bit of the fourth byte
            if (top4bit)
                tbuf[0] |= 0x80; // we copy the last bit of the 4th byte into the first bit of the 3rd byte
            else
                tbuf[0] &= 0x7F; // we clear the bit copying zero into the first bit of the 3rd byte

            tbuf = SwapBytes(tbuf);
            return BitConverter.ToSingle(tbuf, 0);
        }
    }
}
