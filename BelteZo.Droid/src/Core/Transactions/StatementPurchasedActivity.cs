/*
 * Shows a portrait confirmation after a statement purchase. It finds three text views, fills them
 * with the localized title, thank-you and description texts, and captions the base class's
 * continue button with the got-it call to action. No view-model property is observed, so these
 * texts are set only once, during setup.
 */
using Android.App;
using BelteZo.Core.Modules.Transactions;
using BelteZo.Droid.Base;
using Android.OS;
using Android.Content.PM;
using Android.Widget;
using BelteZo.Droid.Helpers;
using BelteZo.Localization;

namespace BelteZo.Droid.Core.Transactions
{
    [Activity(ScreenOrientation = ScreenOrientation.Portrait)]
    public class StatementPurchasedActivity: ActivityBase<StatementPurchasedViewModel>
    {
        private TextView _titleTextView;
        private TextView _thankYouTextView;
        private TextView _descriptionTextView;

        protected override int LayoutId => Resource.Layout.activity_statement_purchased;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
        }

        protected override void FindControls()
        {
            base.FindControls();
            _titleTextView = FindViewById<TextView>(Resource.Id.txt_title);
            _thankYouTextView = FindViewById<TextView>(Resource.Id.txt_thank_you);
            _descriptionTextView = FindViewById<TextView>(Resource.Id.txt_description);
        }

        protected override void SetupControls()
        {
            base.SetupControls();
            // These views are used without null checks, so the layout must contain all three ids
            // found in FindControls.
            _titleTextView.SetText(LocalizationHelpers.GetString("Purchase_Successful"));
            _thankYouTextView.SetText(LocalizationHelpers.GetString("Thank_You"));
            _descriptionTextView.SetText(LocalizationHelpers.GetString("Statement_Purchased_Description"));
            
            ContinueButton.SetText(LocalizationHelpers.GetString("CTA_OkGotIt"));
        }
    }
}
