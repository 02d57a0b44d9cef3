using System;
using System.Runtime.InteropServices;

namespace Pridevex.ZWave.Communication {
	abstract class CommAPI : IDisposable {

		#region ITransportLayer
		internal abstract bool CreateFile(string port);
		internal abstract bool ReadFile(byte[] buffer, int cbToRead, ref int cbRead, IntPtr lpOverlapped);
		internal abstract bool WriteFile(byte[] buffer, int cbToWrite, ref int cbWritten, IntPtr lpOverlapped);
		internal abstract bool Close();

		internal abstract bool SetCommState(DCB dcb);
		internal abstract bool GetCommState(DCB dcb);
		internal abstract bool SetCommTimeouts(CommTimeouts timeouts);

		internal abstract bool PurgeComm(PurgeFlags dwFlags);

		internal abstract bool WaitCommEvent(ref CommEventFlags flags);
		internal abstract bool SetCommMask(CommEventFlags dwEvtMask);


		#endregion ITransportLayer

		#region Kernel / Coredll API calls

		/// <summary>
		/// Imported from kernel32, so only the desktop path calls it; ZWaveRS232 allocates
		/// overlapped blocks only when isFullFramework is true and isUnix is false.
		/// </summary>
		[DllImport("kernel32", SetLastError = true)]
		internal static extern IntPtr LocalAlloc(int uFlags, int uBytes);

		[DllImport("kernel32", SetLastError = true)]
		internal static extern IntPtr LocalFree(IntPtr hMem);

		internal abstract bool GetOverlappedResult(IntPtr lpOverlapped, out int lpNumberOfBytesTransferred, bool bWait);

		internal abstract int WaitForSingleObject(IntPtr hHandle, uint dwMilliseconds);

		internal abstract IntPtr CreateEvent(
			bool bManualReset,
			bool bInitialState,
			string lpName);


		#endregion Kernel / Coredll API calls

		internal static CommAPI getCommAPI() {
			// Unix branch: kernel32 does not exist there (see UnixCommAPI).
			if(isUnix) {
				return new UnixCommAPI();
			}
			if(isFullFramework == false) {
				return new CECommAPI();
			} else {
				return new WinCommAPI();
			}
		}

		/// <summary>
		/// Any platform other than WinCE counts as full framework.
		/// </summary>
		internal static bool isFullFramework {
			get {
				if(Environment.OSVersion.Platform == PlatformID.WinCE) {
					return false;
				} else {
					return true;
				}
			}
		}

		/// <summary>
		/// Mono on Linux or Mac reports Unix (or MacOSX).
		/// </summary>
		internal static bool isUnix {
			get {
				return Environment.OSVersion.Platform == PlatformID.Unix || Environment.OSVersion.Platform == PlatformID.MacOSX;
			}
		}

		protected IntPtr hPort;

		internal const int INVALID_HANDLE_VALUE = -1;
		internal const uint OPEN_EXISTING = 3;
		internal const uint GENERIC_READ = 0x80000000;
		internal const uint GENERIC_WRITE = 0x40000000;
		/// <summary>
		/// Same value as GENERIC_WRITE, but this one belongs in the flags-and-attributes argument
		/// of CreateFile, not in the access mask.
		/// </summary>
		internal const uint FILE_FLAG_OVERLAPPED = 0x40000000;

		internal bool IsValid() {
			return hPort != new IntPtr(INVALID_HANDLE_VALUE);
		}

		#region IDisposable Members
		private bool disposed;

		~CommAPI() {
			Dispose(false);
		}

		public void Dispose() {
			// Dispose of the resources (if any) associated with this object
			Dispose(true);
		}

		/// <summary>
		/// Only an explicit Dispose calls Close; the finalizer path marks the instance disposed and
		/// releases nothing. The flag turns repeated calls into no-ops.
		/// </summary>
		protected virtual void Dispose(bool disposing) {
			// If we've already been disposed, we abort this operation
			if(!this.disposed) {
				// Mark this instance as disposed
				this.disposed = true;

				// If we're not disposing from the finalizer...
				if(disposing) {
					// Call the Close() method which handles 
					// disposal for both the Svc and Compact Framework

					Close();
					// Take this object off the finalization queue
					// to prevent finalization code for this object
					// from executing a second time.
					GC.SuppressFinalize(this);
				}
			}
		}
		#endregion

		internal enum APIConstants : uint {
			WAIT_OBJECT_0 = 0,
			WAIT_ABANDONED = 128,
			WAIT_ABANDONED_0 = 128,
			/// <summary>
			/// Shares its value with INFINITE: one is a wait result, the other a timeout argument.
			/// </summary>
			WAIT_FAILED = 0xFFFFFFFF,
			INFINITE = 0xFFFFFFFF
		}

		/// <summary>
		/// Being a class, it is passed to native code by reference; field order must match
		/// COMMTIMEOUTS.
		/// </summary>
		[StructLayout(LayoutKind.Sequential)]
		internal class CommTimeouts {
			public uint ReadIntervalTimeout;        // Maximum time between read chars. 
			public uint ReadTotalTimeoutMultiplier; // Multiplier of characters. 
			public uint ReadTotalTimeoutConstant;   // Constant in milliseconds. 
			public uint WriteTotalTimeoutMultiplier; // Multiplier of characters. 
			public uint WriteTotalTimeoutConstant;  // Constant in milliseconds. 
		}

		internal enum APIErrors : int {
			ERROR_FILE_NOT_FOUND = 2,
			ERROR_INVALID_NAME = 123,
			ERROR_ACCESS_DENIED = 5,
			ERROR_INVALID_HANDLE = 6,
			ERROR_IO_PENDING = 997
		}

		/// <summary>
		/// Field order and widths follow the Win32 OVERLAPPED layout, and UIntPtr sizes Internal
		/// and InternalHigh to the pointer width. Callers copy it into LocalAlloc memory so its
		/// address stays fixed while I/O is pending.
		/// </summary>
		internal struct OVERLAPPED 
		{
			internal UIntPtr Internal;
			internal UIntPtr InternalHigh;
			internal UInt32 Offset;
			internal UInt32 OffsetHigh;
			internal IntPtr hEvent;
		}

		internal enum DTRControlFlows : byte {
			DISABLE = 0x00,
			ENABLE = 0x01,
			HANDSHAKE = 0x02
		}

		internal enum RTSControlFlows : byte {
			DISABLE = 0x00,
			ENABLE = 0x01,
			HANDSHAKE = 0x02,
			TOGGLE = 0x03
		}

		[Flags]
		internal enum PurgeFlags : int {
			PURGE_TXABORT = 0x0001,
			PURGE_RXABORT = 0x0002,
			PURGE_TXCLEAR = 0x0004,
			PURGE_RXCLEAR = 0x0008
		}

		[Flags]
		internal enum CommEventFlags : int {
			NONE = 0x0000,
			RXCHAR = 0x0001,
			RXFLAG = 0x0002,
			TXEMPTY = 0x0004,
			CTS = 0x0008,
			DSR = 0x0010,
			RLSD = 0x0020,
			BREAK = 0x0040,
			ERR = 0x0080,
			RING = 0x0100,
			PERR = 0x0200,
			RX80FULL = 0x0400,
			EVENT1 = 0x0800,
			EVENT2 = 0x1000,
			POWER = 0x2000,
			ALLCE = 0x3FFF,
			ALLCE_2 = 0x1FB,
			ALLPC = 0x1FF
		}
	}
}
