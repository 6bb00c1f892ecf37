/*
 * Shows the list of transfer purposes for the user to pick one, with a progress indicator and a
 * Save button. Each change to Reasons builds a fresh MoneyTransferReasonsAdapter with the current
 * list and the ViewModel's SelectReasonAsyncCommand. UpdateBindings and the property-change
 * handler both refresh the list and the busy state, so the screen matches the ViewModel either
 * way.
 */
using Android.App;
using Android.Content;
using Android.OS;
using Android.Views;
using AndroidX.RecyclerView.Widget;
using System;
using AndroidX.AppCompat.Widget;
using Android.Widget;
using BelteZo.Base.Commands;
using BelteZo.Base.Utilities;
using BelteZo.Core.Modules.MoneyTransfer;
using BelteZo.Droid.Base;
using BelteZo.Droid.Controls;
using BelteZo.Droid.Helpers;
using BelteZo.Localization;
using BelteZo.Models;
using BelteZo.Models.MoneyTransfer;

namespace BelteZo.Droid.Core.MoneyTransfer;

[Activity(ScreenOrientation = Android.Content.PM.ScreenOrientation.Portrait)]
public class MoneyTransferReasonsActivity : ActivityBase<MoneyTransferReasonsViewModel>
{
    #region Fields

    private MoneyTransferReasonsAdapter _reasonsAdapter;
    private RecyclerView _reasonsRecyclerView;
    private TextView _titleTextView;
    private OffsetDecorator _offsetDecorator;
    private ElriFen _progressBar;

    #endregion

    #region Properties

    protected override int LayoutId => Resource.Layout.MoneyTransferReasonsView;

    protected override int StatusBarColorResourceId => Resource.Color.background_base;

    #endregion

    #region Constructors

    public MoneyTransferReasonsActivity()
    {
    }

    public MoneyTransferReasonsActivity(IntPtr handle, Android.Runtime.JniHandleOwnership transfer) : base(
        handle, transfer)
    {
    }

    #endregion

    #region Control Methods

    protected override void FindControls()
    {
        base.FindControls();

        _reasonsRecyclerView = FindViewById<RecyclerView>(Resource.Id.reasonsRecyclerView);
        _titleTextView = FindViewById<TextView>(Resource.Id.titleTextView);
        _progressBar = FindViewById<ElriFen>(Resource.Id.progressBar);
    }

    /// <summary>
    /// Refreshes the list and the progress state from the ViewModel's current values, covering
    /// changes made before this activity started listening for property changes.
    /// </summary>
    protected override void UpdateBindings()
    {
        base.UpdateBindings();

        UpdateReasons();
        // IsBusy is passed through even when ViewModel is null, so Show gets a null value in that
        // case.
        _progressBar?.Show(ViewModel?.IsBusy);
    }

    protected override void SetupControls()
    {
        base.SetupControls();

        SetupReasonsRecyclerView();

        // Unlike the list setup, these two calls are not null-conditional, so the title view and
        // ContinueButton must be found by this point.
        _titleTextView.SetText(LocalizationHelpers.GetString("PurposeOfTransfer"));
        ContinueButton.SetText(LocalizationHelpers.GetString("Save"));
    }

    #endregion

    #region Event Handlers

    protected override void OnViewModelPropertyChanged(string propertyName)
    {
        base.OnViewModelPropertyChanged(propertyName);

        switch (propertyName)
        {
            case nameof(MoneyTransferReasonsViewModel.Reasons):
                UpdateReasons();
                break;
            case nameof(MoneyTransferReasonsViewModel.IsBusy):
                _progressBar?.Show(ViewModel?.IsBusy);
                break;
        }
    }

    protected override void Cleanup()
    {
        // Dropping the adapter and recycler references before base cleanup lets them be released
        // with the activity.
        _reasonsAdapter = null;
        _reasonsRecyclerView = null;

        base.Cleanup();
    }

    #endregion

    #region Private Methods

    /// <summary>
    /// A new adapter is built on every refresh rather than updating the old one, so the list is
    /// always rebound from the latest Reasons and command. Without a recycler view nothing is
    /// built.
    /// </summary>
    private void UpdateReasons()
    {
        if (_reasonsRecyclerView == null)
        {
            return;
        }

        _reasonsAdapter = new MoneyTransferReasonsAdapter(this);
        _reasonsAdapter.SetData(ViewModel?.Reasons, ViewModel?.SelectReasonAsyncCommand);

        _reasonsRecyclerView.SetAdapter(_reasonsAdapter);
    }

    private void SetupReasonsRecyclerView()
    {
        if (_reasonsRecyclerView == null)
        {
            return;
        }

        var layoutManager = new LinearLayoutManager(this);
        // The layout manager is set on each call, but the spacing decorator is added only the
        // first time, guarded by the field.
        _reasonsRecyclerView.SetLayoutManager(layoutManager);

        if (_offsetDecorator != null)
        {
            return;
        }

        _offsetDecorator = new OffsetDecorator(this, 8);
        _reasonsRecyclerView.AddItemDecoration(_offsetDecorator);
    }

    #endregion
}
