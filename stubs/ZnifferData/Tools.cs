// Stand-in for the sniffer library's Utils.Tools: the text and hex helpers that the sniffer views call.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.Linq;
using System.Text;

namespace Utils
{
    public static class Tools
    {
        public static string FormatStr(string format, params object[] args)
        {
            return string.Format(CultureInfo.InvariantCulture, format, args);
        }

        /// <summary>
        /// Two hex digits a byte, joined by the separator; withPrefix puts "0x" before each byte.
        /// </summary>
        public static string GetHex(byte[] data, string separator, bool withPrefix)
        {
            return string.Join(separator, data.Select(x => (withPrefix ? "0x" : "") + x.ToString("X2")));
        }

        /// <summary>
        /// Reads hex text such as "05 01", "0x05,0x01" or "0501"; null when the text is not hex.
        /// </summary>
        public static byte[] GetBytes(string text)
        {
            var bytes = new List<byte>();
            foreach (string token in text.Split(new[] { ' ', ',', '-', ';', '\t' }, StringSplitOptions.RemoveEmptyEntries))
            {
                string digits = token.StartsWith("0x", StringComparison.OrdinalIgnoreCase) ? token.Substring(2) : token;
                if (digits.Length % 2 == 1)
                    digits = "0" + digits;
                for (int i = 0; i < digits.Length; i += 2)
                {
                    byte b;
                    if (!byte.TryParse(digits.Substring(i, 2), NumberStyles.HexNumber, CultureInfo.InvariantCulture, out b))
                        return null;
                    bytes.Add(b);
                }
            }
            return bytes.ToArray();
        }

        /// <summary>
        /// Reads one hex byte such as the keys of the definitions ("0x20" or "20").
        /// </summary>
        public static byte GetByte(string text)
        {
            string digits = text.Trim();
            if (digits.StartsWith("0x", StringComparison.OrdinalIgnoreCase))
                digits = digits.Substring(2);
            return byte.Parse(digits, NumberStyles.HexNumber, CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Node ids as three-digit decimals joined by the separator.
        /// </summary>
        public static string GetNodeIds(byte[] nodeIds, string separator)
        {
            return string.Join(separator, nodeIds.Select(x => x.ToString("000")));
        }

        public static void _writeDebugDiagnosticExceptionMessage(string message)
        {
            Trace.WriteLine(message);
        }
    }
}
