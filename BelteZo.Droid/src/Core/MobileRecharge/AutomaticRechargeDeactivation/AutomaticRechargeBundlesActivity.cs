/*
 * Shows a title, a description and a vertical list of the view model's AutoRenewalBundles, where
 * each row is wired to DeactivatePackAsyncCommand through AutomaticRechargeBundlesAdapter.
 * Controls are found in FindControls and their texts are set in SetupControls. The list is rebuilt
 * every time the view model reports a change to AutoRenewalBundles.
 */
using Android.App;
using Android.Content.PM;
using Android.Widget;
using AndroidX.RecyclerView.Widget;
using BelteZo.Base.ViewModels;
using BelteZo.Core.Modules.MobileRecharge.AutomaticRechargesDeactivation;
using BelteZo.Droid.Base;
using BelteZo.Droid.Controls;
using BelteZo.Droid.Helpers;
using BelteZo.Localization;

namespace BelteZo.Droid.Core.MobileRecharge.AutomaticRechargeDeactivation
{
    [Activity(ScreenOrientation = ScreenOrientation.Portrait)]
    public class AutomaticRechargeBundlesActivity : ActivityBase<MobileRechargeAutoRenewalBundlesViewModel>
    {
        private TextView _titleTextView;
        private TextView _descriptionTextView;
        private RecyclerView _bundlesRecyclerView;
        /// <summary>
        /// Holds the decoration currently attached to the list so the next rebuild can remove it;
        /// it stays null until the first rebuild.
        /// </summary>
        private OffsetDecorator _horizontalDecorator;

        protected override int LayoutId
            => Resource.Layout.ftd_mobile_recharge_automatic_recharge_bundles;

        protected override void FindControls()
        {
            base.FindControls();
            _bundlesRecyclerView = FindViewById<RecyclerView>(Resource.Id.mobileRechargeAutomaticRechargesBundlesRecyclerView);
            _titleTextView = FindViewById<TextView>(Resource.Id.titleTextView);
            _descriptionTextView = FindViewById<TextView>(Resource.Id.descriptionTextView);
        }

        protected override void SetupControls()
        {
            base.SetupControls();
            _titleTextView.SetText(LocalizationHelpers.GetString("MobileRecharge_AutomaticRecharges_Bundles_Title"));
            _descriptionTextView.SetText(LocalizationHelpers.GetString("MobileRecharge_AutomaticRecharges_Bundle_Description"));
        }

        protected override void OnViewModelPropertyChanged(string propertyName)
        {
            base.OnViewModelPropertyChanged(propertyName);

            // Only AutoRenewalBundles changes rebuild the list; any other property name is handled
            // by the base alone.
            if(propertyName == nameof(ViewModel.AutoRenewalBundles))
            {
                SetupBundlesRecyclerView();
            }
        }

        private void SetupBundlesRecyclerView()
        {
            // If the layout has no view with this id, every rebuild does nothing.
            if (_bundlesRecyclerView == null)
            {
                return;
            }

            // Each rebuild replaces the previous OffsetDecorator, so repeated AutoRenewalBundles
            // changes keep a single offset.
            var horizontalDecorator = new OffsetDecorator(this, 5);

            // A fresh adapter is built on each change instead of updating the old one; with a null
            // ViewModel it gets a null list and a null command.
            var adapter = new AutomaticRechargeBundlesAdapter(this,
                ViewModel?.AutoRenewalBundles,
                ViewModel?.DeactivatePackAsyncCommand);

            _bundlesRecyclerView.SetAdapter(adapter);
            // A new LinearLayoutManager is also set on each rebuild, giving a vertical
            // single-column list.
            _bundlesRecyclerView.SetLayoutManager(new LinearLayoutManager(this));
            if (_horizontalDecorator != null)
            {
                _bundlesRecyclerView.RemoveItemDecoration(_horizontalDecorator);
            }
            _bundlesRecyclerView.AddItemDecoration(horizontalDecorator);
            // The new decoration is remembered only after it is added, so the removal on the next
            // call targets this one.
            _horizontalDecorator = horizontalDecorator;
        }
    }
}
