// Stand-in for Android's AssetManager: opens files of the app's Assets folder (next to the app's assembly).
using System.IO;

namespace Android.Content.Res
{
    public class AssetManager
    {
        private readonly string _root;

        public AssetManager(string root)
        {
            _root = root;
        }

        public Stream Open(string fileName)
        {
            return File.OpenRead(Path.Combine(_root, fileName));
        }
    }
}
