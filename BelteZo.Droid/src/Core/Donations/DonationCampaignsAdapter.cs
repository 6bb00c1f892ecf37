/*
 * Adapts a read-only list of Donation items to a RecyclerView and hands every view holder the same
 * campaign-selection command. SetData swaps in a new list and has the RecyclerView rebind all
 * rows. ItemCount treats a null list as empty. OnBindViewHolder passes the item at the requested
 * position to a DonationCampaignViewHolder.
 */
using System;
using System.Collections.Generic;
using Android.Views;
using AndroidX.RecyclerView.Widget;
using BelteZo.Base.Commands;
using BelteZo.Models.Donations;

namespace BelteZo.Droid.Core.Donations
{
    public class DonationCampaignsAdapter : RecyclerView.Adapter
    {
        #region Private members

        IReadOnlyList<Donation> _donationCampaigns;

        readonly IAsyncCommand<Donation> _selectCampaignAsyncCommand;
        #endregion

        #region Constructors

        public DonationCampaignsAdapter(IAsyncCommand<Donation> selectCampaignAsyncCommand)
        {
            _selectCampaignAsyncCommand = selectCampaignAsyncCommand;
        }

        /// <summary>
        /// The constructor the Xamarin runtime uses to wrap an existing Java object; it leaves both
        /// the command and the list null.
        /// </summary>
        public DonationCampaignsAdapter(IntPtr javaReference, Android.Runtime.JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        #endregion
        #region Overridden methods

        public override int ItemCount => _donationCampaigns?.Count ?? 0;

        public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
        {
            // Positions outside 0..ItemCount-1 are skipped, and holders of any other type fall
            // through the `as` cast and are not bound.
            if (position >= 0 && position < ItemCount)
            {
                var viewHolder = holder as DonationCampaignViewHolder;
                viewHolder?.BindData(_donationCampaigns[position]);
            }
        }

        public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
        {
            // The row is inflated against the parent but not attached (attachToRoot false),
            // because the RecyclerView attaches rows itself.
            var view = LayoutInflater.From(Application.CurrentActivity)?.Inflate(Resource.Layout.item_donations_campaign, parent, false);
            return new DonationCampaignViewHolder(view, _selectCampaignAsyncCommand);
        }

        #endregion

        #region Helper methods

        public void SetData(IReadOnlyList<Donation> donationCampaigns)
        {
            _donationCampaigns = donationCampaigns;
            // Rebinds every visible row with no per-item change notices, so no item animations
            // run.
            NotifyDataSetChanged();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // Only the list reference is dropped; the readonly command field keeps its value.
                _donationCampaigns = null;
            }

            base.Dispose(disposing);
        }
        #endregion
    }
}
