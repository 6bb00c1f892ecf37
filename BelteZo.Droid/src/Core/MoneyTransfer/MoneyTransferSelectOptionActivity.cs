/*
 * Shows two choices, an international transfer and a card-to-card transfer, and turns a tap on
 * either into a view model command. Nothing is filled in when the controls are first found;
 * SetupViews runs on each CountryName change, sets the flag image and then calls SetupTextViews
 * for the labels. Click handlers are added in SubscribeToViewEvents and removed in
 * UnsubscribeFromViewEvents. Each handler starts its async command without awaiting it and passes
 * any failure to the view model's ErrorHandler.
 */
using System;
using Android.App;
using Android.Content.PM;
using Android.Runtime;
using Android.Widget;
using AndroidX.AppCompat.Widget;
using BelteZo.Base.Utilities;
using BelteZo.Core.Modules.MoneyTransfer;
using BelteZo.Droid.Base;
using BelteZo.Droid.Controls;
using BelteZo.Droid.Helpers;
using BelteZo.Localization;

using View = Android.Views.View;

namespace BelteZo.Droid.Core.MoneyTransfer
{
	/// <summary>
	/// Lets the user choose an international transfer or a card-to-card transfer.
	/// </summary>
	[Activity(ScreenOrientation = ScreenOrientation.Portrait)]
	public class MoneyTransferSelectOptionActivity : ActivityBase<MoneyTransferSelectOptionViewModel>
	{
		/// <summary>
		/// These fields stay null until FindControls runs, and every use goes through a
		/// null-conditional, so a view missing from the layout is skipped rather than throwing.
		/// </summary>
		private TextView? _chooseOptionTextView;
		private LinearLayout? _internationalTransferLayout;
		private AppCompatImageView? _intTransferImageView;
		private TextView? _intTransferTitleTextView;
		private TextView? _intTransferSubTitleTextView;

		private LinearLayout? _draraRixToDraraRixLayout;
		private TextView? _draraRixToDraraRixTitleTextView;
		private TextView? _draraRixToDraraRixSubTitleTextView;

		protected override int LayoutId => Resource.Layout.money_transfer_select_option;
		protected override int StatusBarColorResourceId => Resource.Color.primaryColor;

		public MoneyTransferSelectOptionActivity()
		{
		}

		/// <summary>
		/// Constructor used by the Xamarin runtime when it wraps an existing Java object for this
		/// activity.
		/// </summary>
		public MoneyTransferSelectOptionActivity(IntPtr handle, JniHandleOwnership transfer) : base(handle, transfer)
		{
		}

		protected override void FindControls()
		{
			base.FindControls();

			_chooseOptionTextView = FindViewById<TextView>(Resource.Id.chooseOptionTextView);
			_internationalTransferLayout = FindViewById<LinearLayout>(Resource.Id.internationalCardsLayout);
			_intTransferImageView = FindViewById<AppCompatImageView>(Resource.Id.internationalCardsImageView);
			_intTransferTitleTextView = FindViewById<TextView>(Resource.Id.internationalCardsTitleTextView);
			_intTransferSubTitleTextView = FindViewById<TextView>(Resource.Id.internationalCardsSubTitleTextView);

			// The card-to-card option's views are looked up by the addBeneficiary ids, so renaming
			// those ids in the layout has to be matched here.
			_draraRixToDraraRixLayout = FindViewById<LinearLayout>(Resource.Id.addBeneficiary_drararix_layout);
			_draraRixToDraraRixTitleTextView = FindViewById<TextView>(Resource.Id.addBeneficiary_drararix_title_textView);
			_draraRixToDraraRixSubTitleTextView = FindViewById<TextView>(Resource.Id.addBeneficiary_drararix_subtitle_textView);
		}

		protected override void OnViewModelPropertyChanged(string? propertyName)
		{
			base.OnViewModelPropertyChanged(propertyName);

			// The views are filled only when CountryName changes, so the flag and texts stay empty
			// until the view model sets it.
			if (propertyName == nameof(ViewModel.CountryName))
			{
				SetupViews();
			}
		}

		protected override void SubscribeToViewEvents()
		{
			base.SubscribeToViewEvents();

			// Bound in SubscribeToViewEvents and unbound in UnsubscribeFromViewEvents, so each
			// pair must stay matched to avoid duplicate handlers.
			_draraRixToDraraRixLayout?.BindClick(OnDraraRixToDraraRixLayoutClick);
			_internationalTransferLayout?.BindClick(OnInternationalTransferLayoutClick);
		}

		protected override void UnsubscribeFromViewEvents()
		{
			// Handlers are removed before the base runs, the reverse of the order in which they
			// were added.
			_draraRixToDraraRixLayout?.UnbindClick(OnDraraRixToDraraRixLayoutClick);
			_internationalTransferLayout?.UnbindClick(OnInternationalTransferLayoutClick);

			base.UnsubscribeFromViewEvents();
		}

		private void SetupTextViews()
		{
			_chooseOptionTextView?.SetText(LocalizationHelpers.GetString("MoneyTransfer_AddBeneficiary_SelectOption"));

			_intTransferTitleTextView?.SetText(LocalizationHelpers.GetString("MoneyTransfer_Type_International_Title"));
			// The country name is put into the localized template; a null value gives an empty
			// slot.
			_intTransferSubTitleTextView?.SetText(string.Format(LocalizationHelpers.GetString("SendMoneyToCountry"), ViewModel?.CountryName));

			_draraRixToDraraRixTitleTextView?.SetText(LocalizationHelpers.GetString("MoneyTransfer_Type_C3_Title"));
			_draraRixToDraraRixSubTitleTextView?.SetText(LocalizationHelpers.GetString("SendMoneyToDraraRixCard"));
		}

		/// <summary>
		/// Runs again on every CountryName change, so the flag and the country subtitle always
		/// follow the latest value.
		/// </summary>
		private void SetupViews()
		{
			// flag image
			_intTransferImageView?.SetImageResource(ResourceHelpers.GetCountryFlagResourceId(this, ViewModel?.CountryCode2));

			SetupTextViews();
		}

		/// <summary>
		/// The null-conditional before FireAndForgetSafeAsync means nothing runs if the command or
		/// its task is missing.
		/// </summary>
		private void OnInternationalTransferLayoutClick(object? sender, EventArgs e)
		{
			ViewModel?.SelectInternationalTransferAsyncCommand
				?.ExecuteAsync()
				?.FireAndForgetSafeAsync(ViewModel?.ErrorHandler);
		}

		/// <summary>
		/// Same pattern as the international handler, but it runs the card-to-card command; its
		/// errors also go to ErrorHandler.
		/// </summary>
		private void OnDraraRixToDraraRixLayoutClick(object? sender, EventArgs e)
		{
			ViewModel?.SelectDraraRixToDraraRixTransferAsyncCommand
				?.ExecuteAsync()
				?.FireAndForgetSafeAsync(ViewModel?.ErrorHandler);
		}
	}
}
