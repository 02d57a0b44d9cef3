/*
 * Turns one captured frame into the text of its application column, from three bound values: a row
 * reference, the item collection it points into, and the loaded Z-Wave command definitions.
 * Special frames get fixed labels. Otherwise the first two payload bytes are matched against
 * command class keys and command keys. A null result means the bindings were not the expected
 * types or the row is empty. An empty string means a frame with no payload or no loaded
 * definitions.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Data;
using Utils;
using ZWave.Xml.Application;
using ZWave.ZnifferApplication.Data;

namespace ZWaveZnifferUI.Converters
{
    public class ApplicationCellConverter : IMultiValueConverter
    {
        public object Convert(object[] values, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            string retval = null;

            // All three values must be present and of exactly these types; otherwise the cell gets
            // null.
            if (values != null && values.Length == 3 && values[0] is IntRef && values[1] is DataItemsCollection && values[2] is ZWaveDefinition)
            {
                IntRef ir = (IntRef)values[0];
                DataItemsCollection items = (DataItemsCollection)values[1];

                DataItem item = items.GetItem(ir);

                if (item.IsNotEmpty)
                {
                    ZWaveDefinition appDef = (ZWaveDefinition)values[2];

                    // PARSE_ERROR stays as the result when a payload is present but no command
                    // class key equals its first byte.
                    retval = "PARSE_ERROR";
                    // Header types 25 to 27 and 28 to 30 are labeled as routed acks and routed
                    // errors without reading the payload.
                    if (item.IsWakeupBeam)
                        retval = Tools.FormatStr("WakeUp Beam({0}).", item.WakeupCounter);
                    else if ((item.HeaderType == 25) ||
                        (item.HeaderType == 26) ||
                        (item.HeaderType == 27))
                        retval = "Routed Ack";
                    else if ((item.HeaderType == 28) ||
                        (item.HeaderType == 29) ||
                        (item.HeaderType == 30))
                        retval = "Routed Error";

                    else if (item.Payload != null && item.Payload.Length > 0
                        && appDef != null && appDef.CommandClasses != null)
                    {
                        // Any exception from the lookup is dropped, leaving whatever text was set
                        // before it.
                        try
                        {
                            // Each class key goes through Tools.GetByte before it is compared with
                            // the first payload byte.
                            IEnumerable<CommandClass> colCl = appDef.CommandClasses.Where(x => x != null && Tools.GetByte(x.Key) == item.Payload[0]);
                            if (colCl != null)
                                foreach (CommandClass cl in colCl)
                                {
                                    bool found = false;
                                    // The class name stays as the result even when no command
                                    // matches. If several classes share the key and none matches a
                                    // command, the last one's name wins. Example: payload [K, C]
                                    // with a class keyed K that has a command keyed C gives that
                                    // command's text.
                                    retval = cl.Text;
                                    if (item.Payload.Length > 1 && cl.Command != null)
                                    {
                                        IEnumerable<ZWave.Xml.Application.Command> colCmd =
                                            cl.Command.Where(x => x != null && Tools.GetByte(x.Key) == item.Payload[1]);
                                        if (colCmd != null)
                                            foreach (ZWave.Xml.Application.Command cmd in colCmd)
                                            {
                                                retval = cmd.Text;
                                                found = true;
                                                break;
                                            }

                                    }
                                    // Stops at the first class whose command matched, so a later
                                    // class cannot overwrite its command text.
                                    if (found)
                                        break;
                                }
                        }
                        catch (Exception)
                        {
                        }
                    }
                    else
                        retval = "";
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
