/*
 * Fills a portrait order-summary screen for the product in
 * NavigationServiceParameters.Market.SelectedMarketProduct. It shows the phone image, highlighted
 * detail values, delivery date, monthly installment price, installment count and total, plus an
 * installment list in a RecyclerView. SetupControls reads the product and passes it to
 * UpdateOrderDetails and UpdateInstallments. The continue button starts disabled and busy. After
 * that, its enabled state follows the view model's CanContinue, through OnViewModelPropertyChanged
 * and SetIsBusyViewState.
 */
using System.Collections.Generic;
using Android.App;
using Android.Content.PM;
using Android.OS;
using Android.Widget;
using AndroidX.AppCompat.Widget;
using AndroidX.RecyclerView.Widget;
using BelteZo.Base.Services.Helpers;
using BelteZo.Base.ViewModels;
using BelteZo.Core.Modules.BNPL;
using BelteZo.Droid.Base;
using BelteZo.Droid.Controls;
using BelteZo.Droid.Helpers;
using BelteZo.Localization;
using BelteZo.Models;
using BelteZo.Models.BNPL;

namespace BelteZo.Droid.Core.BNPL
{
    [Activity(ScreenOrientation = ScreenOrientation.Portrait)]
    public class BNPLOrderSummaryActivity : ActivityBase<BNPLOrderSummaryViewModel>
    {
        protected override int LayoutId => Resource.Layout.bnpl_order_summary_activity;

        protected override int StatusBarColorResourceId => Resource.Color.orchid;

        private TextView _highlightedFieldsTextView;
        private TextView _phonePriceTextView;
        private TextView _freeDeliveryTextView;
        private TextView _deliveryDescriptionTextView;
        private TextView _payInstallmentTextView;
        private TextView _noInterestTextView;
        private TextView _totalTextView;

        private AppCompatImageView _phoneImageView;
        private AppCompatImageView _deliveryImageView;

        private RecyclerView _orderDetailsRecyclerView;

        /// <summary>
        /// Kept in a field so SetupOrderDetailsRecyclerView adds the decoration to the RecyclerView
        /// only once, even if it runs again.
        /// </summary>
        private OffsetDecorator _offsetDecorator;

        /// <summary>
        /// An id absent from the layout leaves its field null, which the later ?. calls tolerate.
        /// </summary>
        protected override void FindControls()
        {
            base.FindControls();

            _highlightedFieldsTextView = FindViewById<TextView>(Resource.Id.highlightedFieldsTextView);
            _phonePriceTextView = FindViewById<TextView>(Resource.Id.phonePriceTextView);
            _freeDeliveryTextView = FindViewById<TextView>(Resource.Id.freeDeliveryTextView);
            _deliveryDescriptionTextView = FindViewById<TextView>(Resource.Id.deliveryDescriptionTextView);
            _payInstallmentTextView = FindViewById<TextView>(Resource.Id.payInstallmentTextView);
            _noInterestTextView = FindViewById<TextView>(Resource.Id.noInterestTextView);
            _totalTextView = FindViewById<TextView>(Resource.Id.totalTextView);

            _phoneImageView = FindViewById<AppCompatImageView>(Resource.Id.phoneImageView);
            _deliveryImageView = FindViewById<AppCompatImageView>(Resource.Id.deliveryImageView);

            _orderDetailsRecyclerView = FindViewById<RecyclerView>(Resource.Id.orderDetailsRecyclerView);
        }

        protected override void SetupControls()
        {
            base.SetupControls();

            // Runs before UpdateInstallments so the layout manager and decoration are in place
            // when the adapter is attached.
            SetupOrderDetailsRecyclerView();

            // The button stays disabled and busy until the view model reports state through the
            // two overrides below.
            ContinueButton.SetEnabled(false);
            ContinueButton.SetIsBusy(true);

            // The product may be null; both update methods handle that case.
            var product = NavigationServiceParameters.Market.SelectedMarketProduct;

            UpdateOrderDetails(product);
            UpdateInstallments(product);
        }

        protected override void OnViewModelPropertyChanged(string propertyName)
        {
            base.OnViewModelPropertyChanged(propertyName);

            // A null ViewModel counts as unable to continue, so the button stays disabled.
            if (propertyName == nameof(ViewModelBase.CanContinue))
                ContinueButton.SetEnabled(ViewModel?.CanContinue ?? false);
        }

        protected override void SetIsBusyViewState(bool? isBusy)
        {
            base.SetIsBusyViewState(isBusy);

            // The enabled state is re-read from CanContinue on every busy change, so leaving the
            // busy state does not by itself enable the button.
            ContinueButton.SetIsBusy(isBusy);
            ContinueButton.SetEnabled(ViewModel?.CanContinue ?? false);
        }

