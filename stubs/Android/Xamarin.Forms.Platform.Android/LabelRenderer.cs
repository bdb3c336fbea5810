// Stand-in for Xamarin.Forms.Platform.Android's LabelRenderer: headless, a Label with its TextView.
using Android.Widget;

namespace Xamarin.Forms.Platform.Android
{
    public class LabelRenderer : IRegisterable
    {
        public Label Element { get; private set; }

        public TextView Control { get; private set; }

        protected virtual void OnElementChanged(ElementChangedEventArgs<Label> e)
        {
        }

        public void SetElement(Label element)
        {
            var oldElement = Element;
            Element = element;
            // Control exists before OnElementChanged, unlike Xamarin.Forms, whose base
            // OnElementChanged creates it.
            Control = Control ?? new TextView();
            OnElementChanged(new ElementChangedEventArgs<Label>(oldElement, element));
        }
    }
}
