/*
 * Lists the beneficiary's bank input fields and reacts to three view model properties. Details
 * rebuilds the field list, SelectedBankDetails fills or hides the bank row, and CountryCode2 sets
 * the hint and the "do not know" button. SetupControls hides the hint, bank row and button first,
 * so each stays hidden until one of those properties reveals it. The button runs the view model's
 * command without awaiting it.
 */
using System;
using Android.App;
using Android.Widget;
using AndroidX.AppCompat.Widget;
using AndroidX.RecyclerView.Widget;
using BelteZo.Base.Services.Helpers;
using BelteZo.Core.Modules.MoneyTransfer;
using BelteZo.Droid.Base;
using BelteZo.Droid.Controls;
using BelteZo.Droid.Control.InputFields;
using BelteZo.Droid.Helpers;
using BelteZo.Localization;

namespace BelteZo.Droid.Core.MoneyTransfer;

/// <summary>
/// Collects the beneficiary's bank fields for the selected country (for India only the IFSC code)
/// and shows the chosen bank. Users who do not know their bank details can go on without them.
/// </summary>
[Activity(ScreenOrientation = Android.Content.PM.ScreenOrientation.Portrait)]
public class MoneyTransferBeneficiaryBankDetailsActivity : ActivityBase<MoneyTransferBeneficiaryBankDetailsViewModel>
{
    #region Fields

    private NestedRecyclerView _bankDetailsRecyclerView;
    /// <summary>
    /// Also serves as a flag, so the spacing decoration is added to the list only once per activity
    /// instance.
    /// </summary>
    private OffsetDecorator _bankDetailsOffsetDecorator;
    private TextView _bankDetailsTitleTextView;
    private TextView _bankDetailsTextView;
    private LinearLayout _bankNameDetailsLayout;
    private AppCompatImageView _bankImageView;
    private TextView _bankNameTextView;
    private Button _searchBankDetailsButton;

    #endregion

    #region Properties

    protected override int StatusBarColorResourceId => Resource.Color.background_base;

    protected override int LayoutId => Resource.Layout.Core_MoneyTransfer_Beneficiary_BankDetails;

    #endregion

    #region Constructors

    public MoneyTransferBeneficiaryBankDetailsActivity()
    {
    }

    public MoneyTransferBeneficiaryBankDetailsActivity(IntPtr handle, Android.Runtime.JniHandleOwnership transfer) : base(handle, transfer)
    {
    }

    #endregion

    #region Control Methods

    protected override void FindControls()
    {
        base.FindControls();

        _bankDetailsRecyclerView = FindViewById<NestedRecyclerView>(Resource.Id.BankDetailsRecyclerView);
        _bankDetailsTitleTextView = FindViewById<TextView>(Resource.Id.BankDetailsTitleTextView);
        _bankDetailsTextView = FindViewById<TextView>(Resource.Id.BankDetailsTextView);
        _bankNameDetailsLayout = FindViewById<LinearLayout>(Resource.Id.BankNameDetailsLayout);
        _bankImageView = FindViewById<AppCompatImageView>(Resource.Id.BankImageView);
        _bankNameTextView = FindViewById<TextView>(Resource.Id.BankNameTextView);
        _searchBankDetailsButton = FindViewById<Button>(Resource.Id.SearchBankDetailsButton);
    }

    protected override void SetupControls()
    {
        base.SetupControls();

        // Texts come from localization keys. Only SetupSelectedBankDetails and SetupCountryTexts
        // show the three parts hidden here.
        _bankDetailsTitleTextView?.SetText(LocalizationHelpers.GetString("BankDetails"));
        ContinueButton?.SetText(LocalizationHelpers.GetString("CTA_Next"));
        _bankDetailsTextView?.SetVisible(false);
        _bankNameDetailsLayout?.SetVisible(false);
        _searchBankDetailsButton?.SetVisible(false);

        SetupBankDetailsRecyclerView();
    }

    protected override void OnViewModelPropertyChanged(string propertyName)
    {
        base.OnViewModelPropertyChanged(propertyName);

        // Each watched property has one refresh method; any other name gets only the base
        // handling.
        switch (propertyName)
        {
            case nameof(MoneyTransferBeneficiaryBankDetailsViewModel.Details):
                SetBankDetailsRecyclerView();
                break;
            case nameof(MoneyTransferBeneficiaryBankDetailsViewModel.SelectedBankDetails):
                SetupSelectedBankDetails();
                break;
            case nameof(MoneyTransferBeneficiaryBankDetailsViewModel.CountryCode2):
                SetupCountryTexts();
                break;
        }
    }

