/*
 * Row view for a rate comparison list, showing an entry's key as the title and its value as the
 * subtitle. SetupControls reads the bound Data and chooses the subtitle's background and text
 * color. The choice depends on whether the key matches the localized Fee or Total label and
 * whether the row belongs to the app's own rate list.
 */
using System.Collections.Generic;
using Android.Content;
using Android.Widget;
using BelteZo.Droid.Base;
using BelteZo.Droid.Helpers;
using BelteZo.Localization;
using View = Android.Views.View;

namespace BelteZo.Droid.Core.MoneyTransfer
{
    public class MoneyTransferRateComparisonViewHolder : ViewHolderBase
    {
        private readonly Context? _context;
        private TextView? _titleTextView;
        private TextView? _subtitleTextView;
        private bool _isDraraRixRates;
        private LinearLayout? _subTitleLayout;
        
        public MoneyTransferRateComparisonViewHolder(Context? context, View itemView, bool isDraraRixRates) : base(itemView)
        {
	        _context = context;
	        _isDraraRixRates = isDraraRixRates;
        }

        protected override void FindControls(View? view)
        {
	        base.FindControls(view);
        
	        _titleTextView = view?.FindViewById<TextView>(Resource.Id.moneyTransfer_rateComparison_title);
	        _subtitleTextView = view?.FindViewById<TextView>(Resource.Id.moneyTransfer_ratesDetails_subTitle);
	        _subTitleLayout = view?.FindViewById<LinearLayout>(Resource.Id.moneyTransfer_ratesDetails_layout);
        }

        protected override void SetupControls()
        {
	        base.SetupControls();

	        // Rows whose Data is not a string KeyValuePair are left untouched.
	        if (Data is KeyValuePair<string, string> item)
	        {
		        _titleTextView?.SetText(item.Key);

		        // string.Equals is an exact, case-sensitive comparison, so a row is highlighted
		        // only when its key is the same localized text that GetString returns here.
		        if (item.Key.Equals(LocalizationHelpers.GetString("Fee"))
		            || item.Key.Equals(LocalizationHelpers.GetString("MT_RateComparison_TotalText")))
		        {
			        // For example, a Fee row in the app's own list gets the purple background and
			        // purpleDark text, then returns.
			        if (_isDraraRixRates)
			        {
				        _subTitleLayout?.SetBackgroundResource(Resource.Drawable.money_transfer_rate_layout_bg);
				        _subtitleTextView?.SetTextColor(ResourceHelpers.GetColor(_context, Resource.Color.purpleDark));
				        _subtitleTextView?.SetText(item.Value);
				        return;
			        }
		        }

		        if (item.Key.Equals(LocalizationHelpers.GetString("Fee"))
		            || item.Key.Equals(LocalizationHelpers.GetString("MT_RateComparison_TotalText")))
		        {
			        // The same Fee or Total row in the exchange-house list gets the gray
			        // background and rateGrayDark text.
			        if (_isDraraRixRates.Equals(false))
			        {
				        _subTitleLayout?.SetBackgroundResource(Resource.Drawable.money_transfer_rate_gray_layout_bg);
				        _subtitleTextView?.SetTextColor(ResourceHelpers.GetColor(_context, Resource.Color.rateGrayDark));
				        _subtitleTextView?.SetText(item.Value);
				        return;
			        }
		        }

		         // All other rows get the light gray background with gray_900 text. Every branch
		         // sets background, color and text, so a recycled holder never keeps the previous
		         // row's styling.
		         _subTitleLayout?.SetBackgroundResource(Resource.Drawable.money_transfer_rate_gray_layout_bg_light);
		         _subtitleTextView?.SetTextColor(ResourceHelpers.GetColor(_context, Resource.Color.gray_900));
		         _subtitleTextView?.SetText(item.Value);
	        }
        }
    }
}
