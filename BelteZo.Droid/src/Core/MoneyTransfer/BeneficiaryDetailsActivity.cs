/*
 * Drives a multi-step form for entering transfer beneficiary details. View-model property changes
 * rebuild a recycler list whose adapter depends on which of three field collections is populated:
 * free-entry details, navigation options, or a selectable list with search; the same changes
 * refresh the banner, header, wallet-provider header and continue button. After each rebuild the
 * activity registers itself as a global-layout listener, so once the rows are on screen it can
 * place a guided-walkthrough tooltip over row positions, banners and the continue button. The
 * tooltip field is shared by the layout callbacks, the lifecycle methods and the tooltip's own
 * close and dismiss callbacks, and a non-null value blocks a second tooltip. Per-screen "already
 * shown" flags in the global walkthrough state decide both whether the tooltip appears and whether
 * the keyboard opens.
 */
using System;
using System.Collections.Generic;
using Android.App;
using Android.Graphics;
using Android.Text;
using Android.Util;
using Android.Views;
using Android.Views.InputMethods;
using Android.Widget;
using AndroidX.AppCompat.Widget;
using AndroidX.ConstraintLayout.Widget;
using AndroidX.RecyclerView.Widget;
using BelteZo.Base.Utilities;
using BelteZo.Core.Modules.MoneyTransfer;
using BelteZo.Droid.Base;
using BelteZo.Droid.Controls;
using BelteZo.Droid.Controls.Tooltip;
using BelteZo.Droid.Helpers;
using BelteZo.Droid.Controls.Tooltip.Helpers;
using BelteZo.Droid.Controls.Tooltip.Settings;
using BelteZo.Localization;
using BelteZo.Models.GuidedWalkthrough;
using BelteZo.Models.InputFields;
using BelteZo.Base.Services.Helpers;
using BelteZo.Models;

namespace BelteZo.Droid.Core.MoneyTransfer;

