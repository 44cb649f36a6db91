/*
 * An exception for line errors reported by ClearCommError, whose Message lists one line per
 * recognised flag bit.
 */
using System.Text;
namespace SerialInterface {
	public class ComErrorException : SerialPortException {
		private uint errors;
		private string message;
		public ComErrorException (uint errors) : base (StringTable.n (-1682106548)) {
			this.errors = errors;
			message = BuildMessage (errors);
		}
		public uint Errors {
			get {
				return errors;
			}
		}
		public override string Message {
			get {
				return message;
			}
		}
		/// <summary>
		/// Tests six bits in a fixed order (16, 8, 2, 1, 4, 256) and ignores all other bits, so
		/// errors 6 yields the bit-2 line then the bit-4 line, and 0 yields an empty message.
		/// </summary>
		private string BuildMessage (uint errorFlags) {
			StringBuilder builder = new StringBuilder ();
			if ((errorFlags & 16) == 16) {
				builder.AppendLine (StringTable.n (-1682106532));
			}
			if ((errorFlags & 8) == 8) {
				builder.AppendLine (StringTable.n (-1682106739));
			}
			if ((errorFlags & 2) == 2) {
				builder.AppendLine (StringTable.n (-1682106632));
			}
			if ((errorFlags & 1) == 1) {
				builder.AppendLine (StringTable.n (-1682106875));
			}
			if ((errorFlags & 4) == 4) {
				builder.AppendLine (StringTable.n (-1682106912));
			}
			if ((errorFlags & 256) == 256) {
				builder.AppendLine (StringTable.n (-1682106932));
			}
			return builder.ToString ();
		}
	}
}
