/*
 * Binds one ILOEPolicyInstallment to a row that shows its due date, amount and a status badge. The
 * badge background is chosen from the status text. FindControls caches the three text views, and
 * SetupControls fills them from Data.
 */
using Android.Graphics.Drawables;
using Android.Views;
using Android.Widget;
using BelteZo.Base.Services.Helpers;
using BelteZo.Droid.Base;
using BelteZo.Droid.Helpers;
using BelteZo.Models.ILOE;

namespace BelteZo.Droid.Core.ILOE.ILOEOld
{
    internal class ILOEOldPolicyInstallmentViewHolder : ViewHolderBase
    {
        private TextView _dateTextView;
        private TextView _amountTextView;
        private TextView _statusTextView;

        public ILOEOldPolicyInstallmentViewHolder(View itemView) : base(itemView) { }

        protected override void FindControls(View view)
        {
            base.FindControls(view);
            _dateTextView = view.FindViewById<TextView>(Resource.Id.dateTextView);
            _amountTextView = view.FindViewById<TextView>(Resource.Id.amountTextView);
            _statusTextView = view.FindViewById<TextView>(Resource.Id.statusTextView);
        }

        protected override void SetupControls()
        {
            base.SetupControls();

            // Rows bound to anything other than an ILOEPolicyInstallment keep their previous text.
            if (Data is ILOEPolicyInstallment details)
            {
                // Gives the full month name, a two-digit day and a four-digit year, formatted with
                // the current culture.
                _dateTextView?.SetText(details.DueDate.ToString("MMMM dd, yyyy"));
                // Joins currency and amount with one space, so currency USD with amount 150 gives
                // "USD 150"; a missing Amount leaves only the space.
                _amountTextView?.SetText(details.Amount?.Currency + " " + details.Amount?.Amount);
                _statusTextView?.SetText(details.Status);
                // Paid, Upcoming and Overdue are matched through EqualsCI, each with its own
                // badge; any other status gets the default badge.
                if (StringsHelpers.EqualsCI(details.Status, "Paid"))
                {
                    _statusTextView?.SetBackgroundResource(Resource.Drawable.bg_badge_status_paid);
                }
                else if (StringsHelpers.EqualsCI(details.Status, "Upcoming"))
                {
                    _statusTextView?.SetBackgroundResource(Resource.Drawable.bg_badge_status_upcoming);
                }
                else if (StringsHelpers.EqualsCI(details.Status, "Overdue"))
                {
                    _statusTextView?.SetBackgroundResource(Resource.Drawable.bg_badge_status_overdue);
                }
                else
                {
                    _statusTextView?.SetBackgroundResource(Resource.Drawable.bg_badge_status_default_paid);
                }

            }
        }

        protected override void Cleanup()
        {
            base.Cleanup();
        }
    }
}
