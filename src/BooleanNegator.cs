/*
 * One-way WPF value converter that inverts a boolean, for binding to the opposite of a flag.
 */
using System;
using System.Globalization;
using System.Windows.Data;

namespace Brironix.CloudFactory.Shared.GUI
{
    public class BooleanNegator : IValueConverter
    {
        public object Convert(object value, Type targetType,
            object parameter, CultureInfo culture)
        {
            // The unboxing cast throws if the bound value is null or not a bool.
            return !(bool) value;
        }

        public object ConvertBack(object value, Type targetType,
            object parameter, CultureInfo culture)
        {
            // Only one-way bindings may use this converter; any write-back throws.
            throw new NotSupportedException();
        }
    }
}
