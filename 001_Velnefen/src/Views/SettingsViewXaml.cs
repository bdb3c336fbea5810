/*
 * Declares a settings page typed by SettingsViewModel through ContentPageBase; its constructor
 * adds nothing.
 */
using Velnefen.Framework;
using Velnefen.ViewModels;

namespace Velnefen.Views
{
    public class SettingsViewXaml : ContentPageBase<SettingsViewModel>
    {
        public SettingsViewXaml()
        {
        }
    }
}
