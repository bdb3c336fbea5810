/*
 * Contract for checking whether phone calls are possible and for dialing a number.
 */
namespace Velnefen.Framework
{
    public interface IPhoneCallTask
    {
        bool CanMakePhoneCall { get; }
        void MakePhoneCall(string number);
    }
}
