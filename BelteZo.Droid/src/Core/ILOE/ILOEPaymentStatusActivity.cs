/*
 * Shows the result screen at the end of a payment or subscription flow. It picks a title, a
 * subtitle and a status image from the shared navigation parameters. The payment response is read
 * from those parameters when the activity instance is created. FindControls caches the three
 * views, and SetupControls then branches on the wizard flow name to fill the texts before choosing
 * the image from the success flag and the flow. A Donations flow that arrives with no response
 * goes to a separate cancelled-donation setup, which sets its own image.
 */
using Android.App;
using Android.Content.PM;
using Microsoft.AppCenter.Analytics;
using BelteZo.Core.Modules.ILOE;
using BelteZo.Droid.Base;
using BelteZo.Droid.Helpers;
using BelteZo.Localization;
using BelteZo.Models;
using BelteZo.Models.ILOE;
using AndroidX.AppCompat.Widget;
using Android.Widget;
using BelteZo.Base.Services.Helpers;

namespace BelteZo.Droid.Core.ILOE
{

	[Activity (ScreenOrientation = ScreenOrientation.Portrait)]
	public class ILOEPaymentStatusActivity : ActivityBase<ILOEPaymentStatusViewModel>
	{

		protected override int LayoutId => Resource.Layout.iloe_payment_status;

		private AppCompatImageView? _statusImageView;
		private TextView? _titleTextView;
		private TextView? _subTitleTextView;
		private bool _isPaymentSuccessful;

		/// <summary>
		/// Read once, when the activity is constructed, from the shared navigation parameters, so a
		/// response stored there later is not seen by this instance.
		/// </summary>
		private PaymentResponse? _paymentResponse = NavigationServiceParameters .ILOE.PaymentResponse;

		protected override void FindControls ()
		{
			base.FindControls ();
			_statusImageView = FindViewById<AppCompatImageView> ( Resource .Id .imageViewStatus );
			_titleTextView = FindViewById<TextView> (Resource.Id.textViewTitle);
			_subTitleTextView = FindViewById<TextView> ( Resource .Id .textViewSubTitle );
		}

		protected override void SetupControls ()
		{
			base.SetupControls ();

			ContinueButton? .SetText (LocalizationHelpers .GetString ("Done"));
			// A null response or a null status gives false through the "is true" pattern, so
			// missing data is treated as a failed payment.
			_isPaymentSuccessful = _paymentResponse?.Status .EqualsCI ("Success") is true;

			// The early return skips the image selection below, because
			// SetupControlsForCancelledDonation sets the failed image itself.
			if (NavigationServiceParameters .WizardFlow == "Donations" && _paymentResponse is null) {

				SetupControlsForCancelledDonation ();
				return;
			} else if(NavigationServiceParameters.WizardFlow == "SecuritySMSMigration") {

				var title = _isPaymentSuccessful ? LocalizationHelpers.GetString ("SecuritySmsMigration_Subscription_Sucess") : LocalizationHelpers.GetString ("SecuritySmsMigration_Subscription_Failure");
				var subTitle = _isPaymentSuccessful ? LocalizationHelpers.GetString ("SecuritySmsMigration_Subscription_Description") : string .Empty;
				_titleTextView?.SetText (title);
				_subTitleTextView?.SetText (subTitle);
				// The subtitle is shown only for a successful migration. On failure it is hidden
				// and left empty.
				_subTitleTextView?.SetVisible (_isPaymentSuccessful, false);


			} else if(NavigationServiceParameters.WizardFlow == "ActivateNewCard") {
				_titleTextView?.SetText (LocalizationHelpers.GetString ("CardRenewal_ActivateNewCard_Waiting_Failed"));
				_subTitleTextView?.SetText (LocalizationHelpers.GetString ("CardRenewal_ActivateNewCard_Waiting_Description"));

			} else if (NavigationServiceParameters.WizardFlow == "DeactivateAutomaticRecharges") {
				_titleTextView?.SetText (LocalizationHelpers.GetString ("MobileRecharge_AutomaticRecharges_Bundle_Cancelled"));
				_subTitleTextView?.SetVisible (false);
			}
			else {
				// Any flow not named above shows the response's own title and description, styled
				// as a size 24 heading and a size 16 paragraph. A null response passes null text
				// to the formatter.
				var title = SpannableHelpers.GetFormattedText (this,
							Resource.Style.TextAppearance_C3Theme_Heading_Two_Bold,
							_paymentResponse?.Title,
							Resource.Color.textColorPrimary,
							textSize: 24, isUnderlined: false);

				var subTitle = SpannableHelpers.GetFormattedText (this,
					Resource.Style.TextAppearance_C3Theme_Heading_Nine_Regular,
					_paymentResponse?.Description,
					Resource.Color.textColorPrimary,
					textSize: 16, isUnderlined: false);

				_titleTextView?.SetTextFormatted (title);
				_subTitleTextView?.SetTextFormatted (subTitle);
			}

			// Zero means no image has been chosen yet. For example, a successful Donations payment
			// gets the thank-you image. A failed SecuritySMSMigration gets the cancel image only
			// when SecuritySmsMigrationCancel is set, and otherwise falls through to the failed
			// image.
			var statusImage = 0;
			if (_isPaymentSuccessful) {
				if(NavigationServiceParameters .WizardFlow == "ILOE" || NavigationServiceParameters.WizardFlow == "SecuritySMSAwareness" || NavigationServiceParameters.WizardFlow == "SecuritySMSMigration") {
					statusImage = Resource .Drawable .ic_il_payment_successful;
				}else if(NavigationServiceParameters .WizardFlow == "Donations") {
					statusImage = Resource .Drawable .ic_donation_thankyou_success;
				}
			}
			else if(NavigationServiceParameters .SecuritySmsMigrationCancel && NavigationServiceParameters .WizardFlow == "SecuritySMSMigration") {

				statusImage = Resource .Drawable .ic_smssecurity_migration_cancel;
			} else if(NavigationServiceParameters.WizardFlow == "DeactivateAutomaticRecharges") {
				statusImage = Resource .Drawable .ic_smssecurity_migration_cancel;
			}
				else {
				statusImage = Resource .Drawable .ic_il_payment_failed;
			}
			_statusImageView? .SetImageResource (statusImage);
		}

		/// <summary>
		/// Used only for Donations with no payment response. It fills both texts with fixed
		/// localized cancel strings, in the same heading and paragraph styles as the default
		/// branch, and shows the failed image.
		/// </summary>
		private void SetupControlsForCancelledDonation ()
		{
			var title = SpannableHelpers.GetFormattedText (this,
				Resource.Style.TextAppearance_C3Theme_Heading_Two_Bold,
				LocalizationHelpers .GetString ("Donation_Cancelled_Title"),
				Resource.Color.textColorPrimary,
				textSize: 24, isUnderlined: false);

			var subTitle = SpannableHelpers.GetFormattedText (this,
				Resource.Style.TextAppearance_C3Theme_Heading_Nine_Regular,
				LocalizationHelpers .GetString ("Donation_Cancelled_Subtitle"),
				Resource.Color.textColorPrimary,
				textSize: 16, isUnderlined: false);

			_titleTextView?.SetTextFormatted (title);
			_subTitleTextView?.SetTextFormatted (subTitle);
			_statusImageView! .SetImageResource (Resource .Drawable .ic_il_payment_failed);
		}
	}
}
