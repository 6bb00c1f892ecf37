// Stand-in for the Android platform (the device): the host-facing side — start the app, drive the UI thread, read and act on screens.
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Xml.Linq;
using Android.App;
using Android.Content;
using Android.Content.Res;
using Android.OS;
using Android.Views;
using Android.Widget;

namespace Android.Host
{
    /// <summary>
    /// What a person and the OS do on a device, for a host (tests, the example console): start the Application and an
    /// activity, run code on the UI thread and wait until it is idle, read the back stack, the shown dialogs, popups and
    /// toasts, and act on views (click, type, back). Everything that touches views goes through <see cref="Run"/>.
    /// </summary>
    public static class Device
    {
        static readonly object _lock = new object();
        static readonly List<object> _windows = new List<object>();
        static readonly List<string> _toasts = new List<string>();
        static readonly List<Intent> _external = new List<Intent>();
        static readonly List<(int Id, Notification Notification)> _notifications = new List<(int, Notification)>();
        static readonly List<Exception> _errors = new List<Exception>();
        static readonly HashSet<string> _denied = new HashSet<string>();
        static readonly HashSet<string> _granted = new HashSet<string>();
        static string _dataDirectory;
        static XElement _manifest;

        /// <summary>The app's AndroidManifest.xml (embedded as "AndroidManifest.xml" in the assembly of its Resource class), if any.</summary>
        static XElement Manifest
        {
            get
            {
                if (_manifest != null)
                    return _manifest;
                using var stream = ResourceTable.Application.Assembly.GetManifestResourceStream("AndroidManifest.xml");
                return _manifest = stream == null ? new XElement("manifest") : XDocument.Load(stream).Root;
            }
        }

        public static string PackageName => (string)Manifest.Attribute("package") ?? "com.standin.app";
        public static string VersionName => (string)Manifest.Attribute(XName.Get("versionName", LayoutXml.AndroidNs)) ?? "1.0";
        public static long VersionCode => long.TryParse((string)Manifest.Attribute(XName.Get("versionCode", LayoutXml.AndroidNs)), out var v) ? v : 1;

        /// <summary>Where the app's files and caches live (a folder under the temp folder unless set).</summary>
        public static string DataDirectory
        {
            get => _dataDirectory ??= Path.Combine(Path.GetTempPath(), "android-standin", PackageName);
            set => _dataDirectory = value;
        }

        public static bool InBackground { get; internal set; }

        /// <summary>The phone has a fingerprint enrolled and its prompt is accepted (a finger on the sensor); off (the default), it has no biometric hardware.</summary>
        public static bool Fingerprint { get; set; }

        // ----- starting -----

        /// <summary>Creates the Application of type <paramref name="applicationType"/> and runs its OnCreate on the UI thread.</summary>
        public static Application StartApplication(System.Type applicationType)
        {
            Application app = null;
            Run(() =>
            {
                app = (Application)Create(applicationType);
                Application.Current = app;
                app.OnCreate();
            });
            return app;
        }

        public static T StartApplication<T>() where T : Application => (T)StartApplication(typeof(T));

        internal static Application EnsureApplication()
        {
            if (Application.Current == null)
                Application.Current = new Application();
            return Application.Current;
        }

