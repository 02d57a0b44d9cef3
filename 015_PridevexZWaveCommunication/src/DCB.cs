/*
 * Holds serial line settings as separate managed fields and converts them to and from Native, the
 * sequential struct passed to SetCommState and GetCommState. ToNative fills DCBlength from the
 * marshaled size and packs the booleans and two-bit controls into Flags; FromNative reverses the
 * packing and copies the remaining fields back.
 */
using System;
using System.Runtime.InteropServices;

namespace Pridevex.ZWave.Communication {
	/// <summary>
	/// Line settings of a serial port, as the Win32 DCB holds them; the bit fields are packed and
	/// unpacked by ToNative and FromNative.
	/// </summary>
	internal class DCB {
		internal uint BaudRate;
		internal bool fBinary;
		internal bool fParity;
		internal bool fOutxCtsFlow;
		internal bool fOutxDsrFlow;
		/// <summary>
		/// A two-bit control value from 0 to 3; ToNative keeps only its low two bits, so 5 is sent
		/// as 1.
		/// </summary>
		internal byte fDtrControl;
		internal bool fDsrSensitivity;
		internal bool fTXContinueOnXoff;
		internal bool fOutX;
		internal bool fInX;
		internal bool fErrorChar;
		internal bool fNull;
		internal byte fRtsControl;
		internal bool fAbortOnError;
		internal ushort XonLim;
		internal ushort XoffLim;
		internal byte ByteSize;
		internal byte Parity;
		internal byte StopBits;
		internal byte XonChar;
		internal byte XoffChar;
		internal byte ErrorChar;
		internal byte EofChar;
		internal byte EvtChar;

		/// <summary>
		/// The Win32 DCB layout (28 bytes).
		/// </summary>
		[StructLayout(LayoutKind.Sequential)]
		internal struct Native {
			internal uint DCBlength;
			internal uint BaudRate;
			/// <summary>
			/// The packed bit fields; bits 15 and up stay zero on the way out and are dropped on
			/// the way in.
			/// </summary>
			internal uint Flags;
			internal ushort wReserved;
			internal ushort XonLim;
			internal ushort XoffLim;
			internal byte ByteSize;
			internal byte Parity;
			internal byte StopBits;
			internal byte XonChar;
			internal byte XoffChar;
			internal byte ErrorChar;
			internal byte EofChar;
			internal byte EvtChar;
			internal ushort wReserved1;
		}

		/// <summary>
		/// Bit(true, 9) gives 0x200, Bit(false, 9) gives 0.
		/// </summary>
		private static uint Bit(bool value, int shift) {
			return value ? (1u << shift) : 0u;
		}

		private static bool IsSet(uint flags, int shift) {
			return ((flags >> shift) & 1) != 0;
		}

		internal Native ToNative() {
			Native n = new Native();
			n.DCBlength = (uint)Marshal.SizeOf(typeof(Native));
			n.BaudRate = BaudRate;
			// Example: fBinary true, fDtrControl 1 and fRtsControl 1 give 0x1 | 0x10 | 0x1000 =
			// 0x1011, the two controls occupying bits 4–5 and 12–13.
			n.Flags = Bit(fBinary, 0) | Bit(fParity, 1) | Bit(fOutxCtsFlow, 2) | Bit(fOutxDsrFlow, 3) |
				((uint)(fDtrControl & 3) << 4) | Bit(fDsrSensitivity, 6) | Bit(fTXContinueOnXoff, 7) |
				Bit(fOutX, 8) | Bit(fInX, 9) | Bit(fErrorChar, 10) | Bit(fNull, 11) |
				((uint)(fRtsControl & 3) << 12) | Bit(fAbortOnError, 14);
			n.XonLim = XonLim;
			n.XoffLim = XoffLim;
			n.ByteSize = ByteSize;
			n.Parity = Parity;
			n.StopBits = StopBits;
			n.XonChar = XonChar;
			n.XoffChar = XoffChar;
			n.ErrorChar = ErrorChar;
			n.EofChar = EofChar;
			n.EvtChar = EvtChar;
			return n;
		}

		/// <summary>
		/// DCBlength and the reserved words are not read back; only the fields ToNative writes are
		/// restored, so native flags survive a round trip except for bits 15 and up.
		/// </summary>
		internal void FromNative(Native n) {
			BaudRate = n.BaudRate;
			fBinary = IsSet(n.Flags, 0);
			fParity = IsSet(n.Flags, 1);
			fOutxCtsFlow = IsSet(n.Flags, 2);
			fOutxDsrFlow = IsSet(n.Flags, 3);
			fDtrControl = (byte)((n.Flags >> 4) & 3);
			fDsrSensitivity = IsSet(n.Flags, 6);
			fTXContinueOnXoff = IsSet(n.Flags, 7);
			fOutX = IsSet(n.Flags, 8);
			fInX = IsSet(n.Flags, 9);
			fErrorChar = IsSet(n.Flags, 10);
			fNull = IsSet(n.Flags, 11);
			fRtsControl = (byte)((n.Flags >> 12) & 3);
			fAbortOnError = IsSet(n.Flags, 14);
			XonLim = n.XonLim;
			XoffLim = n.XoffLim;
			ByteSize = n.ByteSize;
			Parity = n.Parity;
			StopBits = n.StopBits;
			XonChar = n.XonChar;
			XoffChar = n.XoffChar;
			ErrorChar = n.ErrorChar;
			EofChar = n.EofChar;
			EvtChar = n.EvtChar;
		}
	}
}
