/*
 * Wizard step that shows the captured front picture, decoded from a Base64 string held by the view
 * model, with localized hints on what a correct photo looks like and what to avoid. The continue
 * button confirms the picture, and the try-again button runs the same go-back action as navigating
 * back. The image is refreshed on the first binding pass and again whenever the view model reports
 * a change to EmiratesIdFrontPicture. In the sign-up flow the toolbar uses a layout without
 * progress.
 */
using Android.App;
using Android.Content.PM;
using System;
using Android.Widget;
using AndroidX.AppCompat.Widget;
using BelteZo.Core;
using BelteZo.Core.Modules.SignUp;
using BelteZo.Droid.Base;
using BelteZo.Droid.Controls;
using BelteZo.Droid.Helpers;
using BelteZo.Localization;
using BelteZo.Models;

namespace BelteZo.Droid.Core.SignUp
{
	[Activity(ScreenOrientation = ScreenOrientation.Portrait)]
	public class CameraFrontConfirmationActivity : WizardStepActivityBase<CameraFrontConfirmationViewModel>
	{
        #region Controls

        private ButtonWithSpinner _tryAgainButton;
		private AppCompatImageView _imageView;
		private TextView _correctTextView;
		private TextView _avoidTextView;

		#endregion

		#region Events

		#endregion

		#region Activity Methods

		protected override int LayoutId => Resource.Layout.Activity_CreateAccount_CameraFrontConfirmation;

		#endregion

		#region Constructor / Destructor

		public CameraFrontConfirmationActivity() { }

		public CameraFrontConfirmationActivity(IntPtr handle, Android.Runtime.JniHandleOwnership transfer) : base(handle, transfer) { }

		#endregion

		#region Methods

		protected override void FindControls()
		{
			base.FindControls();

			_tryAgainButton = FindViewById<ButtonWithSpinner>(Resource.Id.TryAgain);
			_imageView = FindViewById<AppCompatImageView>(Resource.Id.Image);
			_correctTextView = FindViewById<TextView>(Resource.Id.Correct);
			_avoidTextView = FindViewById<TextView>(Resource.Id.Avoid);
		}

		protected override void SetupControls()
		{
			base.SetupControls();

			ContinueButton?.SetText(LocalizationHelpers.GetString("CTA_MyFaceIsClear"));
			_tryAgainButton.SetText(LocalizationHelpers.GetString("CTA_TakePhotoAgain"));
			_correctTextView.SetText(LocalizationHelpers.GetString("CreateAccount_FrontCorrect_Hint"));
			_avoidTextView.SetText(LocalizationHelpers.GetString("CreateAccount_FrontAvoid_Hint"));
		}

		protected override void SubscribeToViewEvents()
		{
			base.SubscribeToViewEvents();

			// Subscribing and unsubscribing are both guarded, so a layout without the TryAgain
			// view causes no error; the handler is removed before the base unsubscribes.
			if (_tryAgainButton != null)
			{
				_tryAgainButton.Click += TryAgainButtonClick;
			}
		}

		protected override void UnsubscribeFromViewEvents()
		{
			if (_tryAgainButton != null)
			{
				_tryAgainButton.Click -= TryAgainButtonClick;
			}

			base.UnsubscribeFromViewEvents();
		}

		private void TryAgainButtonClick(object sender, System.EventArgs e)
		{
			OnGoBack();
		}

		protected override void UpdateBindings()
		{
			base.UpdateBindings();

			UpdateImage();
		}

		protected override void OnViewModelPropertyChanged(string propertyName)
		{
			base.OnViewModelPropertyChanged(propertyName);

			// Only a change to the front picture reloads the image; every other property change is
			// left to the base class.
			if (propertyName == nameof(CameraFrontConfirmationViewModel.EmiratesIdFrontPicture))
			{
				UpdateImage();
			}
		}

		protected override void Cleanup()
		{
			_tryAgainButton = null;
			_imageView = null;

			base.Cleanup();
		}

		protected override int GetToolbarLayoutId()
		{
			// The sign-up flow swaps in a toolbar layout without progress, and every other flow
			// keeps the base toolbar.
			var wizardFlowName = NavigationServiceParameters.WizardFlow;

			if (wizardFlowName == BelteZo.Models.WizardFlow.SignUp)
			{
				return Resource.Layout.Component_TollbarNoProgress;
			}

			return base.GetToolbarLayoutId();
		}

		private void UpdateImage()
		{
			// Blank or missing picture data leaves the image that is already shown in place rather
			// than clearing it.
			if (!string.IsNullOrWhiteSpace(ViewModel?.EmiratesIdFrontPicture))
			{
				_imageView.SetImageResourceEx(this, ViewModel?.EmiratesIdFrontPicture, ImageUrlTypes.Base64);
			}
		}

		#endregion
	}
}
