// Stand-in for the ImageCircle plug-in (not served by any registry): an Image that a phone draws as a circle.
using Xamarin.Forms;

namespace ImageCircle.Forms.Plugin.Abstractions
{
    public class CircleImage : Image
    {
    }
}
