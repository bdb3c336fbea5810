// Stand-in for Android's Activity: the host (Android.App.Phone) runs its lifecycle on the main thread.
using Android.Content;
using Android.OS;

namespace Android.App
{
    public class Activity : Context
    {
        public bool IsFinishing { get; private set; }

        public void Finish() => IsFinishing = true;

        protected virtual void OnCreate(Bundle savedInstanceState)
        {
        }

        protected virtual void OnResume()
        {
        }

        protected virtual void OnPause()
        {
        }

        internal void Create() => OnCreate(null);

        internal void Resume() => OnResume();

        internal void Pause() => OnPause();
    }
}
