// Stand-in for Android's Typeface: a font read from the app's assets; a missing asset throws, as on Android.
using Android.Content.Res;

namespace Android.Graphics
{
    public class Typeface
    {
        public string Name { get; private set; }

        public static Typeface CreateFromAsset(AssetManager mgr, string path)
        {
            using (mgr.Open(path))
                return new Typeface { Name = path };
        }
    }
}
