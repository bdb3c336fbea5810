// Stand-in for Android's ISharedPreferencesEditor: the members the app calls.
namespace Android.Content
{
    public interface ISharedPreferencesEditor
    {
        ISharedPreferencesEditor PutBoolean(string key, bool value);

        void Apply();
    }
}
