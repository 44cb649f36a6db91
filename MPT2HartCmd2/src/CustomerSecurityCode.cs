using System;

namespace MPT2HartCmd2
{
	public class CustomerSecurityCode
	{
		private byte[] _code = new byte[4];

		/// <summary>
		/// The text is read as hex, so "0000ABCD" and "ABCD" give the same code; text that does not
		/// fit in 32 bits throws.
		/// </summary>
		public CustomerSecurityCode(string text)
		{
			var value = UInt32.Parse(text, System.Globalization.NumberStyles.HexNumber);
			// GetBytes follows machine byte order; copying indexes 3 down to 0 stores the code
			// most significant byte first on a little-endian host, e.g. "12345678" becomes
			// 12-34-56-78.
			var buffer = BitConverter.GetBytes(value);
			this._code[0] = buffer[3];
			this._code[1] = buffer[2];
			this._code[2] = buffer[1];
			this._code[3] = buffer[0];
		}

		public CustomerSecurityCode(byte[] buffer, int index)
		{
			// At least four bytes must remain from index; a negative index passes this check and
			// fails in Array.Copy instead.
			if (buffer.Length - index < 4)
				throw new ArgumentException("bad buffer");
			Array.Copy(buffer, index, this._code, 0, 4);
		}

		public override string ToString()
		{
			return BitConverter.ToString(this._code);
		}

		/// <summary>
		/// The internal array itself is returned, so callers can change the code through it.
		/// </summary>
		public byte[] Code { get { return this._code; } }
	}
}
