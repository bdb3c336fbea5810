/*
 * Starts an activity from the application context rather than from an activity.
 */
using Android.App;
using Android.Content;
using System;

namespace Velnefen.Droid
{
    public static class Extensions
    {
        public static void StartNewActivity(this Intent intent)
        {
            if (intent == null)
            {
                throw new ArgumentNullException(nameof(intent));
            }
            // SetFlags replaces any flags the caller set. NewTask is needed because
            // Application.Context is not an activity.
            intent.SetFlags(ActivityFlags.ClearTop);
            intent.AddFlags(ActivityFlags.NewTask);
            Application.Context.StartActivity(intent);
        }
    }
}
