using System;
using System.IO;
using System.Runtime.InteropServices;
using System.Threading;

namespace Pridevex.ZWave.Communication {
	/// <summary>
	/// The Unix branch (Mono on Linux), where kernel32 does not exist and Mono's SerialPort cannot
	/// open a pseudo-terminal: the device path is read and written through FileStreams. The line
	/// settings, timeouts and event mask have no effect here (a pty carries no baud rate; the pty's
	/// raw mode is set by whoever creates it). A wait for data polls in short slices, so it ends
	/// when the port is closed even though a blocked FileStream read would not.
	/// </summary>
	internal class UnixCommAPI : CommAPI {
		private const string DEVICE_PREFIX = "\\\\.\\";
		private const short POLLIN = 0x0001;
		private const int WAIT_SLICE = 100; // ms

		[StructLayout(LayoutKind.Sequential)]
		private struct PollFd {
			public int fd;
			public short events;
			public short revents;
		}

		[DllImport("libc", SetLastError = true)]
		private static extern int poll([In, Out] PollFd[] fds, uint nfds, int timeout);

		private FileStream reader;
		private FileStream writer;
		private volatile bool closed;
		private object readLock = new object();
		private object writeLock = new object();

		internal override bool CreateFile(string port) {
			// Callers may give the port with the Win32 device prefix already; ZWaveRS232 adds one more.
			string path = port;
			while(path.StartsWith(DEVICE_PREFIX)) {
				path = path.Substring(DEVICE_PREFIX.Length);
			}
			try {
				reader = new FileStream(path, FileMode.Open, FileAccess.Read, FileShare.ReadWrite, 1);
				writer = new FileStream(path, FileMode.Open, FileAccess.Write, FileShare.ReadWrite, 1);
			} catch(IOException) {
				return false;
			} catch(UnauthorizedAccessException) {
				return false;
			}
			hPort = reader.SafeFileHandle.DangerousGetHandle();
			// A pty keeps what came while nobody had it open; a serial port opened anew has nothing.
			return PurgeComm(PurgeFlags.PURGE_RXCLEAR);
		}

		internal override bool ReadFile(byte[] buffer, int cbToRead, ref int cbRead, IntPtr lpOverlapped) {
			lock(readLock) {
				if(closed) {
					return false;
				}
				cbRead = reader.Read(buffer, 0, cbToRead);
				return true;
			}
		}

		internal override bool WriteFile(byte[] buffer, int cbToWrite, ref int cbWritten, IntPtr lpOverlapped) {
			lock(writeLock) {
				if(closed) {
					return false;
				}
				try {
					writer.Write(buffer, 0, cbToWrite);
					writer.Flush();
				} catch(IOException) {
					return false;
				}
				cbWritten = cbToWrite;
				return true;
			}
		}

		internal override bool Close() {
			closed = true;
			lock(readLock) {
				lock(writeLock) {
					if(reader != null) {
						reader.Close();
					}
					if(writer != null) {
						writer.Close();
					}
					hPort = new IntPtr(INVALID_HANDLE_VALUE);
				}
			}
			return true;
		}

		internal override bool SetCommState(DCB dcb) {
			return true;
		}

		internal override bool GetCommState(DCB dcb) {
			return true;
		}

		internal override bool SetCommTimeouts(CommTimeouts timeouts) {
			return true;
		}

		/// <summary>
		/// Drops the bytes already received.
		/// </summary>
		internal override bool PurgeComm(PurgeFlags dwFlags) {
			byte[] buffer = new byte[256];
			while(!closed && Poll(0)) {
				int n = 0;
				ReadFile(buffer, buffer.Length, ref n, IntPtr.Zero);
			}
			return true;
		}

		/// <summary>
		/// Returns with RXCHAR once data can be read, or false once the port is closed.
		/// </summary>
		internal override bool WaitCommEvent(ref CommEventFlags flags) {
			while(!closed) {
				if(Poll(WAIT_SLICE)) {
					flags = CommEventFlags.RXCHAR;
					return true;
				}
			}
			return false;
		}

		private bool Poll(int timeout) {
			int result;
			lock(readLock) {
				if(closed) {
					return false;
				}
				PollFd[] fds = new PollFd[1];
				fds[0].fd = (int)hPort;
				fds[0].events = POLLIN;
				result = poll(fds, 1, timeout);
				if(result > 0 && (fds[0].revents & POLLIN) != 0) {
					return true;
				}
			}
			// Hang-up or error (the other end of the pty is gone): wait out the slice rather
			// than spin.
			if(result != 0 && timeout > 0) {
				Thread.Sleep(timeout);
			}
			return false;
		}

		internal override bool SetCommMask(CommEventFlags dwEvtMask) {
			return true;
		}

		/// <summary>
		/// No I/O is ever pending here, so there is no result to collect.
		/// </summary>
		internal override bool GetOverlappedResult(IntPtr lpOverlapped, out int lpNumberOfBytesTransferred, bool bWait) {
			lpNumberOfBytesTransferred = 0;
			return false;
		}

		internal override int WaitForSingleObject(IntPtr hHandle, uint dwMilliseconds) {
			return unchecked((int)APIConstants.WAIT_FAILED);
		}

		internal override IntPtr CreateEvent(bool bManualReset, bool bInitialState, string lpName) {
			return IntPtr.Zero;
		}
	}
}
