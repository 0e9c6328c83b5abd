/*
 * Converts a bound value to a Visibility, showing the element only for a boxed true.
 */
using System;
using System.Windows.Data;
using System.Windows;

namespace Zalrilia.PC.Common.Converter
{
    public class IsShowConverter:IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Only a boxed bool true matches. False, other types and strings such as "true" all
            // give Collapsed.
            if (value.Equals(true))
            {
                return Visibility.Visible;
            }
            else
            {
                return Visibility.Collapsed;
            }
        }

        /// <summary>
        /// Throws, so the converter works only in one-way bindings.
        /// </summary>
        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
           throw new NotSupportedException();
        }
    }
}
