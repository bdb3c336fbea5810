/*
 * Marks a Picker valid once any item is selected, since SelectedIndex is -1 when none is.
 */
using Xamarin.Forms;

namespace Velnefen.Framework.Behaviors
{
    public class PickerRequiredBehavior : ValidatorBehavior<Picker>
    {
        protected override bool Validate(Picker view)
        {
            return view.SelectedIndex != -1;
        }
    }
}
