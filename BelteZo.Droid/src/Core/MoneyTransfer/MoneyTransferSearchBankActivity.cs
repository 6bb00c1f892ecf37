/*
 * Shows a searchable list of money-transfer banks, split into popular and other groups, and lets
 * the user pick one through the view model's select command. The view model passes the full bank
 * list in through UpdateAllBanksAsyncCommand, which this activity assigns while it is subscribed.
 * The list is split once and kept in fields. Each change to the search text schedules a delayed
 * pass that either restores the full groups or builds filtered ones from _allBanks. Both paths end
 * in UpdateBanks, which feeds the adapter, and UpdateSearchViews, which switches between the list
 * and the empty-state texts. When a money-transfer guided walkthrough is active for the selected
 * country, OnCreate also shows a tooltip over the list, and closing that tooltip ends the
 * walkthrough.
 */
using Android.App;
using Android.Content.PM;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.OS;
using Android.Text;
using Android.Widget;
using Android.Views;
using AndroidX.AppCompat.Widget;
using AndroidX.RecyclerView.Widget;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using BelteZo.Base.Commands;
using BelteZo.Base.ErrorManagement;
using BelteZo.Base.Services.Helpers;
using BelteZo.Core.Modules.MoneyTransfer.BankSearch;
using BelteZo.Droid.Base;
using BelteZo.Droid.Controls;
using BelteZo.Droid.Helpers;
using BelteZo.Localization;
using BelteZo.Models;
using BelteZo.Models.MoneyTransfer.MoneyTransferBankSearch;
using BelteZo.Droid.Controls.Tooltip.Helpers;
using BelteZo.Droid.Controls.Tooltip;
using static BelteZo.Droid.Helpers.GuidedWalkthroughHelpers;
using BelteZo.Base.Utilities;
using BelteZo.Base.Monitoring;

namespace BelteZo.Droid.Core.MoneyTransfer
{
    [Activity(ScreenOrientation = ScreenOrientation.Portrait)]
    public class MoneyTransferSearchBankActivity : ActivityBase<MoneyTransferSearchBankViewModel>, IOnCloseListener
    {
        /// <summary>
        /// Delay in milliseconds, passed to Handler.PostDelayed, between a search-text change and
        /// the filter pass it schedules.
        /// </summary>
        const int FilterTimerInterval = 200;

        // Adapter data
        List<MoneyTransferBank> _allBanks;
        /// <summary>
        /// Partitions of _allBanks built by UpdateAllBanksAsync. Each list is created only when its
        /// first bank arrives, so a group with no banks stays null rather than empty.
        /// </summary>
        List<MoneyTransferBank> _allPopularBanks;
        List<MoneyTransferBank> _allOtherBanks;

        /// <summary>
        /// Results of the last FilterBanks run. Like the unfiltered partitions, each is null when
        /// no bank of its group matched.
        /// </summary>
        List<MoneyTransferBank> _filteredPopularBanks;
        List<MoneyTransferBank> _filteredOtherBanks;

        // Views
        EditTextEx _inputSearch;
        NestedRecyclerView _banksRecyclerView;
        OffsetDecorator _offsetDecorator;
        TextView _textViewNoResults;
        TextView _textViewNoBanks;
        TextView _tvTitle;
        ImageView _iconClose;
        ElriFen _progressBar;

        // Adapter
        MoneyTransferSearchBankAdapter _banksAdapter;

        // Tooltip
        Tooltip _tooltip;
        AppCompatImageView _helpImageView;

        // Base class overrides
        protected override int LayoutId => Resource.Layout.MoneyTransfer_SearchBank;
        protected override int StatusBarColorResourceId => Resource.Color.C3_Grey_1;
        protected override int BackgroundColorResourceId => Resource.Color.C3_Grey_1;

        public MoneyTransferSearchBankActivity()
        {
        }

        /// <summary>
        /// JNI constructor that the Android runtime uses when it wraps an existing Java instance of
        /// this activity.
        /// </summary>
        public MoneyTransferSearchBankActivity(IntPtr handle, Android.Runtime.JniHandleOwnership transfer) : base(handle, transfer)
        {
        }

        protected override int GetToolbarLayoutId()
        {
            // The stories toolbar layout is the one that carries the help icon that
            // FindToolbarControls and SetupToolbarControls work with.
            return NavigationServiceParameters.MoneyTransfer.IsMTStoriesEnabled ? Resource.Layout.MT_SearchBank_Toolbar : base.GetToolbarLayoutId();
        }

