/*
 * Fills one balance cell from a LeaveBalance: a sick-leave or annual-leave icon chosen by the
 * leave type name, the name in title case, a localized "available" label, and the balance followed
 * by a localized days word. Controls are looked up in FindControls, filled in SetupControls and
 * released in Cleanup.
 */
using Android.Content;
using Android.Views;
using Android.Widget;
using AndroidX.AppCompat.Widget;
using BelteZo.Base.Services.Helpers;
using BelteZo.Droid.Base;
using BelteZo.Droid.Helpers;
using BelteZo.Localization;
using BelteZo.Models.Consts;
using BelteZo.Models.HR.LeaveManagement;

namespace BelteZo.Droid.Core.HR.LeaveManagement
{
    internal class LeaveRequestsBalanceViewHolder : ViewHolderBase
    {
        private Context _context;
        private View _view;
        private AppCompatImageView _leaveTypeImageView;
        private TextView _leaveTypeTextView;
        private TextView _availableTextView;
        private TextView _remainingDays;

        public LeaveRequestsBalanceViewHolder(Context context, View itemView) : base(itemView)
        {
            _context = context;
            _view = itemView;
        }

        protected override void FindControls(View view)
        {
            base.FindControls(view);

            _leaveTypeImageView = view.FindViewById<AppCompatImageView>(Droid.Resource.Id.leaverequests_listitem_balance_leavetype_image);
            _leaveTypeTextView = view.FindViewById<TextView>(Droid.Resource.Id.leaverequests_listitem_balance_leavetype_text);
            _availableTextView = view.FindViewById<TextView>(Droid.Resource.Id.available_textview);
            _remainingDays = view.FindViewById<TextView>(Droid.Resource.Id.leaverequests_listitem_balance_remaingdays_textview);
        }

        /// <summary>
        /// Nulls only the looked-up controls before base cleanup; _context and _view stay
        /// referenced.
        /// </summary>
        protected override void Cleanup()
        {
            _leaveTypeImageView = null;
            _leaveTypeTextView = null;
            _availableTextView = null;
            _remainingDays = null;
            base.Cleanup();
        }

        protected override void SetupControls()
        {
            base.SetupControls();

            // Nothing is filled when Data is not a LeaveBalance, but the cell background is still
            // applied after this block.
            if (Data is LeaveBalance leaveBalance)
            {
                // Case-insensitive match against the sick type name; every other type, including
                // unknown ones, gets the annual-leave icon.
                if (leaveBalance.LeaveType.Name.EqualsCI(LeaveTypeName.Sick))
                {
                    _leaveTypeImageView.SetImageResource(Droid.Resource.Drawable.ic_leaverequest_sickleave);
                }
                else
                {
                    _leaveTypeImageView.SetImageResource(Droid.Resource.Drawable.ic_leaverequest_annualleave);
                }

                _leaveTypeTextView.SetText(leaveBalance.LeaveType.Name.ToTitleCase());
                _availableTextView.SetText(LocalizationHelpers.GetString("LeaveRequests_LeaveAvailable"));
                // A balance of 12 renders as "12", a space, then the localized days word.
                _remainingDays.SetText($"{leaveBalance.Balance} {LocalizationHelpers.GetString("MobileRecharge_BundleDetails_Days")}");
            }

            // View Style
            _view.SetBackgroundResource(Droid.Resource.Drawable.background_leaverequest_listitem_balance);
        }
    }
}
