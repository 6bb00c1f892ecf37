/*
 * A Toolbar subclass that hosts one inflated layout as its whole content and sends taps on that
 * layout's back button and title to a single go-back callback. Inflate must run first: it adds the
 * layout, looks up the two child views and stores the callback. SubscribeToViewEvents then wires
 * the clicks, and Cleanup drops the held references. Passing the same layout id again skips
 * re-inflation but still refreshes the child lookups and the callback.
 */
using System;
using Android.Content;
using Android.Util;
using Android.Views;
using AndroidX.AppCompat.Widget;
using AndroidX.Core.View;
using Java.Lang;
using Exception = System.Exception;
using LibraryResources = BelteZo.Droid.Resource;

namespace BelteZo.Droid.Controls
{
    public class C3Toolbar : Toolbar
    {
        /// <summary>
        /// Passed as the defStyleAttr argument to the base constructor whenever a constructor
        /// without an explicit style is used.
        /// </summary>
        private const int DefaultToolbarStyle = Resource.Style.style_7f1303f3;

        private Action _goBackDelegate;
        private Context _context;
        private View _toolbarView;

        public const string TransitionElementName = "toolbar";

        /// <summary>
        /// Id of the layout currently inflated into the toolbar, with zero meaning no content;
        /// Inflate compares against it so the same layout is not inflated twice.
        /// </summary>
        public int LayoutId { get; private set; }
        public Android.Widget.TextView ToolbarTitleTextView { get; private set; }
        public AppCompatImageView BackButton { get; private set; }

        #region Constructor(s)

        public C3Toolbar(Context context) : this(context, null) { }

        public C3Toolbar(Context context, IAttributeSet attrs) : this(context, attrs, DefaultToolbarStyle) { }

        public C3Toolbar(Context context, IAttributeSet attrs, int defStyleAttr) : base (context, attrs, defStyleAttr)
        {
            _context = context;
        }

        /// <summary>
        /// Used by the runtime when wrapping an existing Java instance; _context stays null here,
        /// so Inflate only updates visibility and returns early for such an instance.
        /// </summary>
        protected C3Toolbar(IntPtr javaReference, Android.Runtime.JniHandleOwnership transfer) : base(javaReference, transfer) { }

        #endregion

        #region Methods

        /// <summary>
        /// The toolbar is shown only for a positive layoutId. Example: Inflate(0, cb) hides it,
        /// removes any current content and resets LayoutId to 0 without storing cb, so a later call
        /// with the earlier id inflates afresh because LayoutId no longer matches.
        /// </summary>
        public void Inflate(int layoutId, Action goBackDelegate)
        {
            Helpers.UIHelpers.SetVisible(this, layoutId > 0, false);

            if (layoutId <= 0 || _context == null)
            {
                if (_toolbarView != null)
                {
                    RemoveView(_toolbarView);
                    LayoutId = 0;
                }

                return;
            }

            if (LayoutId != layoutId)
            {
                LayoutId = layoutId;

                // Zeroes the toolbar's start and end content insets so the inflated layout spans
                // the full width.
                SetContentInsetsAbsolute(0, 0);

                if (_toolbarView != null)
                    RemoveView(_toolbarView);

                if (_context == null) 
                    return;

                // Gives the toolbar the shared transition name so it can take part in
                // shared-element transitions.
                ViewCompat.SetTransitionName(this, TransitionElementName);
                
                var layoutInflater = _context.GetSystemService(Context.LayoutInflaterService) as LayoutInflater;

                // Inflated without a parent, so it is attached explicitly below with match-parent
                // size in both directions.
                _toolbarView = layoutInflater.Inflate(LayoutId, null);

                if (Helpers.SdkVersionHelpers.RunningAboveApi23())
                    _toolbarView.SetForegroundGravity(GravityFlags.Left);

                var layoutParams = new ViewGroup.LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.MatchParent);

                AddView(_toolbarView, layoutParams);
            }

            // These run on every call, even when the layout was kept, so the properties track the
            // current layout's views; either may be null if the layout lacks that id.
            FindControls();
            SetupControls();

            _goBackDelegate = goBackDelegate;
        }

        /// <summary>
        /// Clears any earlier binding before binding again, so call this after Inflate has found
        /// the views.
        /// </summary>
        public void SubscribeToViewEvents() {
            UnsubscribeFromViewEvents();

            Helpers.UIHelpers.BindClick(BackButton, OnBackButtonClick);
            Helpers.UIHelpers.BindClick(ToolbarTitleTextView, OnToolbarTitleClick);
        }

        public void UnsubscribeFromViewEvents() {
            Helpers.UIHelpers.UnbindClick(BackButton, OnBackButtonClick);
            Helpers.UIHelpers.UnbindClick(ToolbarTitleTextView, OnToolbarTitleClick);
        }

        public void SetTitle(string title)
        {
            Helpers.UIHelpers.SetText(ToolbarTitleTextView, title);
        }

        /// <summary>
        /// Only drops references; it neither unbinds clicks nor removes views, so call
        /// UnsubscribeFromViewEvents first if handlers are bound. Afterwards Inflate returns early
        /// because _context is null.
        /// </summary>
        public void Cleanup() {
            _goBackDelegate = null;
            _context = null;
            _toolbarView = null;
            ToolbarTitleTextView = null;
            BackButton = null;
        }

        #endregion

        #region Helpers

        private void FindControls()
        {
            ToolbarTitleTextView = FindViewById<Android.Widget.TextView>(LibraryResources.Id.toolbarTitle);
            BackButton = FindViewById<AppCompatImageView>(LibraryResources.Id.backButton);
        }

        private void SetupControls()
        {
            if (BackButton != null)
                BackButton.Clickable = true;

            if (ToolbarTitleTextView != null)
                ToolbarTitleTextView.Clickable = true;
        }

        /// <summary>
        /// The back button and the title invoke the same callback, and nothing happens when no
        /// callback was stored.
        /// </summary>
        private void OnBackButtonClick(object sender, EventArgs e)
        {
            _goBackDelegate?.Invoke();
        }

        private void OnToolbarTitleClick(object sender, EventArgs e)
        {
            _goBackDelegate?.Invoke();
        }

        #endregion
    }
}
