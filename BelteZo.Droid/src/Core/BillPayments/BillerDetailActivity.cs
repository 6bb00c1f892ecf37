/*
 * Shows one biller's details: a provider header with name and logo, the category name, and a list
 * of detail rows built by BillPaymentsBillerDetailsAdapter. FindControls looks up the views, and
 * SetupControls gives the list its layout manager and spacing once. UpdateBindings and view-model
 * change notifications refresh the header and rebuild the list adapter from the view model's
 * Details, PhoneNumberFieldIndex and Country.
 */
using System;

using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Runtime;
using Android.Views;
using Android.Widget;

using AndroidX.AppCompat.Widget;
using AndroidX.RecyclerView.Widget;

using BelteZo.Base.ErrorManagement;
using BelteZo.Base.Utilities;
using BelteZo.Base.ViewModels;
using BelteZo.Core.Modules.BillPayments;
using BelteZo.Droid.Base;
using BelteZo.Droid.Controls;
using BelteZo.Droid.Core.BillPayments;
using BelteZo.Droid.Helpers;
using BelteZo.Localization;

namespace BelteZo.Droid.Core.BillPayments;

[Activity(ScreenOrientation = ScreenOrientation.Portrait)]
public class BillerDetailActivity : ActivityBase<BillerDetailViewModel>
{

    #region Controls

    private NestedRecyclerView _billerDetailRecyclerView;
    private TextView _categoryNameTextView;
    private TextView _providerNameTextView;
    private AppCompatImageView _providerImageView;
    private OffsetDecorator _billerDetailsOffsetDecorator;

    #endregion
    #region Base Setup

    protected override int LayoutId
    {
        get { return Resource.Layout.activity_bill_payment_biller_detail; }
    }

    protected override int StatusBarColorResourceId
    {
        get { return Resource.Color.white; }
    }

    #endregion
    #region Constructors

    public BillerDetailActivity() : base()
    {
    }
    
    public BillerDetailActivity(IntPtr handle,JniHandleOwnership transfer)  : base(handle, transfer)
    {
    }

    #endregion
    #region Base Overrides

    protected override void FindControls()
    {
        base.FindControls();
        _billerDetailRecyclerView = FindViewById<NestedRecyclerView>(Resource.Id.billerDetails_recyclerView);
        _categoryNameTextView = FindViewById<TextView>(Resource.Id.textView_category);
        _providerNameTextView = FindViewById<TextView>(Resource.Id.textView_title);
        _providerImageView = FindViewById<AppCompatImageView>(Resource.Id.imageView_provider_logo);
    }

    protected override void SetupControls()
    {
        base.SetupControls();
        SetupBillerDetailsRecyclerView();
    }

    protected override void UpdateBindings()
    {
        base.UpdateBindings();
        UpdateBillerDetailsRecyclerView();
        UpdateProviderInfo();
    }

    /// <summary>
    /// Only the three properties below trigger work. The category name is written only from this
    /// notification, while Details and Provider are also applied in UpdateBindings.
    /// </summary>
    protected override void OnViewModelPropertyChanged(string propertyName)
    {
        base.OnViewModelPropertyChanged(propertyName);
        
        switch (propertyName)
        {
            case nameof(ViewModel.Details):
                UpdateBillerDetailsRecyclerView();
                break;

            case nameof(ViewModel.CategoryName):
                _categoryNameTextView?.SetText(ViewModel.CategoryName);
                break;

            case nameof(ViewModel.Provider):
                UpdateProviderInfo();
                break;
        }
    }

    #endregion
    #region Update Controls

    private void UpdateProviderInfo()
    {
        // Without a provider the header is left as it was rather than blanked.
        if (ViewModel?.Provider == null)
        {
            return;
        }
        _providerNameTextView?.SetText(ViewModel?.Provider?.Name ?? string.Empty);
        if (_providerImageView != null)
        {
            // A null, empty or whitespace logo URL falls back to the bundled
            // default_creditcard_face_icon drawable instead of a URL load.
            if (!string.IsNullOrWhiteSpace(ViewModel?.Provider?.ProviderLogoUrl))
            {
                _providerImageView?.SetImageResourceEx(this, ViewModel?.Provider?.ProviderLogoUrl, ImageUrlTypes.Url);
            }
            else 
            {
                _providerImageView?.SetImageResourceEx(this, Resource.Drawable.default_creditcard_face_icon);
            }
        }
    }

    private void SetupBillerDetailsRecyclerView()
    {
        // Without the list view from FindControls there is nothing to configure.
        if (_billerDetailRecyclerView == null)
        {
            return;
        }
        
        // FocusedByDefault is a property added in API 26, so it is set only when SdkVersionHelpers
        // reports the device is above API 26.
        if (SdkVersionHelpers.RunningAboveApi26())
        {
            _billerDetailRecyclerView.FocusedByDefault = true;
        }
        LinearLayoutManager linearLayoutManager = new LinearLayoutManager(this);
        _billerDetailRecyclerView.SetLayoutManager(linearLayoutManager);
        // The null check keeps the offset decoration from being added a second time if setup runs
        // again, which would stack the spacing.
        if (_billerDetailsOffsetDecorator == null)
        {
            _billerDetailsOffsetDecorator = new OffsetDecorator(this, 3);
            _billerDetailRecyclerView.AddItemDecoration(_billerDetailsOffsetDecorator);
        }
    }

    private void UpdateBillerDetailsRecyclerView()
    {
        if (_billerDetailRecyclerView == null)
        {
            return;
        }

        // A fresh adapter is built on every call, so each Details change replaces the whole list.
        // A missing view model gives a phone field index of -1 and null details and country.
        BillPaymentsBillerDetailsAdapter adapter = new BillPaymentsBillerDetailsAdapter(this, ViewModel?.Details, ViewModel?.PhoneNumberFieldIndex ?? -1, ViewModel?.Country);
        _billerDetailRecyclerView.SetAdapter(adapter);
    }

    #endregion
}
