/*
 * Contract for showing a progress, success or error message and then dismissing it; HUD pairs
 * DisplayProgress with Dismiss.
 */
namespace Velnefen.Framework
{
    public interface IHUDProvider
    {
        void DisplayProgress(string message);
        void DisplaySuccess(string message = null);
        void DisplayError(string message = null);
        void Dismiss();
    }
}
