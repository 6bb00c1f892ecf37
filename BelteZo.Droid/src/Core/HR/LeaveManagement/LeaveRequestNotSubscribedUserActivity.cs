/*
 * Shows a fixed screen telling the user they cannot request leave, with an illustration and a
 * localized title and description. FindControls stores the three views in fields, and
 * SetupControls then fills them with text and the image, so SetupControls depends on FindControls
 * having run first. Nothing on the screen changes after setup.
 */
using Android.App;
using AndroidX.AppCompat.Widget;
using Android.Widget;
using BelteZo.Core.Modules.HR.LeaveManagement;
using BelteZo.Droid.Helpers;
using BelteZo.Localization;

namespace BelteZo.Droid.Core.HR.LeaveManagement
{
    [Activity(Label = "LeaveRequestNotSubscribedUserActivity")]

    public class LeaveRequestNotSubscribedUserActivity : Base.ActivityBase<LeaveRequestNotSubscribedUserViewModel>
    {

        #region Variables
        private AppCompatImageView _leaveEmptyImageView;
        private TextView _cannotRequestsLeaveTextView;
        private TextView _cannotRequestsLeaveDesciptionTextView;
        #endregion

        #region Controls init methods

        protected override int LayoutId => Resource.Layout.activity_leaveRequestNotSubscribedUser;

        protected override int StatusBarColorResourceId => Resource.Color.white;

        protected override string MainMenuItem => "/home";


        protected override void FindControls()
        {
            base.FindControls();

            _leaveEmptyImageView = FindViewById<AppCompatImageView>(Resource.Id.leaveEmptyImageView);
            _cannotRequestsLeaveTextView = FindViewById<TextView>(Resource.Id.cannotRequestsLeaveTextView);
            _cannotRequestsLeaveDesciptionTextView = FindViewById<TextView>(Resource.Id.cannotRequestsLeaveDesciptionTextView);
        }

        protected override void SetupControls()
        {
            base.SetupControls();

            // Both text views get localized strings, so they are null-safe only after FindControls
            // has assigned the fields.
            UpdateLabels();
            ImageHelpers.SetImageResourceEx(_leaveEmptyImageView, this, Resource.Drawable.Leaves);
        }
        #endregion

        private void UpdateLabels()
        {
            _cannotRequestsLeaveTextView.SetText(LocalizationHelpers.GetString("LeaveRequests_CannotRequestLeaveTitle"));
            _cannotRequestsLeaveDesciptionTextView.SetText(LocalizationHelpers.GetString("LeaveRequests_CannotRequestLeaveDesciption"));
        }
    }
}
