/*
 * Times a block of code: timing starts in the constructor, and Dispose stops it and hands the
 * elapsed time to the callback, so it is meant to wrap the work in a using statement.
 */
using System;
using System.Diagnostics;

namespace BelteZo.Base.Services.Helpers
{
    public class DisposableStopwatch : IDisposable
    {
        private readonly Stopwatch _sw;
        private readonly Action<TimeSpan> _action;

        public DisposableStopwatch(Action<TimeSpan> action)
        {
            _action = action;
            _sw = Stopwatch.StartNew();
        }

        protected virtual void Dispose(bool isDisposing)
        {
            if (isDisposing)
            {
                _sw.Stop();
                _action?.Invoke(_sw.Elapsed);
            }
        }

        public void Dispose()
        {
            Dispose(isDisposing: true);
            GC.SuppressFinalize(this);
        }
    }
}
