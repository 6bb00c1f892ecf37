/*
 * Waiting screen shown while loan eligibility is checked. It sets only the title text and shows
 * the waiting illustration; the rest of its behaviour comes from ActivityBase and its view model.
 * MainMenuItem returns "/ewa", the same value the eligibility result screen returns.
 */
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Widget;
using AndroidX.AppCompat.Widget;
using BelteZo.Core.Modules.EWA;
using BelteZo.Droid.Base;
using BelteZo.Localization;
using static BelteZo.Droid.Helpers.UIHelpers;
using static BelteZo.Droid.Helpers.ImageHelpers;

namespace BelteZo.Droid.Core.EWA
{
    [Activity(ScreenOrientation = ScreenOrientation.Portrait)]
    public class EWAEligibilityCheckActivity: ActivityBase<EWAEligibilityCheckViewModel>
    {
        #region Data Members

        TextView _titleTextView;
        AppCompatImageView _imageView;

        #endregion

        #region Properties

        protected override int LayoutId => Resource.Layout.ewa_eligibility_check_activity;

        protected override string MainMenuItem => "/ewa";

        #endregion

        #region ActivityBase Members

        protected override void FindControls()
        {
            base.FindControls();

            _titleTextView = FindViewById<TextView>(Resource.Id.title_text_view);
            _imageView = FindViewById<AppCompatImageView>(Resource.Id.image_view);
        }

        protected override void SetupControls()
        {
            base.SetupControls();

            _titleTextView.SetText(LocalizationHelpers.GetString("EWA_CheckingLoanEligibility"));
            // Made visible explicitly before the waiting drawable is assigned.
            _imageView.SetVisible(true);
            _imageView.SetImageResourceEx(this, Resource.Drawable.ewa_eligibility_check_waiting);
        }

        #endregion
    }
}
