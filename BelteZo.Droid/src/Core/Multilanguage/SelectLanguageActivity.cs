/*
 * Shows a portrait screen where the user picks an interface language, or a video language when the
 * view model's select reason is "VideoLanguage", from a RecyclerView list. The activity builds a
 * SelectLanguageAdapter from the view model's Languages and the command to run on selection, and
 * hands both to each SelectLanguageViewHolder it creates. A tap runs that command; the view model
 * then raises LanguageSelection, and the activity re-binds only the previous and current rows and
 * refreshes the title and Continue button text. The video flag is read in OnStart and passed down
 * to the adapter and holders, where it changes which names a row shows.
 */
using System;
using System.Collections.Generic;
using Android.App;
using Android.Runtime;
using Android.Text;
using Android.Views;
using Android.Widget;
using AndroidX.AppCompat.Widget;
using AndroidX.ConstraintLayout.Widget;
using AndroidX.Core.Widget;
using AndroidX.RecyclerView.Widget;
using BelteZo.Models;
using BelteZo.Core.Modules.MultiLanguage;
using BelteZo.Base.Commands;
using BelteZo.Base.Services.Helpers;
using static BelteZo.Droid.Helpers.UIHelpers;
using BelteZo.Droid.Helpers;
using BelteZo.Droid.Base;
using BelteZo.Localization;
using BelteZo.Models.MultiLanguage;
using BelteZo.Droid.Controls;
using static BelteZo.Droid.Helpers.ImageHelpers;
using BelteZo.Base.Utilities;

namespace BelteZo.Droid.Core.Multilanguage
{
    [Activity(ScreenOrientation = Android.Content.PM.ScreenOrientation.Portrait)]
    public class SelectLanguageActivity : ActivityBase<SelectLanguageViewModel>
    {
        #region Private Fields

        private TextView? _titleTextView;
        private RecyclerView? _selectLanguageRecyclerView;
        private SelectLanguageAdapter? _languagesAdapter;
        private bool _isSelectLanguageForVideo;
        private NestedScrollView? _nestedScrollView;

        #endregion

        #region Constructors

        public SelectLanguageActivity()
        {
        }

        public SelectLanguageActivity(IntPtr handle, JniHandleOwnership transfer) : base(handle, transfer)
        {
        }

        #endregion

        #region Overrides

        protected override int LayoutId => Resource.Layout.select_language_activity;
        protected override int StatusBarColorResourceId => Resource.Color.whisper;

        protected override int GetToolbarLayoutId()
        {
            // Returns -1 instead of the toolbar layout when the screen was opened from "Start";
            // any other origin, including an unset one, gets the toolbar.
            return NavigationServiceParameters.NavigatedFrom != "Start" ? Resource.Layout.toolbar_my_c3_view : -1;
        }

        protected override void FindControls()
        {
            base.FindControls();

            _titleTextView = FindViewById<TextView>(Resource.Id.titleTextView);
            _selectLanguageRecyclerView = FindViewById<RecyclerView>(Resource.Id.selectLanguageRecyclerView);
            _nestedScrollView = FindViewById<NestedScrollView>(Resource.Id.nestedScrollView);
        }

        /// <summary>
        /// Back navigation is ignored when the screen was opened from "Start", so the user has to
        /// pick a language and continue from there.
        /// </summary>
        protected override void OnGoBack()
        {
            if (NavigationServiceParameters.NavigatedFrom != "Start")
                base.OnGoBack();
        }

        protected override void OnStart()
        {
            base.OnStart();

            // The flag stays false when the view model or its select reason is null. SetupControls
            // and UpdateSupportedLanguages read it, so the value current when they run decides the
            // title and the row mode.
            _isSelectLanguageForVideo = ViewModel?.LanguageSelectReason?.EqualsCI("VideoLanguage") ?? false;
        }

        protected override void SetupControls()
        {
            base.SetupControls();

            var formattedStringTitle = SpannableHelpers.GetFormattedText(this, Resource.Dimension.heading_h3, LocalizationHelpers.GetString(_isSelectLanguageForVideo ? "ML_SelectVideoLanguage" : "ML_SelectLanguage"), Resource.Color.eerieBlack, 20);
            _titleTextView?.SetTextFormatted(formattedStringTitle);

            // The offset decorator is added once here, and later adapter swaps reuse the same
            // RecyclerView, so spacing is not added again.
            _selectLanguageRecyclerView?.SetLayoutManager(new LinearLayoutManager(this));
            var selectLanguageOffsetDecorator = new OffsetDecorator(this, 5);
            _selectLanguageRecyclerView?.AddItemDecoration(selectLanguageOffsetDecorator);

            ContinueButton.SetText(Strings.Continue);

            UpdateSupportedLanguages();
            UpdateContinueButton();
        }

