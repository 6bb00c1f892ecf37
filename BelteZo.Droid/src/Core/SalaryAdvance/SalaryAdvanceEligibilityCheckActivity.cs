/*
 * Shows a waiting screen while the salary-advance eligibility check runs. The activity is locked
 * to portrait. FindControls looks up the title and image views, and SetupControls fills the title
 * with a localized string and shows a loader drawable. Everything else comes from ActivityBase and
 * its view model.
 */
using Android.Content.PM;
using Android.Widget;
using AndroidX.AppCompat.Widget;
using BelteZo.Core.Modules.SalaryAdvance;
using BelteZo.Droid.Base;
using BelteZo.Droid.Helpers;
using BelteZo.Localization;

namespace BelteZo.Droid.Core.SalaryAdvance
{
    [Android.App.Activity(ScreenOrientation = ScreenOrientation.Portrait)]
    public class SalaryAdvanceEligibilityCheckActivity : ActivityBase<SalaryAdvanceEligibilityCheckViewModel>
    {
        #region Overrides

        protected override int LayoutId => Resource.Layout.salary_advance_eligibility_check;
        private TextView _titleTextView;
        private AppCompatImageView _imageView;

        protected override string MainMenuItem => "/salaryadvance";

        protected override void FindControls()
        {
            base.FindControls();
            
            _titleTextView = FindViewById<TextView>(Resource.Id.title_textview);
            _imageView = FindViewById<AppCompatImageView>(Resource.Id.image_waiting);
        }

        protected override void SetupControls()
        {
            // The base setup runs first, so the title and loader are set only after the shared
            // controls are ready.
            base.SetupControls();
            
            _titleTextView.SetText(LocalizationHelpers.GetString("SalaryAdvance_CheckingLoanEligibility"));
            
            // The image is made visible before its drawable is assigned, so the loader appears as
            // soon as setup finishes.
            _imageView.SetVisible(true);
            _imageView.SetImageResourceEx(this, Resource.Drawable.icon_loader);
        }
        #endregion
    }
}
