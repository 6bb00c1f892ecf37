/*
 * Static help screen for the selfie step that fills the subtitle, the selfie key points and the
 * continue button's caption with localized strings. Controls are found before they are set up, and
 * both text view references are released before the base cleanup runs.
 */
using Android.App;
using Android.Content.PM;
using Android.OS;
using BelteZo.Core.Modules.SignUp;
using BelteZo.Droid.Base;
using BelteZo.Droid.Controls;
using BelteZo.Droid.Helpers;
using System;
using System.Text;
using Android.Widget;
using BelteZo.Localization;

namespace BelteZo.Droid.Core.SignUp
{
	[Activity(ScreenOrientation = ScreenOrientation.Portrait)]
	public class SelfieHelpActivity : ActivityBase<SelfieHelpViewModel>
	{
        #region Controls

        private TextView _subtitleTextView;
		private TextView _selfieKeyPointsTextView;

		#endregion

		#region Events

		#endregion

		#region Activity Methods

		protected override int LayoutId => Resource.Layout.Activity_CreateAccount_SelfieHelp;
		#endregion

		#region Constructor / Destructor

		public SelfieHelpActivity() { }

		public SelfieHelpActivity(IntPtr handle, Android.Runtime.JniHandleOwnership transfer) : base(handle, transfer)
		{

		}

		#endregion

		#region Methods

		protected override void FindControls()
		{
			base.FindControls();

			_subtitleTextView = FindViewById<TextView>(Resource.Id.Subtitle);
			_selfieKeyPointsTextView = FindViewById<TextView>(Resource.Id.SelfieKeyPoints);
		}

		protected override void SetupControls()
		{
			base.SetupControls();

			// The continue button may be missing from the layout, so its caption is set through a
			// null-conditional call, while the two text views are used without a null check.
			ContinueButton?.SetText(Localization.LocalizationHelpers.GetString("CTA_OkGotIt"));

			_subtitleTextView.SetText(Localization.LocalizationHelpers.GetString("CreateAccount_Selfie_Help_SubtitleText"));
			_selfieKeyPointsTextView.SetText(Localization.LocalizationHelpers.GetString("CreateAccount_Selfie_Key_Points"));
		}

		protected override void Cleanup()
		{
			_subtitleTextView = null;
			_selfieKeyPointsTextView = null;

			base.Cleanup();
		}

		#endregion
	}
}
