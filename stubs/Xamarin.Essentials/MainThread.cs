// Stand-in for Xamarin.Essentials MainThread: runs work through the host's UI thread when the host sets one, else at once.
using System;

namespace Xamarin.Essentials
{
    public static class MainThread
    {
        /// <summary>
        /// Set by the host that owns a UI thread (the Android stand-in) to post work to it. When
        /// unset, work runs on the calling thread.
        /// </summary>
        public static Action<Action> Dispatcher { get; set; }

        public static void BeginInvokeOnMainThread(Action action)
        {
            var dispatcher = Dispatcher;
            if (dispatcher is null)
            {
                action();
            }
            else
            {
                dispatcher(action);
            }
        }
    }
}
