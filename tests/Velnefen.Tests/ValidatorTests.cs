/*
 * Checks the input validation behaviors. Each one is attached to a fresh Entry or Picker, given
 * some input, and its validity is read back from the behavior.
 */
using Velnefen.Framework.Behaviors;
using Xamarin.Forms;
using Xunit;

namespace Velnefen.Tests
{
    public class ValidatorTests
    {
        /// <summary>
        /// Setting Text after the behavior is attached lets the behavior react to the change. The
        /// result comes from the behavior's own IsValidProperty value, not from the entry.
        /// </summary>
        static bool Check<T>(T behavior, string text) where T : Behavior<Entry>
        {
            var entry = new Entry();
            entry.Behaviors.Add(behavior);
            entry.Text = text;
            return (bool)behavior.GetValue(ValidatorBehavior<Entry>.IsValidProperty);
        }

        [Theory]
        [InlineData("12345", true)]
        [InlineData("12a45", false)]
        [InlineData("", false)]
        public void MembershipIdHoldsDigitsOnly(string text, bool valid)
        {
            Assert.Equal(valid, Check(new MembershipIdValidatorBehavior(), text));
        }

        [Theory]
        [InlineData("ali@example.org", true)]
        [InlineData("ali@example", false)]
        [InlineData("ali example.org", false)]
        public void EmailNeedsAnAddress(string text, bool valid)
        {
            Assert.Equal(valid, Check(new EmailValidatorBehavior(), text));
        }

        [Theory]
        [InlineData("x", true)]
        [InlineData("  ", false)]
        public void RequiredNeedsText(string text, bool valid)
        {
            Assert.Equal(valid, Check(new RequiredBehavior(), text));
        }

        [Fact]
        public void PickerNeedsAChoice()
        {
            var picker = new Picker { Items = { "a", "b" } };
            var behavior = new PickerRequiredBehavior();
            picker.Behaviors.Add(behavior);
            // A new picker has nothing selected, so the behavior starts invalid. Choosing index 1
            // makes it valid.
            Assert.False(behavior.IsValid);
            picker.SelectedIndex = 1;
            Assert.True(behavior.IsValid);
        }
    }
}
