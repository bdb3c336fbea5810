// Stand-in for Android's shared preferences: key=value lines in shared_prefs/<name> in the app's storage.
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Android.App;

namespace Android.Content
{
    internal class SharedPreferences : ISharedPreferences, ISharedPreferencesEditor
    {
        private static readonly Dictionary<string, SharedPreferences> Opened = new Dictionary<string, SharedPreferences>();
        private readonly string _path;
        private readonly Dictionary<string, string> _values;

        private SharedPreferences(string path)
        {
            _path = path;
            _values = File.Exists(path)
                ? File.ReadAllLines(path).Select(l => l.Split('=', 2)).ToDictionary(p => p[0], p => p[1])
                : new Dictionary<string, string>();
        }

        public static SharedPreferences Open(string name)
        {
            var path = Path.Combine(Phone.DeviceDir, "shared_prefs", name);
            lock (Opened)
                return Opened.TryGetValue(path, out var opened) ? opened : Opened[path] = new SharedPreferences(path);
        }

        public bool GetBoolean(string key, bool defValue)
        {
            lock (_values)
                return _values.TryGetValue(key, out var value) ? bool.Parse(value) : defValue;
        }

        /// <summary>
        /// Returns this same object, so each Put changes what GetBoolean reads at once, unlike
        /// Android, whose editor keeps its changes apart until Apply or Commit.
        /// </summary>
        public ISharedPreferencesEditor Edit()
        {
            return this;
        }

        public ISharedPreferencesEditor PutBoolean(string key, bool value)
        {
            lock (_values)
                _values[key] = value.ToString();
            return this;
        }

        public void Apply()
        {
            Directory.CreateDirectory(Path.GetDirectoryName(_path));
            lock (_values)
                File.WriteAllLines(_path, _values.Select(p => p.Key + "=" + p.Value));
        }
    }
}
