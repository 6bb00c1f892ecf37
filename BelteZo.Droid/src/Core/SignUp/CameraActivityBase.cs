/*
 * Base for the wizard's camera-capture steps, generic over a camera view model. It wires the
 * close, help and take-picture buttons and keeps the take-picture button and its progress
 * indicator in step with the view model's busy state and the camera permission. A click first
 * checks that capture is allowed, then disables capture and hands off to the subclass through
 * DoOnTakePicture; if that throws, the error is logged and capture is re-enabled. The activity
 * registers itself for permission results on create and runs the view model's not-granted command
 * when a camera request comes back with a denial. For the front and back ID camera steps it also
 * shows instructions chosen by the document type.
 */
using System;
using Android.Widget;
using Android.Content.PM;
using AndroidX.AppCompat.Widget;
using BelteZo.Base.Commands;
using BelteZo.Base.ErrorManagement;
using BelteZo.Base.Services;
using BelteZo.Base.Services.Helpers;
using BelteZo.Base.Services.Monitoring;
using BelteZo.Base.Utilities;
using BelteZo.Core.Modules.Camera;
using BelteZo.Droid.Base;
using BelteZo.Droid.Controls;
using BelteZo.Droid.Controls.Camera.Overlay;
using BelteZo.Droid.Helpers;
using BelteZo.Droid.ViewServices;
using BelteZo.Localization;
using BelteZo.Models;
using BelteZo.Models.Consts;
using BelteZo.Models.KYC;
using Permission = Android.Content.PM.Permission;

