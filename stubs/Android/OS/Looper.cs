// Stand-in for the Android platform (Android.OS): Looper, Handler and the one UI thread's message queue.
using Android.Runtime;
using Java.Lang;

namespace Android.OS
{
    /// <summary>The message loop of a thread. The main looper runs on its own thread: the UI thread.</summary>
    [Register("android/os/Looper", DoNotGenerateAcw = true)]
    public sealed class Looper : Java.Lang.Object
    {
        static readonly object _mainLock = new object();
        static Looper _main;
        [ThreadStatic] static Looper _current;

        readonly List<QueuedMessage> _queue = new List<QueuedMessage>();
        long _sequence;
        bool _running;

        Looper(System.Threading.Thread thread) { OwnerThread = thread; }

        internal System.Threading.Thread OwnerThread { get; private set; }

        /// <summary>The UI thread's looper; the UI thread is started the first time it is asked for.</summary>
        public static Looper MainLooper
        {
            get
            {
                lock (_mainLock)
                {
                    if (_main == null)
                    {
                        var ready = new ManualResetEventSlim();
                        var thread = new System.Threading.Thread(() =>
                        {
                            Prepare();
                            _main = _current;
                            SynchronizationContext.SetSynchronizationContext(new LooperSynchronizationContext(_main));
                            ready.Set();
                            _main.Run();
                        }) { IsBackground = true, Name = "main" };
                        thread.Start();
                        ready.Wait();
                    }
                    return _main;
                }
            }
        }

        public static Looper MyLooper() => _current;

        public static void Prepare()
        {
            if (_current != null)
                throw new RuntimeException("Only one Looper may be created per thread");
            _current = new Looper(System.Threading.Thread.CurrentThread);
        }

        public bool IsCurrentThread => System.Threading.Thread.CurrentThread == OwnerThread;
        /// <summary>
        /// Returns a new Java.Lang.Thread on each call, not the thread this looper runs on, which
        /// Android's Looper.getThread gives. IsCurrentThread or OwnerThread test the looper's own
        /// thread.
        /// </summary>
        public Java.Lang.Thread Thread => new Java.Lang.Thread();

        public void Quit()
        {
            lock (_queue)
            {
                _queue.Clear();
                _queue.Add(new QueuedMessage { Due = DateTime.MinValue, Quit = true });
                Monitor.PulseAll(_queue);
            }
        }

        void Run()
        {
            while (true)
            {
                QueuedMessage next;
                lock (_queue)
                {
                    while (true)
                    {
                        var now = DateTime.UtcNow;
                        next = _queue.OrderBy(m => m.Due).ThenBy(m => m.Sequence).FirstOrDefault();
                        if (next != null && next.Due <= now)
                        {
                            _queue.Remove(next);
                            _running = true;
                            break;
                        }
                        _running = false;
                        Monitor.PulseAll(_queue);
                        if (next == null)
                            Monitor.Wait(_queue);
                        else
                            Monitor.Wait(_queue, next.Due - now);
                    }
                }
                if (next.Quit)
                    return;
                // A callback that throws is passed to Android.Host.Device.ReportError, and the
                // loop goes on to the next message. On Android an uncaught exception leaves the
                // loop and ends the process.
                try
                {
                    next.Callback();
                }
                catch (System.Exception e)
                {
                    Android.Host.Device.ReportError(e);
                }
            }
        }

        internal void Enqueue(Action callback, long delayMillis, object token)
        {
            lock (_queue)
            {
                _queue.Add(new QueuedMessage
                {
                    Callback = callback,
                    Due = DateTime.UtcNow.AddMilliseconds(System.Math.Max(0, delayMillis)),
                    Sequence = ++_sequence,
                    Token = token
                });
                Monitor.PulseAll(_queue);
            }
        }

        internal void Remove(Func<QueuedMessage, bool> match)
        {
            lock (_queue)
                _queue.RemoveAll(m => match(m));
        }

        /// <summary>True when nothing runs and no message comes due within <paramref name="horizon"/>.</summary>
        internal bool IsIdle(TimeSpan horizon)
        {
            lock (_queue)
            {
                var limit = DateTime.UtcNow + horizon;
                return !_running && !_queue.Any(m => m.Due <= limit);
            }
        }

        internal sealed class QueuedMessage
        {
            public Action Callback;
            public DateTime Due;
            public long Sequence;
            public object Token;
            public bool Quit;
        }
    }

    /// <summary>Sends awaited continuations of the UI thread back to its looper, as Android's UI context does.</summary>
    internal sealed class LooperSynchronizationContext : SynchronizationContext
    {
        readonly Looper _looper;

        public LooperSynchronizationContext(Looper looper) { _looper = looper; }

        public override void Post(SendOrPostCallback d, object state) => _looper.Enqueue(() => d(state), 0, null);

        public override void Send(SendOrPostCallback d, object state)
        {
            if (_looper.IsCurrentThread)
            {
                d(state);
                return;
            }
            using var done = new ManualResetEventSlim();
            _looper.Enqueue(() => { try { d(state); } finally { done.Set(); } }, 0, null);
            done.Wait();
        }
    }

    [Register("android/os/Handler", DoNotGenerateAcw = true)]
    public class Handler : Java.Lang.Object
    {

        public Handler() : this(Looper.MyLooper() ?? throw new RuntimeException("Can't create handler inside thread that has not called Looper.prepare()"))
        {
        }

        public Handler(Looper looper) { Looper = looper; }
        public Handler(IntPtr handle, JniHandleOwnership transfer) : base(handle, transfer) { Looper = Looper.MainLooper; }

        public Looper Looper { get; }

        /// <summary>
        /// Always returns true, even after Quit. In that case the message is queued behind the quit
        /// marker and never runs, whereas Android's Handler returns false once its looper is
        /// quitting.
        /// </summary>
        public bool Post(Action action)
        {
            Looper.Enqueue(action, 0, action);
            return true;
        }

        public bool Post(IRunnable r)
        {
            Looper.Enqueue(r.Run, 0, r);
            return true;
        }

        public bool PostDelayed(Action action, long delayMillis)
        {
            Looper.Enqueue(action, delayMillis, action);
            return true;
        }

        public bool PostDelayed(IRunnable r, long delayMillis)
        {
            Looper.Enqueue(r.Run, delayMillis, r);
            return true;
        }

        public void RemoveCallbacks(IRunnable r) => Looper.Remove(m => ReferenceEquals(m.Token, r));
        public void RemoveCallbacks(Action action) => Looper.Remove(m => ReferenceEquals(m.Token, action));



    }

}