/// <summary>
/// Locked to portrait. The activity also passes itself as the global-layout listener and as the
/// tooltip's close and dismiss listener, which is why it implements those interfaces.
/// </summary>
[Activity(ScreenOrientation = Android.Content.PM.ScreenOrientation.Portrait)]
public class BeneficiaryDetailsActivity : ActivityBase<MoneyTransferBeneficiaryDetailsViewModel>,
    ViewTreeObserver.IOnGlobalLayoutListener, IOnCloseListener, IOnDismissListener
{
    protected override int LayoutId => Resource.Layout.activity_money_transfer_beneficiary_detail;

    private NestedRecyclerView _fieldsContainerRecyclerView;
    private TextView _titleTextView;
    private ElriFen _progressBar;
    private RelativeLayout _searchViewLayout;
    private ImageView _iconClose;
    private EditTextEx _searchEditText;
    private OffsetDecorator _offsetDecorator;
    private LinearLayout _walletProviderLayout;
    private AppCompatImageView _walletImage;
    private TextView _walletProviderTextView;
    /// <summary>
    /// Rebuilt on every call to SetupBeneficiaryFields. UpdateFilteredFields only swaps its
    /// accepted values, and returns early while this is still null.
    /// </summary>
    private MoneyTransferBeneficiaryDetailsAdapter _detailsAdapter;
    /// <summary>
    /// Tooltip currently on screen, or null. ShowGuidedWalkthroughOverlay does nothing while this
    /// is set, so the stop, cleanup, close and dismiss paths reset it to null.
    /// </summary>
    private Tooltip _tooltip;
    /// <summary>
    /// Set once the layout listener has moved from the recycler to its last visible row on the
    /// first group, so OnGlobalLayout does not move it again. Only a back press on the first group
    /// clears it.
    /// </summary>
    private bool _isInvokeFieldsContainerChildListener;

    /// <summary>
    /// Banner layout variables 
    /// </summary>
    private ConstraintLayout _topBannerLayout, _bottomBannerLayout;
    private AppCompatImageView _topBannerContentImageView, _topBannerLogoImageView;
    private AppCompatImageView _bottomBannerContentImageView, _bottomBannerLogoImageView;
    private TextView _topBannerTitleTextView, _topBannerSubTitleTextView, _bottomBannerTitleTextView, _bottomBannerSubTitleTextView;

    /// <summary>
    /// Help icon inside the toolbar, looked up in FindToolbarControls and shown only when stories
    /// are enabled.
    /// </summary>
    private AppCompatImageView _helpImageView;

    public BeneficiaryDetailsActivity()
    {
    }
    /// <summary>
    /// Required by the Android runtime binding to create a managed wrapper around an existing Java
    /// instance; it does nothing beyond the base.
    /// </summary>
    public BeneficiaryDetailsActivity(IntPtr handle, Android.Runtime.JniHandleOwnership transfer) : base(handle,
        transfer)
    {
    }

    /// <summary>
    /// With stories enabled the toolbar uses a spacing layout instead of the base one, and
    /// SetupToolbarControls then resizes it.
    /// </summary>
    protected override int GetToolbarLayoutId() =>
    NavigationServiceParameters.MoneyTransfer.IsMTStoriesEnabled ? 
        Resource.Layout.view_toolbar_spacing : base.GetToolbarLayoutId();

    protected override void FindToolbarControls()
    {
        base.FindToolbarControls();
        // Looked up inside the toolbar rather than the activity layout, because the icon belongs
        // to the toolbar layout chosen by GetToolbarLayoutId.
        _helpImageView = Toolbar?.FindViewById<AppCompatImageView>(Resource.Id.helpImageView);
    }

    protected override void SetupToolbarControls()
    {
        base.SetupToolbarControls();
        // This also runs on every field-list change from OnViewModelPropertyChanged, so help-icon
        // visibility, the GIF and the toolbar height are re-applied each time.
        if (NavigationServiceParameters.MoneyTransfer.IsMTStoriesEnabled)
        {
            _helpImageView.SetVisible();
            ImageHelpers.LoadGIF(_helpImageView, this, Resource.Drawable.gif_mt_guided_walkthrough_cta);

            if (Toolbar?.LayoutParameters != null)
            {
                // Height comes from the offset_36 dimension resource and is truncated to whole
                // pixels by the int cast.
                Toolbar.LayoutParameters.Height = (int)Resources.GetDimension(Resource.Dimension.offset_36);
            }
        }
        else
            _helpImageView.SetVisible(false);
    }

    protected override void OnPause()
    {
        // Only the audio is paused here; the tooltip itself stays on screen until OnStop.
        _tooltip?.GetAudioPlayer().Pause();
        base.OnPause();
    }

    protected override void OnStop()
    {
        // Dismissing and clearing the tooltip on stop lets a later ShowGuidedWalkthroughOverlay
        // call build a fresh one, since that method bails out while _tooltip is non-null.
        _tooltip?.Dismiss();
        _tooltip = null;
        base.OnStop();
    }

    protected override void Cleanup()
    {
        // Same teardown as OnStop, so no tooltip outlives the activity's cleanup.
        _tooltip?.Dismiss();
        _tooltip = null;
        base.Cleanup();
    }

    /// <summary>
    /// Runs when the tooltip's close button is tapped, through WithExternalCloseListener. It logs
    /// the cancel with a source derived from the walkthrough identifier, updates the stored
    /// walkthrough status in the background and clears the reference.
    /// </summary>
    public void OnClose(Tooltip tooltip)
    {
        var data = new Dictionary<string, string>
        {
            {"CancelSource", GuidedWalkthroughHelpers.GetGwSource(ViewModel?.GwContent?.Identifier) }
        };
        ViewModel?.EventTracker?.Log("v2_transfer_gw_cancel", data);
        TaskUtilities.FireAndForgetSafeAsync(GuidedWalkthroughHelpers.UpdateMTGuidedWalkthroughStatus(false, true));
        _tooltip = null;
    }

    /// <summary>
    /// Registered through WithExternalDismissListener. Unlike OnClose, it only clears the reference
    /// and logs nothing.
    /// </summary>
    public void OnDismiss(Tooltip tooltip)
    {
        _tooltip = null;
    }

    /// <summary>
    /// Called on layout passes of whichever view currently holds this listener. On the first group
    /// the first call comes from the recycler: it unhooks from the recycler, hooks onto the last
    /// visible row and returns, so the tooltip waits until that row is laid out. The next call, or
    /// any call on later groups, shows the overlay. Example: with 4 rows visible, the listener
    /// moves to the row at position 3, and that row's layout pass triggers
    /// ShowGuidedWalkthroughOverlay.
    /// </summary>
    public void OnGlobalLayout()
    {
        if (ViewModel == null || ViewModel.GwContent == null || string.IsNullOrWhiteSpace(ViewModel.GwContent.Identifier))
        {
            return;
        }

        if (ViewModel.CurrentGroupIndex == 0 && !_isInvokeFieldsContainerChildListener)
        {
            _fieldsContainerRecyclerView?.RemoveOnGlobalLayoutListener(this);

            var layoutManager = (LinearLayoutManager)_fieldsContainerRecyclerView?.GetLayoutManager();
            var childCount = layoutManager?.ChildCount ?? 0;
            // With no rows laid out, the code falls through to ShowGuidedWalkthroughOverlay,
            // having already removed the recycler listener.
            if (childCount > 0)
            {
                var lastChildView = layoutManager?.FindViewByPosition(childCount - 1);

                lastChildView?.ViewTreeObserver?.AddOnGlobalLayoutListener(this);

                _isInvokeFieldsContainerChildListener = true;
                return;
            }
        }

        ShowGuidedWalkthroughOverlay();
    }

    protected override void FindControls()
    {
        base.FindControls();

        _fieldsContainerRecyclerView = FindViewById<NestedRecyclerView>(Resource.Id.fieldsContainerRecyclerView);
        _titleTextView = FindViewById<TextView>(Resource.Id.titleTextView);
        _progressBar = FindViewById<ElriFen>(Resource.Id.progressBar);
        _searchViewLayout = FindViewById<RelativeLayout>(Resource.Id.searchViewLayout);
        _iconClose = FindViewById<ImageView>(Resource.Id.iconClose);
        _searchEditText = FindViewById<EditTextEx>(Resource.Id.searchEditText);
        _walletProviderLayout = FindViewById<LinearLayout>(Resource.Id.walletProviderLayout);
        _walletImage = FindViewById<AppCompatImageView>(Resource.Id.walletImage);
        _walletProviderTextView = FindViewById<TextView>(Resource.Id.walletProviderTextView);

        // The banner views found here are used by HideBannerLayouts and the banner setup methods
        // without null-conditional access, so the layout must contain all of them.
        _topBannerLayout = FindViewById<ConstraintLayout>(Resource.Id.topBannerLayout);
        _topBannerContentImageView = FindViewById<AppCompatImageView>(Resource.Id.topBannerContentImageView);
        _topBannerTitleTextView = FindViewById<TextView>(Resource.Id.topBannerTitleTextView);
        _topBannerSubTitleTextView = FindViewById<TextView>(Resource.Id.topBannerSubTitleTextView);
        _topBannerLogoImageView = FindViewById<AppCompatImageView>(Resource.Id.topBannerLogoImageView);

        _bottomBannerLayout = FindViewById<ConstraintLayout>(Resource.Id.bottomBannerLayout);
        _bottomBannerContentImageView = FindViewById<AppCompatImageView>(Resource.Id.bottomBannerContentImageView);
        _bottomBannerTitleTextView = FindViewById<TextView>(Resource.Id.bottomBannerTitleTextView);
        _bottomBannerSubTitleTextView = FindViewById<TextView>(Resource.Id.bottomBannerSubTitleTextView);
        _bottomBannerLogoImageView = FindViewById<AppCompatImageView>(Resource.Id.bottomBannerLogoImageView);
    }

    protected override void SetupControls()
    {
        base.SetupControls();

        // These start hidden. SetupSearchField below re-shows the search layout when a view model
        // exists, and SetupBeneficiaryFields hides it again unless a selectable list is shown.
        _iconClose?.SetVisible(false);
        _walletProviderLayout?.SetVisible(false);
        _searchViewLayout?.SetVisible(false);

        SetupFieldsContainerRecyclerView();
        SetupSearchField();

        // Banners stay hidden until SetupBannerLayout finds field groups with a banner.
        HideBannerLayouts();
    }

    /// <summary>
    /// Routes the hardware back button through OnGoBack, so back steps between field groups instead
    /// of closing the screen at once.
    /// </summary>
    public override void OnBackPressed()
    {
        OnGoBack();
    }

    protected override void OnGoBack()
    {
        // A null view model also lands here, because null differs from 0. On any later group, back
        // moves to the previous group with the keyboard hidden and dismisses the tooltip.
        if (ViewModel?.CurrentGroupIndex != 0)
        {
            KeyboardHelper.HideSoftKeyboard();

            ViewModel?.GoPreviousGroupAsyncCommand?.ExecuteAsync();

            _tooltip?.Dismiss();
            return;
        }

        // Only on the first group does back leave the screen. The flag is reset so a new layout of
        // this group moves the listener to the last row again.
        base.OnGoBack();
        _isInvokeFieldsContainerChildListener = false;
    }

    private void SetupSearchField()
    {
        if (ViewModel == null)
        {
            return;
        }

        _searchViewLayout?.SetVisible(true);
    }

    private void HideBannerLayouts()
    {
        // Every banner part is hidden, not just the containers, so parts set for one group's
        // banner don't stay visible when the next group's banner has fewer parts.
        _topBannerLayout.SetVisible(false);
        _topBannerContentImageView.SetVisible(false);
        _topBannerSubTitleTextView.SetVisible(false);
        _topBannerTitleTextView.SetVisible(false);
        _topBannerLogoImageView.SetVisible(false);

        _bottomBannerLayout.SetVisible(false);
        _bottomBannerContentImageView.SetVisible(false);
        _bottomBannerSubTitleTextView.SetVisible(false);
        _bottomBannerTitleTextView.SetVisible(false);
        _bottomBannerLogoImageView.SetVisible(false);
    }

    private void SetupTextBanner(Banner banner)
    {
        // A DisplayType of 1 targets the top banner; any other value, such as 0 or 2, falls
        // through to the bottom banner.
        if (banner.DisplayType == 1) // Top Banner
        {
            _topBannerLayout.SetVisible();
            _topBannerLayout.SetBackgroundResource(Resource.Drawable.banner_background);

            // Each text part is shown only when its value is not blank; the others stay hidden
            // from HideBannerLayouts. The icon is loaded from IconUrl as a URL.
            if (!string.IsNullOrWhiteSpace(banner.Description))
            {
                _topBannerSubTitleTextView.SetVisible();
                _topBannerSubTitleTextView.SetText(banner.Description);
            }

            if (!string.IsNullOrWhiteSpace(banner.Title))
            {
                _topBannerTitleTextView.SetVisible();
                _topBannerTitleTextView.SetText(banner.Title);
            }

            if (!string.IsNullOrWhiteSpace(banner.IconUrl))
            {
                _topBannerLogoImageView.SetVisible();
                _topBannerLogoImageView?.SetImageResourceEx(this, banner.IconUrl, ImageUrlTypes.Url);
            }
            return;
        }

        // Bottom Banner
        _bottomBannerLayout.SetVisible();
        _bottomBannerLayout.SetBackgroundResource(Resource.Drawable.banner_background);

        if (!string.IsNullOrWhiteSpace(banner.Description))
        {
            _bottomBannerSubTitleTextView.SetVisible();
            _bottomBannerSubTitleTextView.SetText(banner.Description);
        }

        if (!string.IsNullOrWhiteSpace(banner.Title))
        {
            _bottomBannerTitleTextView.SetVisible();
            _bottomBannerTitleTextView.SetText(banner.Title);
        }

        if (!string.IsNullOrWhiteSpace(banner.IconUrl))
        {
            _bottomBannerLogoImageView.SetVisible();
            _bottomBannerLogoImageView?.SetImageResourceEx(this, banner.IconUrl, ImageUrlTypes.Url);
        }
    }

    private void SetupImageBanner(Banner banner)
    {
        // Image banners get a transparent background, replacing the drawable a text banner may
        // have set on the same container.
        var backgroundColor = Color.Transparent;

        if (banner.DisplayType == 1) // Top Banner
        {
            _topBannerLayout.SetVisible();
            _topBannerLayout.SetBackgroundColor(backgroundColor);

            _topBannerContentImageView.SetVisible();
            _topBannerContentImageView?.SetImageResourceEx(this, banner.ContentUrl, ImageUrlTypes.Url);
            return;
        }

        // Bottom Banner
        _bottomBannerLayout.SetVisible();
        _bottomBannerLayout.SetBackgroundColor(backgroundColor);

        _bottomBannerContentImageView.SetVisible();
        _bottomBannerContentImageView?.SetImageResourceEx(this, banner.ContentUrl, ImageUrlTypes.Url);
    }

    private void SetupBannerLayout()
    {
        HideBannerLayouts();

        // Only the field group at BannerIndex is consulted, and only its first banner is used.
        if (ViewModel.FieldGroups != null && ViewModel.FieldGroups.Any() && ViewModel.FieldGroups[ViewModel.BannerIndex] != null && ViewModel.FieldGroups[ViewModel.BannerIndex].Banners.Any())
        {
            var banner = ViewModel.FieldGroups[ViewModel.BannerIndex].Banners[0];
            if (banner == null || string.IsNullOrEmpty(banner.ContentType))
            {
                return;
            }

            // Text is checked first. An Image banner also needs a non-empty ContentUrl, and any
            // other content type leaves both banners hidden.
            if (banner.ContentType.EqualsCI("Text"))
            {
                SetupTextBanner(banner);
                return;
            }

            if (banner.ContentType.EqualsCI("Image") && !string.IsNullOrEmpty(banner.ContentUrl))
            {
                SetupImageBanner(banner);
            }
        }
    }

    /// <summary>
    /// Dispatches view-model changes to the matching refresh. A change to any of the three field
    /// collections rebuilds the list, banner and toolbar together.
    /// </summary>
    protected override void OnViewModelPropertyChanged(string propertyName)
    {
        base.OnViewModelPropertyChanged(propertyName);

        switch (propertyName)
        {
            case nameof(ViewModel.NavigationFields):
            case nameof(ViewModel.AcceptingValuefields):
            case nameof(ViewModel.Details):
                SetupBeneficiaryFields();
                SetupBannerLayout();
                SetupToolbarControls();
                break;

            case nameof(ViewModel.GroupHeaderTitle):
                SetUpHeaderTitle();
                break;

            case nameof(ViewModel.CanContinue):
                SetContinueButton();
                break;

            case nameof(ViewModel.IsWalletDetail):
                SetUpWalletProviderTopView();
                break;

            case nameof(ViewModel.SelectedWalletProviderName):
                SetUpWalletProviderNameLabel();
                break;

            case nameof(ViewModel.SelectedWalletProviderLogoUrl):
                SetUpWalletProviderLogo();
                break;

            case nameof(ViewModel.IsBusy):
                // Calls Show(false) on _progressBar and refreshes the continue button so its busy
                // state follows IsBusy.
                _progressBar?.Show(false);
                SetContinueButton();
                break;

            // A change to FilteredFields only swaps the adapter's list; nothing is rebuilt.
            case nameof(ViewModel.FilteredFields):
                UpdateFilteredFields();
                break;
        }
    }

    /// <summary>
    /// Base events are hooked first and unhooked last in UnsubscribeFromViewEvents. The handlers
    /// added here must be removed there, or a later subscribe would attach a second copy of each.
    /// </summary>
    protected override void SubscribeToViewEvents()
    {
        base.SubscribeToViewEvents();
        if (_searchEditText != null)
        {
            _searchEditText.TextChanged += OnInputTextChanged;
        }
        
        _iconClose.BindClick(ClearFilter);
        _helpImageView.BindClick(OnHelpImageViewClicked);
    }

    protected override void UnsubscribeFromViewEvents()
    {
        if (_searchEditText != null)
        {
            _searchEditText.TextChanged -= OnInputTextChanged;
        }
        
        _iconClose.UnbindClick(ClearFilter);
        _helpImageView.UnbindClick(OnHelpImageViewClicked);

        base.UnsubscribeFromViewEvents();
    }

    private void SetupSearchEditText()
    {
        if (_searchEditText != null)
        {
            _searchEditText.Text = string.Empty;

            _searchEditText.HintFormatted = SpannableHelpers.GetFormattedText(this, Resource.Font.search, LocalizationHelpers.GetString("Search"), Resource.Color.iron, 14);
        }

        _iconClose.SetVisible(false);
    }

    /// <summary>
    /// Clearing the text fires OnInputTextChanged with a blank value, which hides the close icon.
    /// SetupBeneficiaryFields then rebuilds the list from the unfiltered collections.
    /// </summary>
    private void ClearFilter(object sender, EventArgs e)
    {
        _searchEditText?.SetText(string.Empty);
        SetupBeneficiaryFields();
    }

    private void OnInputTextChanged(object sender, TextChangedEventArgs e)
    {
        // The text is trimmed, so whitespace alone counts as empty. A non-blank query shows the
        // close icon and runs the view model's search in the background with its error handler.
        var inputText = _searchEditText?.Text?.Trim();

        if (!string.IsNullOrWhiteSpace(inputText))
        {
            _iconClose.SetVisible();
            var searchCommand = ViewModel?.SearchAsyncCommand;
            if (searchCommand == null)
            {
                return;
            }
            TaskUtilities.FireAndForgetSafeAsync(searchCommand.ExecuteAsync(inputText), ViewModel?.ErrorHandler);
            return;
        }

        // A blank query only hides the close icon; the list keeps its current contents until
        // ClearFilter or another rebuild.
        _iconClose.SetVisible(false);
    }

    private void SetUpWalletProviderLogo()
    {
        // The logo is applied only for wallet details; otherwise the current image is left
        // untouched.
        if (ViewModel?.IsWalletDetail ?? false)
            _walletImage?.SetImageResourceEx(this, ViewModel?.SelectedWalletProviderLogoUrl, ImageUrlTypes.Url);
    }

    private void SetUpWalletProviderNameLabel()
    {
        // The name is likewise set only for wallet details.
        if (ViewModel?.IsWalletDetail ?? false)
            _walletProviderTextView?.SetText(ViewModel?.SelectedWalletProviderName);
    }

    private void SetUpWalletProviderTopView()
    {
        // The title and the wallet-provider header are shown one at a time, never both.
        _titleTextView?.SetVisible(!ViewModel.IsWalletDetail);
        _walletProviderLayout?.SetVisible(ViewModel.IsWalletDetail);
    }

    private void SetUpHeaderTitle()
    {
        // A blank group title hides the title view rather than showing empty text.
        if (string.IsNullOrWhiteSpace(ViewModel?.GroupHeaderTitle))
        {
            _titleTextView?.SetVisible(false);
            return;
        }
        
        _titleTextView?.SetVisible();
        _titleTextView?.SetText(ViewModel?.GroupHeaderTitle);
    }

    private void SetContinueButton()
    {
        // Both values are nullable and are passed through unchanged.
        ContinueButton?.SetIsBusy(ViewModel?.IsBusy);
        ContinueButton?.SetEnabled(ViewModel?.CanContinue);
    }

    private void SetupFieldsContainerRecyclerView()
    {
        // The null check adds the decorator only once even if this runs again, because each added
        // item decoration applies its offsets again.
        _fieldsContainerRecyclerView?.SetLayoutManager(new LinearLayoutManager(this));

        if (_offsetDecorator == null)
        {
            _offsetDecorator = new OffsetDecorator(this, 3);
            _fieldsContainerRecyclerView?.AddItemDecoration(_offsetDecorator);
        }
    }

    private void UpdateFilteredFields()
    {
        // Nothing happens until SetupBeneficiaryFields has built an adapter and the view model has
        // details.
        if (_fieldsContainerRecyclerView == null)
        {
            return;
        }

        if (ViewModel?.Details.Any() != true)
        {
            return;
        }

        if (_detailsAdapter == null)
        {
            return;
        }

        // Swapping AcceptedValues, clearing the current row views and notifying makes the recycler
        // rebind every row from the filtered list.
        _detailsAdapter.AcceptedValues = ViewModel?.FilteredFields;
        _fieldsContainerRecyclerView?.RemoveAllViews();
        _detailsAdapter.NotifyDataSetChanged();
    }

    /// <summary>
    /// Rebuilds the adapter for the current group. The continue button and search layout are hidden
    /// first and re-shown only by the branch that needs them. Entry fields are used when Details
    /// has items and there are no accepting values. Navigation options are used when only
    /// NavigationFields has items. A searchable selection list is used whenever accepting values
    /// exist, which takes priority. The method ends by re-registering the layout listener so the
    /// walkthrough tooltip can be placed on the new rows.
    /// </summary>
    private void SetupBeneficiaryFields()
    {
        ContinueButton?.SetVisible(false);
        _searchViewLayout?.SetVisible(false);

        if (_fieldsContainerRecyclerView == null || ViewModel == null)
        {
            return;
        }

        // With all three collections empty nothing is rebuilt, and the button and search layout
        // stay hidden.
        if (!ViewModel.Details.Any() && !ViewModel.NavigationFields.Any() &&
            !ViewModel.AcceptingValuefields.Any())
        {
            return;
        }

        SetUpHeaderTitle();

        var acceptValuesIsNotEmpty = ViewModel.AcceptingValuefields?.Count > 0;

        if (ViewModel.Details.Any() && acceptValuesIsNotEmpty.Equals(false))
        {
            // In the walkthrough, the keyboard opens only if this screen's tooltip has already
            // been shown. Outside the walkthrough it opens every time. An identifier that
            // GetGwShownStatus does not know yields false, so no keyboard.
            var isShowKeyboard = NavigationServiceParameters.MoneyTransfer.IsInMTGuidedWalkthrough ?
                GetGwShownStatus(ViewModel.GwContent?.Identifier) : true;

            // The entry adapter takes the group at BannerIndex, while the selection-list branch
            // below uses CurrentGroupIndex.
            _detailsAdapter = new MoneyTransferBeneficiaryDetailsAdapter(this, ViewModel?.SelectedCountry,
                            ViewModel?.SelectAcceptingListItemCommand, ViewModel?.SelectedBankDetails,
                            ViewModel?.FieldGroups[ViewModel.BannerIndex], isShowKeyboard)
            { InputFields = ViewModel?.Details };
            
            _fieldsContainerRecyclerView?.SetAdapter(_detailsAdapter);

            if (ViewModel?.NavigationFields != null)
            {
                // The first navigation field of type "CTA" supplies the continue button's text and
                // makes it visible; without one the button stays hidden.
                foreach (var navigationField in ViewModel?.NavigationFields)
                {
                    if (navigationField.FieldType == "CTA")
                    {
                        ContinueButton?.SetText(navigationField.Title);
                        ContinueButton?.SetVisible();
                        break;
                    }
                }
            }

            // Clearing the search text fires OnInputTextChanged with a blank value, which hides
            // the close icon.
            _searchEditText?.SetText(string.Empty);

            if (isShowKeyboard)
                ((InputMethodManager)GetSystemService(InputMethodService))
                    .ToggleSoftInput(ShowFlags.Forced, HideSoftInputFlags.ImplicitOnly);
        }
        else if (ViewModel.Details.Count == 0 && ViewModel.NavigationFields.Any() &&
                 acceptValuesIsNotEmpty.Equals(false))
        {
            // Navigation options get an adapter bound to the navigation command, and the keyboard
            // is closed when a view has focus.
            _detailsAdapter = new MoneyTransferBeneficiaryDetailsAdapter(this, ViewModel.SelectNavigationOptionCommand, true)
            { NavigationFields = ViewModel?.NavigationFields };

            _fieldsContainerRecyclerView?.SetAdapter(_detailsAdapter);

            if (CurrentFocus != null)
            {
                var inputMethodManager = (InputMethodManager)GetSystemService(InputMethodService);
                inputMethodManager.HideSoftInputFromWindow(CurrentFocus.WindowToken, HideSoftInputFlags.None);
            }
        }
        else if (acceptValuesIsNotEmpty)
        {
            _detailsAdapter = new MoneyTransferBeneficiaryDetailsAdapter(this, ViewModel?.SelectedCountry,
                    ViewModel?.SelectAcceptingListItemCommand, ViewModel?.SelectedBankDetails,
                    ViewModel?.FieldGroups[ViewModel.CurrentGroupIndex], true)
            { AcceptedValues = ViewModel?.AcceptingValuefields };

            _fieldsContainerRecyclerView?.SetAdapter(_detailsAdapter);

            //make the search layout visible
            _searchViewLayout?.SetVisible();

            // The button is enabled without consulting CanContinue. A later CanContinue change
            // goes through SetContinueButton and overrides this.
            ContinueButton?.SetEnabled(true);

            if (CurrentFocus != null)
            {
                var inputMethodManager = (InputMethodManager)GetSystemService(InputMethodService);
                inputMethodManager.HideSoftInputFromWindow(CurrentFocus.WindowToken, HideSoftInputFlags.None);
            }
        }

        if (ViewModel.IsWalletDetail)
        {
            if (ViewModel?.Details != null)
            {
                // Wallet details with exactly two fields, whose first code is FullName or whose
                // second is PhoneNumber, get the wallet-provider header with logo and name. Other
                // shapes fall back to visibility driven by IsWalletDetail. Example: codes
                // [FullName, Email] still match, since either side of the "or" is enough.
                if (ViewModel.Details.Count == 2 && (ViewModel.Details[0].FieldCode.Equals("FullName")
                                                     || ViewModel.Details[1].FieldCode.Equals("PhoneNumber")))
                {
                    _titleTextView?.SetVisible(false);
                    _walletProviderLayout?.SetVisible();
                    SetUpWalletProviderLogo();
                    SetUpWalletProviderNameLabel();
                }
                else
                    SetUpWalletProviderTopView();

                // Same keyboard rule as the entry branch, applied again for wallet details.
                var isShowKeyboard = NavigationServiceParameters.MoneyTransfer.IsInMTGuidedWalkthrough ?
                    GetGwShownStatus(ViewModel.GwContent?.Identifier) : true;

                if (isShowKeyboard)
                ((InputMethodManager)GetSystemService(InputMethodService)).ToggleSoftInput(ShowFlags.Forced,
                    HideSoftInputFlags.ImplicitOnly);
            }
        }

        // Clearing the row views and notifying forces a full rebind with the new adapter's data.
        _fieldsContainerRecyclerView?.RemoveAllViews();
        _detailsAdapter.NotifyDataSetChanged();

        // Removing before adding keeps a single registration on the recycler, so OnGlobalLayout
        // runs once per pass for the new rows.
        _fieldsContainerRecyclerView?.RemoveOnGlobalLayoutListener(this);
        _fieldsContainerRecyclerView?.ViewTreeObserver?.AddOnGlobalLayoutListener(this);
    }

    /// <summary>
    /// Shows the walkthrough tooltip only when all of these hold: no tooltip is up, the walkthrough
    /// is active, the content has an identifier, the screen has rows, this identifier's shown flag
    /// is false, and the selected country's Code3 matches the walkthrough country. After showing
    /// it, the method records the screen as shown unless the without-banner experiment is on. It
    /// then detaches the layout listener from wherever OnGlobalLayout left it and logs a seen
    /// event.
    /// </summary>
    private void ShowGuidedWalkthroughOverlay()
    {
        if (_tooltip != null || !NavigationServiceParameters.MoneyTransfer.IsInMTGuidedWalkthrough || ViewModel == null
            || ViewModel.GwContent == null || string.IsNullOrWhiteSpace(ViewModel.GwContent.Identifier))
        {
            return;
        }

        if (!ViewModel.Details.Any() && !ViewModel.NavigationFields.Any())
        {
            return;
        }

        var identifier = ViewModel.GwContent.Identifier;

        // The plain and Experiment personal-detail identifiers share one shown flag, so seeing
        // either suppresses both.
        if (identifier == "AddBeneficiary_PersonalDetail" 
            || identifier == "AddBeneficiary_PersonalDetail_Experiment")
        {
            if (Globals.GuidedWalkthrough.IsShownInPersonalDetailsScreen) return;
        }

        if (identifier == "AddBeneficiary_AccountNumber"
            && Globals.GuidedWalkthrough.IsShownInAccountNumberScreen)
        {
            return;
        }

        if (identifier == "AddBeneficiary_IFSC" && Globals.GuidedWalkthrough.IsShownInIfscScreen)
        {
            return;
        }

        if (identifier == "AddBeneficiary_SelectOption"
            && Globals.GuidedWalkthrough.IsShownInSelectOptionScreen)
        {
            return;
        }

        var country = ViewModel.SelectedCountry?.Code3;
        var isRelevantCountry = StringsHelpers.EqualsCI(country, NavigationServiceParameters.MoneyTransfer.GuidedWalkthroughCountry);
        if (!isRelevantCountry)
        {
            return;
        }

        var anchorViews = GetAnchorViews(identifier);

        // The audio URL comes from the multimedia entry with the same identifier; a null list or a
        // null URL gives an empty string.
        var audio = NavigationServiceParameters.MoneyTransfer.GuidedWalkthroughMultimedia?.First(x => x.Identifier == identifier)?.Url ?? string.Empty;

        var description = ViewModel.GwContent.TooltipDescription;
        var title = ViewModel.GwContent.TooltipTitle;
        var index = ViewModel.GwContent.TooltipIndex;

        // Gravity is Top when the content asks for Up and Bottom for any other position. The close
        // button is enabled, and this activity acts as both the dismiss and the close listener.
        _tooltip = Tooltip.Make(this, anchorViews, title, description, index)
                                                    .WithAudio(audio)
                                                    .WithCustomSettings(new TooltipSettings()
                                                    {
                                                        TextColor = Color.White,
                                                        Gravity = ViewModel.GwContent.TooltipPosition == GwTooltipPosition.Up
                                                                    ? GravityFlags.Top : GravityFlags.Bottom
                                                    })
                                                    .WithOverlay(new OverlaySettings()
                                                    {
                                                        HighlightRadius = 8,
                                                        HighlightShape = HighlightShapes.RectangularRounded,
                                                        IsMatchParent = true,
                                                        Offset = 0f,
                                                        WindowBackgroundColor = Color.Black
                                                    })
                                                    .WithIndicator(new IndicatorSettings()
                                                    {
                                                        Color = Color.Black,
                                                        Type = IndicatorType.ArrowHeadPopup
                                                    })
                                                    .WithAnimation()
                                                    .WithCloseButton(true)
                                                    .WithDismiss(false, false, true)
                                                    .WithExternalDismissListener(this)
                                                    .WithExternalCloseListener(this)
                                                    .Setup();

        _tooltip?.Show();

        // In the without-banner experiment the shown flag is left unset, so the tooltip can appear
        // again on a later layout.
        if (!Globals.GuidedWalkthrough.IsInGwWithoutBannerExperiment)
            UpdateGwShownStatus(identifier);

        // Mirrors where OnGlobalLayout left the listener: on the recycler for later groups, and on
        // the last visible row for the first group.
        if (ViewModel.CurrentGroupIndex > 0)
        {
            _fieldsContainerRecyclerView?.RemoveOnGlobalLayoutListener(this);
        }
        else
        {
            var layoutManager = (LinearLayoutManager)_fieldsContainerRecyclerView?.GetLayoutManager();
            var childCount = layoutManager?.ChildCount ?? 0;
            var lastChildView = layoutManager?.FindViewByPosition(childCount - 1);
            lastChildView?.RemoveOnGlobalLayoutListener(this);
        }

        var data = new Dictionary<string, string>
        {
            {"Source", GuidedWalkthroughHelpers.GetGwSource(identifier) }
        };
        ViewModel.EventTracker?.Log("v2_transfer_gw_seen", data);
    }

    /// <summary>
    /// Builds the tooltip's highlight targets in order: top banner, the rows at AnchorViewIndexes,
    /// bottom banner, then the continue button, each optional part included by its flag. Example:
    /// with both banners and the button flagged and indexes [0, 2], there are 5 slots. The top
    /// banner is at 0 and rows 0 and 2 at 1 and 2. The bottom banner is at 3 (i + length = 1 + 2),
    /// and the button is at 4 after i becomes 2. Returns null when there is no index list.
    /// </summary>
    private View[] GetAnchorViews(string identifier)
    {
        if (ViewModel == null || ViewModel.GwContent == null || ViewModel.GwContent.AnchorViewIndexes == null)
        {
            return null;
        }

        View[] views = null;

        var length = ViewModel.GwContent.AnchorViewIndexes.Count;
        var allLength = ViewModel.GwContent.IsButtonHighlighted ? length + 1 : length;
        allLength += ViewModel.GwContent.IsTopBannerHighlighted ? 1 : 0;
        allLength += ViewModel.GwContent.IsBottomBannerHighlighted ? 1 : 0;

        views = new View[allLength];

        var i = 0;
        if (ViewModel.GwContent.IsTopBannerHighlighted)
        {
            views[i] = _topBannerLayout;
            i++;
        }

        for (var index = 0; index < length; index++)
        {
            var viewIndex = ViewModel.GwContent.AnchorViewIndexes[index];

            // A row that is not laid out, such as one scrolled off screen, yields null from
            // FindViewByPosition, which leaves a null slot.
            var anchorView = _fieldsContainerRecyclerView
                ?.GetLayoutManager()?.FindViewByPosition(viewIndex);

            // On the account-number screen the highlight targets the text-input layout inside the
            // row instead of the whole row; if that view is missing, the slot stays null.
            if (identifier == "AddBeneficiary_AccountNumber" && anchorView != null)
            {
                var textInputLayoutEx = anchorView.FindViewById<TextInputLayoutEx>(Resource.Id.editTextLayoutEx);

                if (textInputLayoutEx != null)
                {
                    views[i + index] = textInputLayoutEx;
                }
            }
            else
            {
                views[i + index] = anchorView;
            }
        }

        if (ViewModel.GwContent.IsBottomBannerHighlighted)
        {
            views[i + length] = _bottomBannerLayout;
            i++;
        }

        if (ViewModel.GwContent.IsButtonHighlighted)
        {
            views[i + length] = ContinueButton;
        }

        return views;
    }

    /// <summary>
    /// Maps a walkthrough identifier to its shown flag, and unknown identifiers count as not shown.
    /// SetupBeneficiaryFields reads it to decide whether to open the keyboard.
    /// </summary>
    private bool GetGwShownStatus(string identifier)
    {
        switch (identifier)
        {
            case "AddBeneficiary_PersonalDetail":
            case "AddBeneficiary_PersonalDetail_Experiment":
                return Globals.GuidedWalkthrough.IsShownInPersonalDetailsScreen;
            case "AddBeneficiary_IFSC":
                return Globals.GuidedWalkthrough.IsShownInIfscScreen;
            case "AddBeneficiary_AccountNumber":
                return Globals.GuidedWalkthrough.IsShownInAccountNumberScreen;
            case "AddBeneficiary_SelectOption":
                return Globals.GuidedWalkthrough.IsShownInSelectOptionScreen;
            default:
                return false;
        }
    }

    /// <summary>
    /// Counterpart to GetGwShownStatus that sets the same flag for each identifier; unknown
    /// identifiers change nothing.
    /// </summary>
    private void UpdateGwShownStatus(string identifier)
    {
        switch (identifier)
        {
            case "AddBeneficiary_PersonalDetail_Experiment":
            case "AddBeneficiary_PersonalDetail":
                Globals.GuidedWalkthrough.IsShownInPersonalDetailsScreen = true;
                break;
            case "AddBeneficiary_IFSC":
                Globals.GuidedWalkthrough.IsShownInIfscScreen = true;
                break;
            case "AddBeneficiary_AccountNumber":
                Globals.GuidedWalkthrough.IsShownInAccountNumberScreen = true;
                break;
            case "AddBeneficiary_SelectOption":
                Globals.GuidedWalkthrough.IsShownInSelectOptionScreen = true;
                break;
        }
    }

    /// <summary>
    /// Hides the keyboard and opens the video help page for MTStoriesIdentifier in the background,
    /// routing failures to the view model's error handler.
    /// </summary>
    private void OnHelpImageViewClicked(object sender, EventArgs e)
    {
        if (ViewModel == null)
            return;

        var identifier = ViewModel?.MTStoriesIdentifier;

        KeyboardHelper.HideSoftKeyboard();

        TaskUtilities.FireAndForgetSafeAsync(ViewModel.NavigateToVideoHelpPageAsyncCommand.ExecuteAsync(identifier),
                ViewModel.ErrorHandler);
    }
}
