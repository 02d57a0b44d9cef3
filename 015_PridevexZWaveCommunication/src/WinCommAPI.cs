/*
 * Carries out the serial-port operations of CommAPI on desktop Windows through kernel32, on a port
 * handle kept in hPort. Reads and writes pass the caller's overlapped pointer straight through, so
 * the caller collects their results with GetOverlappedResult or waits on events from CreateEvent
 * via WaitForSingleObject. WaitCommEvent instead manages its own overlapped block, allocating it
 * on first use and keeping it until Close frees it. CreateFile must come before every other call,
 * and Close resets the handle to the invalid value.
 */
using System;
using System.Runtime.InteropServices;

namespace Pridevex.ZWave.Communication {
	/// <summary>
	/// The desktop Windows branch: kernel32 serial calls on a handle opened for overlapped I/O.
	/// </summary>
	internal class WinCommAPI : CommAPI {
		[DllImport("kernel32", EntryPoint = "CreateFile", SetLastError = true, CharSet = CharSet.Auto)]
		private static extern IntPtr Win32CreateFile(string lpFileName, uint dwDesiredAccess, uint dwShareMode,
			IntPtr lpSecurityAttributes, uint dwCreationDisposition, uint dwFlagsAndAttributes, IntPtr hTemplateFile);

		[DllImport("kernel32", EntryPoint = "ReadFile", SetLastError = true)]
		private static extern bool Win32ReadFile(IntPtr hFile, byte[] buffer, int nNumberOfBytesToRead, ref int lpNumberOfBytesRead, IntPtr lpOverlapped);

		[DllImport("kernel32", EntryPoint = "WriteFile", SetLastError = true)]
		private static extern bool Win32WriteFile(IntPtr hFile, byte[] buffer, int nNumberOfBytesToWrite, ref int lpNumberOfBytesWritten, IntPtr lpOverlapped);

		[DllImport("kernel32", EntryPoint = "CloseHandle", SetLastError = true)]
		private static extern bool Win32CloseHandle(IntPtr hObject);

		[DllImport("kernel32", EntryPoint = "SetCommState", SetLastError = true)]
		private static extern bool Win32SetCommState(IntPtr hFile, ref DCB.Native lpDCB);

		[DllImport("kernel32", EntryPoint = "GetCommState", SetLastError = true)]
		private static extern bool Win32GetCommState(IntPtr hFile, ref DCB.Native lpDCB);

		[DllImport("kernel32", EntryPoint = "SetCommTimeouts", SetLastError = true)]
		private static extern bool Win32SetCommTimeouts(IntPtr hFile, CommTimeouts timeouts);

		[DllImport("kernel32", EntryPoint = "PurgeComm", SetLastError = true)]
		private static extern bool Win32PurgeComm(IntPtr hFile, PurgeFlags dwFlags);

		/// <summary>
		/// The mask argument is a raw pointer rather than a ref because, when the call goes
		/// pending, the system writes the mask after the call has returned, when a managed local
		/// would no longer be there.
		/// </summary>
		[DllImport("kernel32", EntryPoint = "WaitCommEvent", SetLastError = true)]
		private static extern bool Win32WaitCommEvent(IntPtr hFile, IntPtr lpEvtMask, IntPtr lpOverlapped);

		[DllImport("kernel32", EntryPoint = "SetCommMask", SetLastError = true)]
		private static extern bool Win32SetCommMask(IntPtr hFile, CommEventFlags dwEvtMask);

		[DllImport("kernel32", EntryPoint = "GetOverlappedResult", SetLastError = true)]
		private static extern bool Win32GetOverlappedResult(IntPtr hFile, IntPtr lpOverlapped, out int lpNumberOfBytesTransferred, bool bWait);

		[DllImport("kernel32", EntryPoint = "WaitForSingleObject", SetLastError = true)]
		private static extern int Win32WaitForSingleObject(IntPtr hHandle, uint dwMilliseconds);

		[DllImport("kernel32", EntryPoint = "CreateEvent", SetLastError = true, CharSet = CharSet.Auto)]
		private static extern IntPtr Win32CreateEvent(IntPtr lpEventAttributes, bool bManualReset, bool bInitialState, string lpName);

		/// <summary>
		/// WaitCommEvent on an overlapped handle needs its own OVERLAPPED and a fixed place for
		/// the event mask, both in unmanaged memory.
		/// </summary>
		private IntPtr waitOverlapped = IntPtr.Zero;
		/// <summary>
		/// Both stay zero until the first WaitCommEvent and return to zero after Close;
		/// waitOverlapped being zero is the allocated-or-not test.
		/// </summary>
		private IntPtr waitMask = IntPtr.Zero;

