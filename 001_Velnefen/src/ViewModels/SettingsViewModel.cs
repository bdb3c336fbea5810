/*
 * View model for settings, with only ViewModelBase's user and refresh members.
 */
using Velnefen.Framework;

namespace Velnefen.ViewModels
{
    public class SettingsViewModel : ViewModelBase
    {
    }
}
