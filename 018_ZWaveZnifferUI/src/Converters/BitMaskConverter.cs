/*
 * Formats a bitmask as a comma-separated list of the bit positions that are set, accepting a byte
 * list, a byte array or a LINQ Binary. Bits are numbered from 1, starting with the least
 * significant bit of the first byte. An empty input gives "[Empty]", while null or any other type
 * gives "NULL".
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows.Data;
using Utils;

namespace ZWaveZnifferUI.Converters
{
    public class BitMaskConverter : IValueConverter
    {
        #region IValueConverter Members

        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            byte[] bytes = null;
            if (value is List<byte>)
            {
                bytes = ((List<byte>)value).ToArray();
            }
            else if (value is byte[])
            {
                bytes = (byte[])value;
            }
            else if (value is System.Data.Linq.Binary)
            {
                bytes = ((System.Data.Linq.Binary)value).ToArray();
            }
            if (bytes != null && bytes.Length > 0)
            {
                try
                {
                    StringBuilder sb = new StringBuilder();
                    Boolean isFirst = true;
                    // Builds 1-based bit positions, e.g. bytes {0x05, 0x01} give "1, 3, 9".
                    for (int i = 0; i < bytes.Length; i++)
                    {
                        byte b = bytes[i];
                        byte Mask = 0x01;
                        for (byte j = 0; j < 8; j++)
                        {
                            // Shifting right by j and masking with 1 tests bit j. For byte index 2
                            // with bit 4 set, the position is 2*8+4+1 = 21.
                            if ((b >> j & Mask) > 0)
                            {
                                if (!isFirst)
                                {
                                    sb.Append(", ");
                                }
                                sb.Append((i * 8 + j + 1).ToString());
                                isFirst = false;
                            }
                        }
                    }
                    return sb.ToString();
                }
                catch (Exception ex)
                {
                    // Any failure while formatting is logged and shown as an empty string rather
                    // than thrown into the binding.
                    Tools._writeDebugDiagnosticExceptionMessage(ex.Message);
                    return "";
                }
            }
            else if (bytes != null && bytes.Length == 0)
            {
                return "[Empty]";
            }
            else
            {
                return "NULL";
            }
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // The conversion is one-way only, so converting back always throws.
            throw new NotSupportedException();
        }

        #endregion
    }
}
