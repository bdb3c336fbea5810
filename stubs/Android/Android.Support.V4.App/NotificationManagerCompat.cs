// Stand-in for the Android support library's NotificationManagerCompat: posts and cancels notifications on the screen.
using System.Collections.Generic;
using Android.App;
using Android.Content;

namespace Android.Support.V4.App
{
    public class NotificationManagerCompat
    {
        private static readonly NotificationManagerCompat Manager = new NotificationManagerCompat();

        private static readonly Dictionary<int, Notification> Posted = new Dictionary<int, Notification>();

        /// <summary>
        /// Not in the support library: the notifications posted and not yet cancelled, by id.
        /// </summary>
        public static IReadOnlyDictionary<int, Notification> Shown => Posted;

        public static NotificationManagerCompat From(Context context)
        {
            return Manager;
        }

        public void Notify(int id, Notification notification)
        {
            lock (Posted)
                Posted[id] = notification;
            Phone.Show("notification " + id, notification.ToString());
        }

        public void Cancel(int id)
        {
            lock (Posted)
                if (!Posted.Remove(id))
                    return;
            Phone.Show("notification " + id, "cancelled");
        }
    }
}
