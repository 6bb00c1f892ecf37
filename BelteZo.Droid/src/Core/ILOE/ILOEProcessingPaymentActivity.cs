/*
 * Shows a payment-in-progress screen with a loader animation and a styled, localized title and
 * subtitle. FindControls stores the image and text views in fields, and SetupControls reads those
 * fields, so it relies on FindControls having run first.
 */
using Android.App;
using Android.Content.PM;
using AndroidX.AppCompat.Widget;
using BelteZo.Core.Modules.ILOE;
using BelteZo.Droid.Base;
using BelteZo.Droid.Controls;
using BelteZo.Droid.Helpers;
using BelteZo.Localization;
using Android.Widget;

namespace BelteZo.Droid.Core.ILOE
{

	/// <summary>
	/// Portrait only, so the loader and its text keep one layout.
	/// </summary>
	[Activity (ScreenOrientation = ScreenOrientation.Portrait)]
	public class ILOEProcessingPaymentActivity : ActivityBase<ILOEProcessingPaymentViewModel>
	{

		/// <summary>
		/// The layout must contain imageViewStatus, textViewTitle and textViewSubTitle; a missing
		/// text view is left null and skipped by the null-conditional calls below.
		/// </summary>
		protected override int LayoutId => Resource.Layout.iloe_processing_payment;

		private AppCompatImageView? _statusImageView;
		private TextView? _titleTextView;
		private TextView? _subTitleTextView;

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

			// Skips one frame when loading the loader animation; the image view is assumed to be
			// in the layout.
			_statusImageView! .LoadGIF (this , Resource.Drawable.loader_gif , loopCount: 1 );

			// The title uses a bold heading style at size 24, while the subtitle uses a semibold
			// paragraph style at size 16.
			var title = SpannableHelpers.GetFormattedText (this,
				Resource.Style.TextAppearance_C3Theme_Heading_Two_Bold,
				LocalizationHelpers .GetString ("ILOE_ProcessingPayment"),
				Resource.Color.textColorPrimary,
				textSize: 24, isUnderlined: false);

			var subTitle = SpannableHelpers.GetFormattedText (this,
				Resource.Style.TextAppearance_C3Theme_Paragraph_Medium_Semibold,
				LocalizationHelpers .GetString ("ILOE_ThisMayTakeSomeTime"),
				Resource.Color.textColorPrimary,
				textSize: 16, isUnderlined: false);

			// SetTextFormatted keeps the spans built above, which setting the plain string would
			// drop.
			_titleTextView? .SetTextFormatted (title);
			_subTitleTextView? .SetTextFormatted (subTitle);
		}
	}
}
