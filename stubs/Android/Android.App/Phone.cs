// Stand-in only, no such class on Android: the phone's part (tapping the icon, the main thread, the screen) for the example and tests.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Threading;
using System.Threading.Tasks;
using Android.Content;
using Android.OS;

namespace Android.App
{
    public static class Phone
    {
        private static readonly Dictionary<Type, Service> Services = new Dictionary<Type, Service>();
        private static Activity _resumed;
        private static int _starting;
        private static int _startId;

        public static string DeviceDir => Path.GetFullPath(Environment.GetEnvironmentVariable("VELNEFEN_DEVICE_DIR") ?? "device");

        public static Task Ended => Looper.MainLooper?.Ended ?? Task.CompletedTask;

        public static Exception Fault => Looper.MainLooper?.Fault;

        internal static string AssetsDir { get; private set; }

        public static void TapIcon(Assembly app)
        {
            var device = DeviceDir;
            Directory.CreateDirectory(Path.Combine(device, "Documents"));
            Directory.CreateDirectory(Path.Combine(device, "Pictures"));
            Environment.SetEnvironmentVariable("HOME", device);
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", Path.Combine(device, ".config"));
            AssetsDir = Path.Combine(Path.GetDirectoryName(app.Location), "Assets");
            if (Looper.MainLooper?.Ended.IsCompleted != false)
                Looper.Prepare();
            var launcher = app.GetTypes().Single(t => t.GetCustomAttribute<ActivityAttribute>()?.MainLauncher == true);
            StartActivity(new Intent(Application.Context, launcher).SetFlags(ActivityFlags.NewTask));
            while (Invoke(() => _starting).GetAwaiter().GetResult() > 0)
            {
            }
        }

        public static Task Invoke(Action action) => Invoke(() =>
        {
            action();
            return true;
        });

        public static Task<T> Invoke<T>(Func<T> func)
        {
            var looper = Looper.MainLooper ?? throw new InvalidOperationException("The app is not running.");
            var result = new TaskCompletionSource<T>(TaskCreationOptions.RunContinuationsAsynchronously);
            looper.Ended.ContinueWith(t => result.TrySetException(looper.Fault ?? new InvalidOperationException("The app is not running.")));
            looper.Post(() =>
            {
                try
                {
                    result.TrySetResult(func());
                }
                catch (Exception e)
                {
                    result.TrySetException(e);
                    throw;
                }
            });
            return result.Task;
        }

        public static void Stop()
        {
            var looper = Looper.MainLooper;
            if (looper == null)
                return;
            looper.Post(() =>
            {
                _resumed?.Pause();
                _resumed = null;
                foreach (var service in Services.Values)
                    service.OnDestroy();
            });
            looper.QuitSafely();
            looper.Ended.Wait();
            Services.Clear();
            if (looper.Fault != null)
                ExceptionDispatchInfo.Throw(looper.Fault);
        }

        internal static void Show(string what, string text) => Console.WriteLine("[" + what + "] " + text);

        /// <summary>
        /// Android opens the dialer for this action; this stub only prints the number.
        /// </summary>
        internal static void StartActivity(Intent intent)
        {
            if (intent.Action == Intent.ActionDial)
            {
                Show("dial", intent.Data.ToString());
                return;
            }
            Interlocked.Increment(ref _starting);
            Looper.MainLooper.Post(() =>
            {
                Interlocked.Decrement(ref _starting);
                _resumed?.Pause();
                _resumed = null;
                // Each start creates a new activity and pauses the previous one. This stub ignores
                // the intent's flags, while Android honours flags such as SingleTop and ClearTop.
                var activity = (Activity)Activator.CreateInstance(intent.Component);
                activity.Create();
                if (!activity.IsFinishing)
                    (_resumed = activity).Resume();
            });
        }

        internal static void StartService(Intent intent)
        {
            Looper.MainLooper.Post(() =>
            {
                if (!Services.TryGetValue(intent.Component, out var service))
                {
                    Services[intent.Component] = service = (Service)Activator.CreateInstance(intent.Component);
                    service.OnCreate();
                }
                service.OnStartCommand(intent, 0, ++_startId);
            });
        }
    }
}
