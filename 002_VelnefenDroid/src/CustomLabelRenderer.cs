/*
 * Registered for every Xamarin.Forms Label, so all labels in the app draw with a bundled IRANSans
 * font loaded from the app's assets.
 */
using Android.Content;
using Android.Graphics;
using Velnefen.Droid;
using Android.Views;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;
[assembly: ExportRenderer(typeof(Label), typeof(CustomLabelRenderer))]

namespace Velnefen.Droid
{
    public class CustomLabelRenderer:LabelRenderer
    {

        protected override void OnElementChanged(ElementChangedEventArgs<Label> e)
        {
            base.OnElementChanged(e);
            // A label with the Bold flag gets the bold file, and every other label, italic ones
            // included, gets the light one.
            string fontFile = Element.FontAttributes.HasFlag(FontAttributes.Bold) ? "IRANSans-Bold-web.ttf" : "IRANSans-Light-web.ttf";

            Control.Typeface = Typeface.CreateFromAsset(Forms.Context.Assets, fontFile);


        }

    }

}
