// Stand-in for Xamarin.Forms.Platform.Android's AndroidTicker: while enabled, a frame every 16 ms on the main thread.
using System;
using Android.OS;
using Xamarin.Forms.Internals;

namespace Xamarin.Forms.Platform.Android
{
    internal class AndroidTicker : Ticker
    {
        /// <summary>
        /// Fixed 16 ms gaps here; Xamarin.Forms on Android times frames by the display's refresh.
        /// </summary>
        private static readonly TimeSpan FrameTime = TimeSpan.FromMilliseconds(16);
        private int _run;

        protected override void EnableTimer()
        {
            var run = ++_run;
            void Frame()
            {
                if (run != _run)
                    return;
                SendSignals();
                Looper.MainLooper.PostDelayed(Frame, FrameTime);
            }
            Looper.MainLooper.PostDelayed(Frame, FrameTime);
        }

        protected override void DisableTimer()
        {
            _run++;
        }
    }
}
