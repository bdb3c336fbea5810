/*
 * Formats a DateTime as a Persian-calendar date string, registered through the Xamarin.Forms
 * DependencyService for shared code.
 */
using System;
using System.Globalization;
using Velnefen.Framework;

[assembly: Xamarin.Forms.Dependency(typeof(Velnefen.Droid.PersianDateTimeFormatter))]

namespace Velnefen.Droid
{
    public class PersianDateTimeFormatter : IPersianDateTimeFormatter
    {
        private static readonly PersianCalendar PersianCalendar = new PersianCalendar();

        public string ToPersianDateTimeString(DateTime dt, bool @long)
        {
            // Year, month and day come from the calendar, with month and day zero-padded, such as
            // 1399/01/05; @long appends 24-hour time, such as " - 08:05:03".
            var result = $"{PersianCalendar.GetYear(dt)}/{PersianCalendar.GetMonth(dt):00}/{PersianCalendar.GetDayOfMonth(dt):00}";
            if (@long)
                result += $" - {dt.Hour:00}:{dt.Minute:00}:{dt.Second:00}";
            return result;

        }
    }
}
