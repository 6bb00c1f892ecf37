/*
 * Runs a delegate again and again on the main thread, once every interval in milliseconds, by
 * letting a Runnable re-post itself through a main-looper Handler. Start and Stop turn the loop on
 * and off through the shared _active flag.
 */
using System;
using Android.OS;

namespace BelteZo.Droid.Controls
{
    public class C3Timer
    {
        private readonly int _interval;
        private readonly Java.Lang.Runnable _loopTask;
        
        private Handler _handler;
        private bool _active;

        public C3Timer(Action elapsedDelegate, int interval, bool autoStart = false)
        {
            // With a null delegate, _loopTask stays null and Start does nothing.
            if (elapsedDelegate == null)
            {
                return;
            }

            _interval = interval;
            _loopTask = new Java.Lang.Runnable(() =>
            {
                // This check ends the loop when a run that was already dispatched arrives after
                // Stop.
                if (!_active)
                {
                    return;
                }

                elapsedDelegate?.Invoke();
                _handler?.PostDelayed(_loopTask, _interval);
            });
            if (autoStart)
            {
                Start();
            }
        }

        public void Start()
        {
            if (_loopTask == null)
            {
                return;
            }

            _active = true;
            if (_handler == null)
            {
                _handler = new Handler(Looper.MainLooper);
            }
            // Pending posts are removed first, so calling Start again restarts the wait and never
            // runs two loops side by side.
            _handler.RemoveCallbacks(_loopTask);
            _handler.PostDelayed(_loopTask, _interval);
        }

        public void Stop()
        {
            _active = false;
            _handler?.RemoveCallbacks(_loopTask);
        }
    }
}
