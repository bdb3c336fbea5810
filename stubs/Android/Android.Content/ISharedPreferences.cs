// Stand-in for Android's ISharedPreferences: the members the app calls.
namespace Android.Content
{
    public interface ISharedPreferences
    {
        bool GetBoolean(string key, bool defValue);

        ISharedPreferencesEditor Edit();
    }
}