        static object Create(System.Type type)
        {
            var ctor = type.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, System.Type.EmptyTypes, null);
            try
            {
                if (ctor != null)
                    return ctor.Invoke(null);
                return type.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, new[] { typeof(IntPtr), typeof(Android.Runtime.JniHandleOwnership) }, null)
                    .Invoke(new object[] { IntPtr.Zero, Android.Runtime.JniHandleOwnership.DoNotTransfer });
            }
            catch (TargetInvocationException e)
            {
                ExceptionDispatchInfo.Capture(e.InnerException).Throw();
                throw;
            }
        }

        /// <summary>The app's launcher: the activity marked [Activity(MainLauncher = true)] in the assembly of its Resource class.</summary>
        public static System.Type LauncherActivity
        {
            get
            {
                System.Type[] types;
                try { types = ResourceTable.Application.Assembly.GetTypes(); }
                catch (ReflectionTypeLoadException e) { types = e.Types.Where(t => t != null).ToArray(); }
                return types.FirstOrDefault(t => typeof(Activity).IsAssignableFrom(t) && t.GetCustomAttribute<ActivityAttribute>()?.MainLauncher == true);
            }
        }

        /// <summary>Starts an activity as the launcher does (new task) and waits until the UI thread is idle.</summary>
        public static Activity Launch(System.Type activityType, Intent intent = null)
        {
            Run(() =>
            {
                var app = EnsureApplication();
                var start = intent == null ? new Intent(app, activityType) : new Intent(intent).SetClass(app, activityType);
                start.AddFlags(ActivityFlags.NewTask);
                app.StartActivity(start);
            });
            return CurrentActivity;
        }

        // ----- the UI thread -----

        /// <summary>Runs <paramref name="action"/> on the UI thread, then waits until the UI thread is idle. Errors on the UI thread are thrown here.</summary>
        public static void Run(Action action, TimeSpan? timeout = null)
        {
            if (Looper.MainLooper.IsCurrentThread)
            {
                action();
                return;
            }
            Exception error = null;
            using (var done = new ManualResetEventSlim())
            {
                new Handler(Looper.MainLooper).Post(() =>
                {
                    try { action(); }
                    catch (Exception e) { error = e; }
                    finally { done.Set(); }
                });
                done.Wait();
            }
            if (error != null)
                ExceptionDispatchInfo.Capture(error).Throw();
            WaitIdle(timeout);
        }

        public static T Run<T>(Func<T> func, TimeSpan? timeout = null)
        {
            var result = default(T);
            Run(() => { result = func(); }, timeout);
            return result;
        }

        /// <summary>
        /// Waits until the UI thread runs nothing and no message is due within <paramref name="delays"/> (0: delayed posts are
        /// not waited for), for a short quiet spell. False when <paramref name="timeout"/> (10 s) passed first.
        /// </summary>
        public static bool WaitIdle(TimeSpan? timeout = null, TimeSpan? delays = null)
        {
            var deadline = DateTime.UtcNow + (timeout ?? TimeSpan.FromSeconds(10));
            DateTime? quietSince = null;
            var idle = false;
            while (DateTime.UtcNow < deadline)
            {
                if (Volatile.Read(ref _work) == 0 && Looper.MainLooper.IsIdle(delays ?? TimeSpan.Zero))
                {
                    quietSince ??= DateTime.UtcNow;
                    if (DateTime.UtcNow - quietSince >= TimeSpan.FromMilliseconds(30))
                    {
                        idle = true;
                        break;
                    }
                }
                else
                    quietSince = null;
                System.Threading.Thread.Sleep(5);
            }
            ThrowErrors();
            return idle;
        }

        /// <summary>
        /// Waits until the app is quiet: the UI thread idle (posts due within half a second
        /// included), no call to a server running or begun, and the shown windows and views unchanged over a few polls. False when <paramref name="timeout"/> (30 s) passed first.
        /// </summary>
        public static bool Settle(TimeSpan? timeout = null)
        {
            var deadline = DateTime.UtcNow + (timeout ?? TimeSpan.FromSeconds(30));
            string last = null;
            for (var still = 0; DateTime.UtcNow < deadline; )
            {
                WaitIdle(deadline - DateTime.UtcNow, TimeSpan.FromMilliseconds(500));
                System.Threading.Thread.Sleep(200);
                var now = Windows.Count + ":" + Volatile.Read(ref _calls) + ":" + CurrentActivity?.GetType().Name + Describe();
                still = now == last ? still + 1 : 0;
                if (still == 3)
                    return true;
                last = now;
            }
            return false;
        }

        /// <summary>Waits until <paramref name="condition"/> (checked on the UI thread) holds; false on timeout.</summary>
        public static bool WaitFor(Func<bool> condition, TimeSpan? timeout = null)
        {
            var deadline = DateTime.UtcNow + (timeout ?? TimeSpan.FromSeconds(10));
            while (DateTime.UtcNow < deadline)
            {
                if (Run(condition))
                    return true;
                System.Threading.Thread.Sleep(20);
            }
            return Run(condition);
        }

        static int _work, _calls;

        /// <summary>Platform work running off the UI thread (WebView page loads, the app's HTTP calls); WaitIdle waits for it.</summary>
        internal static void BeginWork() => Interlocked.Increment(ref _work);
        internal static void EndWork() => Interlocked.Decrement(ref _work);

        // The app's calls to its servers (HttpClient) are work while they run; .NET reports each one's start and stop.
        static Device() => System.Diagnostics.DiagnosticListener.AllListeners.Subscribe(new HttpCalls());

        sealed class HttpCalls : IObserver<System.Diagnostics.DiagnosticListener>, IObserver<KeyValuePair<string, object>>
        {
            public void OnNext(System.Diagnostics.DiagnosticListener listener)
            {
                if (listener.Name == "HttpHandlerDiagnosticListener")
                    listener.Subscribe(this, name => name.StartsWith("System.Net.Http.HttpRequestOut"));
            }

            public void OnNext(KeyValuePair<string, object> e)
            {
                if (e.Key.EndsWith(".Start"))
                {
                    Interlocked.Increment(ref _calls);
                    BeginWork();
                }
                else if (e.Key.EndsWith(".Stop"))
                    EndWork();
            }

            public void OnCompleted() { }
            public void OnError(Exception error) { }
        }

        /// <summary>Ends the playback of every playing MediaPlayer/VideoView, as the end of the media does.</summary>
        public static void FinishMedia()
        {
            Run(() =>
            {
                List<Android.Media.MediaPlayer> players;
                lock (Android.Media.MediaPlayer.Players)
                    players = Android.Media.MediaPlayer.Players.Select(w => w.TryGetTarget(out var p) ? p : null).Where(p => p != null).ToList();
                foreach (var p in players)
                    p.Complete();
            });
        }

        internal static void ReportError(Exception e)
        {
            lock (_lock)
                _errors.Add(e);
        }

        /// <summary>Exceptions thrown on the UI thread so far and not yet thrown to the host.</summary>
        public static IReadOnlyList<Exception> Errors { get { lock (_lock) return _errors.ToList(); } }

        static void ThrowErrors()
        {
            Exception first;
            lock (_lock)
            {
                first = _errors.FirstOrDefault();
                _errors.Clear();
            }
            if (first != null)
                ExceptionDispatchInfo.Capture(first).Throw();
        }

        // ----- what is on screen -----

        /// <summary>The resumed (top) activity, or null when the app has no activity.</summary>
        public static Activity CurrentActivity => ActivityThread.Top;

        /// <summary>The back stack, bottom first.</summary>
        public static IReadOnlyList<Activity> Activities => ActivityThread.Stack;

        /// <summary>Shown dialogs and popups, oldest first.</summary>
        public static IReadOnlyList<object> Windows { get { lock (_lock) return _windows.ToList(); } }
        public static IReadOnlyList<Dialog> Dialogs => Windows.OfType<Dialog>().ToList();
        public static IReadOnlyList<PopupWindow> Popups => Windows.OfType<PopupWindow>().ToList();

        /// <summary>Texts of the toasts shown so far.</summary>
        public static IReadOnlyList<string> Toasts { get { lock (_lock) return _toasts.ToList(); } }

        /// <summary>Intents no activity of the app handles (browser, dialer, share, downloads…).</summary>
        public static IReadOnlyList<Intent> ExternalIntents { get { lock (_lock) return _external.ToList(); } }

        public static IReadOnlyList<(int Id, Notification Notification)> Notifications { get { lock (_lock) return _notifications.ToList(); } }

        /// <summary>The view tree the user sees on top: the last shown dialog or popup, else the current activity's window.</summary>
        public static View TopView
        {
            get
            {
                var window = Windows.LastOrDefault();
                return window switch
                {
                    Dialog d => d.Window.DecorView,
                    PopupWindow p => p.ContentView,
                    _ => CurrentActivity?.Window.DecorView
                };
            }
        }

        /// <summary>A view and all its descendants, depth first.</summary>
        public static IEnumerable<View> Views(View root)
        {
            if (root == null)
                yield break;
            yield return root;
            if (root is ViewGroup group)
                foreach (var child in group.Children.ToList())
                    foreach (var v in Views(child))
                        yield return v;
        }

        /// <summary>The visible views of the top window with an id.</summary>
        public static IEnumerable<View> VisibleViews(View root = null) => Views(root ?? TopView).Where(v => v.IsShown);

        /// <summary>The name of a view id ("login_button", "android:id/message"), or null.</summary>
        public static string IdName(int id, Context context = null)
        {
            if (id == View.NoId)
                return null;
            var table = context == null ? ResourceTable.Application : ResourceTable.For(context);
            if (table.TryGetName(id, out var kind, out var name) && kind == "id")
                return name;
            var platform = Platform.IdName(id);
            return platform == null ? null : "android:id/" + platform.ToLowerInvariant();
        }

        /// <summary>The first shown view with that id name in the top window (or in <paramref name="root"/>).</summary>
        public static View Find(string idName, View root = null) => VisibleViews(root).FirstOrDefault(v => IdName(v.Id, v.Context) == idName);

        public static T Find<T>(string idName, View root = null) where T : View => Find(idName, root) as T;

        /// <summary>Texts of the shown text views in a tree.</summary>
        public static IEnumerable<string> Texts(View root) => Views(root).Where(v => v.IsShown).OfType<TextView>().Select(t => t.Text).Where(t => !string.IsNullOrEmpty(t));

        /// <summary>One line per shown view: indentation, type, id name, text/state (a web view: its page's title; a text field's layout: its hint); "(no screen)" when the app has no activity or window left.</summary>
        public static string Describe(View root = null)
        {
            var lines = new List<string>();
            void Walk(View v, int depth)
            {
                if (v.Visibility != ViewStates.Visible)
                    return;
                var line = new string(' ', depth * 2) + v.GetType().Name;
                if (IdName(v.Id, v.Context) is string name)
                    line += " #" + name;
                if (v is EditText edit)
                    line += " [" + edit.Text + "]" + (string.IsNullOrEmpty(edit.Hint) ? "" : " hint=\"" + edit.Hint + "\"");
                else if (v is TextView text && !string.IsNullOrEmpty(text.Text))
                    line += " \"" + text.Text + "\"";
                else if (v is Android.Webkit.WebView web && !string.IsNullOrEmpty(web.Title))
                    line += " \"" + web.Title + "\"";
                // A text field's layout (Material's TextInputLayout) shows its hint as the field's label.
                else if (v is ViewGroup && v.GetType().GetProperty("Hint")?.GetValue(v) is string label && label.Length > 0)
                    line += " hint=\"" + label + "\"";
                if (v is ICheckable checkable)
                    line += checkable.Checked ? " (on)" : " (off)";
                if (!v.Enabled)
                    line += " (disabled)";
                lines.Add(line);
                if (v is ViewGroup g)
                    foreach (var c in g.Children.ToList())
                        Walk(c, depth + 1);
            }
            Run(() =>
            {
                if ((root ?? TopView) is View top)
                    Walk(top, 0);
                else
                    lines.Add("(no screen)");
            });
            return string.Join(System.Environment.NewLine, lines);
        }

        // ----- acting -----

        /// <summary>
        /// Taps a view: a view of the activity's window is touched through the activity's DispatchTouchEvent (which
        /// hears the user interaction and may use the touch up itself), then the view's click runs if the view is enabled.
        /// </summary>
        public static bool Click(View view)
        {
            var handled = false;
            Run(() =>
            {
                if (!Touch(view))
                    return;
                // A disabled view takes the touch and does nothing with it.
                if (!view.Enabled)
                    return;
                // A tap holds the view pressed while its click runs, as the touch up does.
                view.Pressed = true;
                handled = view.PerformClick();
                view.Pressed = false;
            });
            return handled;
        }

        /// <summary>
        /// A finger on a view (on the UI thread): on the activity's window the touch goes through the activity's
        /// DispatchTouchEvent, elsewhere the activity only hears the user interaction. False when the window did not get it.
        /// </summary>
        static bool Touch(View view)
        {
            var activity = CurrentActivity;
            if (activity == null || view.RootView != activity.Window.DecorView)
            {
                activity?.OnUserInteraction();
                return true;
            }
            Activity.TouchReachedWindow = false;
            activity.DispatchTouchEvent(MotionEvent.Obtain(0, 0, MotionEventActions.Down, 0, 0, MetaKeyStates.None));
            return Activity.TouchReachedWindow;
        }

        /// <summary>
        /// Taps the words <paramref name="text"/> (case ignored) where a clickable span covers them in a shown, enabled text
        /// view whose movement method is a LinkMovementMethod, as a finger on a link inside a text: the touch goes through
        /// the activity's DispatchTouchEvent as in <see cref="Click"/>, then the span's OnClick runs. False when no span covers them.
        /// </summary>
        public static bool ClickSpan(string text, View root = null)
        {
            var clicked = false;
            Run(() =>
            {
                foreach (var view in VisibleViews(root).OfType<TextView>().Where(t => t.Enabled && t.MovementMethod is Android.Text.Method.LinkMovementMethod))
                {
                    var at = view.Text.IndexOf(text, StringComparison.OrdinalIgnoreCase);
                    var spanned = (Android.Text.ISpanned)view.TextFormatted;
                    var span = at < 0 ? null : spanned.GetSpans(at, at + text.Length, Java.Lang.Class.FromType(typeof(Android.Text.Style.ClickableSpan)))
                        .OfType<Android.Text.Style.ClickableSpan>().FirstOrDefault(s => spanned.GetSpanStart(s) <= at && spanned.GetSpanEnd(s) >= at + text.Length);
                    if (span == null)
                        continue;
                    clicked = true;
                    if (Touch(view))
                        span.OnClick(view);
                    return;
                }
            });
            return clicked;
        }

        /// <summary>Focuses a text field and types <paramref name="text"/> at its end ('\b' deletes).</summary>
        public static void Type(EditText field, string text, bool clear = false)
        {
            Run(() =>
            {
                CurrentActivity?.OnUserInteraction();
                field.RequestFocus();
                if (clear)
                    field.EditableText.Clear();
                field.SetSelection(field.Length());
                field.Type(text);
            });
        }

        /// <summary>The back key: a shown dialog/popup first, else the current activity.</summary>
        public static void Back()
        {
            Run(() =>
            {
                var window = Windows.LastOrDefault();
                if (window is Dialog d)
                {
                    if (!d.DispatchKey(Keycode.Back, new KeyEvent(KeyEventActions.Up, Keycode.Back)))
                        d.OnBackPressed();
                    return;
                }
                if (window is PopupWindow p)
                {
                    p.Dismiss();
                    return;
                }
                var activity = CurrentActivity;
                if (activity == null)
                    return;
                activity.OnUserInteraction();
                if (!activity.OnKeyDown(Keycode.Back, new KeyEvent(KeyEventActions.Down, Keycode.Back)))
                    activity.OnKeyUp(Keycode.Back, new KeyEvent(KeyEventActions.Up, Keycode.Back));
            });
        }

        /// <summary>Brings the app back after it moved its task to the back.</summary>
        public static void BringToFront() => Run(ActivityThread.BringToFront);

        // ----- permissions -----

        /// <summary>Permissions the user will refuse when asked (all others are granted on request).</summary>
        public static void Deny(string permission) { lock (_lock) _denied.Add(permission); }

        internal static bool Request(string permission)
        {
            lock (_lock)
            {
                if (_denied.Contains(permission))
                    return false;
                _granted.Add(permission);
                return true;
            }
        }

        /// <summary>Permissions of protection level normal: those the manifest asks for are granted at install, without a prompt.</summary>
        static readonly string[] NormalPermissions = { "android.permission.INTERNET", "android.permission.USE_BIOMETRIC", "android.permission.USE_FINGERPRINT" };

        internal static bool IsGranted(string permission)
        {
            if (NormalPermissions.Contains(permission) && Manifest.Elements("uses-permission").Any(p => (string)p.Attribute(XName.Get("name", LayoutXml.AndroidNs)) == permission))
                return true;
            lock (_lock) return _granted.Contains(permission);
        }

        // ----- records kept by the platform parts -----

        internal static void WindowShown(object window) { lock (_lock) { _windows.Remove(window); _windows.Add(window); } }
        internal static void WindowHidden(object window) { lock (_lock) _windows.Remove(window); }
        internal static bool IsListed(object window) { lock (_lock) return _windows.Contains(window); }
        internal static void ToastShown(Toast toast) { lock (_lock) _toasts.Add(toast.ToString()); }
        internal static void RecordExternalIntent(Intent intent) { lock (_lock) _external.Add(intent); }
        internal static void NotificationPosted(int id, Notification n) { lock (_lock) _notifications.Add((id, n)); }

        internal static void DismissWindowsOf(Activity activity)
        {
            foreach (var d in Dialogs.Where(d => d.OwnerActivity == activity))
                d.Dismiss();
            foreach (var p in Popups.Where(p => p.Context == activity || p.Anchor?.Context == activity))
                p.Dismiss();
        }

        /// <summary>Ends every activity and service and forgets all records, the application, granted permissions and cached preferences.</summary>
        public static void Reset()
        {
            Run(() =>
            {
                ActivityThread.Clear();
                foreach (var w in Windows)
                {
                    if (w is Dialog d) d.Dismiss();
                    if (w is PopupWindow p) p.Dismiss();
                }
                BroadcastRegistry.Clear();
                ServiceRegistry.Clear();
                Application.Current = null;
                InBackground = false;
            });
            lock (_lock)
            {
                _windows.Clear();
                _toasts.Clear();
                _external.Clear();
                _notifications.Clear();
                _errors.Clear();
                _denied.Clear();
                _granted.Clear();
                _manifest = null;
            }
        }
    }
}
