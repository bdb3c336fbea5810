// Stand-in for Xamarin.Forms.Platform.Android's Forms: gives Xamarin.Forms what the Android platform gives.
using Android.Content;
using Android.OS;
using Xamarin.Forms.Internals;
using Xamarin.Forms.Platform.Android;

namespace Xamarin.Forms
{
    public static class Forms
    {
        public static Context Context { get; private set; }

        public static void Init(Context activity, Bundle bundle)
        {
            Context = activity;
            Device.PlatformServices = new AndroidPlatformServices();
            // Always Phone here; Xamarin.Forms on Android picks Phone or Tablet by screen size.
            Device.SetIdiom(TargetIdiom.Phone);
            Ticker.SetDefault(null);
            DependencyService.Register<ISystemResourcesProvider, ResourcesProvider>();
            Registrar.Registered.Register(typeof(Label), typeof(LabelRenderer));
            Registrar.RegisterAll(new[] { typeof(ExportRendererAttribute) });
        }
    }
}
