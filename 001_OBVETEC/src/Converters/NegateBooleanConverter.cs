using System;
using System.Globalization;
using Xamarin.Forms;

namespace OBVETEC.Converters
{
    /// <summary>
    /// Inverse un booléen (affiche une vue quand une autre est cachée).
    /// </summary>
    public class NegateBooleanConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return !(value is bool b && b);
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return !(value is bool b && b);
        }
    }
}