        /// <summary>
        /// Re-applies CanContinue after the base busy handling, so the Continue button's enabled
        /// state follows the view model, not only the busy state.
        /// </summary>
        protected override void SetIsBusyViewState(bool? isBusy)
        {
            base.SetIsBusyViewState(isBusy);
            UpdateContinueButton();
        }

        protected override void OnViewModelPropertyChanged(string propertyName)
        {
            base.OnViewModelPropertyChanged(propertyName);
            switch (propertyName)
            {
                // A new list rebuilds the adapter and then re-applies the current selection, which
                // also brings back the selected language's title and Continue text.
                case nameof(ViewModel.Languages):
                    UpdateSupportedLanguages();
                    UpdateLanguageSelection();
                    break;

                // A selection change only re-binds the affected rows; the adapter is not rebuilt.
                case nameof(ViewModel.LanguageSelection):
                    UpdateLanguageSelection();
                    break;

                case nameof(ViewModel.CanContinue):
                    UpdateContinueButton();
                    break;
            }
        }

        protected override void SubscribeToViewEvents()
        {
            base.SubscribeToViewEvents();

            if (_nestedScrollView != null)
                _nestedScrollView.ScrollChange += OnScrollChange;
        }

        protected override void UnsubscribeFromViewEvents()
        {
            // Detaches in reverse order of SubscribeToViewEvents, before the base teardown, so the
            // handler is not left on the scroll view.
            if (_nestedScrollView != null)
                _nestedScrollView.ScrollChange -= OnScrollChange;

            base.UnsubscribeFromViewEvents();
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Each call creates a fresh adapter that captures the current video flag and command.
        /// reloadEntireList: true makes SetData call NotifyDataSetChanged before the adapter is
        /// attached.
        /// </summary>
        private void UpdateSupportedLanguages()
        {
            if (_selectLanguageRecyclerView == null)
                return;

            _languagesAdapter = new SelectLanguageAdapter(this, _isSelectLanguageForVideo);
            _languagesAdapter.SetData(ViewModel?.Languages, ViewModel?.SelectLocalizationAsyncCommand, reloadEntireList: true);

            _selectLanguageRecyclerView.SetAdapter(_languagesAdapter);
        }

        private void UpdateContinueButton()
        {
            ContinueButton?.SetEnabled(ViewModel?.CanContinue ?? false);
        }

        /// <summary>
        /// Needs both an adapter and a LanguageSelection; if either is null, nothing is refreshed.
        /// </summary>
        private void UpdateLanguageSelection()
        {
            var languageSelection = ViewModel?.LanguageSelection;

            if (_languagesAdapter == null || languageSelection == null)
                return;

            // Swaps in the current list and command without a full reload, then notifies just two
            // positions. For example, moving the selection from index 0 to 2 re-binds row 0, which
            // turns its toggle and border off, and row 2, which turns them on.
            _languagesAdapter.SetData(ViewModel?.Languages, ViewModel?.SelectLocalizationAsyncCommand, reloadEntireList: false);
            _languagesAdapter.NotifyItemChanged(languageSelection.PreviousIndex);
            _languagesAdapter.NotifyItemChanged(languageSelection.CurrentIndex);

            if (ViewModel?.SelectedLanguage != null)
            {
                ContinueButton?.SetText(ViewModel?.SelectedLanguage?.ContinueText);

                // In video mode the title keeps the localized video-language string; otherwise it
                // takes the selected language's own title text.
                var titleText = _isSelectLanguageForVideo ? LocalizationHelpers.GetString("ML_SelectVideoLanguage") : ViewModel?.SelectedLanguage?.TitleText;
                var formattedStringTitle = SpannableHelpers.GetFormattedText(this, Resource.Dimension.heading_h3, titleText, Resource.Color.eerieBlack, 20);
                _titleTextView?.SetTextFormatted(formattedStringTitle);
            }
        }

        /// <summary>
        /// Scroll events with no vertical movement are dropped, so only real vertical scrolls are
        /// logged.
        /// </summary>
        private void OnScrollChange(object? sender, NestedScrollView.ScrollChangeEventArgs e)
        {
            if (e.OldScrollY == e.ScrollY)
                return;

            // Either value may be null when the view model is missing or has no title; they are
            // passed to the tracker as they are.
            var concatenatedEventList = new Dictionary<string, string>()
            {
                { "ScreenName", ViewModel?.NavigationKey },
                { "Screen Title", ViewModel?.Title }
            };
            ViewModel?.EventTracker?.Log("v3_mt_screen_scroll", concatenatedEventList);
        }

        #endregion
    }

