/*
 * Binds a buy-now-pay-later product card. It first clears text that a recycled holder may still
 * show. When the product has phone details, it writes an installment summary and the select button
 * label, then sorts each detail into the manufacturer, the total price, the product image, a
 * comma-joined highlighted line, or a name/value list in a nested RecyclerView. Tapping the select
 * button passes the bound product to the async command given at construction. The click handler is
 * attached in SubscribeToViewEvents and removed in UnsubscribeFromViewEvents, and Cleanup drops
 * the view references and the command.
 */
using System;
using System.Collections.Generic;

using Android.Content;
using Android.Graphics;
using Android.Views;
using Android.Widget;

using AndroidX.AppCompat.Widget;
using AndroidX.RecyclerView.Widget;

using BelteZo.Base.Commands;
using BelteZo.Base.Services.Helpers;
using BelteZo.Droid.Base;
using BelteZo.Droid.Controls;
using BelteZo.Droid.Helpers;
using BelteZo.Localization;
using BelteZo.Models.Api;
using BelteZo.Models.BNPL;

namespace BelteZo.Droid.Core.BNPL
{
	public class BNPLProductViewHolder : ViewHolderBase
	{
		#region Private Fields

		private TextView _manufacturerTextView;
		private TextView _highlightedDetailsTextView;
		private AppCompatImageView _productImageView;
		private TextView _productDescriptionTextView;
		private TextView _priceTextView;
		private TextView _monthlyPriceTextView;
		private RecyclerView _productDetailsRecyclerView;
		private ButtonWithSpinner _selectProductButton;
		private Context _context;
		/// <summary>
		/// Created on the first bind and kept, so later binds of this holder do not add a second
		/// decoration to the nested list.
		/// </summary>
		private OffsetDecorator _offsetDecorator;

		/// <summary>
		/// Set to null by Cleanup, which is why the click handler calls it with ?..
		/// </summary>
		private IAsyncCommand<BNPLProduct> _itemSelectedAsyncCommand;

		#endregion

		#region Constructors

		public BNPLProductViewHolder(Context context, IAsyncCommand<BNPLProduct> itemSelectedAsyncCommand, View itemView) : base(itemView)
		{
			_context = context;
			_itemSelectedAsyncCommand = itemSelectedAsyncCommand;
		}

		#endregion

		#region Override Methods

		protected override void FindControls(View view)
		{
			base.FindControls(view);

			_manufacturerTextView = view.FindViewById<TextView>(Resource.Id.ManufacturerTextView);
			_highlightedDetailsTextView = view.FindViewById<TextView>(Resource.Id.HighlightedDetailsTextView);
			_productImageView = view.FindViewById<AppCompatImageView>(Resource.Id.ProductImageView);
			_productDescriptionTextView = view.FindViewById<TextView>(Resource.Id.ProductDescriptionTextView);
			_monthlyPriceTextView = view.FindViewById<TextView>(Resource.Id.MonthlyPriceTextView);
			_priceTextView = view.FindViewById<TextView>(Resource.Id.PriceTextView);
			_selectProductButton = view.FindViewById<ButtonWithSpinner>(Resource.Id.SelectProductButton);
			_productDetailsRecyclerView = view.FindViewById<RecyclerView>(Resource.Id.ProductDetailsRecyclerView);
		}

		protected override void SetupControls()
		{
			base.SetupControls();

			// Reset image view for 4G hotspot and DSTV
			_productImageView?.SetBackgroundColor(Color.Transparent);

			// Cleared before the type check so a recycled holder shows no description or monthly
			// price from an earlier product when the new product has no installments.
			UIHelpers.ClearText(_productDescriptionTextView);

			UIHelpers.ClearText(_monthlyPriceTextView);

			// A product with no phone details keeps only the cleared views, and neither the button
			// label nor the detail sections are updated.
			if (Data is BNPLProduct product && product.PhoneDetails.Any())
			{
				if (product.Installments.Any())
				{
					if (_productDescriptionTextView != null)
					{
						// The localized format string gets the installment count as argument 0 and
						// a line break as argument 1.
						var descriptionText = string.Format(LocalizationHelpers.GetString("BNPL_PayInXMonths"), product.Installments.Count, Environment.NewLine);
						var presentationRepaymentsFormatted = SpannableHelpers.GetFormattedText(_context, Resource.Style.MontserratMediumTextView, descriptionText, Resource.Color.primary44, 12);
						UIHelpers.SetTextFormatted(_productDescriptionTextView, presentationRepaymentsFormatted);
					}

					if (_monthlyPriceTextView != null)
					{
						// The monthly price is taken from the first installment only and is built
						// from three spans: currency, a space plus the amount, and a smaller
						// per-month label.
						var amount = product.Installments[0].InstallmentAmount;

						// Currency
						var amountCurrency = SpannableHelpers.GetFormattedText(_context, Resource.Style.MontserratRegularTextView, amount.Currency, Resource.Color.primary40, 16);

						// Amount
						var amountText = SpannableHelpers.GetFormattedText(_context, Resource.Style.MontserratRegularTextView, $" {amount.Amount}", Resource.Color.primary40, 16);

						// Text
						var perMonthText = SpannableHelpers.GetFormattedText(_context, Resource.Style.MontserratMediumTextView, $" {LocalizationHelpers.GetString("ServiceFees_Fee_Iteration_PerMonth".ToLower())}", Resource.Color.primary40, 10);

						UIHelpers.SetTextFormatted(_monthlyPriceTextView, SpannableHelpers.Concat(amountCurrency, amountText, perMonthText));
					}
				}

				// The button label is set whenever phone details exist, even if the product has no
				// installments.
				UIHelpers.SetText(_selectProductButton, LocalizationHelpers.GetString("BNPL_SelectText"));

				UpdatePhoneDetails(product.PhoneDetails);
			}
		}

