// Stand-in for Android's Handler: runs posted work on its looper's thread.
using System;

namespace Android.OS
{
    public class Handler
    {
        private readonly Looper _looper;

        public Handler(Looper looper)
        {
            _looper = looper;
        }

        public bool Post(Action action)
        {
            _looper.Post(action);
            return true;
        }
    }
}
