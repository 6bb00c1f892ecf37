/*
 * Operator selection screen: it shows a title, an optional country selector and a vertical list of
 * ViewModel.Operators, where tapping a row runs SelectOperatorAsyncCommand. The country selector
 * is shown and gets its click handler only when GetCanChangeCountry is true, and tapping it runs
 * ChangeCountryAsyncCommand. Setup gives the list only a layout manager; the adapter arrives
 * later, when the view model reports Operators. Country changes refresh the code text and the
 * flag. Returning from another activity calls the view model's OnModalResultAsync.
 */
using System;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Runtime;
using Android.Widget;
using AndroidX.AppCompat.Widget;
using AndroidX.RecyclerView.Widget;
using BelteZo.Core.Modules;
using BelteZo.Core.Modules.MobileRecharge.InternationalRecharge;
using BelteZo.Droid.Base;
using BelteZo.Droid.Controls;
using BelteZo.Droid.Helpers;
using BelteZo.Localization;
using BelteZo.Models;
using BelteZo.Base.Utilities;

namespace BelteZo.Droid.Core.MobileRecharge.InternationalRecharge
{
    [Activity(ScreenOrientation = ScreenOrientation.Portrait)]
    public class MobileRechargeOperatorSelectionActivity : ActivityBase<MobileRechargeOperatorSelectionViewModel>
    {
        private TextView _titleTextView;

        /// <summary>
        /// This container holds the country code, the flag and the dropdown arrow; its visibility
        /// and its click handler both depend on GetCanChangeCountry.
        /// </summary>
        private LinearLayout _changeCountryLayout;
        private AppCompatImageView _changeCountryImageView;
        private TextView _changeCountryPrefixTextView;
        private AppCompatImageView _changeCountryDropdownImageView;

        private RecyclerView _operatorsRecyclerView;

        protected override int LayoutId
            => Resource.Layout.ftd_mobile_recharge_operator_selection;

        protected override int StatusBarColorResourceId
            => Resource.Color.backgroundColor;

        /// <summary>
        /// The parameterless constructor is for normal creation; the IntPtr constructor is the
        /// Xamarin form used to wrap an existing Java instance.
        /// </summary>
        public MobileRechargeOperatorSelectionActivity()
        {
        }
        public MobileRechargeOperatorSelectionActivity(IntPtr handle, JniHandleOwnership transfer)
            : base(handle, transfer)
        {
        }

        protected override void FindControls()
        {
            base.FindControls();

            _titleTextView = FindViewById<TextView>(Resource.Id.titleTextView);

            _changeCountryLayout = FindViewById<LinearLayout>(Resource.Id.changeCountryLayout);
            _changeCountryImageView = FindViewById<AppCompatImageView>(Resource.Id.changeCountryImageView);
            _changeCountryPrefixTextView = FindViewById<TextView>(Resource.Id.changeCountryPrefixTextView);
            _changeCountryDropdownImageView = FindViewById<AppCompatImageView>(Resource.Id.changeCountryDropdownImageView);

            _operatorsRecyclerView = FindViewById<RecyclerView>(Resource.Id.operatorsRecycleView);
        }

        protected override void SetupControls()
        {
            base.SetupControls();

            _titleTextView
                ?.SetText(LocalizationHelpers.GetString("MobileRecharge_SelectOperator"));

            // The country views are set up before the list; each method skips any views it cannot
            // find.
            SetupCountrySelectionViews();
            SetupOperatorsRecyclerView();
        }

        protected override void OnViewModelPropertyChanged(string propertyName)
        {
            base.OnViewModelPropertyChanged(propertyName);

            // Country and Operators changes are handled separately; any other name goes only to
            // the base.
            if (propertyName == nameof(ViewModel.Country))
            {
                UpdateCountry();
            }
            else if (propertyName == nameof(ViewModel.Operators))
            {
                UpdateOperators();
            }
        }