    /// <summary>
    /// Binds a read-only list of LanguageCellViewModel items to SelectLanguageViewHolder rows and
    /// hands each new holder the selection command.
    /// </summary>
    public class SelectLanguageAdapter : RecyclerView.Adapter
    {
        #region Public Properties

        /// <summary>
        /// A null list counts as zero items, so an adapter without data shows an empty list.
        /// </summary>
        public override int ItemCount => _languages?.Count ?? 0;

        #endregion

        #region Constructors

        public SelectLanguageAdapter(Android.Content.Context context, bool selectLanguageForVideo = false)
        {
            _context = context;
            _isSelectLanguageForVideo = selectLanguageForVideo;
        }

        public SelectLanguageAdapter(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        #endregion

        #region Overrides

        public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
        {
            // Positions outside 0 to ItemCount - 1 are ignored, and so are holders of another
            // type.
            if (position >= 0 && position < ItemCount)
            {
                if (!(holder is SelectLanguageViewHolder selectLanguageViewHolder))
                    return;

                // The mode is set before BindData, so the holder has the right mode when the data
                // is bound.
                selectLanguageViewHolder.IsSelectLanguageForVideo = _isSelectLanguageForVideo;
                selectLanguageViewHolder.BindData(_languages[position]);
            }
        }

        public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
        {
            var view = LayoutInflater.From(_context)?.Inflate(Resource.Layout.select_language_cell, parent, false);
            // Each holder keeps the command and last index that are current when it is created.
            // Holders built before a later SetData keep the older values.
            return new SelectLanguageViewHolder(_context, view, _itemSelectedAsyncCommand, _lastIndex);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // Drops the list and context only on an explicit dispose; finalizer runs just call
                // the base.
                _languages = null;
                _context = null;
            }

            base.Dispose(disposing);
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Replaces the list and command. With reloadEntireList false, the caller must send its own
        /// item notifications, as UpdateLanguageSelection does.
        /// </summary>
        public void SetData(IReadOnlyList<LanguageCellViewModel>? languages, IAsyncCommand<LanguageCellViewModel>? selectItemAsyncCommand, bool reloadEntireList)
        {
            _languages = languages;
            _itemSelectedAsyncCommand = selectItemAsyncCommand;

            // The index of the last item: 4 languages give 3, and an empty or null list gives -1.
            _lastIndex = (languages?.Count ?? 0) - 1;

            if (reloadEntireList)
                NotifyDataSetChanged();
        }

        #endregion

        #region Private Fields

        private IReadOnlyList<LanguageCellViewModel>? _languages;
        private IAsyncCommand<LanguageCellViewModel>? _itemSelectedAsyncCommand;
        private Android.Content.Context? _context;
        private int _lastIndex;
        private bool _isSelectLanguageForVideo;

        #endregion
    }

    /// <summary>
    /// One language row with a name label, a toggle image and a bordered background that all follow
    /// IsSelected. The row runs the selection command when tapped.
    /// </summary>
    public class SelectLanguageViewHolder : ViewHolderBase
    {
        #region Public Properties

        public bool IsSelectLanguageForVideo { get; set; }

        #endregion

        #region Constructors

        public SelectLanguageViewHolder(Android.Content.Context? context, View itemView, IAsyncCommand<LanguageCellViewModel>? itemSelectedCommand, int lastIndex) : base(itemView)
        {
            _context = context;
            _itemSelectedAsyncCommand = itemSelectedCommand;
            _lastIndex = lastIndex;
        }

        #endregion

        #region Overrides

