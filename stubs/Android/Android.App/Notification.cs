// Stand-in for Android's Notification: its title and lines.
using System.Collections.Generic;

namespace Android.App
{
    public class Notification
    {
        public string Title { get; internal set; }

        public IList<string> Lines { get; } = new List<string>();

        public override string ToString() => Title + ": " + string.Join(", ", Lines);
    }
}