		protected override void SubscribeToViewEvents()
		{
			base.SubscribeToViewEvents();

			// Bound here and unbound in UnsubscribeFromViewEvents before the base call, so each
			// subscribe is matched by one unsubscribe.
			UIHelpers.BindClick(_selectProductButton, SelectProductButtonOnClick);
		}

		protected override void UnsubscribeFromViewEvents()
		{
			UIHelpers.UnbindClick(_selectProductButton, SelectProductButtonOnClick);

			base.UnsubscribeFromViewEvents();
		}

		protected override void Cleanup()
		{
			// Releases view and command references so the holder no longer reaches them after
			// cleanup. After this, a click does nothing because the command is null.
			_manufacturerTextView = null;
			_highlightedDetailsTextView = null;
			_productImageView = null;
			_productDescriptionTextView = null;
			_itemSelectedAsyncCommand = null;
			_priceTextView = null;
			_selectProductButton = null;
			_productDetailsRecyclerView = null;

			base.Cleanup();
		}

		#endregion

		#region Private Methods

		private void SelectProductButtonOnClick(object sender, EventArgs e)
		{
			// Clicks are ignored unless Data is a BNPLProduct. ExecuteAsync is not awaited, so the
			// handler returns at once.
			if (Data is BNPLProduct product)
			{
				_itemSelectedAsyncCommand?.ExecuteAsync(product);
			}
		}

		private void UpdatePhoneDetails(IReadOnlyList<BNPLProductDetail> phoneDetails)
		{
			if (_productDetailsRecyclerView != null)
			{
				// A new LinearLayoutManager is set on every bind, while the item decoration is
				// added only once.
				_productDetailsRecyclerView.SetLayoutManager(new LinearLayoutManager(_context));

				if (_offsetDecorator == null)
				{
					_offsetDecorator = new OffsetDecorator(_context, 3);
					_productDetailsRecyclerView.AddItemDecoration(_offsetDecorator);
				}
			}

			if (!phoneDetails.Any())
			{
				return;
			}

			Dictionary<string, string> productDetails = null;
			List<string> highlightedDetails = null;

			// Each detail goes to exactly one target. The name checks for "Brand", "Price" and
			// "ImageUrl" come before the IsHighlighted flag, so a highlighted entry named "Brand"
			// still fills the manufacturer text and never reaches the highlighted line.
			foreach (var productDetail in phoneDetails)
			{
				// Null entries in the list are skipped.
				if (productDetail == null)
				{
					continue;
				}

				if (productDetail.Name.EqualsCI("Brand"))
				{
					UIHelpers.SetText(_manufacturerTextView, productDetail.Value ?? string.Empty);
				}
				else if (productDetail.Name.EqualsCI("Price"))
				{
					if (_priceTextView != null)
					{
						// The localized total label and the price value are joined into one
						// size-10 spannable.
						var priceLabel = SpannableHelpers.GetFormattedText(_context, Resource.Style.MontserratMediumTextView, LocalizationHelpers.GetString("MobileRecharge_Details_Total"), Resource.Color.primary40, 10);
						var priceValue = SpannableHelpers.GetFormattedText(_context, Resource.Style.MontserratRegularTextView, productDetail.Value ?? string.Empty, Resource.Color.primary40, 10);

						_priceTextView.TextFormatted = SpannableHelpers.Concat(priceLabel, priceValue);
					}
				}
				else if (productDetail.Name.EqualsCI("ImageUrl"))
				{
					// An empty or null image URL leaves the image view unchanged.
					if (!string.IsNullOrEmpty(productDetail.Value))
					{
						ImageHelpers.SetImageResourceEx(_productImageView, _context, productDetail.Value, ImageUrlTypes.Url);
					}
				}
				else if (productDetail.IsHighlighted)
				{
					// Highlighted entries whose value is blank or whitespace are dropped.
					if (string.IsNullOrWhiteSpace(productDetail.Value) == false)
					{
						if (highlightedDetails == null)
						{
							highlightedDetails = new List<string>();
						}

						highlightedDetails.Add(productDetail.Value);
					}
				}
				else
				{
					if (productDetails == null)
					{
						productDetails = new Dictionary<string, string>();
					}

					// Dictionary.Add throws ArgumentException when two remaining entries share a
					// name, so these names have to be unique.
					productDetails.Add(productDetail.Name, productDetail.Value);
				}
			}

			// Cleared before the check so a recycled holder does not keep an earlier product's
			// highlighted text.
			UIHelpers.SetText(_highlightedDetailsTextView, string.Empty);

			if (highlightedDetails.Any())
			{
				// Values are joined with a comma and a space, so highlighted values A and B show
				// as "A, B".
				var highlightedDetailsText = string.Join(", ", highlightedDetails);

				UIHelpers.SetText(_highlightedDetailsTextView, highlightedDetailsText);
			}

			if (_productDetailsRecyclerView != null && productDetails.Any())
			{
				// A new adapter is built on each bind and filled with the name/value pairs that
				// matched no special name and were not highlighted.
				var adapter = new BNPLProductDetailsAdapter(_context, Resource.Layout.item_bnpl_product_detail);

				adapter.SetData(productDetails);

				_productDetailsRecyclerView.SetAdapter(adapter);
			}
		}

		#endregion
	}
}
