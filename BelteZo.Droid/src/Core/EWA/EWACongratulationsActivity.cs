/*
 * Shows the salary-advance success screen. FindControls binds the background image and two text
 * views from the layout, and SetupControls uses them to set localized texts, start the animated
 * background and build the title from the amount and fee in the navigation parameters. Cleanup
 * clears the view references before the base cleanup runs.
 */
using Android.App;
using Android.Content.PM;
using AndroidX.AppCompat.Widget;
using BelteZo.Core.Modules.EWA;
using BelteZo.Droid.Base;
using BelteZo.Droid.Helpers;
using BelteZo.Localization;
using BelteZo.Models;

namespace BelteZo.Droid.Core.EWA
{
    [Activity(ScreenOrientation = ScreenOrientation.Portrait)]
    public class EWACongratulationsActivity : ActivityBase<EWACongratulationsViewModel>
    {
        /// <summary>
        /// Bound in FindControls and set back to null in Cleanup.
        /// </summary>
        private AppCompatImageView _congratulationsImageView;
        private Android.Widget.TextView _congratulationsTextView;
        private Android.Widget.TextView _checkBalanceTextView;

        protected override int LayoutId => Resource.Layout.ewa_congratulations;
        protected override int NavigationColorResourceId => Resource.Color.cerulean;
        protected override int StatusBarColorResourceId => Resource.Color.cerulean;

        /// <summary>
        /// Marks this screen under the "/ewa" main menu entry.
        /// </summary>
        protected override string MainMenuItem => "/ewa";

        protected override void FindControls()
        {
            base.FindControls();

            _congratulationsImageView = FindViewById<AppCompatImageView>(Resource.Id.ewa_congratulations_background);
            _congratulationsTextView = FindViewById<Android.Widget.TextView>(Resource.Id.ewa_congratulations_title);
            _checkBalanceTextView = FindViewById<Android.Widget.TextView>(Resource.Id.check_balance_textview);
        }

        protected override void SetupControls()
        {
            // Runs the base setup before this class uses ContinueButton, which the base class
            // provides.
            base.SetupControls();
            ContinueButton.SetText(LocalizationHelpers.GetString("SalaryAdvance_SendMoneyHome"));
            _checkBalanceTextView.SetText(LocalizationHelpers.GetString("SalaryAdvance_CheckBalance"));
            _checkBalanceTextView.SetVisible(true, false);
            ImageHelpers.LoadGIF(_congratulationsImageView, this, Resource.Drawable.ewa_congratulations_bg, 1);

            UpdateAndShowTitle();
        }

        protected override void Cleanup()
        {
            _congratulationsImageView = null;
            _congratulationsTextView = null;
            // Releases this class's views before the base cleanup runs.
            _checkBalanceTextView = null;

            base.Cleanup();
        }

        private void UpdateAndShowTitle()
        {
            // The title shows amount plus fee with two decimals, e.g. 500 and 5.25 give "AED
            // 505.25".
            decimal total = NavigationServiceParameters.EWA.Amount + NavigationServiceParameters.EWA.Fee;
            // The custom "0.00" format follows the current culture, so the decimal separator may
            // be a comma instead of a dot.
            string amountText = "AED " + total.ToString("0.00");

            // The localized title is expected to hold a {0} placeholder, which string.Format fills
            // with the "AED" amount text.
            _congratulationsTextView.SetText(string.Format(LocalizationHelpers.GetString("SalaryAdvance_ReceiveAmountTitle"), amountText));
            _congratulationsTextView.SetVisible(true, false);
        }
    }
}
