// Stand-in for Android's TextView: a label's native control (headless, it draws nothing).
using Android.Graphics;
using Android.Views;

namespace Android.Widget
{
    public class TextView : View
    {
        public Typeface Typeface { get; set; }
    }
}
