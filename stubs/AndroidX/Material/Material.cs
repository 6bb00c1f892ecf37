// Stand-in for the Material Components library (Google.Android.Material.*): the widgets and dialog the app uses.
using Android.Content;
using Android.Graphics.Drawables;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Widget;

namespace Google.Android.Material.BottomSheet
{
    /// <summary>A dialog sliding up from the bottom: shown, listed and dismissed like any dialog of the platform stand-in.</summary>
    [Register("com/google/android/material/bottomsheet/BottomSheetDialog", DoNotGenerateAcw = true)]
    public class BottomSheetDialog : global::Android.App.Dialog
    {
        public BottomSheetDialog(Context context) : base(context) { }
        public BottomSheetDialog(Context context, int theme) : base(context, theme) { }
        protected BottomSheetDialog(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
    }
}

namespace Google.Android.Material.ProgressIndicator
{
    [Register("com/google/android/material/progressindicator/LinearProgressIndicator", DoNotGenerateAcw = true)]
    public class LinearProgressIndicator : ProgressBar
    {
        public LinearProgressIndicator(Context context) : base(context) { }
        public LinearProgressIndicator(Context context, IAttributeSet attrs) : base(context, attrs) { }
        protected LinearProgressIndicator(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        /// <summary>
        /// The animated flag is ignored. The library animates to the new progress when it is true.
        /// </summary>
        public void SetProgressCompat(int progress, bool animated) => Progress = progress;
    }
}

namespace Google.Android.Material.TextField
{
    /// <summary>A frame around the EditText it holds, with a hint above it.</summary>
    [Register("com/google/android/material/textfield/TextInputLayout", DoNotGenerateAcw = true)]
    public class TextInputLayout : LinearLayout
    {
        public TextInputLayout(Context context) : base(context) { }
        public TextInputLayout(Context context, IAttributeSet attrs) : base(context, attrs) { }
        public TextInputLayout(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr) { }
        protected TextInputLayout(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        /// <summary>The first EditText inside the layout, as the library keeps the one added to it.</summary>
        public EditText EditText => FindEditText(this);

        /// <summary>
        /// Only stored here and never drawn. The library shows the hint on the field.
        /// </summary>
        public Java.Lang.ICharSequence HintFormatted { get; set; }

        public string Hint
        {
            get => HintFormatted?.ToString();
            set => HintFormatted = value == null ? null : new Java.Lang.String(value);
        }

        /// <summary>
        /// Stored but never drawn here. The library shows it at the start of the field.
        /// </summary>
        public Drawable StartIconDrawable { get; set; }

        /// <summary>
        /// Made on first use but never added to the layout, so no prefix shows. The library
        /// displays it before the input.
        /// </summary>
        TextView _prefixTextView;

        /// <summary>The view that shows the prefix text before the field.</summary>
        public TextView PrefixTextView => _prefixTextView ??= new TextView(Context);

        public Java.Lang.ICharSequence PrefixTextFormatted
        {
            get => PrefixTextView.TextFormatted;
            set => PrefixTextView.TextFormatted = value;
        }

        public Java.Lang.ICharSequence SuffixTextFormatted { get; set; }

        static EditText FindEditText(ViewGroup group)
        {
            for (var i = 0; i < group.ChildCount; i++)
            {
                var child = group.GetChildAt(i);
                var found = child as EditText ?? (child is ViewGroup inner ? FindEditText(inner) : null);
                if (found != null)
                    return found;
            }
            return null;
        }
    }
}

namespace Google.Android.Material.Tabs
{
    /// <summary>
    /// A row of tabs; each tab has a clickable view in the row. Selecting a tab raises TabUnselected/TabSelected;
    /// set up with a ViewPager it makes one tab per page and keeps the tab and the current page together.
    /// </summary>
    [Register("com/google/android/material/tabs/TabLayout", DoNotGenerateAcw = true)]
    public class TabLayout : HorizontalScrollView
    {
        readonly List<Tab> _tabs = new List<Tab>();
        readonly LinearLayout _strip;
        Tab _selected;
        AndroidX.ViewPager.Widget.ViewPager _viewPager;

