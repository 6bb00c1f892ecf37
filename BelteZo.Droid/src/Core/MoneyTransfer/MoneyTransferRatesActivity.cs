/*
 * Hosts the money transfer rates screen in a portrait-only activity. The list work stays in
 * MoneyTransferRatesActivityBase; this class adds only the screen title. SetupControls first sets
 * the title to the localized rates menu label. The view model's Title replaces it whenever
 * bindings update or that property changes.
 */
using System;

using Android.App;
using Android.Content.PM;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;

using AndroidX.AppCompat.App;
using AndroidX.AppCompat.Widget;

using BelteZo.Base.ViewModels;
using BelteZo.Core.Modules.MainMenu;
using BelteZo.Droid.Helpers;
using BelteZo.Localization;

namespace BelteZo.Droid.Core.MoneyTransfer
{
	[Activity(ScreenOrientation = ScreenOrientation.Portrait)]
	public class MoneyTransferRatesActivity : MoneyTransferRatesActivityBase<MoneyTransferRatesViewModel>
	{
		private TextView? _titleTextView;

        protected override int LayoutId => Resource.Layout.money_transfer_rates_view_layout;
        protected override string MainMenuItem => "/moneytransfer";

        public MoneyTransferRatesActivity()
        {
        }

        public MoneyTransferRatesActivity(IntPtr handle, JniHandleOwnership transfer) : base(handle, transfer)
        {
            // Required by [Register]
        }

        protected override void FindControls()
        {
            base.FindControls();
            // The title view is looked up after the base controls, so SetupControls and later
            // updates can write to it.
            _titleTextView = FindViewById<TextView>(Resource.Id.titleTextView);
        }

        protected override void SetupControls()
        {
            base.SetupControls();
            UIHelpers.SetText(_titleTextView, LocalizationHelpers.GetString("MainMenu_Rates"));
        }

        protected override void OnViewModelPropertyChanged(string propertyName)
        {
            base.OnViewModelPropertyChanged(propertyName);

            // Only Title changes touch the header text. Other properties are left to the base
            // class.
            if (propertyName == nameof(BaseViewModel.Title))
            {
                UIHelpers.SetText(_titleTextView, ViewModel?.Title);
            }
        }

        protected override void UpdateBindings()
        {
            base.UpdateBindings();

            // Re-reads Title so the header matches the view model after a full rebind, not only
            // after change notifications.
            UIHelpers.SetText(_titleTextView, ViewModel?.Title);
        }
    }
}
