// Stand-in for Android's Context: assets, activities, services and preferences go through the host (Android.App.Phone).
using Android.App;
using Android.Content.Res;

namespace Android.Content
{
    public abstract class Context
    {
        public AssetManager Assets => new AssetManager(Phone.AssetsDir);

        public void StartActivity(Intent intent) => Phone.StartActivity(intent);

        public void StartService(Intent service) => Phone.StartService(service);

        public ISharedPreferences GetSharedPreferences(string name, FileCreationMode mode) => SharedPreferences.Open(name);
    }
}
