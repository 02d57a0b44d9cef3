/*
 * Converts between a payload filter and the search text the user types. Converting forward shows
 * the filter's stored search string. Converting back scans the command classes in the view passed
 * as the converter parameter. For every command whose text contains the typed string, ignoring
 * case, it collects an index pair of class key and command key.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Data;
using ZWave.Xml.Application;
using System.Windows.Controls;
using ZWave.ZnifferApplication.Data;
using ZWaveZniffer.Colors;

using Utils;

namespace ZWaveZnifferUI.Converters
{
    public class ApplicationFilterConverter : IValueConverter
    {
        #region IValueConverter Members

        /// <summary>
        /// Returns null unless the value is a FilterPayloadObject and the parameter is a
        /// CollectionViewSource.
        /// </summary>
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            object obj = null;
            if (value != null && value is ZWave.ZnifferApplication.Data.FilterPayloadObject && parameter is CollectionViewSource)
            {
                FilterPayloadObject filterPayloadObject = (FilterPayloadObject)value;
                obj = filterPayloadObject.SearchString;
            }
            return obj;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            FilterPayloadObject filterPayloadObject = new FilterPayloadObject();
            filterPayloadObject.Indexes = new List<ByteIndex[]>();
            if (value is string && parameter is CollectionViewSource)
            {
                String textValue = (string)value;
                filterPayloadObject.SearchString = textValue;
                // Text of two characters or fewer keeps the search string but matches nothing, so
                // the result is null. For example, "sw" yields null while "swi" is searched.
                if (textValue != string.Empty && textValue.Length > 2)
                {
                    CollectionViewSource list = (CollectionViewSource)parameter;
                    // Only items in the view are scanned, so any filtering applied to that view
                    // narrows the matches.
                    foreach (Object commandGroupItem in list.View)
                    {
                        if (commandGroupItem is CommandClass)
                        {
                            CommandClass commandGroup = (CommandClass)commandGroupItem;
                            if (commandGroup.Command != null)
                            {
                                foreach (Command command in commandGroup.Command.Where(x => x.Text.IndexOf(textValue, StringComparison.OrdinalIgnoreCase) >= 0))
                                {
                                    filterPayloadObject.Indexes.Add(new ByteIndex[] { new ByteIndex(commandGroup.KeyId), new ByteIndex(command.KeyId) });
                                }
                            }
                        }
                    }
                }
            }
            else
            {
                return Binding.DoNothing;
            }
            // Returns null rather than an empty filter when nothing matches. A non-string value or
            // a wrong parameter returns Binding.DoNothing instead, leaving the source unchanged.
            return filterPayloadObject.Indexes.Count > 0 ? filterPayloadObject : null;
        }

        #endregion
    }
}
