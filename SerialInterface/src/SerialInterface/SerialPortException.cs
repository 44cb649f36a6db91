/*
 * An exception carrying either a Win32 error code, whose text comes from SerialPort.Error2Text, or
 * a caller's message, in which case ErrorValue is uint.MaxValue.
 */
using System;
namespace SerialInterface {
	public class SerialPortException : System.ApplicationException {
		private uint errorValue;
		private string message;
		public SerialPortException (uint error) {
			errorValue = error;
			message = SerialPort.Error2Text (errorValue);
		}
		public SerialPortException (string message) {
			errorValue = uint.MaxValue;
			this.message = message;
		}
		public uint ErrorValue {
			get {
				return errorValue;
			}
		}
		public override string Message {
			get {
				return message;
			}
		}
	}
}
