using System;

namespace MPT2HartCmd2
{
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

			// A status byte such as 0x05 casts without error but matches no named value.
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
