/*
 * Binds a referral progress view to the view model's ReferralProgram and turns taps on the card
 * into the invite-friend command. The progress is pushed to the view both when bindings are
 * refreshed and whenever the ReferralProgram property changes, so the view shows the latest value.
 * Cleanup drops the progress view reference, after which updates become no-ops through the
 * null-conditional calls.
 */
using Android.OS;
using Android.Views;
using Android.Widget;
using BelteZo.Base.Utilities;
using BelteZo.Core.Modules.Dashboard.Cards;
using BelteZo.Droid.Base;
using BelteZo.Droid.Controls;
using BelteZo.Droid.Helpers;
using System;

namespace BelteZo.Droid.Core.Dashboard.Cards
{
    public class ReferralProgramCardFragment : FragmentBase<ReferralProgramCardViewModel>
    {
        private ReferralProgramProgressView _referralProgramView;
        private LinearLayout _rootLayout;

        protected override Int32 LayoutId => Resource.Layout.fragment_referral_program_card;

        public ReferralProgramCardFragment() : base()
        {
        }

        public override void Cleanup()
        {
            _referralProgramView = default;

            base.Cleanup();
        }

        protected override void OnViewModelPropertyChanged(String propertyName)
        {
            base.OnViewModelPropertyChanged(propertyName);

            // Only ReferralProgram changes redraw the progress. Other property names get just the
            // base handling.
            if (propertyName == nameof(ReferralProgramCardViewModel.ReferralProgram))
            {
                UpdateReferralCount();
            }
        }

        protected override void UpdateBindings()
        {
            base.UpdateBindings();

            UpdateReferralCount();
        }

        protected override void FindControls(View view)
        {
            base.FindControls(view);

            _referralProgramView = view.FindViewById<ReferralProgramProgressView>(Resource.Id.referralProgramStepsView);
            _rootLayout = view.FindViewById<LinearLayout>(Resource.Id.rootLayout);
        }

        protected override void SetupControls(View view)
        {
            base.SetupControls(view);

            _referralProgramView?.Setup();
        }

        protected override void SubscribeToViewEvents()
        {
            base.SubscribeToViewEvents();

            UIHelpers.BindClick(_rootLayout, ReferralProgramCardOnClick);
        }

        protected override void UnsubscribeFromViewEvents()
        {
            UIHelpers.UnbindClick(_rootLayout, ReferralProgramCardOnClick);

            base.UnsubscribeFromViewEvents();
        }

        private void UpdateReferralCount()
        {
            // ReferralProgram is passed even when it is null, including when ViewModel itself is
            // null.
            _referralProgramView?.SetProgress(ViewModel?.ReferralProgram);
        }

        private void ReferralProgramCardOnClick(Object sender, EventArgs e)
        {
            // No ErrorHandler argument is passed, so the FireAndForgetSafeAsync call without one
            // is used.
            ViewModel?.InviteFriendAsyncCommand?.ExecuteAsync().FireAndForgetSafeAsync();
        }
    }
}
