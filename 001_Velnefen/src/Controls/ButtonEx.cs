/*
 * A Button subclass that adds nothing and keeps all of Button's behaviour unchanged.
 */
using Xamarin.Forms;

namespace Velnefen.Controls
{
    public class ButtonEx : Button
    {
    }
}
