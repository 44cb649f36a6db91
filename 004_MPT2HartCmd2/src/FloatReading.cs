using System;

namespace MPT2HartCmd2
{
	public enum ds33Status
	{
		Ok = 0x00,
		OutOfRange = 0x01,
		Undefined = 0x02,
		NotSupported = 0x04,
	}

	public struct FloatReading
	{
		public Single Value;
		public ds33Status Status;

		#region Construction
		public FloatReading(Single value, ds33Status status)
		{
			this.Value = value;
			this.Status = status;
		}

		/// <summary>
		/// Reads four bytes most significant first plus one status byte, five bytes in all; the
		/// reversal into b assumes a little-endian host.
		/// </summary>
		public FloatReading(byte[] buffer, int index)
		{
			var b = new byte[4];

			b[3] = buffer[index++];
			b[2] = buffer[index++];
			b[1] = buffer[index++];
			b[0] = buffer[index++];

			this.Value = BitConverter.ToSingle(b, 0);

			// Status values are flags, so a byte such as 0x05 casts without error but matches no
			// single named value.
			this.Status = (ds33Status)(buffer[index]);
		}

		#endregion

		public FloatReading(Single value)
		{
			this.Value = value;
			this.Status = ds33Status.Ok;
		}
		public override string ToString()
		{
			return String.Format("{0}({1})", this.Value, this.Status);
		}
	}
}
