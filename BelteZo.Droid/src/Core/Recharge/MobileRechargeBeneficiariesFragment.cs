/*
 * Shows the user's saved recharge beneficiaries above a list of recharge methods, together with a
 * progress indicator and an optional promotion banner, all driven by
 * MobileRechargeBeneficiariesViewModel. Controls are found first and configured next;
 * UpdateBindings then pushes in the current beneficiaries, methods and busy state. After that,
 * each view-model property change refreshes only its matching part. Both lists get a new adapter
 * on every refresh, filled through SetData before it is attached: tapping a beneficiary runs
 * SelectBeneficiaryAsyncCommand and tapping a method runs AddBeneficiaryAsyncCommand. The
 * separator between the two lists stays hidden until at least one beneficiary exists.
 */
using System;
using Android.Graphics.Drawables;
using Android.Views;
using Android.Widget;
using AndroidX.AppCompat.Widget;
using AndroidX.RecyclerView.Widget;
using BelteZo.Base.Commands;
using BelteZo.Base.Monitoring;
using BelteZo.Base.Utilities;
using BelteZo.Core.Modules.MobileRecharge.Beneficiaries;
using BelteZo.Droid.Base;
using BelteZo.Droid.Controls;
using BelteZo.Droid.Helpers;
using BelteZo.Localization;
using BelteZo.Models.Api;

namespace BelteZo.Droid.Core.Recharge
{
    public class MobileRechargeBeneficiariesFragment : FragmentBase<MobileRechargeBeneficiariesViewModel>
    {
        private NestedRecyclerView _beneficiariesRecyclerView;
        private OffsetDecorator _beneficiariesOffsetDecorator;
        private LinearLayout _separatorLayout;
        private NestedRecyclerView _rechargeMethodsRecyclerView;
        private ElriFen _beneficiariesProgressBar;
        private TextView _subtitleTextView;
        private OffsetDecorator _rechargeOptionsOffsetDecorator;
        private MainMenuBottomOffsetDecorator _scrollDecorator;
        private TextView _separatorTextView;
        private AppCompatImageView _promotionImageView;

        protected override bool ManualStart => true;

        protected override int LayoutId => Resource.Layout.fragment_mobile_recharge_beneficiaries;

        public MobileRechargeBeneficiariesFragment()
        {
        }

        protected MobileRechargeBeneficiariesFragment(IntPtr handle, Android.Runtime.JniHandleOwnership transfer) : base(handle, transfer)
        {
        }

        protected override void FindControls(View view)
        {
            base.FindControls(view);

            _beneficiariesRecyclerView = view.FindViewById<NestedRecyclerView>(Resource.Id.recyclerview_beneficiaries);
            _separatorLayout = view.FindViewById<LinearLayout>(Resource.Id.layout_separator);
            _rechargeMethodsRecyclerView = view.FindViewById<NestedRecyclerView>(Resource.Id.recyclerview_recharge_methods);
            _beneficiariesProgressBar = view.FindViewById<ElriFen>(Resource.Id.progressbar_fragment_recharge_beneficiaries);
            _subtitleTextView = view.FindViewById<TextView>(Resource.Id.textview_recharge_beneficiaries_subtitle);
            _separatorTextView = view.FindViewById<TextView>(Resource.Id.textview_separator);
            _promotionImageView = view.FindViewById<AppCompatImageView>(Resource.Id.imageview_promotion);
        }

        protected override void SetupControls(View view)
        {
            base.SetupControls(view);

            SetupBeneficiariesRecyclerView();
            SetupRechargeMethodsRecyclerView();

            // Starts hidden; UpdateBeneficiaries shows the separator once the list has at least
            // one entry.
            UIHelpers.SetVisible(_separatorLayout, false);

            UIHelpers.SetText(_subtitleTextView, LocalizationHelpers.GetString("Mobile_Recharge_Beneficiaries_Title"));
            UIHelpers.SetText(_separatorTextView, LocalizationHelpers.GetString("Or"));
        }

        protected override void UpdateBindings()
        {
            base.UpdateBindings();

            // Brings every part up to date at once. Later changes arrive one property at a time
            // through OnViewModelPropertyChanged.
            UpdateBeneficiaries();
            UpdateRechargeMethods();
            SetIsBusy();
        }

        protected override void OnViewModelPropertyChanged(string propertyName)
        {
            base.OnViewModelPropertyChanged(propertyName);

            // UpdatePromotion is called only from this switch, so the banner first appears when
            // the view model raises a Promotion change.
            switch (propertyName)
            {
                case nameof(MobileRechargeBeneficiariesViewModel.Beneficiaries):
                    UpdateBeneficiaries();
                    break;
                case nameof(MobileRechargeBeneficiariesViewModel.RechargeMethods):
                    UpdateRechargeMethods();
                    break;
                case nameof(MobileRechargeBeneficiariesViewModel.IsBusy):
                    SetIsBusy();
                    break;
                case nameof(MobileRechargeBeneficiariesViewModel.Promotion):
                    UpdatePromotion();
                    break;
            }
        }

