/*
 * Shows the bank-details step for a money-transfer beneficiary. The screen has a recycler view of
 * input fields, the selected bank's logo and name, and a subtitle hinting at allowed
 * account-number lengths. ViewModel property changes drive the updates: a new Details list
 * rebuilds the field adapter and the subtitle, and a new SelectedBankDetails refreshes the logo
 * and name. During the guided walkthrough, OnCreate can show one tooltip over the field list and
 * the Continue button, then set a global flag. That flag stops the tooltip from showing again and
 * turns on help in the field adapter. The tooltip's audio is paused in OnPause, the tooltip is
 * dismissed in OnStop and Cleanup, and closing it logs a cancel event and updates the walkthrough
 * status.
 */
using System;
using System.Collections.Generic;
using Android.App;
using Android.OS;
using Android.Views;
using AndroidX.AppCompat.Widget;
using AndroidX.RecyclerView.Widget;
using BelteZo.Base.Services.Helpers;
using BelteZo.Base.Utilities;
using BelteZo.Core.Modules.MoneyTransfer;
using BelteZo.Droid.Base;
using BelteZo.Droid.Controls;
using BelteZo.Droid.Controls.Tooltip;
using BelteZo.Droid.Controls.Tooltip.Helpers;
using BelteZo.Droid.Controls.Tooltip.Settings;
using BelteZo.Droid.Control.InputFields;
using BelteZo.Droid.Helpers;
using BelteZo.Localization;
using BelteZo.Models;
using BelteZo.Models.MoneyTransfer;
using MoneyTransferBankSearch = BelteZo.Models.MoneyTransfer.MoneyTransferBankSearch;

namespace BelteZo.Droid.Core.MoneyTransfer;

