/*
 * Formats a DateTime binding value, first moved to local time, through
 * DateTimeHelper.ToPersianDateTimeString with its long flag set. Any other value gives null, and
 * converting back is not supported.
 */
using System;
using System.Globalization;
using Velnefen.Helpers;
using Xamarin.Forms;

namespace Velnefen.Framework.Converters
{
    public class LongPersianDateConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // ToLocalTime treats a DateTime whose Kind is Unspecified as UTC.
            return value is DateTime dt ? DateTimeHelper.ToPersianDateTimeString(dt.ToLocalTime(), true) : null;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
