/*
 * Checks how dates are shown to the user: relative text for recent times, Persian calendar dates
 * for older ones, and the value converters the views bind through. The class sits in the "App"
 * collection, so xUnit never runs it in parallel with the other app tests.
 */
using System;
using System.Globalization;
using Velnefen.Droid;
using Velnefen.Framework.Converters;
using Velnefen.Helpers;
using Xunit;

namespace Velnefen.Tests
{
    [Collection("App")]
    public class DateTests
    {
        [Fact]
        public void PrettyDatesFollowTheAge()
        {
            // One read of the clock serves all three relative cases, so each offset is measured
            // from the same instant.
            var now = DateTime.UtcNow;
            Assert.Equal("هم اکنون", DateTimeHelper.ToPrettyDateTime(now.AddSeconds(-30)));
            // 5.5 minutes back shows "5", so partial minutes are dropped rather than rounded; the
            // 3.5 hours case shows the same for hours.
            Assert.Equal("5 دقیقه پیش", DateTimeHelper.ToPrettyDateTime(now.AddMinutes(-5.5)));
            Assert.Equal("3 ساعت پیش", DateTimeHelper.ToPrettyDateTime(now.AddHours(-3.5)));
            // Older times fall back to the bare Persian date; 21 March 2025 is expected as the
            // first day of 1404.
            Assert.Equal("1404/01/01", DateTimeHelper.ToPrettyDateTime(new DateTime(2025, 3, 21, 12, 0, 0, DateTimeKind.Utc)));
        }

        [Fact]
        public void PersianDatesCarryTheTimeOnlyWhenLong()
        {
            var formatter = new PersianDateTimeFormatter();
            // The day before 1404/01/01 is expected as 1403/12/30, so the final month of 1403 has
            // 30 days.
            var date = new DateTime(2025, 3, 20, 23, 5, 9);
            Assert.Equal("1403/12/30", formatter.ToPersianDateTimeString(date, false));
            // The long form appends " - " and a 24-hour HH:mm:ss time to the short date.
            Assert.Equal("1403/12/30 - 23:05:09", formatter.ToPersianDateTimeString(date, true));
        }

        [Fact]
        public void ConvertersTurnValuesForTheViews()
        {
            var culture = CultureInfo.InvariantCulture;
            Assert.Equal(false, new NegateBooleanConverter().Convert(true, typeof(bool), null, culture));
            var converter = new BooleanToObjectConverter<string> { TrueObject = "read", FalseObject = "unread" };
            Assert.Equal("unread", converter.Convert(false, typeof(string), null, culture));
            Assert.Equal("read", converter.Convert(true, typeof(string), null, culture));
            var date = new DateTime(2025, 3, 21, 8, 0, 0, DateTimeKind.Utc);
            // The expected time is built from ToLocalTime, so the converter is expected to shift
            // UTC to local time before formatting. 08:00 UTC stays on 1404/01/01 for any offset
            // from −8 to +14 hours.
            Assert.Equal("1404/01/01 - " + date.ToLocalTime().ToString("HH:mm:ss"),
                new LongPersianDateConverter().Convert(date, typeof(string), null, culture));
        }
    }
}