        protected override void FindToolbarControls()
        {
            base.FindToolbarControls();

            // Looked up through the toolbar rather than the activity, so the icon is found only
            // when the inflated toolbar layout contains it.
            _helpImageView = Toolbar?.FindViewById<AppCompatImageView>(Resource.Id.helpImageView);
        }

        protected override void SetupToolbarControls()
        {
            base.SetupToolbarControls();

            // This uses the same flag as GetToolbarLayoutId. The icon is shown with an animated
            // GIF and the toolbar height is raised only when the stories layout was chosen.
            if (NavigationServiceParameters.MoneyTransfer.IsMTStoriesEnabled)
            {
                _helpImageView.SetVisible();

                _helpImageView.LoadGIF(this, Resource.Drawable.tutorial_help_icon_moneytransfer);

                if (Toolbar?.LayoutParameters != null)
                {
                    Toolbar.LayoutParameters.Height = (int)Resources.GetDimension(Resource.Dimension.C3_Font_Size_Toolbar_Height);
                }
            }
            else
            {
                _helpImageView.SetVisible(false);
            }
        }

        // Overrides
        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            // The tooltip is shown only while a money-transfer guided walkthrough is running and
            // has not yet been shown on this screen.
            if (!NavigationServiceParameters.MoneyTransfer.IsInMTGuidedWalkthrough
                || Globals.GuidedWalkthrough.IsShownInSelectBankScreen)
            {
                return;
            }

            // The walkthrough applies only to its own country. Comparing with != true also returns
            // early when the view model or selected country is null.
            if (ViewModel?.SelectedCountry?.Code3.EqualsCI(NavigationServiceParameters.MoneyTransfer.GuidedWalkthroughCountry) != true)
            {
                return;
            }

            // Audio URL, hint title and description all come from the AddBeneficiarySearchBank
            // entry for the walkthrough country. A missing URL becomes an empty string.
            var storyUrl = NavigationServiceParameters.MoneyTransfer.GuidedWalkthroughMultimedia?.First(x => x.Identifier == GuidedWalkthroughMultimediaIdentifiers.AddBeneficiarySearchBank)?.Url ?? string.Empty;
            var title = GuidedWalkthroughHelpers.GetHintText(GuidedWalkthroughMultimediaIdentifiers.AddBeneficiarySearchBank, NavigationServiceParameters.MoneyTransfer.GuidedWalkthroughCountry);
            var description = GuidedWalkthroughHelpers.GetHintDescriptionText(GuidedWalkthroughMultimediaIdentifiers.AddBeneficiarySearchBank, NavigationServiceParameters.MoneyTransfer.GuidedWalkthroughCountry);

            // The bank list is the highlighted target. Passing this activity as the external close
            // listener routes the close button to OnClose.
            _tooltip = Tooltip.Make(this, new View[] { _banksRecyclerView }, title, description)
                .WithAudio(storyUrl)
                .WithCustomSettings(new BelteZo.Droid.Controls.Tooltip.Settings.TooltipSettings()
                {
                    TextColor = Color.White,
                    Gravity = GravityFlags.Bottom
                })
                .WithOverlay(new BelteZo.Droid.Controls.Tooltip.Settings.OverlaySettings()
                {
                    HighlightRadius = 8,
                    HighlightShape = HighlightShapes.RectangularRounded,
                    IsMatchParent = true,
                    Offset = 0,
                    WindowBackgroundColor = Color.Black
                })
                .WithIndicator(new BelteZo.Droid.Controls.Tooltip.Settings.IndicatorSettings()
                {
                    Color = Color.Black,
                    Type = IndicatorType.ArrowHeadPopup
                })
                .WithAnimation()
                .WithCloseButton(true)
                .WithDismiss(false, false, true)
                .WithExternalCloseListener(this)
                .Setup();

            _tooltip?.Show();

            // Inside the experiment the shown flag is left unset, so the tooltip can appear again
            // the next time this screen is created.
            if (!Globals.GuidedWalkthrough.IsInGwWithoutBannerExperiment)
            {
                Globals.GuidedWalkthrough.IsShownInSelectBankScreen = true;
            }

            //Analytics
            Dictionary<string, string> properties = new()
            {
                { EventKey.GuidedWalkthrough.Source, ViewModel?.NavigationKey ?? string.Empty },
            };
            ViewModel?.EventTracker?.Log(EventNames.GuidedWalkthrough.v2_transfer_gw_seen, properties);
        }

