/*
 * Launcher entry point that starts MainActivity and finishes itself at once; NoHistory keeps it
 * off the back stack.
 */
using Android.App;
using Android.Content;
using Android.OS;

namespace Velnefen.Droid
{
    [Activity(Label = "Velnefen", Icon = "@drawable/icon", MainLauncher = true, NoHistory = true)]
    public class LauncherActivity : Activity
    {
        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            StartActivity(new Intent(this, typeof(MainActivity)));
            Finish();
        }
    }
}
