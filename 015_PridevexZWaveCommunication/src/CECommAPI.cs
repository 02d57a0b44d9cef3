/*
 * Carries out the serial-port operations of CommAPI on Windows CE by calling coredll directly on
 * the handle kept in hPort. CreateFile must run first: it stores the handle that every later call
 * acts on, and Close resets it to the invalid value. Line settings pass through DCB, which packs
 * them into the native struct and unpacks them again. Event handles come from CreateEvent and go
 * to WaitForSingleObject unchanged.
 */
using System;
using System.Runtime.InteropServices;

namespace Pridevex.ZWave.Communication {
	/// <summary>
	/// The Windows CE branch: coredll serial calls. CE has no overlapped I/O, so reads, writes and
	/// waits block and the overlapped arguments are ignored.
	/// </summary>
	internal class CECommAPI : CommAPI {
		/// <summary>
		/// The wide-character entry point with Unicode marshaling, so the port name is passed as
		/// UTF-16 text.
		/// </summary>
		[DllImport("coredll", EntryPoint = "CreateFileW", SetLastError = true, CharSet = CharSet.Unicode)]
		private static extern IntPtr CECreateFile(string lpFileName, uint dwDesiredAccess, uint dwShareMode,
			IntPtr lpSecurityAttributes, uint dwCreationDisposition, uint dwFlagsAndAttributes, IntPtr hTemplateFile);

		[DllImport("coredll", EntryPoint = "ReadFile", SetLastError = true)]
		private static extern bool CEReadFile(IntPtr hFile, byte[] buffer, int nNumberOfBytesToRead, ref int lpNumberOfBytesRead, IntPtr lpOverlapped);

		[DllImport("coredll", EntryPoint = "WriteFile", SetLastError = true)]
		private static extern bool CEWriteFile(IntPtr hFile, byte[] buffer, int nNumberOfBytesToWrite, ref int lpNumberOfBytesWritten, IntPtr lpOverlapped);

		[DllImport("coredll", EntryPoint = "CloseHandle", SetLastError = true)]
		private static extern bool CECloseHandle(IntPtr hObject);

		[DllImport("coredll", EntryPoint = "SetCommState", SetLastError = true)]
		private static extern bool CESetCommState(IntPtr hFile, ref DCB.Native lpDCB);

		[DllImport("coredll", EntryPoint = "GetCommState", SetLastError = true)]
		private static extern bool CEGetCommState(IntPtr hFile, ref DCB.Native lpDCB);

		[DllImport("coredll", EntryPoint = "SetCommTimeouts", SetLastError = true)]
		private static extern bool CESetCommTimeouts(IntPtr hFile, CommTimeouts timeouts);

		[DllImport("coredll", EntryPoint = "PurgeComm", SetLastError = true)]
		private static extern bool CEPurgeComm(IntPtr hFile, PurgeFlags dwFlags);

		[DllImport("coredll", EntryPoint = "WaitCommEvent", SetLastError = true)]
		private static extern bool CEWaitCommEvent(IntPtr hFile, ref CommEventFlags lpEvtMask, IntPtr lpOverlapped);

		[DllImport("coredll", EntryPoint = "SetCommMask", SetLastError = true)]
		private static extern bool CESetCommMask(IntPtr hFile, CommEventFlags dwEvtMask);

		[DllImport("coredll", EntryPoint = "WaitForSingleObject", SetLastError = true)]
		private static extern int CEWaitForSingleObject(IntPtr hHandle, uint dwMilliseconds);

		[DllImport("coredll", EntryPoint = "CreateEventW", SetLastError = true, CharSet = CharSet.Unicode)]
		private static extern IntPtr CECreateEvent(IntPtr lpEventAttributes, bool bManualReset, bool bInitialState, string lpName);

		internal override bool CreateFile(string port) {
			// Share mode 0 asks for exclusive access, and with no flags the handle is opened for
			// ordinary synchronous I/O, so ReadFile and WriteFile block until done.
			hPort = CECreateFile(port, GENERIC_READ | GENERIC_WRITE, 0, IntPtr.Zero, OPEN_EXISTING, 0, IntPtr.Zero);
			return IsValid();
		}

		internal override bool ReadFile(byte[] buffer, int cbToRead, ref int cbRead, IntPtr lpOverlapped) {
			// IntPtr.Zero replaces the caller's overlapped pointer, so cbRead holds the byte count
			// as soon as the call returns.
			return CEReadFile(hPort, buffer, cbToRead, ref cbRead, IntPtr.Zero);
		}

		internal override bool WriteFile(byte[] buffer, int cbToWrite, ref int cbWritten, IntPtr lpOverlapped) {
			return CEWriteFile(hPort, buffer, cbToWrite, ref cbWritten, IntPtr.Zero);
		}

		internal override bool Close() {
			bool result = CECloseHandle(hPort);
			// The handle is marked invalid whether or not CloseHandle succeeded, so later calls
			// act on no open handle.
			hPort = new IntPtr(INVALID_HANDLE_VALUE);
			return result;
		}

		internal override bool SetCommState(DCB dcb) {
			DCB.Native native = dcb.ToNative();
			return CESetCommState(hPort, ref native);
		}

		internal override bool GetCommState(DCB dcb) {
			DCB.Native native = new DCB.Native();
			// The length field is filled in as ToNative does; if the native call fails, dcb keeps
			// its old values.
			native.DCBlength = (uint)Marshal.SizeOf(typeof(DCB.Native));
			if(CEGetCommState(hPort, ref native) == false) {
				return false;
			}
			dcb.FromNative(native);
			return true;
		}

		internal override bool SetCommTimeouts(CommTimeouts timeouts) {
			return CESetCommTimeouts(hPort, timeouts);
		}

		internal override bool PurgeComm(PurgeFlags dwFlags) {
			return CEPurgeComm(hPort, dwFlags);
		}

		internal override bool WaitCommEvent(ref CommEventFlags flags) {
			// Blocks until one of the events in the mask set by SetCommMask arrives; flags then
			// holds the events that occurred.
			return CEWaitCommEvent(hPort, ref flags, IntPtr.Zero);
		}

		internal override bool SetCommMask(CommEventFlags dwEvtMask) {
			return CESetCommMask(hPort, dwEvtMask);
		}

		/// <summary>
		/// No I/O is ever pending on CE, so there is no result to collect.
		/// </summary>
		internal override bool GetOverlappedResult(IntPtr lpOverlapped, out int lpNumberOfBytesTransferred, bool bWait) {
			// The out parameter must be assigned; zero bytes and false tell the caller nothing
			// completed.
			lpNumberOfBytesTransferred = 0;
			return false;
		}

		internal override int WaitForSingleObject(IntPtr hHandle, uint dwMilliseconds) {
			return CEWaitForSingleObject(hHandle, dwMilliseconds);
		}

		internal override IntPtr CreateEvent(bool bManualReset, bool bInitialState, string lpName) {
			return CECreateEvent(IntPtr.Zero, bManualReset, bInitialState, lpName);
		}
	}
}
