using System;
using System.Runtime.InteropServices;
using System.Globalization;
using System.Threading;

namespace Pridevex.ZWave.Communication {
    public class ZWaveRS232 : ITransportLayer, IDisposable {

        #region ITransportLayer implementation
        private CommAPI comm;

        private TransportStatistics stats;
        private bool isOpen;
        private IntPtr unmanagedResource;
        private bool disposed;
        private IntPtr txOverlapped = IntPtr.Zero;
        private IntPtr rxOverlapped = IntPtr.Zero;

        #endregion ITransportLayer implementation

        #region IDisposable Members

        /// <summary>
        /// Releases the resources held by this instance.
        /// </summary>
        public void Dispose() {
            // Put cleanup code in Dispose(Boolean disposing) below.
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Dispose(Boolean disposing) executes in two distinct scenarios.
        /// If disposing equals true, the method has been called directly
        /// or indirectly by a user's code. Managed and unmanaged resources
        /// can be disposed.
        /// If disposing equals false, the method has been called by the
        /// runtime from inside the finalizer and you should not reference
        /// other objects. Only unmanaged resources can be disposed.
        /// </summary>
        /// <param name="disposing"></param>
        protected virtual void Dispose(bool disposing) {
            // Check to see if Dispose has already been called.
            if(!this.disposed) {
                if(disposing && this.isOpen) {
                    Close();
                }
                this.unmanagedResource = IntPtr.Zero;
                this.disposed = true;
            }
        }

        #endregion IDisposable Members

        #region ITransportLayer Members

        /// <summary>
        /// Connection string example:
        /// port=com1:;baudrate=115200
        /// </summary>
        /// <param name="connectionString">Java String properties that set connection parameters.</param>
        /// <exception cref="ITransportLayerException"></exception>
#if WindowsCE
		[CLSCompliant(false)]
		#endif // WindowsCE
        public void Open(string connectionString) {
            string port = "COM1";
            uint baudRate = 9600;

            string lowerConnectionString = connectionString.ToLower(CultureInfo.CurrentCulture);
            string[] properties = lowerConnectionString.Split(';');

            for(int i = 0; i < properties.Length; i++) {
                int lastIndex = properties[i].LastIndexOf('=');
                if(lastIndex < 0) {
                    continue;
                }
                string name = properties[i].Substring(0, lastIndex);
                string value = properties[i].Substring(lastIndex + 1);

                switch(name) {
                    case "port":
                    port = value;
                    break;
                    case "baudrate":
                    baudRate = Convert.ToUInt32(value, CultureInfo.InvariantCulture);
                    break;
                }
            }

            if(CommAPI.isFullFramework == false && port.EndsWith(":") == false) {
                port += ":";
            }

            Open(port, baudRate);
        }

		/// <summary>
		/// Opens the given serial port with the given baud rate.
		/// </summary>
		/// <param name="port">Name of the serial port.</param>
		/// <param name="baudRate">Baud rate of the connection.</param>
		/// <exception cref="ITransportLayerException"></exception>
#if WindowsCE
		[CLSCompliant(false)]
#endif // WindowsCE
        public void Open(string port, uint baudRate) {
            this.isOpen = true;

            comm = CommAPI.getCommAPI();

            if(comm.CreateFile("\\\\.\\" + port) == false) {
                throw new ITransportLayerException("CreateFile failed: err: " + Marshal.GetLastWin32Error() + "Port: " + port);
            }

            DCB dcb = new DCB();
            if(comm.GetCommState(dcb) == false) {
                throw CloseOnOpenError("GetCommState failed: err: " + Marshal.GetLastWin32Error());
            }


            dcb.BaudRate = baudRate;
            dcb.fBinary = true;   // Binary mode; no EOF check
            dcb.fParity = false;  // Disable parity checking
            dcb.fOutxCtsFlow = false;// No CTS output flow control
            dcb.fOutxDsrFlow = false;// No DSR output flow control
            dcb.fDtrControl = (byte)CommAPI.DTRControlFlows.ENABLE;// DTR 1
            dcb.fDsrSensitivity = false;// DSR sensitivity disabled
            dcb.fTXContinueOnXoff = true;// XOFF continues Tx
            dcb.fOutX = false;  // No XON/XOFF out flow control
            dcb.fInX = false;    // No XON/XOFF in flow control
            dcb.fErrorChar = false;// Disable error replacement (0)
            dcb.fNull = false;   // Disable null stripping (0)
            dcb.fRtsControl = (byte)CommAPI.RTSControlFlows.DISABLE;// RTS 0
            dcb.fAbortOnError = false;// Do not abort reads/writes on error
            dcb.ByteSize = 8;  //BYTESIZE-8  1
            dcb.Parity = 0;   //PARITY_NONE  0
            dcb.StopBits = 0;  //ONESTOPBIT,     0

            if(comm.SetCommState(dcb) == false) {
                throw CloseOnOpenError("SetCommState failed: err: " + Marshal.GetLastWin32Error());
            }

            CommAPI.CommTimeouts timeouts = new CommAPI.CommTimeouts();
            timeouts.ReadIntervalTimeout = 0xFFFFFFFF;

            timeouts.ReadTotalTimeoutMultiplier = 0;
            timeouts.ReadTotalTimeoutConstant = 0;
            timeouts.WriteTotalTimeoutMultiplier = 0;
            timeouts.WriteTotalTimeoutConstant = 0;

            if(comm.SetCommTimeouts(timeouts) == false) {
                throw CloseOnOpenError("SetCommTimeouts failed: err: " + Marshal.GetLastWin32Error());
            }

            if(comm.SetCommMask(CommAPI.CommEventFlags.RXCHAR) == false) {
                throw CloseOnOpenError("SetCommMask failed: err: " + Marshal.GetLastWin32Error());
            }

            stats = new TransportStatistics();

			// The overlapped blocks are kernel32 memory; the Unix branch has no kernel32.
			if (CommAPI.isFullFramework == true && CommAPI.isUnix == false)
            {
				CommAPI.OVERLAPPED txOverlappedHelper = new CommAPI.OVERLAPPED();
				txOverlapped = CommAPI.LocalAlloc(0x40, Marshal.SizeOf(txOverlappedHelper));
				txOverlappedHelper.Offset = 0;
				txOverlappedHelper.OffsetHigh = 0;
				txOverlappedHelper.hEvent = comm.CreateEvent(true, false, "tx");
				Marshal.StructureToPtr(txOverlappedHelper, txOverlapped, true);

				CommAPI.OVERLAPPED rxOverlappedHelper = new CommAPI.OVERLAPPED();
				rxOverlapped = CommAPI.LocalAlloc(0x40, Marshal.SizeOf(rxOverlappedHelper));
				rxOverlappedHelper.Offset = 0;
				rxOverlappedHelper.OffsetHigh = 0;
				rxOverlappedHelper.hEvent = comm.CreateEvent(true, false, "rx");
				Marshal.StructureToPtr(rxOverlappedHelper, rxOverlapped, true);

			}

        }
        /// <summary>
        /// Close the connection.
        /// </summary>
        /// <exception cref="TransportException"></exception>
        public void Close() {
            this.isOpen = false;
            comm.Close();

            if(txOverlapped != IntPtr.Zero) {
				CommAPI.LocalFree(txOverlapped);
                txOverlapped = IntPtr.Zero;
            }

            if(rxOverlapped != IntPtr.Zero) {
				CommAPI.LocalFree(rxOverlapped);
                rxOverlapped = IntPtr.Zero;
            }

        }

        private ITransportLayerException CloseOnOpenError(string message) {
            Close();
            return new ITransportLayerException(message);
        }

        public void Purge() {
            if(comm.PurgeComm(CommAPI.PurgeFlags.PURGE_RXCLEAR | CommAPI.PurgeFlags.PURGE_TXCLEAR) == false) {
                throw new ITransportLayerException("PurgeComm failed: err: " + Marshal.GetLastWin32Error());
            }


        }

        public int Read(byte[] buffer) {
            int cbBytesRead = 0;

            CommAPI.CommEventFlags flags = CommAPI.CommEventFlags.NONE;
            bool result = false;
            while(cbBytesRead == 0 && this.isOpen) {
                result = comm.WaitCommEvent(ref flags);
                if(result && ((flags & CommAPI.CommEventFlags.RXCHAR) != 0)) {
                    cbBytesRead = ReadFile(buffer);
                }
                if(comm.IsValid() == false) {
                    throw new ITransportLayerException("Handle invalid: " + Marshal.GetLastWin32Error());
                }
            }
            return cbBytesRead;
        }

        private int ReadFile(byte[] buffer) {
            int cbBytesRead = 0;

            if(comm.ReadFile(buffer, buffer.Length, ref cbBytesRead, rxOverlapped) == false) {

                if(comm.IsValid() == false || Marshal.GetLastWin32Error() != (int)CommAPI.APIErrors.ERROR_IO_PENDING) {
                    throw new ITransportLayerException("ReadFile failed: err: " + Marshal.GetLastWin32Error());
                }
                if(comm.GetOverlappedResult(rxOverlapped, out cbBytesRead, true) == false) {
                    throw new ITransportLayerException("ReadFile failed: err: " + Marshal.GetLastWin32Error());
                }
            }

			Monitor.Enter(stats);
            try {
                stats.ReceivedBytes += cbBytesRead;
            } finally {
                Monitor.Exit(stats);
            }

            return cbBytesRead;
        }

        /// <summary>
        /// Write the buffers to the interface device.
        /// </summary>
        /// <param name="buffer">Byte Array that contains the bytes to transmit.</param>
        /// <return>
        /// The number of bytes transmitted
        /// </return>
        /// <exception cref="TransportException"></exception>
		#if WindowsCE
		[CLSCompliant(false)]
		#endif // WindowsCE
        public int Write(byte[] buffer) {
            if(buffer == null) {
                throw new ArgumentNullException("buffer");
            }

            int cbBytesWritten = 0;

            if(comm.WriteFile(buffer, buffer.Length, ref cbBytesWritten, txOverlapped) == false) {
                if(Marshal.GetLastWin32Error() != (int)CommAPI.APIErrors.ERROR_IO_PENDING) {
                    throw new ITransportLayerException("WriteFile failed: err: " + Marshal.GetLastWin32Error());
                }
                if(comm.GetOverlappedResult(txOverlapped, out cbBytesWritten, true) == false) {
                    throw new ITransportLayerException("WriteFile failed: err: " + Marshal.GetLastWin32Error());
                }
            }

			Monitor.Enter(stats);
            try {
                stats.TransmittedBytes += cbBytesWritten;
            } finally {
                Monitor.Exit(stats);
            }
            return cbBytesWritten;
        }

        /// <summary>
        /// Get the dataflow statistics for the transport layer.
        /// </summary>
        /// <exception cref="TransportException"></exception>
        /// <returns>TransportStatistics</returns>
        public TransportStatistics GetStatistics() {
            TransportStatistics result = null;
			Monitor.Enter(stats);
            try {
                result = new TransportStatistics(stats);
            } finally {
                Monitor.Exit(stats);
            }
            return result;
        }

        /// <summary>
        /// Is the connection open?
        /// </summary>
        /// <returns>Returns 'true' if the transport layer is open.</returns>
        public bool IsOpen() {
            return this.isOpen;
        }

        #endregion ITransportLayer Members
    }
}
