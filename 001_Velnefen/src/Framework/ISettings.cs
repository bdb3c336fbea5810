/*
 * Contract for a stored on/off notifications setting; Settings implements it on Android.
 */
namespace Velnefen.Framework
{
    public interface ISettings
    {
        bool ShowNotifications { get; set; }
    }
}
