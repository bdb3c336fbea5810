// Stand-in for Xamarin.Forms.Platform.Android's ResourcesProvider: the device styles, sized as Android's text appearances.
using Xamarin.Forms.Internals;

namespace Xamarin.Forms.Platform.Android
{
    internal class ResourcesProvider : ISystemResourcesProvider
    {
        public IResourceDictionary GetSystemResources()
        {
            var resources = new ResourceDictionary();
            // Fixed sizes here; Xamarin.Forms on Android reads each style from the theme's text
            // appearances.
            var sizes = new[]
            {
                (Device.Styles.TitleStyleKey, 22.0), (Device.Styles.SubtitleStyleKey, 18.0), (Device.Styles.BodyStyleKey, 14.0),
                (Device.Styles.CaptionStyleKey, 14.0), (Device.Styles.ListItemTextStyleKey, 18.0), (Device.Styles.ListItemDetailTextStyleKey, 14.0)
            };
            foreach (var (key, size) in sizes)
                resources[key] = new Style(typeof(Label)) { Setters = { new Setter { Property = Label.FontSizeProperty, Value = size } } };
            return resources;
        }
    }
}
