// Stand-in for Android's PendingIntent: an intent to start later (a tapped notification); nothing taps it here.
using Android.Content;

namespace Android.App
{
    public class PendingIntent
    {
        public static PendingIntent GetActivity(Context context, int requestCode, Intent intent, PendingIntentFlags flags) => new PendingIntent();
    }
}
