/*
 * Shows the money transfer summary screen. It has two recycler lists of key/value details, a
 * referral code field for a first transfer, next-step texts for cash pickup, a rate disclaimer and
 * an optional guided walkthrough tooltip. View model property changes come in through
 * OnViewModelPropertyChanged and go to the matching Update methods, and UpdateBindings runs those
 * updates once. A "CASHPICKUP" transfer method, compared case-insensitively, hides the beneficiary
 * section and shows the next steps. Focusing the referral field appends a padding view and scrolls
 * down, and OnInputFinished removes that view again. The tooltip is built at most once per
 * instance, paused in OnPause and dismissed in OnStop and Cleanup.
 */
using System;
using System.Collections.Generic;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Graphics.Drawables;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using AndroidX.AppCompat.Widget;
using AndroidX.Core.Widget;
using AndroidX.RecyclerView.Widget;
using BelteZo.Base.ErrorManagement;
using Android.OS;
using BelteZo.Base.Services.Helpers;
using BelteZo.Core;
using BelteZo.Core.Modules.MoneyTransfer;
using BelteZo.Droid.Base;
using BelteZo.Droid.Controls;
using BelteZo.Droid.Controls.Tooltip;
using BelteZo.Droid.Controls.Tooltip.Helpers;
using BelteZo.Droid.Controls.Tooltip.Settings;
using BelteZo.Droid.Helpers;
using BelteZo.Localization;
using BelteZo.Models;
using Android.Graphics;
using ViewModelBase = BelteZo.Base.ViewModels.ViewModelBase;
using BelteZo.Base.Utilities;

namespace BelteZo.Droid.Core.MoneyTransfer;