        public TabLayout(Context context) : this(context, null) { }

        public TabLayout(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            _strip = new LinearLayout(context);
            AddView(_strip);
        }

        protected TabLayout(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        public event EventHandler<TabSelectedEventArgs> TabSelected;
        public event EventHandler<TabUnselectedEventArgs> TabUnselected;

        public int TabCount => _tabs.Count;

        public Tab GetTabAt(int index) => index >= 0 && index < _tabs.Count ? _tabs[index] : null;

        void AddTab(Tab tab)
        {
            _tabs.Add(tab);
            _strip.AddView(tab.View);
            if (_selected == null)
                SelectTab(tab);
        }

        void RemoveAllTabs()
        {
            _tabs.Clear();
            _strip.RemoveAllViews();
            _selected = null;
        }

        void SelectTab(Tab tab)
        {
            // Picking the current tab again raises nothing here. The library reports it as a
            // reselection.
            if (tab == _selected)
                return;
            var old = _selected;
            _selected = tab;
            if (old != null)
                TabUnselected?.Invoke(this, new TabUnselectedEventArgs(old));
            if (tab != null)
            {
                TabSelected?.Invoke(this, new TabSelectedEventArgs(tab));
                if (_viewPager != null && _viewPager.CurrentItem != tab.Position)
                    _viewPager.CurrentItem = tab.Position;
            }
        }

        /// <summary>
        /// autoRefresh is ignored, so tabs are built once from the adapter's titles. The library
        /// rebuilds them on adapter changes when it is true.
        /// </summary>
        public void SetupWithViewPager(AndroidX.ViewPager.Widget.ViewPager viewPager, bool autoRefresh)
        {
            if (_viewPager != null)
                _viewPager.PageSelected -= OnPageSelected;
            _viewPager = viewPager;
            RemoveAllTabs();
            if (viewPager == null)
                return;
            viewPager.PageSelected += OnPageSelected;
            var adapter = viewPager.Adapter;
            var count = adapter?.Count ?? 0;
            for (var i = 0; i < count; i++)
                AddTab(new Tab(this) { TextFormatted = adapter.GetPageTitleFormatted(i) });
            SelectTab(GetTabAt(viewPager.CurrentItem));
        }

        void OnPageSelected(object sender, AndroidX.ViewPager.Widget.ViewPager.PageSelectedEventArgs e) => SelectTab(GetTabAt(e.Position));

        [Register("com/google/android/material/tabs/TabLayout$Tab", DoNotGenerateAcw = true)]
        public class Tab : Java.Lang.Object
        {
            readonly TabLayout _parent;

            internal Tab(TabLayout parent)
            {
                _parent = parent;
                View = new LinearLayout(parent.Context) { Clickable = true };
                View.Click += (s, e) => Select();
            }

            internal LinearLayout View { get; }
            /// <summary>
            /// Only kept here and shown by no view. The library draws it as the tab's label.
            /// </summary>
            internal Java.Lang.ICharSequence TextFormatted { get; set; }
            internal int Position => _parent._tabs.IndexOf(this);
            public View CustomView { get; private set; }

            public Tab SetCustomView(int layoutResId)
                => SetCustomView(LayoutInflater.From(_parent.Context).Inflate(layoutResId, View, false));

            public Tab SetCustomView(View view)
            {
                View.RemoveAllViews();
                CustomView = view;
                if (view != null)
                    View.AddView(view);
                return this;
            }

            internal void Select() => _parent.SelectTab(this);
        }

        public class TabSelectedEventArgs : EventArgs
        {
            public TabSelectedEventArgs(Tab tab) { Tab = tab; }
            public Tab Tab { get; }
        }

        public class TabUnselectedEventArgs : EventArgs
        {
            public TabUnselectedEventArgs(Tab tab) { Tab = tab; }
            public Tab Tab { get; }
        }
    }
}