        /// <summary>
        /// Builds a new adapter on each call and replaces the one the RecyclerView had. A null
        /// product passes null installments to SetData.
        /// </summary>
        private void UpdateInstallments(BNPLProduct product)
        {
            if (_orderDetailsRecyclerView == null)
                return;

            var adapter = new BNPLOrderSummaryAdapter(this);
            adapter.SetData(product?.Installments);

            _orderDetailsRecyclerView.SetAdapter(adapter);
        }

        private void UpdateOrderDetails(BNPLProduct product)
        {
            // These fixed texts are set before the null check, so they show even when there is no
            // product.
            _deliveryDescriptionTextView?.SetText(LocalizationHelpers.GetString("BNPL_AddAddressDescription"));
            _noInterestTextView?.SetText(LocalizationHelpers.GetString("BNPL_NoInterest"));

            _deliveryImageView?.SetImageResourceEx(this, Resource.Drawable.ic_location_pin);

            // Clearing before the null check means a null product, or one missing some details,
            // leaves these fields empty instead of showing earlier values.
            _highlightedFieldsTextView.ClearText();
            _phonePriceTextView.ClearText();
            _freeDeliveryTextView.ClearText();
            _payInstallmentTextView.ClearText();
            _totalTextView.ClearText();

            ContinueButton.SetText(string.Empty);

            if (product == null)
                return;

            // The date uses the dd MMM yyyy pattern (two-digit day, abbreviated month name,
            // four-digit year) after the localized free-delivery label.
            _freeDeliveryTextView?.SetText($"{LocalizationHelpers.GetString("BNPL_FreeDelivery")} {product.DeliveryDate:dd MMM yyyy}");
            
            var productDetails = product.PhoneDetails;

            if (productDetails != null)
            {
                List<string> highlightedFieldValues = null;

                if (productDetails.Any())
                {
                    // Highlighted details are joined by spaces in list order, so values "128GB"
                    // and "Black" give "128GB Black". Of the other details, only names matching
                    // ImageUrl or Price under EqualsCI are used: the image is loaded from the
                    // value as a URL, and the price becomes the total text. All other details are
                    // ignored.
                    foreach (var productDetail in productDetails)
                    {
                        if (productDetail.IsHighlighted)
                        {
                            highlightedFieldValues ??= new List<string>();
                            highlightedFieldValues.Add(productDetail.Value);
                        }
                        else
                        {
                            if (productDetail.Name?.EqualsCI("ImageUrl") ?? false)
                                _phoneImageView.SetImageResourceEx(this, productDetail.Value, ImageUrlTypes.Url);
                            else if (productDetail.Name?.EqualsCI("Price") ?? false)
                                _totalTextView?.SetText($"{LocalizationHelpers.GetString("MobileRecharge_Details_Total")} {productDetail.Value}");
                        }
                    }
                }

                _highlightedFieldsTextView.SetText(highlightedFieldValues.Any() ? string.Join(" ", highlightedFieldValues) : string.Empty);
            }

            // The first installment's amount is treated as the monthly amount. A null or empty
            // list, or a null first entry, gives null, which skips the price and button text.
            var installmentPerMonthAmount = product.Installments?.Count > 0 ? product.Installments[0]?.InstallmentAmount : null;

            if (installmentPerMonthAmount != null)
            {
                // With Amount 250, the price reads "AED 250" at size 16, followed by the
                // lowercased per-month label at size 10. The two spans are joined into one
                // formatted text.
                var phonePriceSpannable = SpannableHelpers.GetFormattedText(this, Resource.Font.montserrat_bold, $"AED {installmentPerMonthAmount.Amount}", Resource.Color.color_7f060027, 16, false);
                var phoneFeeFrequencySpannable = SpannableHelpers.GetFormattedText(this, Resource.Font.montserrat_bold, $" {LocalizationHelpers.GetString("ServiceFees_Fee_Iteration_PerMonth").ToLower()}", Resource.Color.color_7f060027, 10, false);

                _phonePriceTextView.TextFormatted = SpannableHelpers.Concat(phonePriceSpannable, phoneFeeFrequencySpannable);

                // Uses the installment's own Currency: Currency AED and Amount 250 give the
                // localized pay label followed by "AED 250".
                ContinueButton?.SetText($"{LocalizationHelpers.GetString("BillPayments_Pay")} {installmentPerMonthAmount.Currency} {installmentPerMonthAmount.Amount}");
            }

            // The installment count is the only argument given to the BNPL_PayInText format
            // string.
            _payInstallmentTextView?.SetText(string.Format(LocalizationHelpers.GetString("BNPL_PayInText"), product.Installments?.Count ?? -1));
        }

        private void SetupOrderDetailsRecyclerView()
        {
            if (_orderDetailsRecyclerView == null)
                return;

            _orderDetailsRecyclerView.SetLayoutManager(new LinearLayoutManager(this));

            if (_offsetDecorator == null)
            {
                _offsetDecorator = new OffsetDecorator(this, 3);

                _orderDetailsRecyclerView.AddItemDecoration(_offsetDecorator);
            }
        }
    }
}
