using System;

namespace Pridevex.ZWave.XMLCodeGeneratorLibrary.Helpers
{
    /// <summary>
    /// static class that contains helper methods which is used to convert
    /// values represented in one format to another format.
    /// </summary>
    public static class Converter
    {
        /// <summary>
        /// Formats a byte as "0x" followed by two uppercase hex digits, so 10 becomes "0x0A".
        /// </summary>
        public static string getHex(byte key)
        {
            return string.Format("0x{0:X2}", key);
        }
        /// <summary>
        /// A "0x" or "0X" prefix selects base 16; any other text is parsed as decimal, so "0x1F"
        /// and "31" both give 31. Values outside 0 to 255 throw OverflowException.
        /// </summary>
        public static byte GetByte(string str)
        {
            if (str.StartsWith("0x") || str.StartsWith("0X"))
            {
                return Convert.ToByte(str,16);
            }
            else
            {
                return Convert.ToByte(str);
            }
        }
        #region public static methods

        /// <summary>
        /// converts the given input string to System.DateTime.
        /// </summary>
        /// <param name="value">string representation of the Date and Time</param>
        /// <returns>DateTime</returns>
        public static DateTime getDateTime(string value)
        {
            // Parsing follows the current culture, so text written by getString on one culture may
            // not parse on another.
            return DateTime.Parse(value);
        }

        /// <summary>
        /// converts the System.DateTime to its equivalent string representation
        /// </summary>
        /// <param name="value">System.DateTime</param>
        /// <returns>string representation of the time</returns>
        public static string getString(DateTime value)
        {
            return value.ToString();
        }

        #endregion
    }
}