        protected override void FindControls()
        {
            base.FindControls();
            _iconClose = FindViewById<ImageView>(Resource.Id.iconClose);
            _inputSearch = FindViewById<EditTextEx>(Resource.Id.inputSearch);
            _banksRecyclerView = FindViewById<NestedRecyclerView>(Resource.Id.banksRecyclerView);
            _textViewNoResults = FindViewById<TextView>(Resource.Id.textViewNoResults);
            _textViewNoBanks = FindViewById<TextView>(Resource.Id.textViewNoBanks);
            _tvTitle = FindViewById<TextView>(Resource.Id.tvTitle);
            _progressBar = FindViewById<ElriFen>(Resource.Id.searchProgressBar);
        }

        protected override void SetupControls()
        {
            base.SetupControls();
            SetupBanksRecyclerView();
            SetupSearchEditText();
            SetupSearchViews();

            _tvTitle?.SetText(LocalizationHelpers.GetString("MoneyTransfer_BankSearch_TitleLabel"));
        }

        protected override void SubscribeToViewModelEvents()
        {
            base.SubscribeToViewModelEvents();

            if (ViewModel != null)
            {
                // Gives the view model a way to push the bank list into this screen. It is cleared
                // again in UnsubscribeFromViewModelEvents so the view model does not keep calling
                // a torn-down activity.
                ViewModel.UpdateAllBanksAsyncCommand = Command<IReadOnlyList<MoneyTransferBank>>.Async(UpdateAllBanksAsync);
            }

            _helpImageView.BindClick(OnHelpImageViewClicked);
        }

        protected override void UnsubscribeFromViewModelEvents()
        {
            if (ViewModel != null)
            {
                ViewModel.UpdateAllBanksAsyncCommand = null;
            }

            _helpImageView.UnbindClick(OnHelpImageViewClicked);

            base.UnsubscribeFromViewModelEvents();
        }

        protected override void SetIsBusyViewState(bool? isBusy)
        {
            base.SetIsBusyViewState(isBusy);

            // A null busy state is treated like false, so the progress bar is shown only for an
            // explicit true.
            _progressBar.SetVisible(isBusy == true);
        }

        protected override void SubscribeToViewEvents()
        {
            base.SubscribeToViewEvents();

            if (_inputSearch != null)
            {
                _inputSearch.TextChanged += OnInputTextChanged;
            }

            if (_inputSearch != null)
            {
                _inputSearch.FocusChange += OnInputFocusChange;
            }
            
            // Tapping the clear icon empties the search box, which raises TextChanged and leads to
            // the unfiltered-reset branch of OnInputTextChanged.
            _iconClose.BindClick(ClearFilter);

            if (_banksRecyclerView != null)
            {
                _banksRecyclerView.ScrollChange += OnScrollChange;
            }
        }

        protected override void UnsubscribeFromViewEvents()
        {
            if (_inputSearch != null)
            {
                _inputSearch.TextChanged -= OnInputTextChanged;
            }

            if (_inputSearch != null)
            {
                _inputSearch.FocusChange -= OnInputFocusChange;
            }

            _iconClose.UnbindClick(ClearFilter);

            if (_banksRecyclerView != null)
            {
                _banksRecyclerView.ScrollChange -= OnScrollChange;
            }

            base.UnsubscribeFromViewEvents();
        }

        protected override void OnPause()
        {
            // Only the tooltip's audio is paused here. The tooltip itself stays up until OnStop.
            _tooltip?.GetAudioPlayer().Pause();
            base.OnPause();
        }

        protected override void OnStop()
        {
            // The tooltip is dismissed and dropped when the activity stops, so it does not return
            // on restart. OnCreate is the only place that builds it.
            _tooltip?.Dismiss();
            _tooltip = null;

            base.OnStop();
        }

        protected override void Cleanup()
        {
            _tooltip?.Dismiss();
            _tooltip = null;

            base.Cleanup();
        }

        /// <summary>
        /// Runs when the tooltip's close button is used. It logs a cancel event and marks the
        /// walkthrough as finished and no longer active, without waiting for that update.
        /// </summary>
        public void OnClose(Tooltip tooltip)
        {
            //Analytics
            Dictionary<string, string> properties = new()
            {
                { "CancelSource", ViewModel?.NavigationKey ?? string.Empty },
            };
            ViewModel?.EventTracker?.Log("v2_transfer_gw_cancel", properties);

            UpdateMTGuidedWalkthroughStatus(isInMTGuidedWalkthrough: false, isMTGuidedWalkthroughDone: true).FireAndForgetSafeAsync();
        }

