/*
 * Tracks whether a WebView is still loading with a shared busy counter, and forwards page events
 * to a set of named listeners. Each link navigation goes through ShouldRedirect. App-flow links
 * become a RedirectToAppFlow event. Every other link raises the counter and is loaded in the same
 * view. The page start, finish, commit-visible and error callbacks move the counter, and the
 * finish and error paths notify listeners only once it falls to zero. Cleanup zeroes the counter
 * and drops every listener.
 */
namespace BelteZo.Droid.Controls
{
    using System;
    using System.Collections.Generic;
    using Android.Graphics;
    using Android.Runtime;
    using Android.Webkit;
    using BelteZo.Base.Monitoring;
    using BelteZo.Droid.Helpers;
    using BelteZo.Models;

    [Preserve(AllMembers = true)]
    public class C3WebViewClient : WebViewClient
    {
        #region Private Fields

        /// <summary>
        /// Count of loads taken to be in flight. Each link loaded here adds one, a page start
        /// raises it to at least one, and the finish, commit-visible and error callbacks each take
        /// one off. Listeners hear PageFinished or PageError only on the step that lands on zero.
        /// </summary>
        private int _busyCounter;
        /// <summary>
        /// Keyed by listener name. RemoveListener leaves the key in place with a null value, and
        /// every broadcast loop skips null values through the ?. call.
        /// </summary>
        private Dictionary<string, IWebViewListener> _listeners;

        #endregion Private Fields

        #region Internal Properties

        /// <summary>
        /// True for any nonzero count, so a count below zero also reads as busy.
        /// </summary>
        internal bool IsBusy => _busyCounter != 0;

        #endregion Internal Properties

        #region Private Methods

        public C3WebViewClient() : base()
        {
        }

        public void Cleanup()
        {
            _busyCounter = 0;
            _listeners = null;
        }

        /// <summary>
        /// Links with the drararix scheme go to the listeners and are not loaded. Other links count as
        /// busy and are loaded here.
        /// </summary>
        public override bool ShouldOverrideUrlLoading(WebView view, IWebResourceRequest request)
        {
            var url = request.Url.ToString();

            if (ShouldRedirect(url))
            {
                return true;
            }

            _busyCounter++;
            view.LoadUrl(url);
            // Returning true tells the WebView the request was handled, so the page loads only
            // through the LoadUrl call above.
            return true;
        }

        /// <summary>
        /// String-based form of the callback, with the same routing as the request overload.
        /// </summary>
        public override bool ShouldOverrideUrlLoading(WebView view, string url)
        {
            if (ShouldRedirect(url))
            {
                return true;
            }

            _busyCounter++;
            view.LoadUrl(url);
            return true;
        }

        public void AddListener(string listenerName, IWebViewListener listener)
        {
            if (!string.IsNullOrWhiteSpace(listenerName))
            {
                _listeners ??= new Dictionary<string, IWebViewListener>();

                // A second listener added under an existing name replaces the first.
                _listeners[listenerName] = listener;
            }
        }

        public void RemoveListener(string listenerName)
        {
            if (!string.IsNullOrWhiteSpace(listenerName))
            {
                if (_listeners?.ContainsKey(listenerName) ?? false)
                {
                    _listeners[listenerName] = null;
                }
            }
        }

        public override void OnPageStarted(WebView view, string url, Bitmap favicon)
        {
            // A page start that did not come through a link here, such as the first LoadUrl from
            // outside, still sets the count to one, so the matching finish brings it back to zero.
            _busyCounter = Math.Max(_busyCounter, 1);

            if (_listeners != null)
            {
                var webPageEvent = new WebPageEvent { EventType = WebPageEventTypes.PageStarted, Url = url };

                foreach (var kv in _listeners)
                {
                    kv.Value?.OnWebPageEvent(webPageEvent);
                }
            }

            base.OnPageStarted(view, url, favicon);
        }

        public override void OnPageFinished(WebView view, string url)
        {
            base.OnPageFinished(view, url);
            OnPageFinished(url);
        }

        public override void OnReceivedError(WebView view, [GeneratedEnum] ClientError errorCode, string description, string failingUrl)
        {
            OnPageError(failingUrl, description);
        }

        public override void OnReceivedError(WebView view, IWebResourceRequest request, WebResourceError error)
        {
            // Only main-frame failures touch the counter or notify anyone; subresource errors are
            // ignored, as is everything when the helper reports an API level of 23 or lower.
            if (SdkVersionHelpers.RunningAboveApi23() && request.IsForMainFrame)
            {
                // Gives the code, two pipe characters, then the description: code -6 with
                // description "x" gives "-6||x", and a null error gives "||".
                var errorText = $"{error?.ErrorCode.ToString() ?? string.Empty}||{error?.Description ?? string.Empty}";
                OnPageError(request.Url.ToString(), errorText);
            }
        }

        public override void OnPageCommitVisible(WebView view, string url)
        {
            if (SdkVersionHelpers.RunningAboveApi23())
            {
                base.OnPageCommitVisible(view, url);
            }

            OnPageFinished(url);
        }

        private void OnPageFinished(string url)
        {
            // The > 0 guard stops a second decrement from pushing the count below zero, for
            // example when both commit-visible and finished arrive for one page.
            if (_busyCounter > 0 && --_busyCounter == 0)
            {
                if (_listeners != null)
                {
                    var webPageEvent = new WebPageEvent { EventType = WebPageEventTypes.PageFinished, Url = url };

                    foreach (var kv in _listeners)
                    {
                        kv.Value?.OnWebPageEvent(webPageEvent);
                    }
                }
            }
        }

        private void OnPageError(string url, string error)
        {
            var props = new Dictionary<string, string> { ["url"] = url };
            // Every error is logged with its URL, even when the count does not reach zero and no
            // listener is told.
            MonitoringHelpers.LogError(error, props);

            if (--_busyCounter == 0)
            {
                if (_listeners != null)
                {
                    var webPageEvent = new WebPageEvent { EventType = WebPageEventTypes.PageError, Url = url, Error = error };

                    foreach (var kv in _listeners)
                    {
                        kv.Value?.OnWebPageEvent(webPageEvent);
                    }
                }
            }
        }

        private bool ShouldRedirect(string url)
        {
            // The match ignores case, and a null URL is never treated as an app-flow link.
            var isAppFlowUrl = url?.StartsWith("drararix://", StringComparison.OrdinalIgnoreCase) ?? false;

            if (isAppFlowUrl && _listeners != null)
            {
                var webPageEvent = new WebPageEvent { EventType = WebPageEventTypes.RedirectToAppFlow, Url = url };

                foreach (var kv in _listeners)
                {
                    kv.Value?.OnWebPageEvent(webPageEvent);
                }

                return true;
            }

            // With no listeners registered this returns false even for an app-flow link, which is
            // then loaded like any other URL.
            return false;
        }

        #endregion Private Methods
    }

}
