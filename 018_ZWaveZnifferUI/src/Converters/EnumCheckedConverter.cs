/*
 * Maps an int property to a radio-button style bool. It is true when the value equals the integer
 * parsed from the string parameter. A checked box writes that integer back.
 */
using System;
using System.Windows.Data;

namespace ZWaveZnifferUI.Converters
{
    class EnumCheckedConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            bool retVal = false;

            // A non-numeric parameter makes Int32.Parse throw FormatException.
            if (value != null && value is int && parameter != null && parameter is string)
                retVal = (int)value == Int32.Parse((string)parameter);

            return retVal;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            object retVal = Binding.DoNothing;

            // Unchecking yields Binding.DoNothing, so only the newly checked button writes to the
            // source.
            if (value != null && value is bool && parameter != null && parameter is string && (bool)value)
                retVal = Int32.Parse((string)parameter);

            return retVal;
        }

}
}
