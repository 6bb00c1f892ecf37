/*
 * Shows the donation campaigns as a vertical list bound to a DonationsViewModel. FindControls
 * looks up the RecyclerView and SetupControls gives it a linear layout manager. Each "Donations"
 * property change pushes the view model's current list into the adapter. The adapter is created on
 * the first such change and reused afterwards, and it takes the view model's campaign-selection
 * command as it is at that moment.
 */
using Android.App;
using Android.Content;
using Android.Runtime;
using AndroidX.RecyclerView.Widget;
using BelteZo.Base.ViewModels;
using BelteZo.Core.Modules.Donations;
using BelteZo.Droid.Base;
using BelteZo.Models.Donations;

namespace BelteZo.Droid.Core.Donations
{
    [Activity(ScreenOrientation = Android.Content.PM.ScreenOrientation.Portrait)]
    public class DonationCampaignsActivity : ActivityBase<DonationsViewModel>
    {
        #region Private members

        RecyclerView _campaignsRecyclerView;

        DonationCampaignsAdapter _campaignsAdapter;
        #endregion

        #region Overridden methods

        protected override int StatusBarColorResourceId => Resource.Color.p_green2;

        protected override int LayoutId => Resource.Layout.activity_donation_campaigns;

        protected override void FindControls()
        {
            base.FindControls();

            _campaignsRecyclerView = FindViewById<RecyclerView>(Resource.Id.campaignsRecyclerView);
        }

        protected override void SetupControls()
        {
            base.SetupControls();

            SetupDonationCampaignsRecyclerView();
        }

        protected override void OnViewModelPropertyChanged(string propertyName)
        {
            base.OnViewModelPropertyChanged(propertyName);

            // Only the "Donations" property refreshes the list; every other name goes to the base
            // class alone.
            if (propertyName == "Donations")
            {
                UpdateDonationCampaignsRecyclerView();
            }
        }

        #endregion

        #region Helper methods

        private void SetupDonationCampaignsRecyclerView()
        {
            if (_campaignsRecyclerView == null)
            {
                return;
            }

            var linearLayoutManager = new LinearLayoutManager(this);
            _campaignsRecyclerView.SetLayoutManager(linearLayoutManager);
        }

        private void UpdateDonationCampaignsRecyclerView()
        {
            if (_campaignsRecyclerView == null)
            {
                return;
            }

            // The adapter is built only once, so the selection command is read just this one time;
            // if ViewModel is null here, the adapter keeps a null command for its whole life.
            if (_campaignsAdapter == null)
            {
                _campaignsAdapter = new DonationCampaignsAdapter(ViewModel?.SelectCampaignAsyncCommand);
                _campaignsRecyclerView.SetAdapter(_campaignsAdapter);
            }

            // A null list, from a null ViewModel or null Donations, leaves the adapter reporting
            // zero items.
            _campaignsAdapter.SetData(ViewModel?.Donations);
        }

        #endregion
    }
}
