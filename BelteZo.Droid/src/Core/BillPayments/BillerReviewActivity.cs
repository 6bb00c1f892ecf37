/*
 * Shows the biller details for review before confirmation, as a list of key/value rows under
 * localized title and explanation texts, with a progress indicator tied to the view model's
 * IsBusy. On each binding update, and whenever BillerDetails changes, the rows are copied into a
 * new dictionary and a new BillPaymentsBeneficiaryDetailAdapter is installed. Cleanup drops all
 * view references before the base cleanup runs.
 */
using System;
using System.Collections.Generic;

using Android.App;
using Android.Content.PM;
using Android.OS;
using Android.Runtime;
using Android.Widget;

using AndroidX.AppCompat.Widget;
using AndroidX.Core.Content;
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
public class BillerReviewActivity : ActivityBase<BillerReviewViewModel>
{
    #region Fields
    private RecyclerView _recyclerView;
    private TextView _titleTextView;
    private TextView _detailsTextView;
    private ElriFen _reviewProgressBar;

    #endregion

    #region Base Setup

    protected override int LayoutId
    {
        get { return Resource.Layout.activity_bill_payment_biller_review; }
    }

    protected override int StatusBarColorResourceId
    {
        get { return Resource.Color.white; }
    }

    #endregion

    #region Constructors

    public BillerReviewActivity() : base()
    {
    }

    public BillerReviewActivity(IntPtr handle, JniHandleOwnership transfer) : base(handle, transfer)
    {
    }

    #endregion

    #region Base Overrides

    protected override void FindControls()
    {
        base.FindControls();
        _recyclerView = FindViewById<RecyclerView>(Resource.Id.recyclerView_beneficiary);
        _titleTextView = FindViewById<TextView>(Resource.Id.textView_title);
        _detailsTextView = FindViewById<TextView>(Resource.Id.textView_details);
        _reviewProgressBar = FindViewById<ElriFen>(Resource.Id.beneficiary_progress_bar);
    }

    protected override void UpdateBindings()
    {
        base.UpdateBindings();
        SetupDetailsRecyclerView();
    }

    protected override void SetupControls()
    {
        base.SetupControls();
        // Both texts come from fixed localization keys, so they are set once here rather than on
        // each binding update.
        _titleTextView?.SetText(LocalizationHelpers.GetString("Review_Confirm"));
        _detailsTextView?.SetText(LocalizationHelpers.GetString("BillPayments_ReviewDetailsText"));
    }

    protected override void OnViewModelPropertyChanged(string propertyName)
    {
        base.OnViewModelPropertyChanged(propertyName);
        
        switch (propertyName)
        {
            case nameof(ViewModel.BillerDetails):
                SetupDetailsRecyclerView();
                break;
            
            case nameof(ViewModel.IsBusy):
                SetProgressBarVisibility();
                break;
        }
    }

    /// <summary>
    /// With the views nulled first, any later property notification hits the null checks in the
    /// update methods and does nothing.
    /// </summary>
    protected override void Cleanup()
    {
        _recyclerView = null;
        _titleTextView = null;
        _detailsTextView = null;
        _reviewProgressBar = null;
        
        base.Cleanup();
    }

    #endregion

    #region Update Controls

    private void SetupDetailsRecyclerView()
    {
        if (_recyclerView == null)
        {
            return;
        }

        BillPaymentsBeneficiaryDetailAdapter adapter = new BillPaymentsBeneficiaryDetailAdapter(this, Resource.Layout.item_bill_payment_details);
        // The view model's pairs are copied into a Dictionary for the adapter; Dictionary.Add
        // throws ArgumentException if the same key appears twice.
        Dictionary<string, string> billerDetails = new Dictionary<string, string>();
        foreach (KeyValuePair<string, string> kv in ViewModel?.BillerDetails)
        {
            billerDetails.Add(kv.Key, kv.Value);
        }
        adapter.SetData(billerDetails);
        
        _recyclerView.SetAdapter(adapter);
        // Each rebuild also attaches a new LinearLayoutManager, which gives a vertical
        // single-column list.
        _recyclerView.SetLayoutManager(new LinearLayoutManager(this));
    }

    private void SetProgressBarVisibility()
    {
        // IsBusy is passed as a nullable value, so a missing view model hands ElriFen.Show a null
        // rather than false.
        _reviewProgressBar?.Show(ViewModel?.IsBusy);
    }
    #endregion
}
