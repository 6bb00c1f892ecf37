/*
 * Shows the outcome of a mobile recharge: a title, an image, a subtitle on failure, and a Done
 * button. UpdateRechargeStatus redraws all of these from IsSuccess, both in UpdateBindings and
 * whenever that property changes.
 */
using System;
using Android.App;
using Android.Content.PM;
using Android.OS;
using Android.Runtime;
using Android.Widget;
using AndroidX.AppCompat.Widget;
using BelteZo.Core.Modules.MobileRecharge;
using BelteZo.Droid.Base;
using BelteZo.Droid.Controls;
using BelteZo.Droid.Helpers;
using BelteZo.Localization;

namespace BelteZo.Droid.Core.Recharge
{
	[Activity(ScreenOrientation = ScreenOrientation.Portrait)]
	public class MobileRechargeCongratulationsActivity : ActivityBase<MobileRechargeCongratulationsViewModel>
	{
		private TextView _titleTextView;
		private TextView _subtitleMessageTextView;
		private AppCompatImageView _imageView;

		protected override int LayoutId => Resource.Layout.activity_mobilerecharge_congratulations;

		public MobileRechargeCongratulationsActivity()
		{
		}

		public MobileRechargeCongratulationsActivity(IntPtr handle, JniHandleOwnership transfer) : base(handle, transfer)
		{
		}

		protected override void FindControls()
		{
			base.FindControls();

			_titleTextView = FindViewById<TextView>(Resource.Id.titleTextView);
			_subtitleMessageTextView = FindViewById<TextView>(Resource.Id.subtitleMessageTextView);
            _imageView = FindViewById<AppCompatImageView>(Resource.Id.imageView);
        }

		protected override void UpdateBindings()
		{
			base.UpdateBindings();

			UpdateRechargeStatus();
		}

		protected override void OnViewModelPropertyChanged(string propertyName)
		{
			base.OnViewModelPropertyChanged(propertyName);

			if (propertyName == nameof(ViewModel.IsSuccess))
			{
				UpdateRechargeStatus();
			}
		}

		private void UpdateRechargeStatus()
		{
            // Only IsSuccess == true counts as success; false, a null view model or a null
            // IsSuccess all show the failed title and the failed_clear image.
            _titleTextView?.SetText(ViewModel?.IsSuccess == true ? LocalizationHelpers.GetString("MobileRecharge_Congratulations_Message") : LocalizationHelpers.GetString("MobileRecharge_Failed_Message"));
            _imageView?.SetImageResourceEx(this, ViewModel?.IsSuccess == true ? Resource.Drawable.success_congratulations : Resource.Drawable.failed_clear);

            // Visibility checks == false, so with a null view model the subtitle is hidden even
            // though the title shows failure. The text is set every time, and visibility alone
            // decides whether it is seen.
            _subtitleMessageTextView?.SetVisible(ViewModel?.IsSuccess == false);
            _subtitleMessageTextView?.SetText(LocalizationHelpers.GetString("MobileRecharge_Failed_Subtitle"));

            // The button label is reset on each status update along with the rest.
            ContinueButton?.SetText(LocalizationHelpers.GetString("Done"));
        }

		protected override void Cleanup()
		{
			_titleTextView = null;
            _subtitleMessageTextView = null;
            _imageView = null;

			base.Cleanup();
		}
	}
}