    protected override void SubscribeToViewEvents()
    {
        base.SubscribeToViewEvents();

        _searchBankDetailsButton.BindClick(OnSearchBankDetailsButtonClick);
    }

    protected override void UnsubscribeFromViewEvents()
    {
        base.UnsubscribeFromViewEvents();

        _searchBankDetailsButton.UnbindClick(OnSearchBankDetailsButtonClick);
    }

    #endregion

    #region Private Methods

    private void OnSearchBankDetailsButtonClick(object sender, EventArgs e)
    {
        // The returned task is not awaited, so the click returns at once; a null view model or
        // command skips the call.
        ViewModel?.IDoNotKnowMyBankDetailsAsyncCommand?.ExecuteAsync();
    }

    /// <summary>
    /// The chosen bank shows with its logo, or the default logo when it has none; with no bank
    /// chosen the bank row is hidden.
    /// </summary>
    private void SetupSelectedBankDetails()
    {
        var bank = ViewModel?.SelectedBankDetails;
        // Visibility is set before the early return, so clearing the selection also hides a bank
        // shown earlier.
        _bankNameDetailsLayout?.SetVisible(bank != null);
        if (bank == null)
        {
            return;
        }

        // A null, empty or whitespace-only URL counts as missing, so "  " shows default_bank_logo.
        if (!string.IsNullOrWhiteSpace(bank.LogoUrl))
        {
            _bankImageView?.SetImageResourceEx(this, bank.LogoUrl, ImageUrlTypes.Url);
        }
        else
        {
            _bankImageView?.SetImageResourceEx(this, Resource.Drawable.default_bank_logo);
        }

        _bankNameTextView?.SetText(bank.Name);
    }

    /// <summary>
    /// India asks for the IFSC code and Pakistan for the IBAN; for these two the user may say the
    /// code is not known. Other countries show neither.
    /// </summary>
    private void SetupCountryTexts()
    {
        // A null code becomes an empty string, which takes the last branch and hides both the hint
        // and the button.
        var countryCode = ViewModel?.CountryCode2 ?? string.Empty;

        if (countryCode.EqualsCI("IN"))
        {
            _bankDetailsTextView?.SetText(LocalizationHelpers.GetString("MoneyTransfer_BankDetials_EnterIFSCCode"));
            _bankDetailsTextView?.SetVisible();
            _searchBankDetailsButton?.SetText(LocalizationHelpers.GetString("IDoNotKnowIFSC"));
            _searchBankDetailsButton?.SetVisible();
        }
        else if (countryCode.EqualsCI("PK"))
        {
            // The hint is hidden again here so that a change from India to Pakistan removes the
            // IFSC text.
            _bankDetailsTextView?.SetVisible(false);
            _searchBankDetailsButton?.SetText(LocalizationHelpers.GetString("IBAN_NotKnown"));
            _searchBankDetailsButton?.SetVisible();
        }
        else
        {
            _bankDetailsTextView?.SetVisible(false);
            _searchBankDetailsButton?.SetVisible(false);
        }
    }

    private void SetBankDetailsRecyclerView()
    {
        // With no view model the list keeps whatever adapter it already has.
        if (ViewModel == null)
        {
            return;
        }

        // A new adapter replaces the old one on every Details change, so the list always shows the
        // whole new set of fields.
        var adapter = new InputFieldsRecyclerViewAdapter(this, ViewModel?.Details);
        _bankDetailsRecyclerView?.SetAdapter(adapter);
    }

    private void SetupBankDetailsRecyclerView()
    {
        // The layout manager is set on every call; only the decoration below is guarded.
        _bankDetailsRecyclerView?.SetLayoutManager(new LinearLayoutManager(this));

        // Adding the decoration again would stack the spacing.
        if (_bankDetailsOffsetDecorator != null)
        {
            return;
        }

        _bankDetailsOffsetDecorator = new OffsetDecorator(this, 3);
        _bankDetailsRecyclerView?.AddItemDecoration(_bankDetailsOffsetDecorator);
    }

    #endregion
}
