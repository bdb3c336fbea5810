/*
 * Keeps a bindable IsValid flag in step with the view a validator behavior is attached to. On
 * attach it subscribes to the view's PropertyChanged and validates once, so IsValid is right
 * before any edit. After that, every property change of the view re-runs the subclass's Validate,
 * not only a change of Text. Detaching unsubscribes, so the view no longer calls back into the
 * behavior; IsValid reads false until the first attach.
 */
using System.ComponentModel;
using Xamarin.Forms;

namespace Velnefen.Framework.Behaviors
{
    public abstract class ValidatorBehavior<T> : Behavior<T> where T : BindableObject
    {
        public static readonly BindableProperty IsValidProperty =
            BindableProperty.Create(nameof(IsValid), typeof(bool), typeof(ValidatorBehavior<T>), false);

        public bool IsValid
        {
            get { return (bool)GetValue(IsValidProperty); }
            private set { SetValue(IsValidProperty, value); }
        }

        protected abstract bool Validate(T view);

        protected override void OnAttachedTo(T bindable)
        {
            base.OnAttachedTo(bindable);
            bindable.PropertyChanged += OnViewPropertyChanged;
            IsValid = Validate(bindable);
        }

        protected override void OnDetachingFrom(T bindable)
        {
            bindable.PropertyChanged -= OnViewPropertyChanged;
            base.OnDetachingFrom(bindable);
        }

        void OnViewPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            IsValid = Validate((T)sender);
        }
    }
}
