/*
 * Turns a bound PasswordBox into a delegate that reads its SecurePassword on each call, so the
 * password is taken when invoked rather than at binding time; converting back is not supported.
 */
using System;
using System.Globalization;
using System.Security;
using System.Windows.Controls;
using System.Windows.Data;

namespace Brironix.CloudFactory.Shared.GUI
{
  public class PasswordBoxToSecureStringConverter : IValueConverter
  {
    /// <summary>
    /// The cast runs only when the delegate is called, so a non-PasswordBox value fails then with
    /// InvalidCastException.
    /// </summary>
    public object Convert(object value, Type targetType, object parameter, CultureInfo culture) => (Func<SecureString>) (() => ((PasswordBox) value).SecurePassword);

    public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) => throw new NotSupportedException();
  }
}
