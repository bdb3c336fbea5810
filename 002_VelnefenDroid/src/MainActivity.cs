/*
 * Hosts the Xamarin.Forms application, records whether it is in the foreground, and starts
 * VelnefenService each time it comes back to the foreground.
 */
using Android.App;
using Android.Content.PM;
using Android.OS;

namespace Velnefen.Droid
{
    /// <summary>
    /// Rotation and screen-size changes are handled without recreating the activity.
    /// </summary>
    [Activity(Label = "Velnefen", Icon = "@drawable/icon", MainLauncher = false,ConfigurationChanges =ConfigChanges.Orientation | ConfigChanges.ScreenSize)]
    public class MainActivity : global::Xamarin.Forms.Platform.Android.FormsAppCompatActivity
    {
        public static bool IsRunning { get; private set; }
        protected override void OnCreate(Bundle bundle)
        {
            // The toolbar and tab layouts are assigned before base.OnCreate, which uses them.
            ToolbarResource = Resource.Layout.Toolbar;
            TabLayoutResource = Resource.Layout.Tabbar;
            base.OnCreate(bundle);
            // Forms.Init runs before the image-circle renderer is set up and before the app is
            // loaded.
            Xamarin.Forms.Forms.Init(this, bundle);

            ImageCircle.Forms.Plugin.Droid.ImageCircleRenderer.Init();
            LoadApplication(new App());
        }

        protected override void OnPause()
        {
            base.OnPause();
            IsRunning = false;
        }

        protected override void OnResume()
        {
            base.OnResume();
            IsRunning = true;
            // This runs on every resume. If the service is already running, Android delivers the
            // intent to it again instead of starting a second one.
            StartService(new Android.Content.Intent(this, typeof(VelnefenService)));
        }
    }
}