namespace BelteZo.Droid.Core.SignUp
{
	public abstract class CameraActivityBase<T> : WizardStepActivityBase<T>,
	                                              IPermissionAwareActivityListener
		where T : CameraViewModelBase
	{
        #region Controls

        private AppCompatImageButton _closeButton;
		private ButtonWithSpinner _helpButton;
		private TextView _instructionsTextView;
		private ElriFen _takePictureProgressBar;
		private AppCompatImageButton _takePictureButton;


		#endregion

		#region Events

		#endregion

		#region Properties

		/// <summary>
		/// Subclasses return true for selfie capture, which makes SetupInstructions hide the
		/// document instructions.
		/// </summary>
		protected virtual bool SelfieMode => false;
		protected string ImagePath { get; set; }
		protected string ImageBase64 { get; set; }

		#endregion

		#region Property Backing Fields

		protected AppCompatImageView HelpImageView { get; private set; }
		protected CameraOverlayBase CameraOverlay { get; private set; }

		#endregion

		#region Constructor / Destructor

		protected CameraActivityBase() { }

		protected CameraActivityBase(IntPtr handle, Android.Runtime.JniHandleOwnership transfer) : base(handle, transfer) { }

		#endregion

		#region Event Handlers

		#endregion

		#region IPermissionAwareActivityListener

		/// <summary>
		/// Results for other request codes are ignored. When no result is a denial, the method
		/// returns without action, and an empty grant array counts as no denial.
		/// </summary>
		public void PermissionChanged(int requestCode, Permission[] grantResults)
		{
			if (requestCode != PermissionRequestCodes.Camera)
			{
				return;
			}

			if (!grantResults.Any(p => p == Permission.Denied))
			{
				return;
			}

			// Runs fire-and-forget, with failures sent to the view model's error handler; the
			// null-conditionals make this a no-op when the view model or the command is missing.
			ViewModel?.PermissionNotGrantedAsyncCommand?.ExecuteAsync().FireAndForgetSafeAsync(ViewModel?.ErrorHandler);
		}

		#endregion

		#region Activity Methods

		protected override int NavigationColorResourceId => Resource.Color.navigation_transparent;

		#endregion

		#region Methods

		protected override void OnCreate(Android.OS.Bundle savedInstanceState)
		{
			base.OnCreate(savedInstanceState);

			RegisterPermissionListener(this);
		}

		protected override void FindControls()
		{
			base.FindControls();

			_helpButton = FindViewById<ButtonWithSpinner>(Resource.Id.Help);
			_instructionsTextView = FindViewById<TextView>(Resource.Id.Instructions);

			_takePictureButton = FindViewById<AppCompatImageButton>(Resource.Id.TakePicture);
			_takePictureProgressBar = FindViewById<ElriFen>(Resource.Id.TakePictureProgressBar);
			_closeButton = FindViewById<AppCompatImageButton>(Resource.Id.CloseButton);

			HelpImageView = FindViewById<AppCompatImageView>(Resource.Id.HelpImage);
			CameraOverlay = FindViewById<CameraOverlayBase>(Resource.Id.CameraOverlay);
		}

		protected override void SetupControls()
		{
			base.SetupControls();

			_helpButton.SetText(LocalizationHelpers.GetString("CreateAccount_Camera_HelpText"));
		}

		protected override void SetIsBusyViewState(bool? isBusy)
		{
			base.SetIsBusyViewState(isBusy);

			// A null busy value counts as not busy, so capture is offered again; SetCanTakePicture
			// still rechecks the busy state and the permission.
			SetCanTakePicture(!isBusy.GetValueOrDefault());
		}

		protected override void Cleanup()
		{
			_closeButton = null;
			_takePictureButton = null;
			_helpButton = null;
			_instructionsTextView = null;
			HelpImageView = null;
			CameraOverlay = null;

			base.Cleanup();
		}

		protected override void SubscribeToViewModelEvents()
		{
			base.SubscribeToViewModelEvents();

			SetupInstructions();
		}

		protected override void SubscribeToViewEvents()
		{
			base.SubscribeToViewEvents();

			_takePictureButton.BindClick(OnTakePictureButtonClick);
			_helpButton.BindClick(OnHelpButtonClick);
			_closeButton.BindClick(CloseButtonOnClick);
		}

		protected override void UnsubscribeFromViewEvents()
		{
			_takePictureButton.UnbindClick(OnTakePictureButtonClick);
			_helpButton.UnbindClick(OnHelpButtonClick);
			_closeButton.UnbindClick(CloseButtonOnClick);

			base.UnsubscribeFromViewEvents();
		}

		protected virtual void DoOnTakePicture() { }

		/// <summary>
		/// Besides returning the permission state, this puts the permission error into the
		/// instructions text on the UI thread when the camera permission is missing, so any caller
		/// that only tests whether capture is possible also updates the screen.
		/// </summary>
		protected bool HasCameraPermission()
		{
			var result = ViewModel.HasPermission(Permissions.Camera);
			if (!result)
			{
				RunOnUiThread(() =>
				{
					UIHelpers.SetText(_instructionsTextView, Strings.CameraPermissionError);
				});
			}

			return result;
		}

		protected virtual bool CanTakePicture()
		{
			var viewModelBusy = ViewModel?.IsBusy ?? false;

			// Busy is checked first, so the permission check and its effect on the instructions
			// run only when the view model is idle; a null view model counts as idle.
			return !viewModelBusy && HasCameraPermission();
		}

		/// <summary>
		/// The button is enabled only when the caller allows it, the view model is not busy and
		/// CanTakePicture passes, so passing true can't enable capture without permission. The
		/// progress bar shows whenever the caller disallows capture or the view model is busy:
		/// canTakePicture true and busy false give Show(false), which hides it even when permission
		/// is missing.
		/// </summary>
		protected void SetCanTakePicture(bool canTakePicture)
		{
			RunOnUiThread(() =>
			{
				var viewModelBusy = ViewModel?.IsBusy ?? false;
				_takePictureButton?.SetEnabled(canTakePicture && !viewModelBusy && CanTakePicture());
				_takePictureProgressBar?.Show(!canTakePicture | viewModelBusy);
			});
		}

		private void OnTakePictureButtonClick(object sender, EventArgs e)
		{
			if (!CanTakePicture())
			{
				return;
			}

			try
			{
				// Capture is disabled before the subclass work starts, so a second tap can't start
				// another capture; this method re-enables it only when DoOnTakePicture throws.
				SetCanTakePicture(false);
				DoOnTakePicture();
			}
			catch (Exception ex)
			{
				// The error is logged through the event tracking service without awaiting, and the
				// logging call itself gets no error handler.
				Container.Resolve<IEventTrackingManager>().ErrorAsync(ex).FireAndForgetSafeAsync(null);
				SetCanTakePicture(true);
			}
		}

		private void CloseButtonOnClick(object sender, EventArgs e)
		{
			OnGoBack();
			FinishAfterTransition();
		}

		private void OnHelpButtonClick(object sender, EventArgs e)
		{
			ViewModel?.HelpCommand?.ExecuteAsync().FireAndForgetSafeAsync(ViewModel?.ErrorHandler);
		}

		private void SetupInstructions()
		{
			// Instructions are shown only for a non-selfie step whose navigation key is
			// CameraFront or CameraBack, compared case-insensitively; in any other case the text
			// view is hidden and nothing else is set.
			var result = ViewModel != null && !SelfieMode;

			result &= ViewModel.NavigationKey.EqualsCI("CameraFront") || ViewModel.NavigationKey.EqualsCI("CameraBack");

			_instructionsTextView.SetVisible(result, false);

			if (!result)
			{
				return;
			}

			Java.Lang.ICharSequence text = null;

			// For an Emirates ID the navigation key picks the front or back instruction string, a
			// passport uses one string for both sides, and any other document type leaves the text
			// null. Every string gets the same light Montserrat font, orange-brown color and size
			// 18.
			switch (NavigationServiceParameters.KYC.IdentificationDocumentType)
			{
				case Models.KYC.IdentificationDocumentType.EmiratesId:
					text = ViewModel.NavigationKey.EqualsCI("CameraFront") ? global::BelteZo.Droid.Helpers.SpannableHelpers.GetFormattedText(this, Resource.Font.montserrat_light, LocalizationHelpers.GetString("CameraInstructions_Front"), Resource.Color.orangeBrown, 18, false) : SpannableHelpers.GetFormattedText(this, Resource.Font.montserrat_light, LocalizationHelpers.GetString("CameraInstructions_Back"), Resource.Color.orangeBrown, 18, false);
					break;

				case Models.KYC.IdentificationDocumentType.Passport:
					text = SpannableHelpers.GetFormattedText(this, Resource.Font.montserrat_light, LocalizationHelpers.GetString("KYC_CameraInstructions_Passport"), Resource.Color.orangeBrown, 18, false);
					break;
			}

			_instructionsTextView.SetTextFormatted(text);
		}

		#endregion
	}
}