        /// <summary>
        /// Hard cast: Data must be a LanguageCellViewModel here. With no command, the
        /// null-conditional skips the whole chain. The task is handed to FireAndForgetSafeAsync
        /// instead of being awaited, so the click returns at once.
        /// </summary>
        protected override void OnItemViewClick()
        {
            var languageCellViewModel = (LanguageCellViewModel)Data;
            _itemSelectedAsyncCommand?.ExecuteAsync(languageCellViewModel).FireAndForgetSafeAsync();
        }

        protected override void SetupControls()
        {
            base.SetupControls();

            // Resets the text and toggle first, so a recycled row whose data is not a
            // LanguageCellViewModel shows blank and off rather than the previous language.
            _languageTextView?.SetText(string.Empty);
            _toggleButton?.SetImageResourceEx(_context, Resource.Drawable.toggle_button_off, 0, 0);

            if (Data is LanguageCellViewModel languageCellViewModel)
            {
                _toggleButton?.SetImageResourceEx(_context, languageCellViewModel.IsSelected ? Resource.Drawable.toggle_button_on : Resource.Drawable.toggle_button_off, 0, 0);

                UpdateLanguageTextView(languageCellViewModel);
                SetupView(languageCellViewModel);
            }
        }

        protected override void FindControls(View view)
        {
            base.FindControls(view);

            _languageTextView = view.FindViewById<TextView>(Resource.Id.languageTextView);
            _toggleButton = view.FindViewById<AppCompatImageView>(Resource.Id.toggleButton);
            _parentLayout = view.FindViewById<ConstraintLayout>(Resource.Id.transactionParentLayout);
        }

        /// <summary>
        /// Clears references and sets _lastIndex to -1 before the base cleanup.
        /// </summary>
        protected override void Cleanup()
        {
            _languageTextView = null;
            _toggleButton = null;
            _itemSelectedAsyncCommand = null;
            _context = null;
            _lastIndex = -1;

            base.Cleanup();
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Rows whose Description is blank keep the empty text set in SetupControls.
        /// </summary>
        private void UpdateLanguageTextView(LanguageCellViewModel languageCellViewModel)
        {
            if (_languageTextView == null)
                return;

            var language = languageCellViewModel.Language;

            if (!string.IsNullOrWhiteSpace(language?.Description))
            {
                // Video mode shows NativeName as the first line if it is non-blank and Description
                // otherwise; second line is Name. Interface mode shows Description and then
                // NativeName. For a language with Description "German", NativeName "Deutsch" and
                // Name "German", video mode shows "Deutsch" above "German", and interface mode
                // shows "German" above "Deutsch".
                var descriptionText = IsSelectLanguageForVideo && !string.IsNullOrWhiteSpace(language?.NativeName) ? language?.NativeName : language?.Description;
                var formattedStringLanguage = SpannableHelpers.GetFormattedText(_context, Resource.Dimension.heading_h4, descriptionText, Resource.Color.eerieBlack, 14);
                _languageTextView.SetTextFormatted(formattedStringLanguage);

                var nativeName = IsSelectLanguageForVideo ? language?.Name : language?.NativeName;

                // The second line is prefixed with a newline and styled apart from the first. The
                // concatenation replaces the single-span text set just above.
                var formattedStringName = SpannableHelpers.GetFormattedText(_context, Resource.Dimension.standard_button_desc, System.Environment.NewLine + nativeName, Resource.Color.arapawa, 12);
                _languageTextView.SetTextFormatted(SpannableHelpers.Concat(new[] { formattedStringLanguage, formattedStringName }));
            }
        }

        private void SetupView(LanguageCellViewModel languageCellViewModel)
        {
            // The comparison with true treats a null view model as unselected, so the row gets the
            // plain border.
            if (_parentLayout != null)
                _parentLayout.SetBackgroundResource(languageCellViewModel?.IsSelected == true ? Resource.Drawable.borders_language_cell_selected : Resource.Drawable.borders_language_cell);
        }

        #endregion

        #region Private Fields

        private TextView? _languageTextView;
        private AppCompatImageView? _toggleButton;
        private IAsyncCommand<LanguageCellViewModel>? _itemSelectedAsyncCommand;
        private Android.Content.Context? _context;
        private int _lastIndex;
        private ConstraintLayout? _parentLayout;

        #endregion
    }
}
