/*
 * Shows and hides AndHUD overlays on the current Forms context, each over a black mask.
 */
using System;
using Velnefen.Framework;
using AndroidHUD;
using Xamarin.Forms;

[assembly: Xamarin.Forms.Dependency(typeof(Velnefen.Droid.HUDProvider))]

namespace Velnefen.Droid
{
    public class HUDProvider:IHUDProvider
    {
        public void DisplayProgress(string message)
        {
            // No timeout is given, so this overlay stays until Dismiss is called.
            AndHUD.Shared.Show(Forms.Context, message, -1, MaskType.Black);
        }

        public void DisplaySuccess(string message)
        {
            // The success and error overlays close by themselves after one second.
            AndHUD.Shared.ShowSuccess(Forms.Context, message, MaskType.Black, TimeSpan.FromSeconds(1));
        }

        public void DisplayError(string message)
        {
            AndHUD.Shared.ShowError(Forms.Context, message, MaskType.Black, TimeSpan.FromSeconds(1));
        }

        public void Dismiss()
        {
            AndHUD.Shared.Dismiss(Forms.Context);
        }
    }

}
