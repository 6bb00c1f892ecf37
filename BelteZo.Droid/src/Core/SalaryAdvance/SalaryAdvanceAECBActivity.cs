/*
 * Fills the AECB screen with a localized title, an info text and an allow label on the continue
 * button inherited from ActivityBase. It wires no events of its own.
 */
using Android.App;
using Android.Content.PM;
using Android.Widget;
using BelteZo.Base.Monitoring;
using BelteZo.Core.Modules;
using BelteZo.Core.Modules.AppUnblock;
using BelteZo.Core.Modules.SalaryAdvance;
using BelteZo.Droid.Base;
using BelteZo.Droid.Helpers;
using BelteZo.Localization;

namespace BelteZo.Droid.Core.SalaryAdvance
{
    [Activity(ScreenOrientation = ScreenOrientation.Landscape)]
    public class SalaryAdvanceAECBActivity : ActivityBase<SalaryAdvanceAECBViewModel>
    {
        private TextView _aecbTitleTextView;
        private TextView _infoTextView;
        protected override int LayoutId => Resource.Layout.salary_advance_aecb_detected;

        protected override void FindControls()
        {
            base.FindControls();

            _aecbTitleTextView = FindViewById<TextView>(Resource.Id.title_textView);
            _infoTextView = FindViewById<TextView>(Resource.Id.info_textView);
        }

        protected override void SetupControls()
        {
            // The base setup runs before these labels are set, and the text views are used without
            // null checks, so the layout must contain title_textView and info_textView.
            base.SetupControls();
            _aecbTitleTextView.SetText(LocalizationHelpers.GetString("SA_AECB_Title"));
            _infoTextView.SetText(LocalizationHelpers.GetString("SA_AECB_Info"));
            ContinueButton.SetText(LocalizationHelpers.GetString("SA_CTA_Allow"));
        }
    }
}
