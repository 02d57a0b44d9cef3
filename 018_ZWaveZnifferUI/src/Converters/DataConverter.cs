/*
 * Formats the same header text as the grid cell converter, but takes the frame itself and the
 * header definitions as a two-value binding instead of a row reference. Known headers give their
 * name or, when routed, a hop path. The CRC, unknown and wake-up codes give fixed labels, and
 * low-power frames get an LTX. prefix. Any exception is logged and the result falls back to an
 * empty string, which is also returned when the bindings don't match.
 */
using System;
using System.Linq;
using System.Text;
using System.Windows.Data;
using Utils;
using ZWave.Xml.Application;
using ZWave.ZnifferApplication.Data;
using ZWave.Xml.FrameHeader;

namespace ZWaveZnifferUI.Converters
{
    public class DataConverter : IMultiValueConverter
    {
        public object Convert(object[] values, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Empty string, not null, is the result for mismatched bindings and failures, because
            // retval is only replaced once the whole text is built.
            object retval = String.Empty;

            try
            {
                if (values != null && values.Length == 2 && values[0] is DataItem && values[1] is FrameDefinition)
                {
                    DataItem item = (DataItem)values[0];
                    FrameDefinition headerDef = (FrameDefinition)values[1];

                    Header header = null;
                    header = headerDef.Header.FirstOrDefault(x => x.Key == item.HeaderType);

                    StringBuilder val = new StringBuilder();
                    if (item.IsLow)
                        val.Append("LTX.");

                    if (header != null)
                    {
                        // Every routed header is drawn as a path here. Destination[0] and
                        // Repeaters are read directly, so a frame without them ends in the catch
                        // block with an empty result.
                        if (header.IsRouted)
                        {
                            if (header.IsAck || header.IsError)
                            {
                                // Acks and errors are written from the destination back to the
                                // source. The <- arrow marks the repeater whose value equals
                                // DestHop, or the start node when DestHop is 0.
                                val.Append(Tools.FormatStr("Routed:({0})", item.Destination[0]));
                                if (item.DestHop == 0)
                                    val.Append("<-");
                                else
                                    val.Append(" - ");
                                foreach (byte rep in item.Repeaters)
                                {
                                    if (rep == item.DestHop)
                                        val.Append(Tools.FormatStr("{0}<-", rep));
                                    else
                                        val.Append(Tools.FormatStr("{0} - ", rep));
                                }
                                val.Append(Tools.FormatStr("({0})", item.Source));
                            }
                            else
                            {
                                // Other frames go from source to destination, with -> after the
                                // SrcHop node. Example: Source 1, Repeaters [2, 3], SrcHop 0 and
                                // Destination [5] give Routed:(1)->2 - 3 - (5).
                                val.Append(Tools.FormatStr("Routed:({0})", item.Source));
                                if (item.SrcHop == 0)
                                    val.Append("->");
                                else
                                    val.Append(" - ");
                                foreach (byte rep in item.Repeaters)
                                {
                                    if (rep == item.SrcHop)
                                        val.Append(Tools.FormatStr("{0}->", rep));
                                    else
                                        val.Append(Tools.FormatStr("{0} - ", rep));
                                }
                                val.Append(Tools.FormatStr("({0})", item.Destination[0]));
                            }
                        }
                        else
                            val.Append(header.Text);
                    }
                    else if (item.HeaderType == (byte)HeaderStore.H_CRC_FALSE)
                        val.Append("CRC_ERROR");
                    else if (item.HeaderType == (byte)HeaderStore.H_UNKNOWN)
                        val.Append("PARSE_ERROR");
                    else if (item.HeaderType == (byte)HeaderStore.H_WAKEUP)
                        val.Append("Wake UP beam");

                    retval = val.ToString();

                }
            }
            catch (Exception ex)
            {
                Tools._writeDebugDiagnosticExceptionMessage(ex.Message);
            }

            return retval;
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, System.Globalization.CultureInfo culture)
        {
            // not supported
            throw new NotImplementedException();
        }
    }
}
