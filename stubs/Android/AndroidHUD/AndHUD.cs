// Stand-in for AndroidHUD's AndHUD: shows the HUD's messages on the screen.
using System;
using Android.App;
using Android.Content;

namespace AndroidHUD
{
    public class AndHUD
    {
        public static AndHUD Shared { get; } = new AndHUD();

        public void Show(Context context, string status, int progress, MaskType maskType) => Phone.Show("hud", ("progress " + status).TrimEnd());

        /// <summary>
        /// The timeout is ignored here; AndroidHUD dismisses the HUD when it passes.
        /// </summary>
        public void ShowSuccess(Context context, string status, MaskType maskType, TimeSpan? timeout) => Phone.Show("hud", ("success " + status).TrimEnd());

        public void ShowError(Context context, string status, MaskType maskType, TimeSpan? timeout) => Phone.Show("hud", ("error " + status).TrimEnd());

        public void Dismiss(Context context) => Phone.Show("hud", "dismissed");
    }
}
