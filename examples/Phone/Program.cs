// The phone's part: taps the app's icon, keeps its main thread running until input ends, then pauses it.
using System;
using System.Threading.Tasks;
using Android.App;

try
{
    Phone.TapIcon(typeof(Velnefen.Droid.MainActivity).Assembly);
    Task.WaitAny(Task.Run(() =>
    {
        while (Console.ReadLine() != null)
        {
        }
    }), Phone.Ended);
    Phone.Stop();
    return 0;
}
catch (Exception)
{
    return 1;
}