[Activity(ScreenOrientation = Android.Content.PM.ScreenOrientation.Portrait)]
public class MoneyTransferBeneficiaryBankAccountActivity : ActivityBase<MoneyTransferBeneficiaryBankAccountViewModel>,
    IOnCloseListener
{
    #region Fields

    private NestedRecyclerView _bankDetailsRecyclerView;
    private OffsetDecorator _bankDetailsOffsetDecorator;
    private Android.Widget.TextView _subtitleTextView;
    private Android.Widget.TextView _bankDetailsTitleTextView;
    private AppCompatImageView _bankImageView;
    private Android.Widget.TextView _bankNameTextView;
    private Tooltip _tooltip;

    #endregion

    #region Properties

    protected override int StatusBarColorResourceId => Resource.Color.background_base;

    protected override int LayoutId => Resource.Layout.MoneyTransferBeneficiaryBankAccountView;

    #endregion

    #region Constructors

    public MoneyTransferBeneficiaryBankAccountActivity()
    {
    }

    public MoneyTransferBeneficiaryBankAccountActivity(IntPtr handle, Android.Runtime.JniHandleOwnership transfer) :
        base(
            handle, transfer)
    {
    }

    #endregion

    #region Control Methods

    protected override void OnCreate(Bundle savedInstanceState)
    {
        base.OnCreate(savedInstanceState);

        // The tooltip is wanted only while the walkthrough is running and before it has been shown
        // on this screen; otherwise setup stops here.
        if (!(NavigationServiceParameters.MoneyTransfer.IsInMTGuidedWalkthrough) ||
            Globals.GuidedWalkthrough.IsShownInAccountNumberScreen)
        {
            return;
        }

        var countryMapping = PopularCountries.GetCodeMapping(NavigationServiceParameters.MoneyTransfer.GuidedWalkthroughCountry);

        // The "!= true" test also exits when ViewModel is null. The tooltip only appears when the
        // beneficiary's two-letter country matches the mapping of the walkthrough country.
        if (ViewModel?.CountryCode2.EqualsCI(countryMapping) != true)
        {
            return;
        }

        // A null list or a missing multimedia entry for this identifier falls back to an empty
        // audio URL.
        var audioUrl = NavigationServiceParameters.MoneyTransfer.GuidedWalkthroughMultimedia?.First(x => x.Identifier == "AddBeneficiary_AccountNumber")?.Url ?? string.Empty;
        
        // For the two listed country codes the headline comes from the walkthrough hint text. Any
        // other country reuses whatever text the subtitle view currently holds.
        var isWalkthroughGiven = NavigationServiceParameters.MoneyTransfer.GuidedWalkthroughCountry == "BGD" || NavigationServiceParameters.MoneyTransfer.GuidedWalkthroughCountry == "NPL";

        var highlightMessage = isWalkthroughGiven ? GuidedWalkthroughHelpers.GetHintText("AddBeneficiary_AccountNumber", NavigationServiceParameters.MoneyTransfer.GuidedWalkthroughCountry) : _subtitleTextView?.Text;
        var highlightDescription = GuidedWalkthroughHelpers.GetHintDescriptionText("AddBeneficiary_AccountNumber", NavigationServiceParameters.MoneyTransfer.GuidedWalkthroughCountry);
        
        _tooltip = Tooltip.Make(this, new View[] {_bankDetailsRecyclerView, ContinueButton}, highlightMessage, highlightDescription, 1)
            .WithAudio(audioUrl)
            .WithCustomSettings(new TooltipSettings { TextColor = Android.Graphics.Color.White, Gravity = GravityFlags.Bottom })
            .WithOverlay(new OverlaySettings { HighlightRadius = 8, HighlightShape = HighlightShapes.RectangularRounded, IsMatchParent = true, Offset = 0, WindowBackgroundColor = Android.Graphics.Color.Black })
            .WithIndicator(new IndicatorSettings { Color = Android.Graphics.Color.Black, Type = IndicatorType.ArrowHeadPopup })
            .WithAnimation()
            .WithCloseButton()
            .WithDismiss(false, false, true)
            .WithExternalCloseListener(this)
            .Setup();

        // Show is null-conditional on the result of Setup.
        _tooltip?.Show();
        
        // The flag is set right after showing, so a later OnCreate returns at the first check.
        // SetBankDetailsRecyclerView also reads this flag, and from now on builds adapters with
        // help enabled.
        Globals.GuidedWalkthrough.IsShownInAccountNumberScreen = true;

        var analyticsProps = new Dictionary<string, string> { ["Source"] = ViewModel?.NavigationKey ?? string.Empty };
        // The seen event is tagged with the navigation key, or an empty string when the ViewModel
        // or key is missing.
        ViewModel?.EventTracker?.Log("v2_transfer_gw_seen", analyticsProps);
    }

    protected override void FindControls()
    {
        base.FindControls();

        _bankDetailsRecyclerView = FindViewById<NestedRecyclerView>(Resource.Id.bankDetailsRecyclerView);
        _subtitleTextView = FindViewById<Android.Widget.TextView>(Resource.Id.subtitleTextView);
        _bankDetailsTitleTextView = FindViewById<Android.Widget.TextView>(Resource.Id.bankDetailsTitleTextView);
        _bankImageView = FindViewById<AppCompatImageView>(Resource.Id.bankImageView);
        _bankNameTextView = FindViewById<Android.Widget.TextView>(Resource.Id.bankNameTextView);
    }

    protected override void SetupControls()
    {
        base.SetupControls();

        _bankDetailsTitleTextView?.SetText(LocalizationHelpers.GetString("BankDetails"));
        ContinueButton?.SetText(LocalizationHelpers.GetString("CTA_Next"));
        // The subtitle starts hidden; SetupValidationLabel shows it again only for a matching
        // account-number field.
        _subtitleTextView?.SetVisible(false);

        SetupBankDetailsRecyclerView();
    }

    protected override void OnViewModelPropertyChanged(string propertyName)
    {
        base.OnViewModelPropertyChanged(propertyName);

        // Only these two properties are handled here; all others go to the base class alone.
        switch (propertyName)
        {
            case nameof(MoneyTransferBeneficiaryBankAccountViewModel.Details):
                SetBankDetailsRecyclerView();
                break;
            case nameof(MoneyTransferBeneficiaryBankAccountViewModel.SelectedBankDetails):
                SetupSelectedBankDetails();
                break;
        }
    }

    protected override void OnPause()
    {
        // Only the audio is paused here, and the tooltip object is kept until OnStop dismisses it.
        _tooltip?.GetAudioPlayer().Pause();
        base.OnPause();
    }

    protected override void OnStop()
    {
        // Nulling the field after Dismiss makes the later Cleanup call and any later OnPause skip
        // the tooltip through their null-conditionals.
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

    #endregion

    #region ITooltipOnCloseListener Implementation

    /// <summary>
    /// Called by the tooltip because this activity was registered with WithExternalCloseListener.
    /// </summary>
    public void OnClose(Tooltip tooltip)
    {
        var analyticsProps = new Dictionary<string, string> { ["CancelSource"] = ViewModel?.NavigationKey ?? string.Empty };
        ViewModel?.EventTracker?.Log("v2_transfer_gw_cancel", analyticsProps);

        // The status update is started and not awaited, so the close handler returns at once.
        GuidedWalkthroughHelpers.UpdateMTGuidedWalkthroughStatus(false, true).FireAndForgetSafeAsync();
    }

    #endregion

    #region Private Methods

    private void SetupSelectedBankDetails()
    {
        // This reads as "the logo URL has non-blank text". A null ViewModel, a null bank or a
        // blank URL all fall to the bundled default logo.
        if (string.IsNullOrWhiteSpace(ViewModel?.SelectedBankDetails?.LogoUrl).Equals(false))
        {
            _bankImageView?.SetImageResourceEx(this, ViewModel?.SelectedBankDetails?.LogoUrl, ImageUrlTypes.Url);
        }
        else
        {
            _bankImageView?.SetImageResourceEx(this, Resource.Drawable.default_bank_logo);
        }

        _bankNameTextView?.SetText(ViewModel?.SelectedBankDetails?.Name);
    }

    private void SetBankDetailsRecyclerView()
    {
        if (ViewModel == null)
        {
            return;
        }

        // Help is off only while the walkthrough is active and its tooltip has not yet been shown
        // on this screen.
        var helpEnabled = !NavigationServiceParameters.MoneyTransfer.IsInMTGuidedWalkthrough ||
                          Globals.GuidedWalkthrough.IsShownInAccountNumberScreen;

        // A new adapter replaces the old one each time Details changes, so the fields are rebuilt
        // from the current list.
        var adapter = new InputFieldsRecyclerViewAdapter(this, ViewModel?.Details, helpEnabled);
        _bankDetailsRecyclerView?.SetAdapter(adapter);

        SetupValidationLabel();
    }

    /// <summary>
    /// Sets the subtitle only for the country codes "IN" and "PK". For any other country the
    /// subtitle keeps its earlier state, which SetupControls made hidden.
    /// </summary>
    private void SetupValidationLabel()
    {
        var countryCode = ViewModel?.CountryCode2 ?? string.Empty;

        if (countryCode.EqualsCI("IN"))
        {
            if (ViewModel.Details.Any())
            {
                foreach (var inputDetail in ViewModel?.Details)
                {
                    // Only fields whose Type is exactly "AccountNumber" get a length hint.
                    if (inputDetail == null || !inputDetail.Type.Equals("AccountNumber"))
                    {
                        continue;
                    }

                    // The subtitle is hidden first. If the bank has no limits, or its limit type
                    // is neither Exact nor Range, the subtitle stays hidden.
                    _subtitleTextView?.SetVisible(false);

                    var limits = string.Empty;

                    if (ViewModel?.SelectedBankDetails == null ||
                        !ViewModel.SelectedBankDetails.AccountNumberLimits.Any())
                    {
                        continue;
                    }

                    // Exact means a fixed set of allowed lengths. For example, limits ["10", "12"]
                    // become "10, 12" in the multi-value message, while a single ["11"] uses the
                    // single-value message with "11".
                    if (ViewModel.SelectedBankDetails.AccountNumberLengthLimitType ==
                        MoneyTransferBankSearch.AccountNumberLengthLimitType.Exact)
                    {
                        _subtitleTextView?.SetVisible();

                        if (ViewModel.SelectedBankDetails.AccountNumberLimits.Any() &&
                            ViewModel.SelectedBankDetails.AccountNumberLimits.Count > 1)
                        {
                            limits = string.Join(", ", ViewModel.SelectedBankDetails.AccountNumberLimits.ToArray());
                            _subtitleTextView?.SetText(
                                string.Format(LocalizationHelpers.GetString("MoneyTransfer_AccountNumberValidation"),
                                    limits));
                        }
                        else if (ViewModel.SelectedBankDetails.AccountNumberLimits.Any() &&
                                 ViewModel.SelectedBankDetails.AccountNumberLimits.Count == 1)
                        {
                            limits = ViewModel.SelectedBankDetails.AccountNumberLimits.First();
                            _subtitleTextView?.SetText(string.Format(
                                LocalizationHelpers.GetString("MoneyTransfer_AccountSingleNumberValidation"), limits));
                        }
                    }
                    else if (ViewModel.SelectedBankDetails.AccountNumberLengthLimitType ==
                             MoneyTransferBankSearch.AccountNumberLengthLimitType.Range)
                    {
                        _subtitleTextView?.SetVisible();
                        // Range limits are joined with " - ", so ["9", "18"] become "9 - 18" in
                        // the range message.
                        limits = string.Join(" - ", ViewModel.SelectedBankDetails.AccountNumberLimits.ToArray());
                        _subtitleTextView?.SetText(string.Format(
                            LocalizationHelpers.GetString("MoneyTransfer_AccountRangeValidation"), limits));
                    }
                }
            }
        }
        else if (countryCode.EqualsCI("PK"))
        {
            if (ViewModel.Details.Any())
            {
                foreach (var inputDetail in ViewModel?.Details)
                {
                    // Pakistan-style entries need no bank data: any field of Type
                    // "AccountNumberOrIBAN" shows one fixed localized hint.
                    if (inputDetail == null || !inputDetail.Type.Equals("AccountNumberOrIBAN"))
                    {
                        continue;
                    }

                    _subtitleTextView?.SetVisible();
                    _subtitleTextView?.SetText(
                        LocalizationHelpers.GetString("MoneyTransfer_AccountRangeValidation_Pak"));
                }
            }
        }
    }

    private void SetupBankDetailsRecyclerView()
    {
        var layoutManager = new LinearLayoutManager(this);
        // The layout manager is set on every call, but the guard below adds the spacing decorator
        // only once so offsets don't stack on repeated setup.
        _bankDetailsRecyclerView?.SetLayoutManager(layoutManager);

        if (_bankDetailsOffsetDecorator != null)
        {
            return;
        }

        _bankDetailsOffsetDecorator = new OffsetDecorator(this, 3);
        _bankDetailsRecyclerView?.AddItemDecoration(_bankDetailsOffsetDecorator);
    }

    #endregion
}
