/*
 * Shows a progress message while a using block runs: construction displays it and Dispose
 * dismisses it.
 */
using System;

namespace Velnefen.Views
{
    public class HUD : IDisposable
    {
        public HUD(string message = null)
        {
            App.Current.Hud.DisplayProgress(message);
        }

        public void Dispose()
        {
            App.Current.Hud.Dismiss();
        }
    }
}
