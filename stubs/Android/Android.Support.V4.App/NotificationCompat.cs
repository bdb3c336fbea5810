// Stand-in for the Android support library's NotificationCompat: builds a Notification.
using Android.App;
using Android.Content;

namespace Android.Support.V4.App
{
    public class NotificationCompat
    {
        public class Style
        {
            internal Notification Notification { get; } = new Notification();
        }

        public class InboxStyle : Style
        {
            public InboxStyle AddLine(string cs)
            {
                Notification.Lines.Add(cs);
                return this;
            }
        }

        public class Builder
        {
            private Style _style = new Style();
            private string _title;

            public Builder(Context context)
            {
            }

            /// <summary>
            /// This and the next two ignore their values, while the support library's builder keeps
            /// them in the notification it builds.
            /// </summary>
            public Builder SetAutoCancel(bool autoCancel) => this;

            public Builder SetContentIntent(PendingIntent intent) => this;

            public Builder SetSmallIcon(int icon) => this;

            public Builder SetContentTitle(string title)
            {
                _title = title;
                return this;
            }

            public Builder SetStyle(Style style)
            {
                _style = style;
                return this;
            }

            public Notification Build()
            {
                _style.Notification.Title = _title;
                return _style.Notification;
            }
        }
    }
}
