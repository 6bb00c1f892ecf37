// Stand-in for the Android platform (Android.App.Dialog, AlertDialog, IDialogInterface): dialogs the host can list and answer.
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;

namespace Android.Content
{
    [Register("android/content/DialogInterface", "", "Android.Content.IDialogInterfaceInvoker")]
    public interface IDialogInterface : IJavaObject
    {
        void Cancel();
        void Dismiss();
    }

    [Register("android/content/DialogInterface$OnClickListener", "", "Android.Content.IDialogInterfaceOnClickListenerInvoker")]
    public interface IDialogInterfaceOnClickListener : IJavaObject
    {
        void OnClick(IDialogInterface dialog, int which);
    }

    [Register("android/content/DialogInterface$OnDismissListener", "", "Android.Content.IDialogInterfaceOnDismissListenerInvoker")]
    public interface IDialogInterfaceOnDismissListener : IJavaObject
    {
        void OnDismiss(IDialogInterface dialog);
    }

    [Register("android/content/DialogInterface$OnCancelListener", "", "Android.Content.IDialogInterfaceOnCancelListenerInvoker")]
    public interface IDialogInterfaceOnCancelListener : IJavaObject
    {
        void OnCancel(IDialogInterface dialog);
    }

    [Register("android/content/DialogInterface$OnShowListener", "", "Android.Content.IDialogInterfaceOnShowListenerInvoker")]
    public interface IDialogInterfaceOnShowListener : IJavaObject
    {
        void OnShow(IDialogInterface dialog);
    }

    [Register("android/content/DialogInterface$OnKeyListener", "", "Android.Content.IDialogInterfaceOnKeyListenerInvoker")]
    public interface IDialogInterfaceOnKeyListener : IJavaObject
    {
        bool OnKey(IDialogInterface dialog, Keycode keyCode, KeyEvent e);
    }

    public enum DialogButtonType
    {
        Positive = -1,
        Negative = -2,
        Neutral = -3
    }

    public class DialogClickEventArgs : EventArgs
    {
        public DialogClickEventArgs(int which) { Which = which; }
        public int Which { get; }
    }
}

namespace Android.App
{
    [Register("android/app/Dialog", DoNotGenerateAcw = true)]
    public class Dialog : Java.Lang.Object, IDialogInterface
    {
        bool _created;
        IDialogInterfaceOnDismissListener _onDismiss;
        IDialogInterfaceOnCancelListener _onCancel;
        IDialogInterfaceOnShowListener _onShow;

        public Dialog(Context context) : this(context, 0) { }

        /// <summary>
        /// The theme id is ignored in this stub, so the dialog looks the same whatever theme is
        /// passed; on Android it picks the theme the dialog's window is styled with.
        /// </summary>
        public Dialog(Context context, int themeResId)
        {
            Context = context;
            Window = new Window(context);
            OwnerActivity = FindActivity(context);
        }

        protected Dialog(Context context, bool cancelable, IDialogInterfaceOnCancelListener cancelListener) : this(context)
        {
            Cancelable = cancelable;
            _onCancel = cancelListener;
        }

