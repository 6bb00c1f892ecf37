/*
 * Portrait activity for choosing a transfer rate, built on MoneyTransferRatesActivityBase with
 * MoneyTransferSelectRateViewModel. It supplies its layout and toolbar layout ids and a main menu
 * path. It also locates the country image, currency text and change-country view inside the
 * toolbar and hands them to the base class properties.
 */
using Android.App;
using Android.Content.PM;
using AndroidX.AppCompat.Widget;
using BelteZo.Core.Modules.MoneyTransfer;
using System;
using Android.Runtime;
using Android.Widget;
using BelteZo.Droid.Helpers;
using BelteZo.Base.Utilities;
using Resource = BelteZo.Droid.Resource;
using View = Android.Views.View;

namespace BelteZo.Droid.Core.MoneyTransfer
{
	[Activity(ScreenOrientation = ScreenOrientation.Portrait)]
	public class MoneyTransferSelectRateActivity : MoneyTransferRatesActivityBase<MoneyTransferSelectRateViewModel>
	{
		protected override int GetToolbarLayoutId() => Resource.Layout.money_transfer_select_rate_toolbar;

		protected override int LayoutId => Resource.Layout.money_transfer_rates;

		protected override string MainMenuItem => "/moneytransfer"; 

		public MoneyTransferSelectRateActivity()
		{
		}

		/// <summary>
		/// Runtime constructor used when the activity wraps an existing Java object.
		/// </summary>
		public MoneyTransferSelectRateActivity(IntPtr handle, JniHandleOwnership transfer) : base(handle, transfer)
		{
		}

		protected override void FindToolbarControls()
		{
			base.FindToolbarControls();

			// These lookups search the toolbar, not the content layout; each property stays null
			// when Toolbar is null or the id is absent.
			SelectedCountryImageView = Toolbar?.FindViewById<AppCompatImageView>(Resource.Id.countryImageView);
			SelectedCountryCurrencyTextView = Toolbar?.FindViewById<TextView>(Resource.Id.countryCurrencyTextView);
			ChangeCountryView = Toolbar?.FindViewById<View>(Resource.Id.changeCountryView);
		}
	}
}
