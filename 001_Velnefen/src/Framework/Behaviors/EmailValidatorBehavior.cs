using System.Text.RegularExpressions;
using Xamarin.Forms;

namespace Velnefen.Framework.Behaviors
{
    public class EmailValidatorBehavior : ValidatorBehavior<Entry>
    {
        static readonly Regex EmailRegex = new Regex(@"^[^@\s]+@[^@\s]+\.[^@\s]+$");

        protected override bool Validate(Entry view)
        {
            return view.Text != null && EmailRegex.IsMatch(view.Text);
        }
    }
}
