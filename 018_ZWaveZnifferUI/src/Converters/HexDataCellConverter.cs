/*
 * Shows the raw bytes of the frame behind a row reference as space-separated hex, looked up in the
 * item collection bound alongside it.
 */
using System;
using System.Windows.Data;
using Utils;
using ZWave.Xml.Application;
using ZWave.ZnifferApplication.Data;

namespace ZWaveZnifferUI.Converters
{
    public class HexDataCellConverter : IMultiValueConverter
    {
        public object Convert(object[] values, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            string retval = null;

            if (values != null && values.Length == 2 && values[0] is IntRef && values[1] is DataItemsCollection)
            {
                IntRef ir = (IntRef)values[0];
                DataItemsCollection items = (DataItemsCollection)values[1];

                DataItem item = items.GetItem(ir);

                // An empty row or a frame without a data buffer leaves the result null, as do
                // bindings that are not a row reference and a collection.
                if (item.IsNotEmpty && item.DataBuffer != null)
                {
                    retval = Tools.GetHex(item.DataBuffer, " ", false);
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
