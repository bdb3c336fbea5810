// Stand-in for Android's main looper: one thread runs posted work in order; an unhandled exception ends it.
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

namespace Android.OS
{
    public sealed class Looper : SynchronizationContext
    {
        private readonly Queue<Action> _queue = new Queue<Action>();
        private readonly Thread _thread;
        private readonly TaskCompletionSource<bool> _ended = new TaskCompletionSource<bool>(TaskCreationOptions.RunContinuationsAsynchronously);
        private bool _quit;

        private Looper()
        {
            _thread = new Thread(Loop) { Name = "main", IsBackground = true };
            _thread.Start();
        }

        public static Looper MainLooper { get; private set; }

        public Task Ended => _ended.Task;

        public Exception Fault { get; private set; }

        public bool IsCurrentThread => Thread.CurrentThread == _thread;

        /// <summary>
        /// Starts a new background thread as the main looper and returns it, unlike Android, where
        /// Prepare gives the calling thread a looper and returns nothing.
        /// </summary>
        public static Looper Prepare() => MainLooper = new Looper();

        public void Post(Action action)
        {
            lock (_queue)
            {
                if (_quit)
                    return;
                _queue.Enqueue(action);
                Monitor.Pulse(_queue);
            }
        }

        public void PostDelayed(Action action, TimeSpan delay) => Task.Delay(delay).ContinueWith(t => Post(action));

        public void QuitSafely() => Post(() => _quit = true);

        public override void Post(SendOrPostCallback d, object state) => Post(() => d(state));

        public override SynchronizationContext CreateCopy() => this;

        private void Loop()
        {
            SetSynchronizationContext(this);
            while (true)
            {
                Action action;
                lock (_queue)
                {
                    while (_queue.Count == 0 && !_quit)
                        Monitor.Wait(_queue);
                    if (_quit)
                        break;
                    action = _queue.Dequeue();
                }
                try
                {
                    action();
                }
                catch (Exception e)
                {
                    Fault = e;
                    Console.Error.WriteLine("FATAL EXCEPTION: main\n" + e);
                    lock (_queue)
                        _quit = true;
                }
            }
            _ended.SetResult(Fault == null);
        }
    }
}