		internal override bool CreateFile(string port) {
			// Share mode 0 asks for exclusive access; FILE_FLAG_OVERLAPPED lets reads, writes and
			// waits on this handle complete in the background.
			hPort = Win32CreateFile(port, GENERIC_READ | GENERIC_WRITE, 0, IntPtr.Zero, OPEN_EXISTING, FILE_FLAG_OVERLAPPED, IntPtr.Zero);
			return IsValid();
		}

		internal override bool ReadFile(byte[] buffer, int cbToRead, ref int cbRead, IntPtr lpOverlapped) {
			return Win32ReadFile(hPort, buffer, cbToRead, ref cbRead, lpOverlapped);
		}

		internal override bool WriteFile(byte[] buffer, int cbToWrite, ref int cbWritten, IntPtr lpOverlapped) {
			return Win32WriteFile(hPort, buffer, cbToWrite, ref cbWritten, lpOverlapped);
		}

		internal override bool Close() {
			bool result = Win32CloseHandle(hPort);
			// Marked invalid whether or not CloseHandle succeeded.
			hPort = new IntPtr(INVALID_HANDLE_VALUE);
			// The wait blocks are freed only when allocated; zeroing the pointers makes the next
			// WaitCommEvent allocate fresh ones.
			if(waitOverlapped != IntPtr.Zero) {
				LocalFree(waitOverlapped);
				LocalFree(waitMask);
				waitOverlapped = IntPtr.Zero;
				waitMask = IntPtr.Zero;
			}
			return result;
		}

		internal override bool SetCommState(DCB dcb) {
			DCB.Native native = dcb.ToNative();
			return Win32SetCommState(hPort, ref native);
		}

		internal override bool GetCommState(DCB dcb) {
			DCB.Native native = new DCB.Native();
			native.DCBlength = (uint)Marshal.SizeOf(typeof(DCB.Native));
			if(Win32GetCommState(hPort, ref native) == false) {
				return false;
			}
			dcb.FromNative(native);
			return true;
		}

		internal override bool SetCommTimeouts(CommTimeouts timeouts) {
			return Win32SetCommTimeouts(hPort, timeouts);
		}

		internal override bool PurgeComm(PurgeFlags dwFlags) {
			return Win32PurgeComm(hPort, dwFlags);
		}

		internal override bool WaitCommEvent(ref CommEventFlags flags) {
			if(waitOverlapped == IntPtr.Zero) {
				OVERLAPPED helper = new OVERLAPPED();
				// A manual-reset event that starts unsignaled, stored inside the OVERLAPPED so the
				// system can signal it when the wait finishes.
				helper.hEvent = CreateEvent(true, false, null);
				waitOverlapped = LocalAlloc(0x40, Marshal.SizeOf(helper));
				Marshal.StructureToPtr(helper, waitOverlapped, true);
				waitMask = LocalAlloc(0x40, 4);
			}
			// A true return means an event was already there and the mask is filled in. A false
			// return with ERROR_IO_PENDING means the wait runs in the background, and
			// GetOverlappedResult with bWait true blocks until it ends; any other error, or a
			// failed completion, returns false with flags untouched.
			if(Win32WaitCommEvent(hPort, waitMask, waitOverlapped) == false) {
				int transferred;
				if(Marshal.GetLastWin32Error() != (int)APIErrors.ERROR_IO_PENDING ||
					Win32GetOverlappedResult(hPort, waitOverlapped, out transferred, true) == false) {
					return false;
				}
			}
			// Read only after the wait has completed, since until then the system may still write
			// to this memory.
			flags = (CommEventFlags)Marshal.ReadInt32(waitMask);
			return true;
		}

		internal override bool SetCommMask(CommEventFlags dwEvtMask) {
			return Win32SetCommMask(hPort, dwEvtMask);
		}

		internal override bool GetOverlappedResult(IntPtr lpOverlapped, out int lpNumberOfBytesTransferred, bool bWait) {
			return Win32GetOverlappedResult(hPort, lpOverlapped, out lpNumberOfBytesTransferred, bWait);
		}

		internal override int WaitForSingleObject(IntPtr hHandle, uint dwMilliseconds) {
			return Win32WaitForSingleObject(hHandle, dwMilliseconds);
		}

		internal override IntPtr CreateEvent(bool bManualReset, bool bInitialState, string lpName) {
			return Win32CreateEvent(IntPtr.Zero, bManualReset, bInitialState, lpName);
		}
	}
}