[Activity(ScreenOrientation = ScreenOrientation.Portrait)]
public class MoneyTransferSummaryActivity : ActivityBase<MoneyTransferSummaryViewModel>,
IKeyPreImeListener, View.IOnScrollChangeListener, IOnDismissListener, IOnCloseListener
{
    protected override int LayoutId => Resource.Layout.activity_money_transfer_summary;
    protected override int StatusBarColorResourceId => Resource.Color.theme_menu_moneytransfer_primary;
    protected override string MainMenuItem => "/moneytransfer";

    private NestedRecyclerView? _transferDetailsRecyclerView;
    private NestedRecyclerView? _beneficiaryDetailsRecyclerView;
    private AutoFocusEditText? _refferalCodeEditText;
    private LinearLayout? _nextStepsLinearLayout;
    private LinearLayout? _bottomStickyPanel;
    /// <summary>
    /// The stories toolbar layout is the one that carries the help image looked up in
    /// FindToolbarControls.
    /// </summary>
    protected override int GetToolbarLayoutId() => NavigationServiceParameters.MoneyTransfer.IsMTStoriesEnabled ? Resource.Layout.toolbar_money_transfer_send : base.GetToolbarLayoutId();

    private TextView? _beneficiaryTitleTextView;
    private TextView? _titleTextView;
    private TextView? _transferTitleTextView;
    private TextView? _nextStepsTextView;
    private TextView? _stepOneTextView;
    private TextView? _stepTwoTextView;
    private TextView? _stepThreeTextView;
    private TextView? _stepNumberOneTextView;
    private TextView? _stepNumberTwoTextView;
    private TextView? _stepNumberThreeTextView;
    private AppCompatImageView? _helpImageView;
    private Tooltip? _tooltip;
    private ButtonWithSpinner? _continueButtonSticky;

    private LinearLayout? _disclaimerMessageContainer;
    private AppCompatImageView? _disclaimerImageView;
    private TextView? _disclaimerMessageTextView;

    private NestedScrollView? _parentScrollView;
    private LinearLayout? _parentLayout;
    /// <summary>
    /// Set only while the referral field has focus, and reset to null in OnInputFinished. The null
    /// check in the focus handler relies on it so that repeated focus changes never add a second
    /// padding view.
    /// </summary>
    private View? _paddingView;
    /// <summary>
    /// Makes the scroll analytics event fire once per activity instance.
    /// </summary>
    private bool _hasScrolled;

    public MoneyTransferSummaryActivity()
    {
    }

    public MoneyTransferSummaryActivity(nint handle, JniHandleOwnership transfer) : base(handle, transfer)
    {
    }

    protected override void FindToolbarControls()
    {
        base.FindToolbarControls();

        // With the default toolbar layout this lookup may find nothing, which is why every later
        // use of the field is null-conditional.
        _helpImageView = Toolbar?.FindViewById<AppCompatImageView>(Resource.Id.toolbarMoneyTransferSend_Image);
    }

    protected override void SetupToolbarControls()
    {
        base.SetupToolbarControls();

        if (NavigationServiceParameters.MoneyTransfer.IsMTStoriesEnabled)
        {
            _helpImageView?.SetVisible();
            _helpImageView?.LoadGIF(this, Resource.Drawable.ic_video);
            if (Toolbar?.LayoutParameters is not null)
            {
                // GetDimension returns pixels as a float; the cast truncates it to whole pixels
                // for the taller stories toolbar.
                Toolbar.LayoutParameters.Height = (int)Resources.GetDimension(Resource.Dimension.toolbar_height_money_transfer_sent);
            }
        }
        else
        {
            _helpImageView?.SetVisible(false);
        }
    }

    /// <summary>
    /// Undoes what the focus handler set up. It stops pre-IME key listening, removes the 400 px
    /// padding view and forces a relayout. Clearing the field lets the next focus add a fresh
    /// padding view.
    /// </summary>
    public void OnInputFinished()
    {
        _refferalCodeEditText?.SetKeyPreImeListener(null);
        if (_parentLayout != null && _paddingView != null)
        {
            _parentLayout.RemoveView(_paddingView);
            _paddingView = null;
            _parentLayout.ForceLayout();
        }
    }

    protected override void FindControls()
    {
        _continueButtonSticky = FindViewById<ButtonWithSpinner>(Resource.Id.sticky_button);
        _bottomStickyPanel = FindViewById<LinearLayout>(Resource.Id.bottom_panel_buttons);
        _continueButtonSticky.Id = Resource.Id.activity_button_continue;
        base.FindControls();

        _transferDetailsRecyclerView = FindViewById<NestedRecyclerView>(Resource.Id.activityMoneyTransferSummary_TransferDetailsRecyclerView);
        _beneficiaryDetailsRecyclerView = FindViewById<NestedRecyclerView>(Resource.Id.activityMoneyTransferSummary_BeneficiaryDetailsRecyclerView);
        _refferalCodeEditText = FindViewById<AutoFocusEditText>(Resource.Id.activityMoneyTransferSummary_ReferralCode);
        _nextStepsLinearLayout = FindViewById<LinearLayout>(Resource.Id.activityMoneyTransferSummary_NextSteps);
        _beneficiaryTitleTextView = FindViewById<TextView>(Resource.Id.activityMoneyTransferSummary_TitleBeneficiary);
        _titleTextView = FindViewById<TextView>(Resource.Id.activityMoneyTransferSummary_Title);
        _transferTitleTextView = FindViewById<TextView>(Resource.Id.activityMoneyTransferSummary_TitleTransfer);
        _nextStepsTextView = FindViewById<TextView>(Resource.Id.activityMoneyTransferSummary_TitleNextSteps);
        _stepOneTextView = FindViewById<TextView>(Resource.Id.activityMoneyTransferSummary_FirstStep);
        _stepTwoTextView = FindViewById<TextView>(Resource.Id.activityMoneyTransferSummary_SecondStep);
        _stepThreeTextView = FindViewById<TextView>(Resource.Id.activityMoneyTransferSummary_ThirdStep);
        _stepNumberOneTextView = FindViewById<TextView>(Resource.Id.activityMoneyTransferSummary_FirstStepNumber);
        _stepNumberTwoTextView = FindViewById<TextView>(Resource.Id.activityMoneyTransferSummary_SecondStepNumber);
        _stepNumberThreeTextView = FindViewById<TextView>(Resource.Id.activityMoneyTransferSummary_ThirdStepNumber);

        _parentLayout = FindViewById<LinearLayout>(Resource.Id.activityMoneyTransferSummary_ParentLinearLayout);
        _parentScrollView = FindViewById<NestedScrollView>(Resource.Id.activityMoneyTransferSummary_ScrollView);

        _disclaimerMessageContainer = FindViewById<LinearLayout>(Resource.Id.activityMoneyTransferSummary_Disclaimer_MessageContainer);
        _disclaimerImageView = FindViewById<AppCompatImageView>(Resource.Id.activityMoneyTransferSummary_Disclaimer_MessageContainerImage);
        _disclaimerMessageTextView = FindViewById<TextView>(Resource.Id.activityMoneyTransferSummary_Disclaimer_MessageTextView);
    }


    protected override void SetupControls()
    {
        base.SetupControls();

        // Each list gets its own LinearLayoutManager because a RecyclerView layout manager can be
        // attached to only one RecyclerView.
        _beneficiaryDetailsRecyclerView?.SetLayoutManager(new LinearLayoutManager(this));
        _transferDetailsRecyclerView?.SetLayoutManager(new LinearLayoutManager(this));

        _titleTextView.SetText(LocalizationHelpers.GetString("Summary"));
        _transferTitleTextView.SetText(LocalizationHelpers.GetString("Transfer"));
        _beneficiaryTitleTextView.SetText(LocalizationHelpers.GetString("Beneficiary"));
        _nextStepsTextView.SetText($"{LocalizationHelpers.GetString("NextSteps")}:");
        _stepOneTextView.SetText(LocalizationHelpers.GetString("Receive_SMS_PIN"));
        _stepTwoTextView.SetText(LocalizationHelpers.GetString("Share_PIN"));
        _stepThreeTextView.SetText(LocalizationHelpers.GetString("Collect_Money"));
        ContinueButton.SetText(LocalizationHelpers.GetString("MakeTransfer"));

        SetupReferralCodeEditText();
    }

    protected override void OnViewModelPropertyChanged(string? propertyName)
    {
        base.OnViewModelPropertyChanged(propertyName);

        switch (propertyName)
        {
            // A TransferDetails change also drives the walkthrough overlay and the disclaimer.
            // ShowGuidedWalkthroughOverlay guards itself, so repeated changes show the tooltip at
            // most once per instance.
            case nameof(ViewModel.TransferDetails):
                UpdateTransferDetails();
                ShowGuidedWalkthroughOverlay();
                SetupDisclaimerContainer();
                break;
            case nameof(ViewModel.BeneficiaryDetails):
                UpdateBeneficiaryDetails();
                break;
            case nameof(ViewModel.IsFirstMoneyTransfer):
                UpdateRefferalCode();
                break;
            // UpdateTransferType and UpdateBeneficiaryDetails both set beneficiary visibility from
            // TransferMethod, so whichever runs last decides it with the same rule.
            case nameof(ViewModel.TransferMethod):
                UpdateTransferType();
                break;
        }
    }

    /// <summary>
    /// Refreshes the lists, the referral field and the transfer-type visibility in one pass. The
    /// walkthrough and the disclaimer are left out and only follow a TransferDetails change.
    /// </summary>
    protected override void UpdateBindings()
    {
        base.UpdateBindings();

        UpdateRefferalCode();
        UpdateTransferDetails();
        UpdateBeneficiaryDetails();
        UpdateTransferType();
    }

    protected override void SubscribeToViewEvents()
    {
        base.SubscribeToViewEvents();

        if (_refferalCodeEditText != null)
        {
            _refferalCodeEditText.FocusChange += OnReferralCodeEditTextFocusChange;
            _refferalCodeEditText.TextChanged += OnReferralCodeEditTextChanged;
        }

        // The activity itself receives scroll callbacks in OnScrollChange, which uses them only
        // for the one-time analytics event.
        _parentScrollView?.SetOnScrollChangeListener(this);

        _helpImageView.BindClick(OnHelpImageViewClicked);
    }

    protected override void UnsubscribeFromViewEvents()
    {
        if (_refferalCodeEditText != null)
        {
            _refferalCodeEditText.FocusChange -= OnReferralCodeEditTextFocusChange;
            _refferalCodeEditText.TextChanged -= OnReferralCodeEditTextChanged;
            // This also clears the pre-IME listener in case the field gained focus and
            // OnInputFinished never ran.
            _refferalCodeEditText?.SetKeyPreImeListener(null);
        }

        // The cast picks the NestedScrollView listener overload so that passing null is not
        // ambiguous.
        _parentScrollView?.SetOnScrollChangeListener((NestedScrollView.IOnScrollChangeListener?)null);
        _helpImageView.UnbindClick(OnHelpImageViewClicked);
        base.UnsubscribeFromViewEvents();
    }

    protected override void OnPause()
    {
        // Stops the tooltip audio while the screen is in the background; the tooltip itself
        // survives until OnStop.
        _tooltip?.GetAudioPlayer().Pause();
        base.OnPause();
    }

    protected override void OnStop()
    {
        _tooltip?.Dismiss();
        base.OnStop();
    }

    protected override void Cleanup()
    {
        _tooltip?.Dismiss();
        _tooltip = null;
        base.Cleanup();
    }

    /// <summary>
    /// Close-button path: it logs a cancel event tagged with the navigation key, then marks the
    /// walkthrough as finished without awaiting the update.
    /// </summary>
    public void OnClose(Tooltip tooltip)
    {
        Dictionary<string, string> properties = new()
        {
            { "CancelSource", ViewModel?.NavigationKey ?? string.Empty }
        };

        ViewModel?.EventTracker?.Log("v2_transfer_gw_cancel", properties);

        GuidedWalkthroughHelpers.UpdateMTGuidedWalkthroughStatus(isInMTGuidedWalkthrough: false, isMTGuidedWalkthroughDone: true).FireAndForgetSafeAsync();
    }

    /// <summary>
    /// Dismiss path: it marks the walkthrough finished like OnClose but logs no event.
    /// </summary>
    public void OnDismiss(Tooltip tooltip)
    {
        GuidedWalkthroughHelpers.UpdateMTGuidedWalkthroughStatus(isInMTGuidedWalkthrough: false, isMTGuidedWalkthroughDone: true).FireAndForgetSafeAsync();
    }

    protected override void OnContinue()
    {
        // Leaving through the continue button ends the walkthrough flag before the base class
        // handles the step.
        NavigationServiceParameters.MoneyTransfer.IsInMTGuidedWalkthrough = false;
        base.OnContinue();
    }

    private void UpdateTransferDetails()
    {
        SetupMoneyTransferDetailsRecyclerView(_transferDetailsRecyclerView, Resource.Layout.row_money_transfer_summary_details, ViewModel?.TransferDetails);
    }

    private void UpdateBeneficiaryDetails()
    {
        string? moneyTransferMethod = ViewModel?.TransferMethod;

        // For example, "CashPickup" or "cashpickup" also hide the beneficiary title and list,
        // because EqualsCI ignores case.
        _beneficiaryTitleTextView?.SetVisible(!moneyTransferMethod.EqualsCI("CASHPICKUP"));
        _beneficiaryDetailsRecyclerView?.SetVisible(!moneyTransferMethod.EqualsCI("CASHPICKUP"));

        if (!moneyTransferMethod.EqualsCI("CASHPICKUP"))
        {
            SetupMoneyTransferDetailsRecyclerView(_beneficiaryDetailsRecyclerView, Resource.Layout.row_money_transfer_beneficiary, ViewModel?.BeneficiaryDetails);
        }
    }

    private void SetupMoneyTransferDetailsRecyclerView(NestedRecyclerView? recyclerview, int cellLayoutId, Dictionary<string, string>? details)
    {
        if (recyclerview is null)
        {
            return;
        }

        // A new adapter is built and attached on every call, replacing the previous one rather
        // than updating its data.
        var adapter = new MoneyTransferDetailsAdapter(this, cellLayoutId);
        adapter.SetData(details);
        recyclerview.SetAdapter(adapter);
    }

    private void UpdateRefferalCode()
    {
        // With no view model the field counts as not a first transfer and stays hidden.
        bool isFirstTransfer = ViewModel?.IsFirstMoneyTransfer ?? false;
        _refferalCodeEditText?.SetVisible(isFirstTransfer);
    }

    private void UpdateTransferType()
    {
        string? moneyTransferMethod = ViewModel?.TransferMethod;
        _beneficiaryTitleTextView?.SetVisible(!moneyTransferMethod.EqualsCI("CASHPICKUP"));
        _beneficiaryDetailsRecyclerView?.SetVisible(!moneyTransferMethod.EqualsCI("CASHPICKUP"));
        // Next steps use the inverse of the beneficiary rule: they show only for cash pickup.
        _nextStepsLinearLayout?.SetVisible(moneyTransferMethod.EqualsCI("CASHPICKUP"));
    }

    private void SetupReferralCodeEditText()
    {
        if (_refferalCodeEditText is null)
        {
            return;
        }

        _refferalCodeEditText.SetHint(LocalizationHelpers.GetString("Referral_Code_Optional"));
        _refferalCodeEditText.SetHint(Strings.Referral_Code_Optional);
        _refferalCodeEditText.SetSingleLine();
        // The Done action on a single-line field finishes input instead of inserting a newline.
        _refferalCodeEditText.ImeOptions = Android.Views.InputMethods.ImeAction.Done;
    }

    private void OnReferralCodeEditTextFocusChange(object? sender, View.FocusChangeEventArgs e)
    {
        // Acts only on gaining focus; losing focus changes nothing here, and cleanup is left to
        // OnInputFinished.
        if (e.HasFocus && _refferalCodeEditText != null && _parentLayout != null)
        {
            _refferalCodeEditText?.SetKeyPreImeListener(this);
            if (_paddingView == null)
            {
                _paddingView = new View(this);
                // Appends 400 px of empty space at the end of the parent layout, which gives the
                // scroll view room to move the field higher up.
                _paddingView.LayoutParameters = new LinearLayout.LayoutParams(LinearLayout.LayoutParams.MatchParent, 400);
                _parentLayout.AddView(_paddingView);
            }
            // The 50 ms delay lets the scroll to the bottom run after the newly added padding view
            // has gone through layout.
            _parentScrollView?.PostDelayed(() => { _parentScrollView.FullScroll((int)FocusSearchDirection.Down); }, 50);
        }
    }

    private void OnReferralCodeEditTextChanged(object? sender, Android.Text.TextChangedEventArgs? e)
    {
        // Runs on every text change with the full current text. The task is not awaited, so calls
        // from fast typing can overlap.
        ViewModel?.UpdateReferralCodeAsyncCommand?.ExecuteAsync(_refferalCodeEditText?.Text).FireAndForgetSafeAsync();
    }

    private void ShowGuidedWalkthroughOverlay()
    {
        // The tooltip is shown only during an active walkthrough, if it was not yet shown on this
        // screen, if no tooltip exists on this instance and if a view model is present.
        if (!NavigationServiceParameters.MoneyTransfer.IsInMTGuidedWalkthrough
            || Globals.GuidedWalkthrough.IsShownInSummaryScreen
            || _tooltip is not null
            || ViewModel is null)
        {
            return;
        }

        string audioUrl;
        View?[]? highlightViews;
        int indicatorPosition;
        GravityFlags gravity;
        IndicatorType indicatorType;

        if (StringsHelpers.EqualsCI(ViewModel.TransferMethod, "CASHPICKUP"))
        {
            // A null list or a missing multimedia entry with this identifier falls back to an
            // empty URL.
            audioUrl = NavigationServiceParameters.MoneyTransfer.GuidedWalkthroughMultimedia?.First(x => x.Identifier == "MoneyTransfer_Summary_CashPickup")?.Url
                            ?? string.Empty;

            // Eight highlighted views. An indicatorPosition of 7 below points the arrow at index
            // 7, which is ContinueButton.
            highlightViews = new View?[8]
            {
                _transferDetailsRecyclerView,
                _stepNumberOneTextView, _stepOneTextView,
                _stepNumberTwoTextView, _stepTwoTextView,
                _stepNumberThreeTextView, _stepThreeTextView,
                ContinueButton
            };

            indicatorPosition = 7;
            gravity = GravityFlags.Top;
            indicatorType = IndicatorType.Arrow;
        }
        else
        {
            audioUrl = NavigationServiceParameters.MoneyTransfer.GuidedWalkthroughMultimedia?.First(x => x.Identifier == "MoneyTransfer_Summary")?.Url
                            ?? string.Empty;

            // With the beneficiary step removed, the beneficiary list is highlighted too and the
            // tooltip sits at the top. Otherwise only the transfer list and the button are
            // highlighted, with the tooltip at the bottom. Index 0 is the transfer details list in
            // both cases.
            if (NavigationServiceParameters.MoneyTransfer.IsRemoveBeneficiaryStepEnabled)
            {
                highlightViews = new View?[3] { _transferDetailsRecyclerView, _beneficiaryDetailsRecyclerView, ContinueButton };
                gravity = GravityFlags.Top;
            }
            else
            {
                highlightViews = new View?[2] { _transferDetailsRecyclerView, ContinueButton };
                gravity = GravityFlags.Bottom;
            }
            indicatorPosition = 0;
            indicatorType = IndicatorType.ArrowHeadPopup;
        }

        // The hint texts use the same "MoneyTransfer_Summary" key for both transfer methods; only
        // the audio and the highlights differ by method.
        string hintText = GuidedWalkthroughHelpers.GetHintText("MoneyTransfer_Summary", NavigationServiceParameters.MoneyTransfer.GuidedWalkthroughCountry);
        string hintDescriptionText = GuidedWalkthroughHelpers.GetHintDescriptionText("MoneyTransfer_Summary", NavigationServiceParameters.MoneyTransfer.GuidedWalkthroughCountry);

        _tooltip = Tooltip.Make(this, highlightViews, hintText, hintDescriptionText, indicatorPosition)
            .WithAudio(audioUrl, true, true)
            .WithCustomSettings(new TooltipSettings
            {
                TextColor = Android.Graphics.Color.White,
                Gravity = gravity

            })
            .WithOverlay(new OverlaySettings
            {
                HighlightRadius = 8,
                HighlightShape = HighlightShapes.RectangularRounded,
                IsMatchParent = true,
                Offset = 0,
                WindowBackgroundColor = Android.Graphics.Color.Black
            })
            .WithIndicator(new IndicatorSettings()
            {
                Color = Android.Graphics.Color.Black,
                Type = indicatorType
            })
            .WithAnimation()
            .WithCloseButton(true)
            .WithDismiss(true, true, true)
            .WithExternalDismissListener(this)
            .WithExternalCloseListener(this)
            .Setup();

        _tooltip?.Show();

        // Inside the experiment the shown flag stays unset, so a later instance of this screen can
        // show the tooltip again. The _tooltip check only limits it within one instance.
        if (!Globals.GuidedWalkthrough.IsInGwWithoutBannerExperiment)
        {
            Globals.GuidedWalkthrough.IsShownInSummaryScreen = true;
        }

        Dictionary<string, string> properties = new()
        {
            { "Source", ViewModel?.NavigationKey ?? string.Empty }
        };

        ViewModel?.EventTracker?.Log("v2_transfer_gw_seen", properties);
    }


    /// <summary>
    /// Only the first scroll is logged. The navigation key and the title are taken from the view
    /// model with the null-forgiving operator.
    /// </summary>
    public void OnScrollChange(View? v, int scrollX, int scrollY, int oldScrollX, int oldScrollY)
    {
        if (!_hasScrolled)
        {

            Dictionary<string, string> screenViewedEventProperties = new()
                {
                    { "ScreenName", ViewModel?.NavigationKey!},
                    { "Screen Title",  ViewModel?.Title!}
                };

            ViewModel?.EventTracker?.Log("v3_mt_screen_scroll", screenViewedEventProperties);
            _hasScrolled = true;
        }
    }

    private void SetupDisclaimerContainer()
    {
        // The disclaimer is hidden first so that any transfer not matching the condition below
        // ends up hidden.
        _disclaimerMessageContainer?.SetVisible(false);

        // A null TransferMethod makes the conditional call yield null, and null == false is false,
        // so the disclaimer stays hidden. A DirectTransfer method yields true and also stays
        // hidden.
        if (NavigationServiceParameters.MoneyTransfer.IsWesternUnion && ViewModel?.TransferMethod?.EqualsCI(BelteZo.Models.MoneyTransfer.MoneyTransferMethods.DirectTransfer) == false)
        {
            _disclaimerImageView?.SetColorFilter(ResourceHelpers.GetColor(this, Resource.Color.theme_primary), PorterDuff.Mode.SrcIn);
            _disclaimerMessageTextView?.SetText(LocalizationHelpers.GetString("WU_RateDisclaimerMessage"));

            // Mutate gives this view its own drawable state, so recoloring does not change other
            // views that share the same background resource.
            if (_disclaimerMessageContainer?.Background?.Mutate() is GradientDrawable drawable)
            {
                drawable.SetColor(ResourceHelpers.GetColor(this, Resource.Color.theme_banner_tiles_background));
            }

            // After setup, visibility still depends on WUComplianceChangesEnabled, so with that
            // flag off the prepared disclaimer remains hidden.
            _disclaimerMessageContainer?.SetVisible(Globals.MoneyTransfer.WUComplianceChangesEnabled);
        }
    }

    private void OnHelpImageViewClicked(object? sender, EventArgs e)
    {
        if (ViewModel is null) { return; }
        string multimediaType = "MoneyTransfer_Summary";
        // Failures of the unawaited navigation go to the view model's ErrorHandler.
        ViewModel.NavigateToVideoHelpPageAsyncCommand.ExecuteAsync(multimediaType).FireAndForgetSafeAsync(ViewModel.ErrorHandler);
    }
}
