// Stand-in for Android's Intent: a component (activity or service type) or an action with data.
using System;

namespace Android.Content
{
    public class Intent
    {
        public const string ActionDial = "android.intent.action.DIAL";

        public Intent(Context packageContext, Type type)
        {
            Component = type;
        }

        public Intent(string action, Android.Net.Uri uri)
        {
            Action = action;
            Data = uri;
        }

        public Type Component { get; }

        public string Action { get; }

        public Android.Net.Uri Data { get; }

        public Intent SetFlags(ActivityFlags flags) => this;

        public Intent AddFlags(ActivityFlags flags) => this;
    }
}
