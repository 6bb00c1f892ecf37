/*
 * Shows a country picker with two lists, popular and all, each filled from the view model and
 * wired to the view model's SelectCountryAsyncCommand. The screen layout, header text, dividers
 * and separator depend on NavigationServiceParameters.CountrySelectionOrigin, and
 * "BillPaymentsAllBills" gets its own layout and no dividers. UpdateBindings fills both lists and
 * the busy indicator together, while OnViewModelPropertyChanged refreshes only the part whose
 * property changed. Every refresh builds a new CountriesAdapter rather than updating the old one.
 */
using System;
using System.Collections.Generic;
using Android.App;
using Android.Content.PM;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using AndroidX.RecyclerView.Widget;
using BelteZo.Base.ViewModels;
using BelteZo.Core.Modules;
using BelteZo.Droid.Base;
using BelteZo.Droid.Controls;
using BelteZo.Droid.Helpers;
using BelteZo.Localization;
using BelteZo.Models;

namespace BelteZo.Droid.Core.Countries
{
    [Activity(ScreenOrientation = ScreenOrientation.Portrait)]
    public class CountrySelectionActivity : ActivityBase<CountrySelectionViewModel>
    {
        private TextView _popularCountriesTextView;
        private NestedRecyclerView _popularCountriesRecyclerView;
        private TextView _allCountriesTextView;
        private NestedRecyclerView _allCountriesRecyclerView;
        private ElriFen _progressBar;
        private View _separatorView;

        protected override int StatusBarColorResourceId => Resource.Color.transferDetailsScreenBackground;
        /// <summary>
        /// Read through GetLayoutId, so the origin must already be set in
        /// NavigationServiceParameters before this property is read.
        /// </summary>
        protected override int LayoutId => GetLayoutId();

        #region Constructors

        public CountrySelectionActivity()
        {
        }

        public CountrySelectionActivity(IntPtr handle, JniHandleOwnership transfer) : base(handle, transfer)
        {
        }

        #endregion

        #region Protected methods

        protected override void FindControls()
        {
            base.FindControls();

            _popularCountriesTextView = FindViewById<TextView>(Resource.Id.lbl_popular_countries);
            _popularCountriesRecyclerView = FindViewById<NestedRecyclerView>(Resource.Id.rv_popular_countries);
            _allCountriesTextView = FindViewById<TextView>(Resource.Id.lbl_all_countries);
            _allCountriesRecyclerView = FindViewById<NestedRecyclerView>(Resource.Id.rv_all_countries);
            _progressBar = FindViewById<ElriFen>(Resource.Id.progress_bar);
            _separatorView = FindViewById<View>(Resource.Id.v_separator);
        }

        protected override void SetupControls()
        {
            base.SetupControls();
            
            string popularCountriesText = LocalizationHelpers.GetString("MoneyTransfer_PopularCountries");
            // Coming from beneficiary personal details, the popular list header shows a
            // select-country title instead.
            if (NavigationServiceParameters.CountrySelectionOrigin == "MoneyTransferBeneficiaryPersonalDetails")
            {
                popularCountriesText = LocalizationHelpers.GetString("MoneyTransfer_SelectCountry_Title");
            }
            UIHelpers.SetText(_popularCountriesTextView, popularCountriesText);
            UIHelpers.SetText(_allCountriesTextView, LocalizationHelpers.GetString("MoneyTransfer_AllCountries"));
            _popularCountriesRecyclerView?.SetLayoutManager(new LinearLayoutManager(this));

            // Outside bill payments, the popular list gets a full divider and the separator view
            // is hidden; the early return stops the code below from showing the separator again.
            if (_popularCountriesRecyclerView != null && NavigationServiceParameters.CountrySelectionOrigin != "BillPaymentsAllBills")
            {
                _popularCountriesRecyclerView.AddItemDecoration(new FullDividerItemDecoration(this));
                if (_separatorView != null)
                    UIHelpers.SetVisible(_separatorView, false);
                return;
            }
            // Only the "BillPaymentsAllBills" origin, or a missing popular list, reaches this
            // point, and the separator is then shown.
            if (_separatorView != null)
                UIHelpers.SetVisible(_separatorView);
        }

        protected override void UpdateBindings()
        {
            base.UpdateBindings();

            // Both lists are rebuilt here; with a null ViewModel, Show receives a null value.
            UpdatePopularCountries();
            UpdateAllCountries();
            _progressBar?.Show(ViewModel?.IsBusy);
        }

        protected override void OnViewModelPropertyChanged(string propertyName)
        {
            base.OnViewModelPropertyChanged(propertyName);

            switch (propertyName)
            {
                // Each case redraws only one part; other property names change nothing in this
                // override.
                case nameof(CountrySelectionViewModel.PopularCountries):
                    UpdatePopularCountries();
                    break;
                case nameof(CountrySelectionViewModel.AllCountries):
                    UpdateAllCountries();
                    break;
                case nameof(CountrySelectionViewModel.IsBusy):
                    _progressBar?.Show(ViewModel?.IsBusy);
                    break;
            }
        }

        #endregion
        #region Private methods

        private int GetLayoutId()
        {
            if (NavigationServiceParameters.CountrySelectionOrigin == "BillPaymentsAllBills")
            {
                return Resource.Layout.BillPaymentsCountrySelectionActivity;
            }
            return Resource.Layout.CountrySelectionActivity;
        }

        private void UpdatePopularCountries()
        {
            if (_popularCountriesRecyclerView == null)
                return;
            var popularCountries = ViewModel?.PopularCountries;
            // With no popular list yet, the method returns before touching the header, so the
            // header's visibility stays as it was.
            if(popularCountries == null)
                return;
            
            // The header is hidden when the transfer type is "BillPayment", which is separate from
            // the origin check used elsewhere.
            if (_popularCountriesTextView != null)
                UIHelpers.SetVisible(_popularCountriesTextView, NavigationServiceParameters.SelectCountryTransferType != "BillPayment");
            CountriesAdapter adapter = new CountriesAdapter(this);
            adapter.SetData(popularCountries, ViewModel?.SelectCountryAsyncCommand);

            _popularCountriesRecyclerView.SetAdapter(adapter);
        }

        private void UpdateAllCountries()
        {

            IList<CountryCellViewModel> allCountries = ViewModel?.AllCountries;
            // The all-countries header is shown only once the list exists; the adapter is still
            // set with a null list, which gives zero items.
            if (_allCountriesTextView != null)
                UIHelpers.SetVisible(_allCountriesTextView, allCountries != null);

            if (_allCountriesRecyclerView == null)
                return; 

            CountriesAdapter adapter = new CountriesAdapter(this);
            adapter.SetData(allCountries, ViewModel?.SelectCountryAsyncCommand);

            _allCountriesRecyclerView.SetAdapter(adapter);

            // This manager also supplies the divider orientation below, which is vertical by
            // default for LinearLayoutManager.
            LinearLayoutManager linearLayoutManager = new LinearLayoutManager(this);


            _allCountriesRecyclerView?.SetLayoutManager(linearLayoutManager);

            // Outside bill payments, each row gets a standard divider matching the list
            // orientation.
            if (_allCountriesRecyclerView != null && NavigationServiceParameters.CountrySelectionOrigin != "BillPaymentsAllBills")
            {
                _allCountriesRecyclerView.AddItemDecoration(new DividerItemDecoration(this, linearLayoutManager.Orientation));
                
            }
        }
        #endregion
    }
}
