/*
 * Drives a Windows serial port through kernel32 calls for request/reply exchanges at 1200 baud, 8
 * data bits and odd parity. Open creates the handle, sizes the queues, applies the device control
 * block and timeouts, and sets the modem lines; Close releases the handle, and most other members
 * throw unless the port is open. SendFrame is the main path: it raises RTS, spins on the shared
 * Timer while the bytes leave, drops RTS, then reads the reply, optionally gated on the modem
 * status lines. Open, Close and both SendFrame overloads hold lock(this), and the port-name and
 * flow-control setters reopen the port so the change takes effect.
 */
using System;
using System.Text;
using System.Runtime.InteropServices;
using System.Threading;
namespace SerialInterface {
	public partial class SerialPort {
		/// <summary>
		/// IntPtr.Zero means no port; Open and Close test ToInt32() against zero, so the -1 that
		/// CreateFile returns on failure also counts as no handle.
		/// </summary>
		private IntPtr handle = IntPtr.Zero;
		private string portName = StringTable.n (-1682106457);
		/// <summary>
		/// Filled by GetCommState in Open and then partly overwritten with this class's settings
		/// before SetCommState applies it.
		/// </summary>
		private DeviceControlBlock dcb;
		private bool isOpen;
		/// <summary>
		/// Cached RTS and DTR states as last set through the properties; they are never read back
		/// from the device.
		/// </summary>
		private bool rtsEnabled;
		private bool dtrEnabled;
		/// <summary>
		/// When true, Open writes the first flag mask and leaves RTS low, and the SendFrame
		/// overloads raise RTS only while a frame is being sent.
		/// </summary>
		private bool softwareFlowControl = true;
		private bool useCarrierDetect;
		/// <summary>
		/// Shared by both SendFrame overloads to time the RTS window; their lock(this) keeps two
		/// sends from restarting it at the same time.
		/// </summary>
		private Timer timer = new Timer ();
		[DllImport ("kernel32", EntryPoint = "CreateFile")]
		private static extern IntPtr CreateFile (string fileName, uint desiredAccess, uint shareMode, IntPtr securityAttributes, uint creationDisposition, uint flagsAndAttributes, IntPtr templateFile);
		[DllImport ("kernel32", EntryPoint = "ReadFile")]
		internal static extern unsafe bool ReadFile (IntPtr file, byte* buffer, int bytesToRead, out int bytesRead, IntPtr overlapped);
		[DllImport ("kernel32", EntryPoint = "WriteFile")]
		internal static extern unsafe bool WriteFile (IntPtr file, byte* buffer, int bytesToWrite, out int bytesWritten, IntPtr overlapped);
		[DllImport ("kernel32", EntryPoint = "EscapeCommFunction")]
		private static extern bool EscapeCommFunction (IntPtr file, uint function);
		[DllImport ("kernel32.dll", EntryPoint = "GetCommState")]
		private static extern bool GetCommState (IntPtr file, ref DeviceControlBlock dcb);
		[DllImport ("kernel32.dll", EntryPoint = "SetCommState")]
		private static extern bool SetCommState (IntPtr file, [In] ref DeviceControlBlock dcb);
		[DllImport ("kernel32.dll", EntryPoint = "GetCommTimeouts")]
		private static extern bool GetCommTimeouts (IntPtr file, ref CommTimeouts timeouts);
		[DllImport ("kernel32.dll", EntryPoint = "SetCommTimeouts")]
		private static extern bool SetCommTimeouts (IntPtr file, [In] ref CommTimeouts timeouts);
		[DllImport ("kernel32.dll", EntryPoint = "PurgeComm")]
		internal static extern bool PurgeComm (IntPtr file, int flags);
		[DllImport ("kernel32.dll", EntryPoint = "SetCommMask")]
		internal static extern bool SetCommMask (IntPtr file, int mask);
		[DllImport ("kernel32.dll", EntryPoint = "WaitCommEvent")]
		private static extern bool WaitCommEvent (IntPtr file, out EventMasks mask, IntPtr overlapped);
		[DllImport ("kernel32.dll", EntryPoint = "CloseHandle")]
		private static extern bool CloseHandle (IntPtr handle);
		[DllImport ("kernel32.dll", EntryPoint = "GetCommModemStatus")]
		private static extern bool GetCommModemStatus (IntPtr file, out uint modemStatus);
		[DllImport ("kernel32.dll", EntryPoint = "GetLastError")]
		private static extern uint GetLastError ();
		[DllImport ("kernel32.dll", EntryPoint = "FormatMessage")]
		private static extern int FormatMessage (int flags, IntPtr source, int messageId, int languageId, StringBuilder buffer, int size, IntPtr[] arguments);
		[DllImport ("kernel32.dll", EntryPoint = "TransmitCommChar")]
		internal static extern bool TransmitCommChar (IntPtr file, byte character);
		[DllImport ("kernel32.dll", EntryPoint = "SetupComm")]
		internal static extern bool SetupComm (IntPtr file, int inQueue, int outQueue);
		[DllImport ("kernel32.dll", EntryPoint = "ClearCommError")]
		private static extern bool ClearCommError (IntPtr file, out uint errors, ref CommStatus status);
		public SerialPort () {
		}
		/// <summary>
		/// Opens immediately, so a port that cannot be opened makes the constructor throw.
		/// </summary>
		public SerialPort (string port) {
			portName = port;
			Open ();
		}
		public string PortName {
			get {
				return portName;
			}
			// Renaming an open port closes and reopens it under the new name, reapplying every
			// setting; on a closed port the name is only stored for the next Open.
			set {
				portName = value;
				if (isOpen) {
					Close ();
					Open ();
				}
			}
		}
		public bool SoftwareFlowControl {
			get {
				return softwareFlowControl;
			}
			set {
				// Reopening applies the other flag mask in Open; the nested lock in Open and Close
				// is allowed because Monitor locks are reentrant.
				lock (this) {
					softwareFlowControl = value;
					if (isOpen) {
						Close ();
						Open ();
					}
				}
			}
		}
		public bool UseCarrierDetect {
			get {
				return useCarrierDetect;
			}
			set {
				useCarrierDetect = value;
			}
		}
		public bool Active {
			get {
				return isOpen;
			}
			set {
				// Setting the current state again is ignored, whereas calling Open or Close in
				// that state would throw.
				if (value != isOpen) {
					if (value) {
						Open ();
					} else {
						Close ();
					}
				}
			}
		}
		public IntPtr Handle {
			get {
				return handle;
			}
		}
		~SerialPort () {
			// Close is skipped when the port is already closed, because Close throws in that
			// state.
			if (isOpen) {
				Close ();
			}
		}
		public void Open () {
			// Proceeds only when the port is closed, so a second Open without Close throws instead
			// of doing nothing.
			if (handle.ToInt32 () <= 0 || !isOpen) {
				lock (this) {
					// 3221225472U is GENERIC_READ | GENERIC_WRITE, share mode 0 asks for exclusive
					// access, 3 is OPEN_EXISTING, and flags 0 give synchronous I/O, which is why
					// ReadFile and WriteFile pass no overlapped structure.
					handle = CreateFile (StringTable.n (-1682106452) + portName, 3221225472U, 0, IntPtr.Zero, 3, 0, IntPtr.Zero);
					if (handle.ToInt32 () <= 0) {
						throw new SerialPortException (GetLastError ());
					}
					// Set before configuring, because SetTimeouts and the DTREnable/RTSEnable
					// setters below throw unless isOpen is already true.
					isOpen = true;
					// Requests 128-byte input and output queues.
					if (!SetupComm (handle, 128, 128)) {
						throw new SerialPortException (GetLastError ());
					}
					if (!GetCommState (handle, ref dcb)) {
						throw new SerialPortException (GetLastError ());
					}
					dcb.BaudRate = 1200;
					dcb.ByteSize = 8;
					// One stop bit (0) and odd parity (1), the framing HART uses.
					dcb.StopBits = 0;
					dcb.Parity = 1;
					if (softwareFlowControl) {
						// The two masks differ only in bit 13 (28691 - 20499 = 8192), which lies
						// in the DCB's RTS-control field.
						dcb.Flags = (DcbFlags)20499;
					} else {
						dcb.Flags = (DcbFlags)28691;
					}
					if (!SetCommState (handle, ref dcb)) {
						throw new SerialPortException (GetLastError ());
					}
					SetTimeouts ();
					// DTR stays raised for the whole session; under software flow control RTS
					// starts low and only SendFrame raises it.
					DTREnable = true;
					if (softwareFlowControl) {
						RTSEnable = false;
					}
				}
			} else {
				throw new System.ApplicationException (StringTable.n (-1682106439));
			}
		}
		public void Close () {
			// Throws when the port is not open rather than ignoring a second Close.
			if (handle.ToInt32 () > 0 && isOpen) {
				lock (this) {
					if (!CloseHandle (handle)) {
						throw new SerialPortException (GetLastError ());
					}
					handle = IntPtr.Zero;
					isOpen = false;
				}
			} else {
				throw new System.ApplicationException (StringTable.n (-1682106469));
			}
		}
		public bool SendFrame (byte[] frame, int length, byte[] reply, out int received) {
			// Uses a 500 ms limit for the line-idle wait.
			return SendFrame (frame, length, reply, out received, 500);
		}
		public bool SendFrame (byte[] frame, int length, byte[] reply, out int received, int waitTimeOut) {
			if (length > frame.Length) {
				throw new System.ArgumentException (StringTable.n (-1682106424));
			}
			if (isOpen) {
				lock (this) {
					try {
						uint errors;
						CommStatus status = default (CommStatus);
						// Resets any error flags left over from an earlier exchange; the returned
						// flags and status are discarded.
						ClearCommError (handle, out errors, ref status);
						if (UseCarrierDetect && !WaitForCarrier (500)) {
							throw new SerialPortException (StringTable.n (-1682106569));
						}
						// Drops stale input so the reply read below holds only bytes received
						// after this frame is sent.
						this.PurgeComm (PurgeFlags.RxClear);
						Thread.Sleep (0);
						if (softwareFlowControl) {
							RTSEnable = true;
							// The timer starts when RTS rises, and the next wait lets half a
							// character time (about 4.6 ms) pass before the first byte is written.
							timer.Start ();
							timer.Wait (CharactersToMilliseconds (0.5));
						}
						int written = Write (frame, 0, length);
						if (softwareFlowControl) {
							// Measured from the same Start, so for a 10-byte frame this waits
							// until (10 + 1.5) * 9.17 = 105.455 ms after RTS rose, roughly one
							// character time after the last byte should have left.
							timer.Wait (CharactersToMilliseconds (length + 1.5));
							RTSEnable = false;
							Thread.Sleep (10);
						}
						// A short write skips the read and reports failure with received set to 0.
						if (written != length) {
							received = 0;
							return false;
						} else {
							bool ready = true;
							if (UseCarrierDetect) {
								// Waits up to waitTimeOut for both carrier and CTS to clear before
								// reading; without carrier detection the read starts at once and
								// relies on the comm timeouts.
								ready = WaitForLinesIdle (waitTimeOut);
							}
							if (ready) {
								// Read returns when the buffer is full or the timeouts set in
								// SetTimeouts expire, so an empty reply gives received 0 and
								// false.
								received = Read (reply, 0, reply.Length);
								return received > 0;
							} else {
								received = 0;
								return false;
							}
						}
					}
					finally {
						// Runs on every exit, including exceptions from Write or Read, so RTS is
						// never left raised.
						if (softwareFlowControl) {
							RTSEnable = false;
						}
					}
				}
			}
			// Reached only when the port is closed.
			throw new System.ApplicationException (StringTable.n (-1682106469));
		}
		/// <summary>
		/// A send-only variant that waits for no reply and skips the error clearing and carrier
		/// checks.
		/// </summary>
		public bool SendFrame (byte[] frame, int length) {
			if (length > frame.Length) {
				throw new System.ArgumentException (StringTable.n (-1682106424));
			}
			if (isOpen) {
				lock (this) {
					this.PurgeComm (PurgeFlags.RxClear);
					try {
						if (softwareFlowControl) {
							RTSEnable = true;
							timer.Start ();
							timer.Wait (CharactersToMilliseconds (0.5));
						}
						int written = Write (frame, 0, length);
						if (softwareFlowControl) {
							timer.Wait (CharactersToMilliseconds (length + 1.5));
							RTSEnable = false;
						}
						// True only when WriteFile accepted every requested byte.
						return written == length;
					}
					finally {
						if (softwareFlowControl) {
							RTSEnable = false;
						}
					}
				}
			}
			throw new System.ApplicationException (StringTable.n (-1682106469));
		}
		/// <summary>
		/// Pointer arithmetic is not bounds-checked, so callers must keep index + count within the
		/// buffer.
		/// </summary>
		public unsafe int Write (byte[] buffer, int index, int count) {
			if (isOpen) {
				int written = 0;
				fixed (byte* pointer = buffer) {
					if (!WriteFile (handle, pointer + index, count, out written, IntPtr.Zero)) {
						throw new SerialPortException (GetLastError ());
					}
				}
				return written;
			}
			throw new System.ApplicationException (StringTable.n (-1682106469));
		}
		/// <summary>
		/// Returns 0 when the read timeouts expire with nothing received; the same bounds rule as
		/// Write applies.
		/// </summary>
		public unsafe int Read (byte[] buffer, int index, int count) {
			if (isOpen) {
				int read = 0;
				fixed (byte* pointer = buffer) {
					if (!ReadFile (handle, pointer + index, count, out read, IntPtr.Zero)) {
						uint errors;
						CommStatus status = default (CommStatus);
						// When ClearCommError succeeds, its line-error flags are thrown as a
						// ComErrorException; otherwise the Win32 error code is used.
						bool cleared = ClearCommError (handle, out errors, ref status);
						if (cleared) {
							throw new ComErrorException (errors);
						}
						throw new SerialPortException (GetLastError ());
					}
				}
				return read;
			}
			throw new System.ApplicationException (StringTable.n (-1682106469));
		}
		public void SetCommMask (EventMasks mask) {
			if (isOpen) {
				if (!SetCommMask (handle, (int)mask)) {
					throw new SerialPortException (GetLastError ());
				}
			} else {
				throw new System.ApplicationException (StringTable.n (-1682106469));
			}
		}
		public EventMasks WaitCommEvent () {
			if (isOpen) {
				EventMasks mask;
				// Blocks until an event in the mask set by SetCommMask occurs, because the handle
				// is not opened for overlapped I/O.
				if (!WaitCommEvent (handle, out mask, IntPtr.Zero)) {
					throw new SerialPortException (GetLastError ());
				}
				return mask;
			}
			throw new System.ApplicationException (StringTable.n (-1682106469));
		}
		public void PurgeComm (PurgeFlags flags) {
			// Unlike the other public operations, this does not check isOpen before calling Win32.
			if (!PurgeComm (handle, (int)flags)) {
				throw new SerialPortException (GetLastError ());
			}
		}
		public bool RTSEnable {
			get {
				return rtsEnabled;
			}
			set {
				if (isOpen) {
					bool success;
					if (value) {
						// 3 and 4 are the Win32 SETRTS and CLRRTS codes; the cached state changes
						// only after the call succeeds.
						success = EscapeCommFunction (handle, 3);
					} else {
						success = EscapeCommFunction (handle, 4);
					}
					if (!success) {
						throw new SerialPortException (GetLastError ());
					}
					rtsEnabled = value;
				} else {
					throw new System.ApplicationException (StringTable.n (-1682106469));
				}
			}
		}
		public bool DTREnable {
			get {
				return dtrEnabled;
			}
			set {
				if (isOpen) {
					bool success;
					if (value) {
						// 5 and 6 are SETDTR and CLRDTR.
						success = EscapeCommFunction (handle, 5);
					} else {
						success = EscapeCommFunction (handle, 6);
					}
					if (!success) {
						throw new SerialPortException (GetLastError ());
					}
					dtrEnabled = value;
				} else {
					throw new System.ApplicationException (StringTable.n (-1682106469));
				}
			}
		}
		private uint GetModemStatus () {
			if (isOpen) {
				uint modemStatus;
				bool success = GetCommModemStatus (handle, out modemStatus);
				if (!success) {
					throw new SerialPortException (GetLastError ());
				}
				return modemStatus;
			}
			throw new System.ApplicationException (StringTable.n (-1682106469));
		}
		public bool CTSEnable {
			get {
				// Read live from the device on every access: bit 16 of the modem status means CTS
				// is on.
				return !((GetModemStatus () & 16) == 0);
			}
		}
		public bool DSREnable {
			get {
				// Bit 32 of the modem status means DSR is on.
				return !((GetModemStatus () & 32) == 0);
			}
		}
		private double CharactersToMilliseconds (double characters) {
			// One character at 1200 baud is 11 bits (start, 8 data, parity, stop), and 11 / 1200 s
			// is about 9.17 ms.
			return 9.17 * characters;
		}
		[Flags]
		private enum DcbFlags : uint { }
		/// <summary>
		/// Field order and sizes follow the Win32 DCB structure, which GetCommState and
		/// SetCommState read and write directly, so fields must not be reordered.
		/// </summary>
		private struct DeviceControlBlock
		{
			internal int DcbLength;
			internal int BaudRate;
			internal DcbFlags Flags;
			internal short Reserved;
			internal short XonLimit;
			internal short XoffLimit;
			internal byte ByteSize;
			internal byte Parity;
			internal byte StopBits;
			internal byte XonChar;
			internal byte XoffChar;
			internal byte ErrorChar;
			internal byte EofChar;
			internal byte EvtChar;
			internal short Reserved1;
		}
		/// <summary>
		/// Field order follows the Win32 COMMTIMEOUTS structure.
		/// </summary>
		private struct CommTimeouts
		{
			public int ReadIntervalTimeout;
			public int ReadTotalTimeoutMultiplier;
			public int ReadTotalTimeoutConstant;
			public int WriteTotalTimeoutMultiplier;
			public int WriteTotalTimeoutConstant;
		}
		/// <summary>
		/// Values are passed straight to SetCommMask and returned by WaitCommEvent, so they must
		/// match the Win32 event bits.
		/// </summary>
		public enum EventMasks
		{
			RxChar = 1,
			RXFlag = 2,
			TxBufferEmpty = 4,
			ClearToSend = 8,
			DataSetReady = 16,
			ReceiveLine = 32,
			Break = 64,
			StatusError = 128,
			Ring = 256
		}
		/// <summary>
		/// Passed straight to PurgeComm; the values can be combined with a bitwise OR.
		/// </summary>
		public enum PurgeFlags
		{
			TxAbort = 1,
			RxAbort = 2,
			TxClear = 4,
			RxClear = 8
		}
		/// <summary>
		/// Filled by ClearCommError; its layout follows the Win32 COMSTAT structure.
		/// </summary>
		private struct CommStatus
		{
			public uint StatusFlags;
			public uint InputQueueBytes;
			public uint OutputQueueBytes;
		}
		private void TransmitChar (byte character) {
			if (!TransmitCommChar (handle, character)) {
				throw new SerialPortException (GetLastError ());
			}
		}
		/// <summary>
		/// Polls every 10 ms until carrier (bit 128) and CTS (bit 16) are both clear; at least one
		/// poll happens even when timeout is 0, and false means the limit ran out.
		/// </summary>
		private bool WaitForLinesIdle (int timeout) {
			bool idle = false;
			Timer waitTimer = new Timer ();
			waitTimer.Start ();
			do {
				uint modemStatus;
				if (!GetCommModemStatus (handle, out modemStatus)) {
					throw new SerialPortException (GetLastError ());
				}
				if ((modemStatus & 128) == 0 && (modemStatus & 16) == 0) {
					idle = true;
					break;
				}
				Thread.Sleep (10);
			} while (waitTimer.Duration () < timeout);
			return idle;
		}
		/// <summary>
		/// Polls every 10 ms until the carrier bit 128 is set, returning false if that does not
		/// happen within timeout milliseconds.
		/// </summary>
		private bool WaitForCarrier (int timeout) {
			bool detected = false;
			Timer waitTimer = new Timer ();
			waitTimer.Start ();
			do {
				uint modemStatus;
				if (!GetCommModemStatus (handle, out modemStatus)) {
					throw new SerialPortException (GetLastError ());
				}
				if ((modemStatus & 128) != 0) {
					detected = true;
					break;
				}
				Thread.Sleep (10);
			} while (waitTimer.Duration () < timeout);
			return detected;
		}
		private void SetTimeouts () {
			if (isOpen) {
				CommTimeouts timeouts;
				// A read may pause up to 300 ms between bytes and takes at most 10 ms per
				// requested byte plus 100 ms in total, so reading 256 bytes can take up to 10 *
				// 256 + 100 = 2660 ms.
				timeouts.ReadIntervalTimeout = 300;
				timeouts.ReadTotalTimeoutConstant = 100;
				timeouts.ReadTotalTimeoutMultiplier = 10;
				// A write of n bytes is limited to 10 * n + 50 ms, for example 150 ms for 10
				// bytes.
				timeouts.WriteTotalTimeoutConstant = 50;
				timeouts.WriteTotalTimeoutMultiplier = 10;
				if (!SetCommTimeouts (handle, ref timeouts)) {
					throw new SerialPortException (GetLastError ());
				}
			} else {
				throw new System.ApplicationException (StringTable.n (-1682106469));
			}
		}
		public static string Error2Text (uint error) {
			StringBuilder text = new StringBuilder (256);
			// 4096 is FORMAT_MESSAGE_FROM_SYSTEM, which looks the code up in the system message
			// table; the text is capped at the 256-character buffer, and a zero return selects the
			// fallback string.
			int length = FormatMessage (4096, IntPtr.Zero, (int)error, 0, text, 256, null);
			if (length > 0) {
				return text.ToString ();
			}
			return StringTable.n (-1682106504);
		}
	}
}
