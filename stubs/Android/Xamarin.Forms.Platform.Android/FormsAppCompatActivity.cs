// Stand-in for Xamarin.Forms.Platform.Android's FormsAppCompatActivity: shows the application's MainPage.
using Android.App;

namespace Xamarin.Forms.Platform.Android
{
    public class FormsAppCompatActivity : Activity
    {
        public static int ToolbarResource { get; set; }

        public static int TabLayoutResource { get; set; }

        protected void LoadApplication(Application application)
        {
            // Later MainPage changes go unshown, unlike Xamarin.Forms.
            Platform.SetPage(application.MainPage);
        }
    }
}
