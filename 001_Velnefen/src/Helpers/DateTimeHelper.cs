/*
 * Turns a UTC timestamp into a short Persian relative phrase for recent times, and otherwise into
 * a full Persian date produced by a platform-supplied formatter.
 */
using Velnefen.Framework;
using System;
using Xamarin.Forms;

namespace Velnefen.Helpers
{
    public static class DateTimeHelper
    {
        private static readonly IPersianDateTimeFormatter Formatter = DependencyService.Get<IPersianDateTimeFormatter>();

        public static string ToPrettyDateTime(DateTime dt)
        {
            // dt is treated as UTC. A future dt gives a negative span and falls into the first
            // branch. For example, 90 minutes ago gives span.Hours = 1.
            var span = DateTime.UtcNow - dt;
            if (span < TimeSpan.FromMinutes(1))
                return "هم اکنون";
            if (span < TimeSpan.FromHours(1))
                return string.Format("{0} دقیقه پیش", span.Minutes);
            if (span < TimeSpan.FromDays(1))
                return string.Format("{0} ساعت پیش", span.Hours);
            return ToPersianDateTimeString(dt.ToLocalTime());
        }

        public static string ToPersianDateTimeString(DateTime dt, bool @long = false)
        {
            return Formatter.ToPersianDateTimeString(dt, @long);
        }
    }
}
