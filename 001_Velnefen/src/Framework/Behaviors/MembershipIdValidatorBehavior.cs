/*
 * Marks an Entry valid when its text is non-empty and all digits; char.IsDigit also accepts
 * decimal digits of other scripts.
 */
using System.Linq;
using Xamarin.Forms;

namespace Velnefen.Framework.Behaviors
{
    public class MembershipIdValidatorBehavior : ValidatorBehavior<Entry>
    {
        protected override bool Validate(Entry view)
        {
            return !string.IsNullOrEmpty(view.Text) && view.Text.All(char.IsDigit);
        }
    }
}
