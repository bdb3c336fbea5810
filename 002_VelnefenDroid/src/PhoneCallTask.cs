/*
 * Opens the Android dialer with a number filled in, registered through the Xamarin.Forms
 * DependencyService; the user still places the call.
 */
using System;
using Android.Content;
using Android.Net;
using Velnefen.Framework;

[assembly: Xamarin.Forms.Dependency(typeof(Velnefen.Droid.PhoneCallTask))]

namespace Velnefen.Droid
{
    public class PhoneCallTask : IPhoneCallTask
    {
        public bool CanMakePhoneCall => true;

        public void MakePhoneCall(string number)
        {
            if (string.IsNullOrWhiteSpace(number))
                throw new ArgumentException(nameof(number));
            if (!CanMakePhoneCall)
                return;
            // ActionDial with a tel: URI only shows the dialer and does not dial on its own.
            var uri = Android.Net.Uri.Parse("tel:" + number);
            Droid.Extensions.StartNewActivity(new Intent(Intent.ActionDial, uri));
        }
    }
}
