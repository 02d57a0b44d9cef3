/*
 * Builds the header column text for one captured frame, found through a row reference in the item
 * collection, using the frame header definitions. Routed headers with a destination are drawn as a
 * hop path, other known headers by their name, and unknown header codes by fixed labels. A
 * low-power frame gets an LTX. prefix before any of these. Null is returned when the bindings are
 * not the three expected types or the row is empty.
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
    public class DataCellConverter : IMultiValueConverter
    {
        public object Convert(object[] values, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            string retval = null;

            if (values != null && values.Length == 3 && values[0] is IntRef && values[1] is DataItemsCollection &&  values[2] is FrameDefinition)
            {
                IntRef ir = (IntRef)values[0];
                DataItemsCollection items = (DataItemsCollection)values[1];

                DataItem item = items.GetItem(ir);

                if (item.IsNotEmpty)
                {
                    FrameDefinition headerDef = (FrameDefinition)values[2];

                    Header header = null;
                    // The first header whose key equals the frame's header type is used. With no
                    // match, header stays null and the HeaderStore codes below are tried.
                    header = headerDef.Header.FirstOrDefault(x => x.Key == item.HeaderType);

                    StringBuilder val = new StringBuilder();
                    if (item.IsLow)
                        val.Append("LTX.");

                    if (header != null)
                    {
                        // A routed header with no destination bytes falls through to the plain
                        // header name.
                        if (header.IsRouted && item.Destination != null && item.Destination.Length>0 )
                        {
                            // Acks and errors travel back along the route, so the path is written
                            // from the destination toward the source with <- arrows. The arrow
                            // follows the start node when DestHop is 0, or else the repeater whose
                            // value equals DestHop. Example: Destination [5], Repeaters [3, 2],
                            // DestHop 0 and Source 1 give Routed:(5)<-3 - 2 - (1).
                            if (header.IsAck || header.IsError)
                            {
                                val.Append(Tools.FormatStr("Routed:({0})", item.Destination[0]));
                                if (item.DestHop == 0)
                                    val.Append("<-");
                                else
                                    val.Append(" - ");
                                // A null repeater list leaves only the two end nodes joined by the
                                // first separator, as in Routed:(5)<-(1).
                                if (item.Repeaters != null)
                                {
                                    foreach (byte rep in item.Repeaters)
                                    {
                                        if (rep == item.DestHop)
                                            val.Append(Tools.FormatStr("{0}<-", rep));
                                        else
                                            val.Append(Tools.FormatStr("{0} - ", rep));
                                    }
                                }
                                val.Append(Tools.FormatStr("({0})", item.Source));
                            }
                            else
                            {
                                // Other routed frames run from source to destination. Example:
                                // Source 1, Repeaters [2, 3], SrcHop 2 and Destination [5] give
                                // Routed:(1) - 2->3 - (5).
                                val.Append(Tools.FormatStr("Routed:({0})", item.Source));
                                if (item.SrcHop == 0)
                                    val.Append("->");
                                else
                                    val.Append(" - ");
                                if (item.Repeaters != null)
                                {
                                    foreach (byte rep in item.Repeaters)
                                    {
                                        if (rep == item.SrcHop)
                                            val.Append(Tools.FormatStr("{0}->", rep));
                                        else
                                            val.Append(Tools.FormatStr("{0} - ", rep));
                                    }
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

                    // A header type that matches no definition and none of the three HeaderStore
                    // codes yields just the prefix or an empty string.
                    retval = val.ToString();

                }
                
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