        protected Dialog(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        static Activity FindActivity(Context context)
        {
            for (var c = context; c != null; c = (c as ContextWrapper)?.BaseContext)
                if (c is Activity a)
                    return a;
            return null;
        }

        public Context Context { get; }
        public Window Window { get; }
        public Activity OwnerActivity { get; set; }
        public bool IsShowing { get; private set; }
        public LayoutInflater LayoutInflater => LayoutInflater.From(Context);
        public View CurrentFocus => Window.CurrentFocus;
        internal bool Cancelable { get; private set; } = true;
        internal bool CanceledOnTouchOutside { get; private set; } = true;

        public event EventHandler DismissEvent;
        public event EventHandler CancelEvent;
        public event EventHandler ShowEvent;
        public event EventHandler<DialogKeyEventArgs> KeyPress;

        protected virtual void OnCreate(Bundle savedInstanceState) { }
        protected virtual void OnStart() { }
        protected virtual void OnStop() { }
        public virtual void OnBackPressed()
        {
            if (Cancelable)
                Cancel();
        }

        public virtual void OnAttachedToWindow() { }
        public virtual void OnDetachedFromWindow() { }
        public virtual void OnWindowFocusChanged(bool hasFocus) { }

        internal bool DispatchKey(Keycode keyCode, KeyEvent e)
        {
            var args = new DialogKeyEventArgs(false, keyCode, e);
            KeyPress?.Invoke(this, args);
            return args.Handled;
        }

        public void Create()
        {
            if (_created)
                return;
            _created = true;
            OnCreate(null);
        }

        public virtual void Show()
        {
            if (IsShowing)
                return;
            Create();
            OnStart();
            IsShowing = true;
            Window.Decor.SetAttached(true);
            OnAttachedToWindow();
            Android.Host.Device.WindowShown(this);
            _onShow?.OnShow(this);
            ShowEvent?.Invoke(this, EventArgs.Empty);
        }

        public virtual void Hide()
        {
            IsShowing = false;
            Android.Host.Device.WindowHidden(this);
        }

        public virtual void Dismiss()
        {
            if (!IsShowing && !Android.Host.Device.IsListed(this))
                return;
            IsShowing = false;
            Android.Host.Device.WindowHidden(this);
            Window.Decor.SetAttached(false);
            OnDetachedFromWindow();
            OnStop();
            _onDismiss?.OnDismiss(this);
            DismissEvent?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// Here the cancel listener and CancelEvent run synchronously on every call, even when the
        /// dialog is already dismissed; on Android the cancel message is sent at most once per
        /// show() and is delivered through the dialog's handler.
        /// </summary>
        public virtual void Cancel()
        {
            _onCancel?.OnCancel(this);
            CancelEvent?.Invoke(this, EventArgs.Empty);
            Dismiss();
        }

        public virtual void SetContentView(int layoutResID) => Window.SetContentView(layoutResID);
        public virtual void SetContentView(View view) => Window.SetContentView(view);
        public virtual void SetContentView(View view, ViewGroup.LayoutParams @params) => Window.SetContentView(view, @params);
        public T FindViewById<T>(int id) where T : View => Window.FindViewById<T>(id);
        public View FindViewById(int id) => Window.FindViewById(id);
        public virtual void SetTitle(int titleId) => SetTitle(Context.GetString(titleId));
        public virtual void SetTitle(string title) => Title = title;
        public virtual void SetTitle(Java.Lang.ICharSequence title) => SetTitle(title?.ToString());
        internal string Title { get; private set; }
        public virtual void SetCancelable(bool flag) => Cancelable = flag;
        public virtual void SetCanceledOnTouchOutside(bool cancel) => CanceledOnTouchOutside = cancel;
        public void SetOnDismissListener(IDialogInterfaceOnDismissListener listener) => _onDismiss = listener;
        public void SetOnCancelListener(IDialogInterfaceOnCancelListener listener) => _onCancel = listener;
        /// <summary>
        /// Both overloads return true and change nothing in this stub; on Android the request goes
        /// to the window, can return false, and throws once content has been added.
        /// </summary>
        public bool RequestWindowFeature(int featureId) => true;
        public bool RequestWindowFeature(WindowFeatures featureId) => true;

        public override string ToString() => GetType().Name + (Title != null ? " \"" + Title + "\"" : "");
    }

    public class DialogKeyEventArgs : EventArgs
    {
        public DialogKeyEventArgs(bool handled, Keycode keyCode, KeyEvent e) { Handled = handled; KeyCode = keyCode; Event = e; }
        public bool Handled { get; set; }
        public Keycode KeyCode { get; }
        public KeyEvent Event { get; }
    }

    /// <summary>
    /// An alert built as a view tree like the platform's: android:id/title, android:id/message, the custom view in
    /// android:id/custom, the items in android:id/list, and the buttons android:id/button1 (positive), button2 (negative), button3 (neutral).
    /// </summary>
    [Register("android/app/AlertDialog", DoNotGenerateAcw = true)]
    public class AlertDialog : Dialog
    {
        readonly AlertParams _p;
        TextView _title;
        TextView _message;
        readonly Dictionary<int, Button> _buttons = new Dictionary<int, Button>();

        protected AlertDialog(Context context) : this(context, new AlertParams()) { }

        internal AlertDialog(Context context, AlertParams p) : base(context)
        {
            _p = p;
            SetCancelable(p.Cancelable);
            if (p.OnDismiss != null)
                SetOnDismissListener(p.OnDismiss);
            if (p.OnCancel != null)
                SetOnCancelListener(p.OnCancel);
        }

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            var root = new LinearLayout(Context) { Orientation = Orientation.Vertical };
            _title = new TextView(Context) { Id = Android.Resource.Id.Title, Text = _p.Title ?? Title ?? "" };
            _title.Visibility = string.IsNullOrEmpty(_title.Text) ? ViewStates.Gone : ViewStates.Visible;
            root.AddView(_title);
            _message = new TextView(Context) { Id = Android.Resource.Id.Message, Text = _p.Message ?? "" };
            _message.Visibility = string.IsNullOrEmpty(_message.Text) ? ViewStates.Gone : ViewStates.Visible;
            root.AddView(_message);
            var view = _p.View ?? (_p.ViewLayoutResId != 0 ? LayoutInflater.From(Context).Inflate(_p.ViewLayoutResId, null) : null);
            if (view != null)
            {
                var custom = new FrameLayout(Context) { Id = Android.Resource.Id.Custom };
                custom.AddView(view);
                root.AddView(custom);
            }
            if (_p.Items != null)
            {
                var list = new ListView(Context) { Id = Android.Resource.Id.List };
                list.Adapter = new ArrayAdapter<string>(Context, 0, _p.Items);
                list.ItemClick += (s, e) =>
                {
                    _p.ItemsHandler?.Invoke(this, new DialogClickEventArgs(e.Position));
                    Dismiss();
                };
                root.AddView(list);
            }
            AddButton(root, (int)DialogButtonType.Positive, Android.Resource.Id.Button1, _p.PositiveText, _p.PositiveHandler);
            AddButton(root, (int)DialogButtonType.Negative, Android.Resource.Id.Button2, _p.NegativeText, _p.NegativeHandler);
            AddButton(root, (int)DialogButtonType.Neutral, Android.Resource.Id.Button3, _p.NeutralText, _p.NeutralHandler);
            SetContentView(root);
        }

        void AddButton(ViewGroup root, int which, int id, string text, EventHandler<DialogClickEventArgs> handler)
        {
            var button = new Button(Context) { Id = id, Text = text ?? "", Visibility = text == null ? ViewStates.Gone : ViewStates.Visible };
            button.Click += (s, e) =>
            {
                handler?.Invoke(this, new DialogClickEventArgs(which));
                Dismiss();
            };
            _buttons[which] = button;
            root.AddView(button);
        }

        /// <summary>
        /// Calling Create here builds the view tree, so a button comes back even before Show; on
        /// Android getButton returns null until the dialog has been created, which show() does.
        /// </summary>
        public Button GetButton(int whichButton)
        {
            Create();
            return _buttons.TryGetValue(whichButton, out var b) ? b : null;
        }

        public ListView ListView => FindViewById<ListView>(Android.Resource.Id.List);

        public override void SetTitle(string title)
        {
            base.SetTitle(title);
            _p.Title = title;
            if (_title != null)
            {
                _title.Text = title;
                _title.Visibility = string.IsNullOrEmpty(title) ? ViewStates.Gone : ViewStates.Visible;
            }
        }

        public void SetMessage(string message)
        {
            _p.Message = message;
            if (_message != null)
            {
                _message.Text = message;
                _message.Visibility = string.IsNullOrEmpty(message) ? ViewStates.Gone : ViewStates.Visible;
            }
        }

        public void SetMessage(Java.Lang.ICharSequence message) => SetMessage(message?.ToString());
        public void SetView(View view) => _p.View = view;

        /// <summary>
        /// Any value other than Positive or Negative sets the neutral button in this stub; Android
        /// throws IllegalArgumentException for a value that names no button.
        /// </summary>
        public void SetButton(int whichButton, string text, EventHandler<DialogClickEventArgs> handler)
        {
            switch ((DialogButtonType)whichButton)
            {
                case DialogButtonType.Positive: _p.PositiveText = text; _p.PositiveHandler = handler; break;
                case DialogButtonType.Negative: _p.NegativeText = text; _p.NegativeHandler = handler; break;
                default: _p.NeutralText = text; _p.NeutralHandler = handler; break;
            }
        }

        internal sealed class AlertParams
        {
            public string Title;
            public string Message;
            public View View;
            public int ViewLayoutResId;
            public string[] Items;
            public EventHandler<DialogClickEventArgs> ItemsHandler;
            public string PositiveText, NegativeText, NeutralText;
            public EventHandler<DialogClickEventArgs> PositiveHandler, NegativeHandler, NeutralHandler;
            public bool Cancelable = true;
            public IDialogInterfaceOnDismissListener OnDismiss;
            public IDialogInterfaceOnCancelListener OnCancel;
        }

        [Register("android/app/AlertDialog$Builder", DoNotGenerateAcw = true)]
        public class Builder : Java.Lang.Object
        {
            readonly AlertParams _p = new AlertParams();

            public Builder(Context context) { Context = context; }
            /// <summary>
            /// The theme id is dropped here, as in the Dialog constructor; the platform builder
            /// styles the dialog it creates with that theme.
            /// </summary>
            public Builder(Context context, int themeResId) : this(context) { }

            public Context Context { get; }

            static EventHandler<DialogClickEventArgs> Wrap(IDialogInterfaceOnClickListener listener)
                => listener == null ? null : (s, e) => listener.OnClick((IDialogInterface)s, e.Which);

            public Builder SetTitle(string title) { _p.Title = title; return this; }
            public Builder SetTitle(int titleId) => SetTitle(Context.GetString(titleId));
            public Builder SetTitle(Java.Lang.ICharSequence title) => SetTitle(title?.ToString());
            public Builder SetMessage(string message) { _p.Message = message; return this; }
            public Builder SetMessage(int messageId) => SetMessage(Context.GetString(messageId));
            public Builder SetMessage(Java.Lang.ICharSequence message) => SetMessage(message?.ToString());
            /// <summary>
            /// Both icon setters return the builder and store nothing in this stub, so no icon is
            /// shown; Android's builder keeps the icon and shows it beside the title.
            /// </summary>
            public Builder SetIcon(int iconId) => this;
            public Builder SetIcon(Android.Graphics.Drawables.Drawable icon) => this;
            public Builder SetView(View view) { _p.View = view; return this; }
            public Builder SetView(int layoutResId) { _p.ViewLayoutResId = layoutResId; return this; }
            public Builder SetCancelable(bool cancelable) { _p.Cancelable = cancelable; return this; }
            public Builder SetPositiveButton(string text, EventHandler<DialogClickEventArgs> handler) { _p.PositiveText = text; _p.PositiveHandler = handler; return this; }
            public Builder SetPositiveButton(int textId, EventHandler<DialogClickEventArgs> handler) => SetPositiveButton(Context.GetString(textId), handler);
            public Builder SetPositiveButton(string text, IDialogInterfaceOnClickListener listener) => SetPositiveButton(text, Wrap(listener));
            public Builder SetNegativeButton(string text, EventHandler<DialogClickEventArgs> handler) { _p.NegativeText = text; _p.NegativeHandler = handler; return this; }
            public Builder SetNegativeButton(int textId, EventHandler<DialogClickEventArgs> handler) => SetNegativeButton(Context.GetString(textId), handler);
            public Builder SetNegativeButton(string text, IDialogInterfaceOnClickListener listener) => SetNegativeButton(text, Wrap(listener));
            public Builder SetNeutralButton(string text, EventHandler<DialogClickEventArgs> handler) { _p.NeutralText = text; _p.NeutralHandler = handler; return this; }
            public Builder SetNeutralButton(int textId, EventHandler<DialogClickEventArgs> handler) => SetNeutralButton(Context.GetString(textId), handler);
            public Builder SetItems(string[] items, EventHandler<DialogClickEventArgs> handler) { _p.Items = items; _p.ItemsHandler = handler; return this; }
            public Builder SetItems(int itemsId, EventHandler<DialogClickEventArgs> handler) => SetItems(Context.Resources.GetStringArray(itemsId), handler);
            public Builder SetOnDismissListener(IDialogInterfaceOnDismissListener listener) { _p.OnDismiss = listener; return this; }
            public Builder SetOnCancelListener(IDialogInterfaceOnCancelListener listener) { _p.OnCancel = listener; return this; }

            /// <summary>
            /// Every dialog created here holds this builder's own AlertParams object, so later
            /// builder calls, and SetTitle, SetMessage, SetView or SetButton on any dialog from it,
            /// write into one shared object; Android copies the params into each new dialog.
            /// </summary>
            public AlertDialog Create() => new AlertDialog(Context, _p);

            public AlertDialog Show()
            {
                var dialog = Create();
                dialog.Show();
                return dialog;
            }
        }
    }
}
