/*
 * Formats a bound DataItem's source as three-digit text. A routed frame with a nonzero source hop
 * shows "hop(source)", so SrcHop 3 and Source 1 give "003(001)". Any other frame shows just the
 * source, "001". A non-DataItem value or an exception gives the empty string, and the exception
 * message goes to debug diagnostics.
 */
using System;
using System.Windows;
using System.Windows.Data;
using ZWave.ZnifferApplication.Data;
using Utils;

namespace ZWaveZnifferUI.Converters
{
    public class SourceConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            object retValue = string.Empty;
            try
            {
                if (value is DataItem)
                {
                    DataItem dataItem = (DataItem)value;
                    if (dataItem.RoutesCount > 0 && dataItem.SrcHop != 0)
                        retValue = Tools.FormatStr("{0}({1})", dataItem.SrcHop.ToString("000"), dataItem.Source.ToString("000"));
                    else
                        retValue = dataItem.Source.ToString("000");
                }
                else
                    retValue = string.Empty;
            }
            catch(Exception ex)
            {
                Tools._writeDebugDiagnosticExceptionMessage(ex.Message);
            }
            return retValue;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // The text is never parsed back; DoNothing leaves the bound item unchanged.
            return Binding.DoNothing;
        }
    }
}
