/*
 * Fills one leave-history row from a LeaveRequestViewModel: status text and a colored status
 * badge, the leave type, a "start - end (n days)" period, and a month header shown only for the
 * first request of its month. SetupControls builds the texts, then SetupStatusLayout styles the
 * badge and SetDateTimeTexts toggles the header. Text color and header visibility are set on every
 * bind because recycled rows keep whatever the previous item left.
 */
using System;
using Android.Content;
using Android.Views;
using Android.Widget;
using BelteZo.Core.Helpers;
using BelteZo.Core.Modules.HR.LeaveManagement;
using BelteZo.Droid.Base;
using BelteZo.Droid.Helpers;
using BelteZo.Localization;
using static BelteZo.Base.Services.Helpers.StringsHelpers;
using BelteZo.Base.Services.Helpers;

namespace BelteZo.Droid.Core.HR.LeaveManagement
{
    internal class LeaveRequestsHistoryViewHolder : ViewHolderBase
    {
        /// <summary>
        /// Abbreviated month name then two-digit day, so the 5th of a month prints as its short
        /// month name and "05".
        /// </summary>
        private const string DateFormat = "MMM dd";

        private Context _context;
        private LinearLayout _statusLayout;
        private TextView _statusTextView;
        private TextView _leaveTypeTextView;
        private TextView _leavePeriodTextView;
        private TextView _leavesMonthTextView;

        public LeaveRequestsHistoryViewHolder(Context context, View itemView) : base(itemView)
        {
            _context = context;
        }

        protected override void FindControls(View view)
        {
            base.FindControls(view);

            _statusLayout = view.FindViewById<LinearLayout>(Droid.Resource.Id.leaverequests_listitem_history_status_layout);
            _statusTextView = view.FindViewById<TextView>(Droid.Resource.Id.leaverequests_listitem_history_status_textview);
            _leaveTypeTextView = view.FindViewById<TextView>(Droid.Resource.Id.leaverequests_listitem_history_leavetype);
            _leavePeriodTextView = view.FindViewById<TextView>(Droid.Resource.Id.leaverequests_listitem_history_period);
            _leavesMonthTextView = view.FindViewById<TextView>(Droid.Resource.Id.leaverequests_listitem_history_month);
        }

        protected override void SetupControls()
        {
            base.SetupControls();

            if (Data is LeaveRequestViewModel leaveRequest)
            {
                _statusTextView?.SetText(leaveRequest.Data.Status.ToTitleCase());
                // The localized suffix is appended directly; no separator is added here.
                _leaveTypeTextView?.SetText(leaveRequest.Data.TypeName + LocalizationHelpers.GetString("LeaveRequests_Leave"));

                string startDateString = string.Empty;
                // A missing or unparsable start date leaves startDateString empty, so the period
                // begins with " - " and only the end date shows.
                if (DateTime.TryParse(leaveRequest.Data.StartDate, out DateTime startDate))
                {
                    startDateString = startDate.ToString(DateFormat);
                }

                string dueDateString = string.Empty;
                if (DateTime.TryParse(leaveRequest.Data.EndDate, out DateTime dueDate))
                {
                    dueDateString = dueDate.ToString(DateFormat);
                }

                int days = leaveRequest.Data.Duration;
                // Only selects the branch; the signed Duration is what gets printed, so a duration
                // of 3 reads "(3 " plus the localized days word and ")".
                int absoluteDays = Math.Abs(days);

                string periodText;
                if (absoluteDays == 1)
                {
                    periodText = $"{startDateString} - {dueDateString} ({days} {LocalizationHelpers.GetString("MobileRecharge_BundleDetails_Days")})";
                }
                else
                {
                    periodText = $"{startDateString} - {dueDateString} ({days} {LocalizationHelpers.GetString("MobileRecharge_BundleDetails_Days")})";
                }

                _leavePeriodTextView?.SetText(periodText);

                // Both run only for a LeaveRequestViewModel; other data leaves badge and header as
                // last bound.
                SetupStatusLayout(leaveRequest);
                SetDateTimeTexts(leaveRequest);
            }
        }

        private void SetupStatusLayout(LeaveRequestViewModel leaveRequest)
        {
            if (_statusLayout != null)
            {
                // White is set first because a recycled row may still carry the dark text of a
                // pending request; only the pending case changes it again.
                _statusTextView?.SetTextColor(ResourceHelpers.GetColor(_context, Droid.Resource.Color.white));

                // Status is matched case-insensitively; rejected and approved keep white text, and
                // any other status leaves the badge background as previously set.
                if (leaveRequest.Data.Status.EqualsCI("Pending"))
                {
                    _statusLayout.SetBackgroundResource(Droid.Resource.Drawable.background_status_layout_pending);
                    _statusTextView?.SetTextColor(ResourceHelpers.GetColor(_context, Resource.Color.black_2));
                }
                else if (leaveRequest.Data.Status.EqualsCI("Rejected"))
                {
                    _statusLayout.SetBackgroundResource(Droid.Resource.Drawable.background_status_layout_rejected);
                }
                else if (leaveRequest.Data.Status.EqualsCI("Approved"))
                {
                    _statusLayout.SetBackgroundResource(Droid.Resource.Drawable.background_status_layout_approved);
                }
            }
        }

        private void SetDateTimeTexts(LeaveRequestViewModel leaveRequest)
        {
            if (leaveRequest.IsFirstTransferInMonth)
            {
                // This path needs StartDate in a form Convert.ToDateTime accepts, since no
                // TryParse fallback is used here.
                DateTime startDate = Convert.ToDateTime(leaveRequest.Data.StartDate);
                _leavesMonthTextView.SetText(BelteZo.Core.Helpers.StringsHelpers.GetLongFormatMonthAndYear(startDate).Replace(":", " "));
                // Visibility is set in both branches so a recycled row drops a header it showed
                // for an earlier item.
                _leavesMonthTextView.SetVisible(true);
            }
            else
            {
                _leavesMonthTextView.SetVisible(false);
            }
        }

        protected override void Cleanup()
        {
            // Releases the context as well as every control before base cleanup.
            _context = null;
            _statusLayout = null;
            _statusTextView = null;
            _leaveTypeTextView = null;
            _leavePeriodTextView = null;
            _leavesMonthTextView = null;

            base.Cleanup();
        }
    }
}