        protected override void SubscribeToViewEvents()
        {
            base.SubscribeToViewEvents();

            // The condition matches the one used in UnsubscribeFromViewEvents, so the handler is
            // attached and removed in the same cases; when it is false, the layout is hidden and
            // has no handler.
            if (GetCanChangeCountry() && _changeCountryLayout != null)
            {
                _changeCountryLayout.Click += OnChangeCountryViewClick;
            }
        }

        protected override void UnsubscribeFromViewEvents()
        {
            base.UnsubscribeFromViewEvents();

            if (GetCanChangeCountry() && _changeCountryLayout != null)
            {
                _changeCountryLayout.Click -= OnChangeCountryViewClick;
            }
        }

        protected override void OnActivityResult(
            int requestCode,
            [GeneratedEnum] Result resultCode,
            Intent data)
        {
            // Any result, whatever its requestCode or resultCode, triggers the view model call;
            // the returned task is not awaited.
            base.OnActivityResult(requestCode, resultCode, data);
            ViewModel?.OnModalResultAsync();
        }

        private void SetupOperatorsRecyclerView()
        {
            if (_operatorsRecyclerView == null)
            {
                return;
            }

            // Only the layout manager is set here; UpdateOperators supplies the adapter.
            var layoutManager = new LinearLayoutManager(this);
            _operatorsRecyclerView.SetLayoutManager(layoutManager);
        }

        private void SetupCountrySelectionViews()
        {
            var shouldShowChangeCountryView = GetCanChangeCountry();

            _changeCountryLayout
                ?.SetVisible(shouldShowChangeCountryView);

            if (shouldShowChangeCountryView)
            {
                // The text shows Code3, while the flag resource is looked up by Code2.
                _changeCountryPrefixTextView
                    ?.SetText(ViewModel?.Country?.Code3);

                var countryFlagResourceId = ResourceHelpers.GetCountryFlagResourceId(this, ViewModel?.Country?.Code2);

                _changeCountryImageView
                    ?.SetImageResourceEx(this, countryFlagResourceId);

                // The dropdown arrow reuses the back_icon drawable.
                _changeCountryDropdownImageView
                    ?.SetImageResourceEx(this, Resource.Drawable.back_icon);
            }
        }

        private bool GetCanChangeCountry()
        {
            // Both conditions must hold: a WizardFlow of "C3ToC3AddBeneficiary" gives false
            // whatever the method type, and any other flow gives true only when MethodType is
            // "International".
            var shouldShowCountrySelectionFlag =
                NavigationServiceParameters.WizardFlow != "C3ToC3AddBeneficiary";
            shouldShowCountrySelectionFlag &= NavigationServiceParameters.MobileRecharge.MethodType == "International";
            return shouldShowCountrySelectionFlag;
        }

        private void UpdateOperators()
        {
            // Nothing happens until both the list view and the operators exist; a null Operators
            // keeps the previous adapter in place.
            if (_operatorsRecyclerView == null ||
                ViewModel?.Operators == null)
            {
                return;
            }

            // A new adapter is built on each change and fed with the current list and the select
            // command.
            var adapter = new MobileRechargeOperatorSelectionAdapter(this);
            adapter.SetData(ViewModel?.Operators, ViewModel?.SelectOperatorAsyncCommand);
            _operatorsRecyclerView.SetAdapter(adapter);
        }

        private void UpdateCountry()
        {
            // When the selector is disabled, nothing is refreshed; otherwise a missing Code3 shows
            // as empty text.
            if (GetCanChangeCountry())
            {
                _changeCountryPrefixTextView
                    ?.SetText(ViewModel?.Country?.Code3 ?? string.Empty);

                var countryFlagResourceId = ResourceHelpers.GetCountryFlagResourceId(this, ViewModel?.Country?.Code2);

                _changeCountryImageView
                    ?.SetImageResourceEx(this, countryFlagResourceId);
            }
        }

        private void OnChangeCountryViewClick(object sender, EventArgs e)
        {
            // Any failure from the command is passed to the view model's ErrorHandler.
            ViewModel
                ?.ChangeCountryAsyncCommand
                ?.ExecuteAsync()
                ?.FireAndForgetSafeAsync(ViewModel?.ErrorHandler);
        }
    }
}
