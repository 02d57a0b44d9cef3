/*
 * Shows a byte sequence in a grid cell as space-separated hex, and parses edited text back into
 * bytes.
 */
using System;
using System.Collections.Generic;
using System.Data.Linq.Mapping;
using System.Linq;
using System.Text;
using System.Windows.Data;
using Utils;
namespace ZWaveZnifferUI.Converters
{
    public class BytesConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            byte[] data = null;

            // List<byte>, byte[] and LINQ Binary values are accepted; any other value leaves data
            // null and yields an empty string.
            if (value is List<byte>)
                data = ((List<byte>)value).ToArray();
            else if (value is byte[])
                data = (byte[])value;
            else if (value is System.Data.Linq.Binary)
                data = ((System.Data.Linq.Binary)value).ToArray();
            
            if (data != null && data.Length > 0)
            {
                // A formatting failure is logged, and the cell shows an empty string instead of
                // failing the binding.
                try
                {
                    return Tools.GetHex(data, " ", false);
                }
                catch (Exception ex)
                {
                    Tools._writeDebugDiagnosticExceptionMessage(ex.Message);
                    return "";
                }
            }
            else if (data == null || data.Length == 0) // for an empty cell
                return "";

            return "";
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            byte[] data = null;
            // Only string input is parsed; any other value, including null, returns null.
            if (value is string)
                data = Tools.GetBytes((string)value);
            return data;
        }
    }
}
