/*
 * Runs the country picker screen: a country list, a search box, a close button and a busy spinner.
 * The list's layout manager is set once during setup, and a new adapter is built each time the
 * view model's CountryPickerViewListItems changes. Typing schedules a search command on the view
 * model 200 ms later with the trimmed text, and close runs the go-back command. The spinner
 * follows the busy state.
 */
using Android.App;
using Android.OS;
using Android.Text;
using AndroidX.RecyclerView.Widget;
using BelteZo.Base.Utilities;
using BelteZo.Core.Modules.QuavoZo;
using BelteZo.Droid.Base;
using BelteZo.Droid.Controls;
using BelteZo.Droid.Helpers;
using BelteZo.Localization;
using System;

namespace BelteZo.Droid.Core.QuavoZo.Insurance.CountryPicker;

[Activity(ScreenOrientation = Android.Content.PM.ScreenOrientation.Portrait)]
public class CountryPickerQuavoZoActivity : ActivityBase<CountryPickerQuavoZoViewModel>
{
    /// <summary>
    /// Delay in milliseconds passed to PostDelayed before a search runs.
    /// </summary>
    private const int FilterTimerInterval = 200;

    private ButtonWithSpinner _closeButton;

    private RecyclerView _countryListRecyclerView;

    private EditTextEx _searchEditText;

    private ElriFen _elriFen;

    protected override int LayoutId
       => Resource.Layout.c3_paypluscountrypicker_page;

    protected override void FindControls()
    {
        base.FindControls();

        _countryListRecyclerView = FindViewById<RecyclerView>(Resource.Id.CountryListRecyclerView);
        _closeButton = FindViewById<ButtonWithSpinner>(Resource.Id.CloseButton);
        _searchEditText = FindViewById<EditTextEx>(Resource.Id.SearchEditText);
        _elriFen = FindViewById<ElriFen>(Resource.Id.ElriFen);
    }

    protected override void SetupControls()
    {
        // The spinner starts hidden and is shown only through SetIsBusyViewState.
        _elriFen.SetVisible(isVisible: false, setToInvisibleInsteadOfGone: false);
        _closeButton.SetText(LocalizationHelpers.GetString("Close"));
        SetupCountryListRecyclerView();
        // This screen's own setup runs before the base setup.
        base.SetupControls();
    }

    private void SetupCountryListRecyclerView()
    {
        if (_countryListRecyclerView is null)
        {
            return;
        }

        // A default LinearLayoutManager lays the countries out vertically.
        var layoutManager = new LinearLayoutManager(this);
        _countryListRecyclerView.SetLayoutManager(layoutManager);
    }

    private void UpdateRecyclerViewDetails()
    {
        if (_countryListRecyclerView is null)
        {
            return;
        }

        // Each list change builds a fresh adapter with the current items and select command and
        // replaces the previous adapter.
        var recyclerViewAdapter = new CountryPickerItemListAdapter(this);
        recyclerViewAdapter.SetData(ViewModel.CountryPickerViewListItems, ViewModel.SelectCountryAsyncCommand);
        _countryListRecyclerView.SetAdapter(recyclerViewAdapter);
    }

    protected override void SubscribeToViewEvents()
    {
        base.SubscribeToViewEvents();

        if (_searchEditText is not null)
        {
            _searchEditText.TextChanged += OnInputTextChanged;
        }

        _closeButton.BindClick(OnClickCloseButton);
    }

    protected override void OnViewModelPropertyChanged(string propertyName)
    {
        base.OnViewModelPropertyChanged(propertyName);
        if (propertyName == nameof(ViewModel.CountryPickerViewListItems))
        {
            UpdateRecyclerViewDetails();
        }
    }

    private void OnInputTextChanged(object sender, TextChangedEventArgs e)
    {
        // The filter is read and trimmed when the text changes, so each scheduled search uses the
        // text of its own keystroke; empty text still runs a search with an empty string.
        var filter = _searchEditText?.Text?.Trim();
        if (Looper.MainLooper is not null)
        {
            // Each change posts its own callback and earlier ones are not cancelled, so three
            // quick keystrokes run three searches, each 200 ms after its keystroke.
            new Handler(Looper.MainLooper).PostDelayed(() =>
            {
                // Errors from the search are passed to the view model's error handler.
                ViewModel?.SearchAsyncCommand?.ExecuteAsync(filter).FireAndForgetSafeAsync(handler: ViewModel?.ErrorHandler);
            }, FilterTimerInterval);
        }
    }

    protected override void SetIsBusyViewState(bool? isBusy)
    {
        // Only true shows the spinner; false or null hides it.
        _elriFen.SetVisible(isVisible: isBusy == true, setToInvisibleInsteadOfGone: false);
        base.SetIsBusyViewState(isBusy);
    }

    protected override void UnsubscribeFromViewEvents()
    {
        // Removes the handlers added in SubscribeToViewEvents before the base unsubscribes.
        _searchEditText.TextChanged -= OnInputTextChanged;
        _closeButton.UnbindClick(OnClickCloseButton);
        base.UnsubscribeFromViewEvents();
    }

    private void OnClickCloseButton(object sender, EventArgs e)
    {
        // Navigation back is left to the view model; errors go to its error handler.
        ViewModel?.GoBackAsyncCommand?.ExecuteAsync().FireAndForgetSafeAsync(handler: ViewModel?.ErrorHandler);
    }
}
