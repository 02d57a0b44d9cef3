/*
 * Turns a bound DataItem into destination text for a one-way WPF binding. Routed frames show the
 * destination hop followed by the first destination node, and other frames list every destination
 * node id. A non-DataItem value gives the empty string. Any exception is written to debug
 * diagnostics, and the empty string is returned.
 */
using System;
using System.Windows;
using System.Windows.Data;
using ZWave.ZnifferApplication.Data;
using Utils;

namespace ZWaveZnifferUI.Converters
{
    public class DestinationConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            object retValue = string.Empty;
            try
            {
                if (value is DataItem)
                {
                    DataItem dataItem = (DataItem)value;
                    // Example: RoutesCount 1, DestHop 5 and Destination[0] 12 give "005(012)". A
                    // zero DestHop or no routes falls through to the full node list.
                    if (dataItem.RoutesCount > 0 && dataItem.Destination != null && dataItem.DestHop != 0)
                        retValue = Tools.FormatStr("{0}({1})", dataItem.DestHop.ToString("000"), dataItem.Destination[0].ToString("000"));
                    else
                    {
                        // A null Destination leaves the empty string.
                        if (dataItem.Destination != null)
                            retValue = Tools.GetNodeIds(dataItem.Destination, ", ");
                    }
                }
                else
                    retValue = string.Empty;
            }
            catch (Exception ex)
            {
                Tools._writeDebugDiagnosticExceptionMessage(ex.Message);
            }
            return retValue;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Binding.DoNothing leaves the bound source untouched when the target changes.
            return Binding.DoNothing;
        }
    }
}
