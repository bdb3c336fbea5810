/*
 * Marks an Entry valid when its text is not null, empty or only whitespace.
 */
using Xamarin.Forms;

namespace Velnefen.Framework.Behaviors
{
    public class RequiredBehavior : ValidatorBehavior<Entry>
    {
        protected override bool Validate(Entry view)
        {
            return !string.IsNullOrWhiteSpace(view.Text);
        }
    }
}
