/*
 * Maps a bool binding value to TrueObject or FalseObject, and maps a value back to true only when
 * it equals TrueObject.
 */
using System;
using System.Globalization;
using Xamarin.Forms;

namespace Velnefen.Framework.Converters
{
    public class BooleanToObjectConverter<T> : IValueConverter
    {
        public T TrueObject { get; set; }
        public T FalseObject { get; set; }

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // The value must be a boxed bool; null or any other type throws on the cast.
            return (bool)value ? TrueObject : FalseObject;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Any value other than TrueObject, FalseObject included, gives false.
            return Equals(value, TrueObject);
        }
    }
}
