/*
 * Android's ISettings, registered with the Xamarin.Forms DependencyService, stores
 * ShowNotifications in the private "settings" shared preferences. The getter gives true while the
 * key is absent. The setter writes with Apply, which stores asynchronously. Instance and the copy
 * the DependencyService creates share state only through that file.
 */
using Android.Content;
using Velnefen.Framework;
using Xamarin.Forms;

[assembly: Dependency(typeof(Velnefen.Droid.Settings))]

namespace Velnefen.Droid
{
    public class Settings : ISettings
    {
        private const string ShowNotificationsKey = "ShowNotifications";

        public static Settings Instance { get; } = new Settings();

        public static string ServerBaseUrl => DataManager.ApiEndpoint;

        private static ISharedPreferences Preferences => Android.App.Application.Context.GetSharedPreferences("settings", FileCreationMode.Private);

        public bool ShowNotifications
        {
            get { return Preferences.GetBoolean(ShowNotificationsKey, true); }
            set { Preferences.Edit().PutBoolean(ShowNotificationsKey, value).Apply(); }
        }
    }
}