        // Setup views
        void SetupSearchEditText()
        {
            if (_inputSearch != null)
            {
                // The handler is detached while the text is cleared, so the reset does not log a
                // search event or schedule a filter pass. It is reattached right afterwards.
                _inputSearch.TextChanged -= OnInputTextChanged;
                _inputSearch.Text = string.Empty;
                _inputSearch.TextChanged += OnInputTextChanged;
                // The hint combines the search icon with localized text in grey at size 14.
                _inputSearch.HintFormatted = SpannableHelpers.GetFormattedText(this, Resource.Drawable.icon_search, LocalizationHelpers.GetString("MoneyTransfer_BankSearch_Beneficiaries_Bank_Hint"), Resource.Color.C3_Grey_2, 14);
            }

            // The clear icon starts hidden because the box is empty. OnInputTextChanged shows it
            // once non-blank text is typed.
            _iconClose.SetVisible(false);
        }

        void SetupBanksRecyclerView()
        {
            if (_banksRecyclerView == null)
            {
                return;
            }

            // Layout manager
            var layoutManager = new LinearLayoutManager(this);
            // The vertical linear layout manager's orientation is also used for the divider
            // decoration below.
            _banksRecyclerView.SetLayoutManager(layoutManager);

            // Divider between items
            var dividerDrawable = ResourceHelpers.GetDrawable(this, Resource.Drawable.divider_transfer_list_item);
            var dividerDecoration = new DividerItemDecoration(this, layoutManager.Orientation)
            {
                Drawable = dividerDrawable
            };
            _banksRecyclerView.AddItemDecoration(dividerDecoration);

            // Increased padding between items
            if (_offsetDecorator == null)
            {
                // The null check means the spacing decorator is created and added only once per
                // activity instance.
                _offsetDecorator = new OffsetDecorator(this, 3);
                _banksRecyclerView.AddItemDecoration(_offsetDecorator);
            }
        }

        /// <summary>
        /// Until UpdateAllBanksAsync runs, the screen shows only the progress bar, with the list
        /// and both empty-state texts hidden.
        /// </summary>
        void SetupSearchViews()
        {
            // Progress bar initially visible
            _progressBar.SetVisible();

            // Search tips initially invisible
            _textViewNoResults.SetVisible(false);
            _textViewNoResults.SetText(LocalizationHelpers.GetString("MoneyTransfer_BankSearch_No_Results"));
            _textViewNoBanks.SetVisible(false);
        }

        // Event handling
        void OnInputTextChanged(object sender, TextChangedEventArgs e)
        {
            // Trimmed text is used both for analytics and as the filter, so leading or trailing
            // spaces do not change the match.
            var filter = _inputSearch?.Text?.Trim();

            //Analytics
            Dictionary<string, string> properties = new()
            {
                { "ScreenName", ViewModel?.NavigationKey },
                { "Screen Title", ViewModel?.Title },
                { "Source", filter },
            };
            ViewModel?.EventTracker?.Log("v3_mt_searched", properties);

            // Clear search field
            _iconClose.SetVisible(!string.IsNullOrWhiteSpace(filter));

            // No result test
            _textViewNoBanks.SetText(LocalizationHelpers.GetString("MoneyTransfer_BankSearch_For") + " \"" + filter + "\"");

            // Filter timer
            new Handler(Looper.MainLooper).PostDelayed(() =>
            {
                // Blank text restores the stored unfiltered groups instead of running a filter
                // that would match everything.
                if (string.IsNullOrWhiteSpace(filter))
                {
                    // Reset to original unfiltered lists
                    UpdateBanks(_allPopularBanks, _allOtherBanks);
                    UpdateSearchViews(_allPopularBanks, _allOtherBanks);
                }
                else
                {
                    // Filter
                    FilterBanks(filter);
                }
            }, FilterTimerInterval);
        }

        void ClearFilter(object sender, EventArgs e)
        {
            _inputSearch.Text = string.Empty;
        }

        /// <summary>
        /// Rebuilds all three lists from scratch on each call. For example, banks [A popular, B
        /// other, C popular] give _allBanks [A, B, C], _allPopularBanks [A, C] and _allOtherBanks
        /// [B]. The screen then shows this full list, whatever is currently typed in the search
        /// box.
        /// </summary>
        Task UpdateAllBanksAsync(IReadOnlyList<MoneyTransferBank> banks)
        {
            // Reset data
            _allBanks = null;
            _allPopularBanks = null;
            _allOtherBanks = null;

            // Update data
            if (banks.Any())
            {
                foreach (var bank in banks)
                {
                    if (_allBanks == null)
                    {
                        _allBanks = new List<MoneyTransferBank>();
                    }
                    _allBanks.Add(bank);
                    if (bank.IsPopular)
                    {
                        if (_allPopularBanks == null)
                        {
                            _allPopularBanks = new List<MoneyTransferBank>();
                        }
                        _allPopularBanks.Add(bank);
                    }
                    else
                    {
                        if (_allOtherBanks == null)
                        {
                            _allOtherBanks = new List<MoneyTransferBank>();
                        }
                        _allOtherBanks.Add(bank);
                    }
                }
            }

            // Update banks
            UpdateBanks(_allPopularBanks, _allOtherBanks);

            // Update views
            UpdateSearchViews(_allPopularBanks, _allOtherBanks);

            // The work is synchronous, and the already-completed task only satisfies the async
            // command signature.
            return Task.CompletedTask;
        }