        protected override void SubscribeToViewEvents()
        {
            base.SubscribeToViewEvents();

            // The handler only logs a monitoring event for the banner tap.
            UIHelpers.BindClick(_promotionImageView, PromotionImageViewClick);
        }

        protected override void UnsubscribeFromViewEvents()
        {
            // Removed with the same method as in SubscribeToViewEvents, so the delegate that was
            // bound is the one unbound.
            UIHelpers.UnbindClick(_promotionImageView, PromotionImageViewClick);

            base.UnsubscribeFromViewEvents();
        }

        private void UpdatePromotion()
        {
            // A missing promotion or a blank image URL returns early and leaves the banner's
            // visibility unchanged. Otherwise the image is loaded from the URL and the banner is
            // made visible.
            if (ViewModel?.Promotion == null || string.IsNullOrWhiteSpace(ViewModel?.Promotion?.PromotionImageUrl))
            {
                return;
            }

            ImageHelpers.SetImageResourceEx(_promotionImageView, Context, ViewModel?.Promotion?.PromotionImageUrl, ImageUrlTypes.Url);
            UIHelpers.SetVisible(_promotionImageView, true);
        }

        public override void Cleanup()
        {
            _subtitleTextView = null;
            _beneficiariesRecyclerView = null;
            _separatorLayout = null;
            _rechargeMethodsRecyclerView = null;
            _beneficiariesProgressBar = null;

            base.Cleanup();
        }

        private void SetupRechargeMethodsRecyclerView()
        {
            if (_rechargeMethodsRecyclerView == null)
            {
                return;
            }

            LinearLayoutManager layoutManager = new LinearLayoutManager(Context);
            _rechargeMethodsRecyclerView.SetLayoutManager(layoutManager);

            // The null checks on the decorator fields build and add each decoration only the first
            // time this runs on the fragment instance, so repeated setup does not stack extra
            // offsets.
            if (_rechargeOptionsOffsetDecorator == null)
            {
                _rechargeOptionsOffsetDecorator = new OffsetDecorator(Activity, 3);
                _rechargeMethodsRecyclerView.AddItemDecoration(_rechargeOptionsOffsetDecorator);
            }

            if (_scrollDecorator == null)
            {
                _scrollDecorator = new MainMenuBottomOffsetDecorator(Activity);
                _rechargeMethodsRecyclerView.AddItemDecoration(_scrollDecorator);
            }
        }

        private void SetupBeneficiariesRecyclerView()
        {
            if (_beneficiariesRecyclerView == null)
            {
                return;
            }

            LinearLayoutManager layoutManager = new LinearLayoutManager(Context);
            _beneficiariesRecyclerView.SetLayoutManager(layoutManager);

            // Same once-per-instance rule as for the recharge-methods list.
            if (_beneficiariesOffsetDecorator != null)
            {
                return;
            }

            _beneficiariesOffsetDecorator = new OffsetDecorator(Activity, 3);
            _beneficiariesRecyclerView.AddItemDecoration(_beneficiariesOffsetDecorator);
        }

        private void SetIsBusy()
        {
            // Passes IsBusy as a nullable value, which is null when there is no view model.
            _beneficiariesProgressBar?.Show(ViewModel?.IsBusy);
        }

        private void UpdateRechargeMethods()
        {
            if (_rechargeMethodsRecyclerView == null)
            {
                return;
            }

            // A new adapter replaces the old one on each change. SetData runs before SetAdapter so
            // that holders created on attach receive the add-beneficiary command.
            MobileRechargeMethodsAdapter mobileRechargeMethodsAdapter = new MobileRechargeMethodsAdapter(Activity);
            mobileRechargeMethodsAdapter.SetData(ViewModel?.RechargeMethods, ViewModel?.AddBeneficiaryAsyncCommand);
            _rechargeMethodsRecyclerView.SetAdapter(mobileRechargeMethodsAdapter);
        }

        private void UpdateBeneficiaries()
        {
            if (_beneficiariesRecyclerView == null)
            {
                return;
            }

            // A missing view model or list counts as zero. Example: with 2 beneficiaries the list
            // and the separator are shown; with 0 both are hidden, yet an empty adapter is still
            // attached.
            int beneficiariesCount = ViewModel?.Beneficiaries?.Count ?? 0;

            UIHelpers.SetVisible(_beneficiariesRecyclerView, beneficiariesCount > 0);
            UIHelpers.SetVisible(_separatorLayout, beneficiariesCount > 0);

            MobileRechargeBeneficiariesAdapter mobileRechargesAdapter = new MobileRechargeBeneficiariesAdapter(Activity);
            // SetData comes before SetAdapter so that each holder created afterwards carries
            // SelectBeneficiaryAsyncCommand.
            mobileRechargesAdapter.SetData(ViewModel?.Beneficiaries, ViewModel?.SelectBeneficiaryAsyncCommand);
            _beneficiariesRecyclerView.SetAdapter(mobileRechargesAdapter);
        }

        private void PromotionImageViewClick(object sender, EventArgs e)
        {
            // Only records the tap as a monitoring event; nothing else happens.
            MonitoringHelpers.LogEvent("v2_recharge_promo_banner_click");
        }
    }
}
