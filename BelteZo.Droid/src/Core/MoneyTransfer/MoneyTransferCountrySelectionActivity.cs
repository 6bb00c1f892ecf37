/*
 * Shows a country picker for money transfers as two lists, popular countries and all countries,
 * each filled from the view model into a RecyclerView. Each list gets a fresh
 * MoneyTransferCountriesAdapter whose rows run SelectCountryAsyncCommand. Views are looked up once
 * in FindControls. The update methods then show, hide or refill them, driven by UpdateBindings and
 * by view-model property changes. Typing in the search field schedules a delayed refresh that runs
 * the view model's search and shows either the filtered lists or a no-results panel. Vertical
 * scrolling of the outer scroll view is logged as an analytics event.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Android.App;
using Android.Content.PM;
using Android.Graphics.Drawables;
using Android.Text;
using Android.Views;
using Android.Widget;
using AndroidX.Core.Widget;
using AndroidX.RecyclerView.Widget;
using BelteZo.Base.Commands;
using BelteZo.Base.Utilities;
using BelteZo.Core.Modules;
using BelteZo.Core.Modules.MoneyTransfer;
using BelteZo.Droid.Base;
using BelteZo.Droid.Controls;
using BelteZo.Droid.Helpers;
using BelteZo.Localization;
using BelteZo.Models;
using static BelteZo.Droid.Helpers.UIHelpers;

namespace BelteZo.Droid.Core.MoneyTransfer
{
    [Activity(ScreenOrientation = ScreenOrientation.Portrait)]
    public class MoneyTransferCountrySelectionActivity : ActivityBase<MoneyTransferCorridorSelectionViewModel>
    {
        #region Constants

        /// <summary>
        /// Delay in milliseconds between a text change and the list refresh it triggers; passed to
        /// Handler.PostDelayed in OnInputTextChanged.
        /// </summary>
        private const int FilterTimerInterval = 200;

        #endregion

        #region Fields

        private TextView _popularCountriesTextView;
        private NestedRecyclerView _popularCountriesRecyclerView;
        private TextView _allCountriesTextView;
        private TextView _titleTextView;
        private TextView _noResultTextView;
        private TextView _noResultSearchedTextView;
        private NestedRecyclerView _allCountriesRecyclerView;
        /// <summary>
        /// Shown or hidden from the view model's IsBusy, both on initial binding and on each IsBusy
        /// change.
        /// </summary>
        private ElriFen _progressBar;
        private View _separatorView;
        private RelativeLayout _searchViewLayout;
        private EditTextEx _searchEditText;
        private ImageView _iconClose;
        private LinearLayout _noResultLinearLayout;
        private NestedScrollView _parentScrollView;
        /// <summary>
        /// Shared by both recycler views: whichever code path creates it first attaches it to its
        /// own list, and after that neither SetupControls nor UpdateMoneyTransferAllCountries adds
        /// it again.
        /// </summary>
        private OffsetDecorator _offsetDecorator;
        protected override int StatusBarColorResourceId => Resource.Color.white;
        /// <summary>
        /// Resolved through GetLayoutId, which always returns the country selection screen layout.
        /// </summary>
        protected override int LayoutId => GetLayoutId();
        #endregion

        #region Android UI Lifecycle

        public MoneyTransferCountrySelectionActivity()
        {
        }

        /// <summary>
        /// Constructor used by the Android runtime when wrapping an existing Java object; it only
        /// forwards to the base class.
        /// </summary>
        public MoneyTransferCountrySelectionActivity(IntPtr handle, global::Android.Runtime.JniHandleOwnership transfer) : base(handle, transfer)
        {
        }

        /// <summary>
        /// FindViewById returns null when the layout has no view with that id, which is why most of
        /// the class reaches these fields through null-conditional calls.
        /// </summary>
        protected override void FindControls()
        {
            base.FindControls();

            _popularCountriesTextView = FindViewById<TextView>(Resource.Id.money_transfer_popular_countries_text_view);
            _popularCountriesRecyclerView = FindViewById<NestedRecyclerView>(Resource.Id.popular_countries_recycler_view);
            _allCountriesTextView = FindViewById<TextView>(Resource.Id.money_transfer_all_countries_text_view);
            _allCountriesRecyclerView = FindViewById<NestedRecyclerView>(Resource.Id.all_countries_recycler_view);
            _progressBar = FindViewById<ElriFen>(Resource.Id.progress_bar);
            _separatorView = FindViewById<View>(Resource.Id.separator_view);
            _searchViewLayout = FindViewById<RelativeLayout>(Resource.Id.search_view_layout);
            _iconClose = FindViewById<ImageView>(Resource.Id.icon_close);
            _searchEditText = FindViewById<EditTextEx>(Resource.Id.edit_text_search);
            _titleTextView = FindViewById<TextView>(Resource.Id.title);
            _noResultLinearLayout = FindViewById<LinearLayout>(Resource.Id.no_result_layout);
            _noResultTextView = FindViewById<TextView>(Resource.Id.no_result_text_view);
            _noResultSearchedTextView = FindViewById<TextView>(Resource.Id.no_result_searched_text_view);
            _parentScrollView = FindViewById<NestedScrollView>(Resource.Id.parent_scroll_view);
        }

        protected override void SetupControls()
        {
            base.SetupControls();

            var popularCountriesString = LocalizationHelpers.GetString("MoneyTransfer_PopularCountries");

            _popularCountriesTextView?.SetText(popularCountriesString);
            _allCountriesTextView?.SetText(LocalizationHelpers.GetString("MoneyTransfer_AllCountries"));
            // The popular list gets its vertical layout manager here, while the all-countries list
            // gets a new one on each update instead.
            _popularCountriesRecyclerView?.SetLayoutManager(new LinearLayoutManager(this));
            // The close icon and both section headers start hidden; the update methods and
            // OnInputTextChanged show them once there is data or search text.
            _iconClose?.SetVisible(false);
            _popularCountriesTextView?.SetVisible(false);
            _allCountriesTextView?.SetVisible(false);

            // Dividers and the offset decorator are attached only when the screen was not opened
            // from the BillPaymentsAllBills origin; in that case the standalone separator view is
            // shown instead.
            if (_popularCountriesRecyclerView != null && NavigationServiceParameters.CountrySelectionOrigin != "BillPaymentsAllBills")
            {
                // This layout manager is never attached to a list; it is created only so its
                // orientation can be passed to the divider.
                var linearLayoutManager = new LinearLayoutManager(this);
                var dividerLineDrawable = ResourceHelpers.GetDrawable(this, Resource.Drawable.divider_drawable);
                var dividerItemDecoration = new DividerItemDecoration(this, linearLayoutManager.Orientation)
                {
                    Drawable = dividerLineDrawable
                };

                _popularCountriesRecyclerView.AddItemDecoration(dividerItemDecoration);

                if (_offsetDecorator == null)
                {
                    _offsetDecorator = new OffsetDecorator(this, 3);
                    _popularCountriesRecyclerView.AddItemDecoration(_offsetDecorator);
                }

                _separatorView?.SetVisible(false);
            }
            else
            {
                _separatorView?.SetVisible(true);
            }

            _titleTextView?.SetVisible(true);
            _titleTextView?.SetText(LocalizationHelpers.GetString("MoneyTransfer_SelectCountry_Title"));
            // SetupSearchField returns early without showing the search layout when ViewModel is
            // null.
            SetUpNoResultTextView();
            SetupSearchField();
        }

        private void SetUpNoResultTextView()
        {
            _noResultTextView?.SetText(LocalizationHelpers.GetString("MoneyTransfer_BankSearch_No_Results"));
            // The searched-text line is prefilled from whatever is already in the search field;
            // UpdateSearchLayout later rewrites it in a lowercased, quoted form.
            _noResultSearchedTextView?.SetText(LocalizationHelpers.GetString("MoneyTransfer_BankSearch_For") + " " + _searchEditText?.Text);
            _noResultLinearLayout?.SetVisible(false);
        }

        protected override void UpdateBindings()
        {
            base.UpdateBindings();
            // Pushes the view model's current state into the views; a null list is ignored by the
            // popular-list method but still hides the all-countries header.
            UpdateMoneyTransferPopularCountries(ViewModel?.PopularCountries);
            UpdateMoneyTransferAllCountries(ViewModel?.AllCountries);
            _progressBar?.Show(ViewModel?.IsBusy);
        }

        /// <summary>
        /// Only these three properties are handled; any other property name falls through the
        /// switch with no effect beyond the base call.
        /// </summary>
        protected override void OnViewModelPropertyChanged(string propertyName)
        {
            base.OnViewModelPropertyChanged(propertyName);

            switch (propertyName)
            {
                case nameof(ViewModel.PopularCountries):
                    UpdateMoneyTransferPopularCountries(ViewModel?.PopularCountries);
                    break;
                case nameof(ViewModel.AllCountries):
                    UpdateMoneyTransferAllCountries(ViewModel?.AllCountries);
                    break;
                case nameof(ViewModel.IsBusy):
                    _progressBar?.Show(ViewModel?.IsBusy);
                    break;
            }
        }

        #endregion

        #region Private Methods

        private void SetupSearchField()
        {
            // Without a view model the search layout keeps whatever visibility the layout file
            // gives it.
            if (ViewModel == null)
            {
                return;
            }

            _searchViewLayout?.SetVisible(true);

        }
        private int GetLayoutId()
        {
            return Resource.Layout.money_transfer_country_selection_screen;
        }

        #endregion

        #region Event Subscription

        protected override void SubscribeToViewEvents()
        {
            base.SubscribeToViewEvents();

            if (_searchEditText != null)
            {
                _searchEditText.TextChanged += OnInputTextChanged;
            }

            // Each subscription here is mirrored in UnsubscribeFromViewEvents, which removes the
            // same handlers before calling the base method.
            _iconClose.BindClick(ClearFilter);
            if (_parentScrollView != null)
            {
                _parentScrollView.ScrollChange += OnScrollChange;
            }
        }

        protected override void UnsubscribeFromViewEvents()
        {
            if (_searchEditText != null)
            {
                _searchEditText.TextChanged -= OnInputTextChanged;
            }

            _iconClose.UnbindClick(ClearFilter);
            if (_parentScrollView != null)
            {
                _parentScrollView.ScrollChange -= OnScrollChange;
            }

            base.UnsubscribeFromViewEvents();
        }

        /// <summary>
        /// Clearing the text raises TextChanged, so OnInputTextChanged then hides the close icon
        /// and schedules a refresh with the unfiltered lists.
        /// </summary>
        private void ClearFilter(object sender, EventArgs e)
        {
            _searchEditText.SetText(string.Empty);
            _noResultLinearLayout?.SetVisible(false);
        }
        private void OnInputTextChanged(object sender, TextChangedEventArgs e)
        {
            // Leading and trailing spaces are trimmed, so a filter of only spaces counts as empty:
            // the close icon is hidden and the unfiltered lists are restored.
            var filter = _searchEditText?.Text?.Trim();
            _iconClose.SetVisible(!string.IsNullOrWhiteSpace(filter));

            // Each text change posts its own delayed action on the main looper, and earlier posts
            // are not cancelled. Typing "ab" quickly therefore runs two refreshes, one for "a" and
            // one for "ab", each 200 ms after its keystroke.
            var handler = new global::Android.OS.Handler(global::Android.OS.Looper.MainLooper);
            handler.PostDelayed(() =>
            {
                // The filter tested here is the value captured when the text changed, not the
                // field's text when the action runs.
                if (string.IsNullOrWhiteSpace(filter))
                {
                    UpdateMoneyTransferPopularCountries(ViewModel?.PopularCountries);
                    UpdateMoneyTransferAllCountries(ViewModel?.AllCountries);
                    return;
                }

                // The search completes synchronously, so the filtered collections read on the next
                // lines already hold its results.
                ViewModel?.SearchAsyncCommand?.ExecuteAsync(filter).FireAndForgetSafeAsync(ViewModel?.ErrorHandler);
                // The filtered collections replace the full ones only while non-blank filter text
                // is present.
                UpdateMoneyTransferPopularCountries(ViewModel?.PopularFilteredCountries);
                UpdateMoneyTransferAllCountries(ViewModel?.AllFilteredCountries);
            }, FilterTimerInterval);
        }

        #endregion

        #region Update Methods

        /// <summary>
        /// Returns without changing anything if the list view or the data is null; an empty list
        /// hides both the header and the list but still gets an adapter.
        /// </summary>
        private void UpdateMoneyTransferPopularCountries(IList<CorridorCellViewModel> popularCountries)
        {
            if (_popularCountriesRecyclerView == null || popularCountries == null)
            {
                return;
            }

            _popularCountriesTextView?.SetVisible(popularCountries.Any());
            _popularCountriesRecyclerView?.SetVisible(popularCountries.Any());

            // A new adapter is created on every call rather than the existing one being updated,
            // so each refresh rebinds every row.
            MoneyTransferCountriesAdapter moneyTransferCountriesAdapter = new MoneyTransferCountriesAdapter(this);
            moneyTransferCountriesAdapter.SetData(popularCountries, ViewModel?.SelectCountryAsyncCommand);

            _popularCountriesRecyclerView.SetAdapter(moneyTransferCountriesAdapter);
            _parentScrollView?.SetVisible(true);
            // With search text present, UpdateSearchLayout sets the header and the no-results
            // panel from the filtered collections, even when this call received the unfiltered
            // ones.
            if (!string.IsNullOrWhiteSpace(_searchEditText?.Text))
            {
                UpdateSearchLayout();
            }
        }

        private void UpdateMoneyTransferAllCountries(IList<CorridorCellViewModel> allCountries)
        {
            // The header is updated before the null check on the list view, so it hides on a null
            // or empty list even if the list view is missing.
            _allCountriesTextView?.SetVisible(allCountries != null && allCountries.Count > 0);
            if (_allCountriesRecyclerView == null)
            {
                return;
            }

            MoneyTransferCountriesAdapter moneyTransferCountriesAdapter = new MoneyTransferCountriesAdapter(this);
            // Unlike the popular list, a null list is passed straight to the adapter.
            moneyTransferCountriesAdapter.SetData(allCountries, ViewModel?.SelectCountryAsyncCommand);
            _allCountriesRecyclerView.SetAdapter(moneyTransferCountriesAdapter);

            // A new layout manager is set on every call; the divider is added only once.
            var linearLayoutManager = new LinearLayoutManager(this);
            _allCountriesRecyclerView?.SetLayoutManager(linearLayoutManager);
            if (_allCountriesRecyclerView != null && NavigationServiceParameters.CountrySelectionOrigin != "BillPaymentsAllBills")
            {
                var dividerLineDrawable = ResourceHelpers.GetDrawable(this, Resource.Drawable.divider_drawable);
                var dividerItemDecoration = new DividerItemDecoration(this, linearLayoutManager.Orientation)
                {
                    Drawable = dividerLineDrawable
                };

                // ItemDecorationCount counts every decoration, including the offset decorator, so
                // once anything is attached no further divider is added.
                if (_allCountriesRecyclerView.ItemDecorationCount == 0)
                {
                    _allCountriesRecyclerView.AddItemDecoration(dividerItemDecoration);
                }

                if (_offsetDecorator == null)
                {
                    _offsetDecorator = new OffsetDecorator(this, 3);
                    _allCountriesRecyclerView.AddItemDecoration(_offsetDecorator);
                }
            }

            _parentScrollView?.SetVisible(true);
            if (!string.IsNullOrWhiteSpace(_searchEditText?.Text))
            {
                UpdateSearchLayout();
            }
        }

        /// <summary>
        /// Chooses between the lists and the no-results panel using only the filtered collections;
        /// the all-countries header is not touched here.
        /// </summary>
        private void UpdateSearchLayout()
        {
            // Example: a search that matches two popular countries and nothing in all countries
            // shows the popular header and the scroll view, and hides the panel.
            if (ViewModel.PopularFilteredCountries.Any() || ViewModel.AllFilteredCountries.Any())
            {
                _popularCountriesTextView?.SetVisible(ViewModel.PopularFilteredCountries.Any());
                _noResultLinearLayout?.SetVisible(false);
                _parentScrollView?.SetVisible(true);
            }
            else
            {
                _popularCountriesTextView?.SetVisible(false);
                _noResultLinearLayout?.SetVisible(true);
                // The text becomes the lowercased localized word, a space, then the search text
                // wrapped in double quotes; a search for abc ends with "abc".
                _noResultSearchedTextView?.SetText(string.Format("{0} {1}{2}{3}", 
                    LocalizationHelpers.GetString("MoneyTransfer_BankSearch_For").ToLower(), '"', 
                   _searchEditText?.Text, '"'));
                // The whole scroll view, with both lists, is hidden while the no-results panel is
                // shown.
                _parentScrollView?.SetVisible(false);
            }
        }

        #endregion

        private void OnScrollChange(object sender, NestedScrollView.ScrollChangeEventArgs e)
        {
            // Events where the vertical position did not change are ignored.
            if (e.OldScrollY == e.ScrollY)
            {
                return;
            }

            // Built and logged on every scroll event with a vertical change, so one continuous
            // scroll can produce many log calls.
            Dictionary<string, string> dialogShownEventAttributes = new Dictionary<string, string>
            {
                { "ScreenName", ViewModel?.NavigationKey },
                { "Screen Title", ViewModel?.Title }
            };

            ViewModel?.EventTracker?.Log("v3_mt_screen_scroll", dialogShownEventAttributes);
        }
    }
}