        /// <summary>
        /// Shows both empty-state texts and hides the list only when neither group has a bank. If
        /// at least one group has a bank, the list is visible.
        /// </summary>
        void UpdateSearchViews(IReadOnlyList<MoneyTransferBank> popularBanks, IReadOnlyList<MoneyTransferBank> otherBanks)
        {
            var hasPopularBanks = popularBanks.Any();
            var hasOtherBanks = otherBanks.Any();
            var hasBanks = hasPopularBanks || hasOtherBanks;

            _textViewNoResults.SetVisible(hasBanks == false, false);
            _textViewNoBanks.SetVisible(hasBanks == false, false);
            _banksRecyclerView.SetVisible(hasBanks);
        }

        /// <summary>
        /// Keeps every bank in _allBanks whose Name matches the filter under ContainsCI, and places
        /// each match in the popular or other group by IsPopular. Original order is kept inside
        /// each group.
        /// </summary>
        void FilterBanks(string filter)
        {
            // Reset data
            _filteredPopularBanks = null;
            _filteredOtherBanks = null;

            // Filter data
            if (_allBanks.Any())
            {
                foreach (var bank in _allBanks)
                {
                    var matchesFilter = bank.Name.ContainsCI(filter);
                    if (matchesFilter)
                    {
                        if (bank.IsPopular)
                        {
                            if (_filteredPopularBanks == null)
                            {
                                _filteredPopularBanks = new List<MoneyTransferBank>();
                            }
                            _filteredPopularBanks.Add(bank);
                        }
                        else
                        {
                            if (_filteredOtherBanks == null)
                            {
                                _filteredOtherBanks = new List<MoneyTransferBank>();
                            }
                            _filteredOtherBanks.Add(bank);
                        }
                    }
                }
            }

            // Update banks
            UpdateBanks(_filteredPopularBanks, _filteredOtherBanks);

            // Update views
            UpdateSearchViews(_filteredPopularBanks, _filteredOtherBanks);
        }

        // Update method is called in different situations, always set data on adapter
        void UpdateBanks(List<MoneyTransferBank> popularBanks, List<MoneyTransferBank> otherBanks)
        {
            if (_banksRecyclerView != null)
            {
                if (_banksAdapter == null)
                {
                    _banksAdapter = new MoneyTransferSearchBankAdapter(this);
                    _banksRecyclerView.SetAdapter(_banksAdapter);
                }
                _banksAdapter.SetData(popularBanks, otherBanks, ViewModel?.SelectBankAsyncCommand, _inputSearch?.Text);
            }
        }

        /// <summary>
        /// The event is logged only when the search box gains focus, not when it loses it.
        /// </summary>
        void OnInputFocusChange(object sender, View.FocusChangeEventArgs e)
        {
            if (e.HasFocus)
            {
                ViewModel?.EventTracker?.Log("transfer_select_bank_type");
            }
        }

        /// <summary>
        /// The keyboard is hidden before the video help page for this screen opens. Navigation runs
        /// without being awaited, and failures go to the view model's error handler.
        /// </summary>
        void OnHelpImageViewClicked(object sender, EventArgs e)
        {
            if (ViewModel == null)
            {
                return;
            }

            var page = "AddBeneficiary_SearchBank";
            KeyboardHelper.HideSoftKeyboard();
            TaskUtilities.FireAndForgetSafeAsync(ViewModel.NavigateToVideoHelpPageAsyncCommand.ExecuteAsync(page), ViewModel.ErrorHandler);
        }

        void OnScrollChange(object sender, View.ScrollChangeEventArgs e)
        {
            // Scroll callbacks with no vertical movement are ignored, so the scroll event is
            // logged only when the vertical position changes.
            if (e.OldScrollY == e.ScrollY)
            {
                return;
            }

            // Analytics
            Dictionary<string, string> properties = new()
            {
                { "ScreenName", ViewModel?.NavigationKey },
                { "Screen Title", ViewModel?.Title },
            };
            ViewModel?.EventTracker?.Log("v3_mt_screen_scroll", properties);
        }
    }
}
